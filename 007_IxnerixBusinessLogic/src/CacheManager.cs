using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Caching;

namespace Ixnerix.BusinessLogic
{
    /// <summary>
    /// Static helpers over HttpContext.Current.Cache. All methods except RetriveCache require a
    /// current HTTP context.
    /// </summary>
    public class CacheManager
    {
        /// <summary>
        /// Creates an entry in the cache defined by key parameter. The data will be stored maximum of 20 minutes
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        public static void CreateCache(string key, object data)
        {
            CreateCache(key, data, "", 20, CacheItemPriority.High);
        }

        /// <summary>
        /// Creates an entry in the cache defined by key parameter. The data will be stored maximum timeInMin
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        public static void CreateCache(string key, object data, int timeInMin, CacheItemPriority prio)
        {
            CreateCache(key, data, "", timeInMin, prio);
        }

        /// <summary>
        /// Creates an entry in the cache defined by key parameter. The data will be stored maximum timeInMin
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        public static void CreateCache(string key, object data, int timeInMin)
        {
            CreateCache(key, data, "", timeInMin, CacheItemPriority.High);
        }

        /// <summary>
        /// Creates an entry in the cache defined by key parameter. The data will be stored maximum 20 minutes
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        public static void CreateCache(string key, object data, CacheItemPriority prio)
        {
            CreateCache(key, data, "", 20, prio);
        }



        /// <summary>
        /// Entries use sliding expiration: each read restarts the timeInMin window, and there is no
        /// absolute limit. Cache.Add leaves an existing entry for the same key in place instead of
        /// replacing it. Null data is ignored, since the ASP.NET cache rejects null values.
        /// </summary>
        public static void CreateCache(string key, object data, string cacheDependency, int timeInMin, CacheItemPriority prio)
        {
            if (data == null)
            {
                return;
            }

            HttpContext.Current.Cache.Add(key,
                                          data,
                                          null,
                                          System.Web.Caching.Cache.NoAbsoluteExpiration,
                                          TimeSpan.FromMinutes(timeInMin),
                                          prio,
                                          null);
        }

        /// <summary>
        /// Returns null when no HTTP context exists, for example on a background thread, as well as
        /// when the key is absent or has expired.
        /// </summary>
        public static object RetriveCache(string key)
        {
            if (HttpContext.Current != null && HttpContext.Current.Cache != null)
            {
                return HttpContext.Current.Cache[key];
            }
            return null;
        }
        /// <summary>
        /// Deletes all entries in the cache that starts with the parameter keyStart.
        /// </summary>
        /// <param name="keyStart"></param>
        public static void DeleteCacheStartsWith(string keyStart)
        {
            DeleteCacheStartsWith(new List<string> { keyStart });
        }
        /// <summary>
        /// Takes in a list of key parameters that defines which keys that should be removed from the cache.
        /// </summary>
        /// <param name="keys"></param>
        public static void DeleteCacheStartsWith(List<string> keyStart)
        {
            // Matches keys by prefix case-insensitively under the current culture; each prefix is
            // checked against every cache entry.
            var cacheItems = HttpContext.Current.Cache.Cast<DictionaryEntry>();
            if (cacheItems != null)
            {
                // Matching keys are collected lazily while the cache is enumerated and removed
                // during that enumeration. A key matching several prefixes is passed to
                // DeleteCache more than once, which is harmless because DeleteCache checks the key
                // first. Mono's cache enumerator hands out an entry with a null key for a slot
                // emptied meanwhile; those are skipped.
                foreach (var keys in keyStart.SelectMany(keys => cacheItems, (keys, cache) => new { keys, cache }).Where(a => a.cache.Key != null && a.cache.Key.ToString().StartsWith(a.keys, StringComparison.CurrentCultureIgnoreCase)).Select(a => a.cache.Key.ToString()))
                {
                    DeleteCache(keys);
                }
            }
        }
        public static void DeleteCache(string key)
        {
            if (HttpContext.Current.Cache[key] != null)
            {
                HttpContext.Current.Cache.Remove(key);
            }
        }

        
    }
}
