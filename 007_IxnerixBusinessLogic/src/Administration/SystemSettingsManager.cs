 /*
  * Reads a typed system setting through the cache. It goes to SystemSettingsDB only on a miss and
  * stores what it gets under a key built from the setting name and the requested type.
  */
 using System;

using Ixnerix.Common;
using Ixnerix.DataAccessLayer; 

namespace Ixnerix.BusinessLogic.Administration
{
    public class SystemSettingsManager
    {
        private SystemSettingsManager() { }

        private static SystemSettingsManager _instance = new SystemSettingsManager();
        public static SystemSettingsManager Instance { get { return _instance; } }


        public T GetSystemSetting<T>(string settingName)
        {
            object result = CacheManager.RetriveCache(CreateCacheKey(settingName, typeof(T)));

            if (result == null)
            {
                result = SystemSettingsDB.GetSystemSetting<T>(settingName);
                CacheManager.CreateCache(CreateCacheKey(settingName, typeof(T)), result);
            }

            return (T)result;
        }

        /// <summary>
        /// Example: the name "MaxHours" read as int gives "MaxHours__System.Int32", so the same
        /// name read as another type is cached separately.
        /// </summary>
        string CreateCacheKey(string settingName, Type t)
        {
            return settingName + "__" + t.ToString();
        }
    }
}
