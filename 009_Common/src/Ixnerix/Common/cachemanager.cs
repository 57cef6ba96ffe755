/*
 * Wraps the ASP.NET cache reached through HttpContext.Current, so every method needs a current
 * request context. All CreateCache overloads funnel into one Add call with sliding expiration,
 * defaulting to 20 minutes and High priority. Entries are read by key and removed by key or by key
 * prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Collections;

namespace Ixnerix.Common
{
    public class CacheManager
    {
        public static void CreateCache(string key, object data)
        {
            CreateCache(key, data, "", 20, System.Web.Caching.CacheItemPriority.High);
        }

        public static void CreateCache(string key, object data, int timeInMin, System.Web.Caching.CacheItemPriority prio)
        {
            CreateCache(key, data, "", timeInMin, prio);
        }

        public static void CreateCache(string key, object data, int timeInMin)
        {
            CreateCache(key, data, "", timeInMin, System.Web.Caching.CacheItemPriority.High);
        }

        public static void CreateCache(string key, object data, System.Web.Caching.CacheItemPriority prio)
        {
            CreateCache(key, data, "", 20, prio);
        }

        public static void CreateCache(string key, object data, string cacheDependency, int timeInMin, System.Web.Caching.CacheItemPriority prio)
        {
            // Null data is not stored, so a null from RetriveCache can mean the key expired, was
            // removed, or never held anything.
            if (data == null) return;
            // Cache.Add leaves an existing entry with the same key untouched, so call DeleteCache
            // first to replace data. The entry expires once it goes timeInMin minutes without
            // being accessed.
            HttpContext.Current.Cache.Add(key, data, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(timeInMin), prio, null);
        }

        public static object RetriveCache(string key)
        {
            return HttpContext.Current.Cache[key];
        }

        public static void DeleteCacheStartsWith(string keyStart)
        {
            DeleteCacheStartsWith(new List<string> { keyStart });
        }

        public static void DeleteCacheStartsWith(List<string> keyStart)
        {
            var cacheItems = HttpContext.Current.Cache.Cast<DictionaryEntry>();
            if (cacheItems != null)
            {
                // Pairs every prefix with every cache key and keeps the keys that start with it,
                // ignoring case. A key matched by two prefixes is listed twice; the null check in
                // DeleteCache lets the second removal pass harmlessly.
                foreach (string s in from keys in keyStart from cache in cacheItems select new { keys, cache } into cachex where cachex.cache.Key.ToString().StartsWith(cachex.keys, StringComparison.CurrentCultureIgnoreCase) select cachex.cache.Key.ToString())
                {
                    DeleteCache(s);
                }
            }
        }

        public static void DeleteCache(string key)
        {
            if(HttpContext.Current.Cache[key] != null)
             HttpContext.Current.Cache.Remove(key);
        }

    }
}
