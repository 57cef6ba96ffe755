/*
 * Reads one named system setting and returns it typed as T. The value comes from val_bool, val_int
 * or val_string only when T is exactly bool, int or string and that column is filled. Every other
 * case gives default(T): an empty name, no matching row, a different T such as long for an int
 * setting, an empty column, or a failed query. As a result, GetSystemSetting<int> cannot tell a
 * stored 0 from a missing setting.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.EntityClient;
using System.Data.SqlClient;
using System.Data.Objects;
using System.Reflection;
using Ixnerix.DataAccessLayer;

namespace Ixnerix.DataAccessLayer
{
    public class SystemSettingsDB
    {
        public static T GetSystemSetting<T>(string settingName)
        {
            try
            {
                if(string.IsNullOrEmpty(settingName))
                {
                    return default(T);
                }

                using(var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    var v = entities.tblSystemSetting.Where(e => e.system_setting_name == settingName).FirstOrDefault();
                    if(v != null)
                    {
                        if(v.val_bool.HasValue && typeof(T) == typeof(bool))
                        {
                            // Convert.ChangeType only re-types the boxed value here, because T has
                            // just been checked to equal the column's type.
                            return (T)Convert.ChangeType(v.val_bool.Value, typeof(T));
                        }
                        else if(v.val_int.HasValue && typeof(T) == typeof(int))
                        {
                            return (T)Convert.ChangeType(v.val_int.Value, typeof(T));
                        }
                        else if(v.val_string != null && typeof(T) == typeof(string))
                        {
                            return (T)Convert.ChangeType(v.val_string, typeof(T));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), MethodBase.GetCurrentMethod().DeclaringType.FullName, e);
            }

            return default(T);
        }
    }
}
