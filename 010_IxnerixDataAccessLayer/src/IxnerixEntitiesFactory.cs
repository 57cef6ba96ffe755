/*
 * Builds entity contexts and resolves connection strings by name from the application
 * configuration. The two name properties use static fields shared by the whole process, or
 * per-request slots in HttpContext.Items when IsDynamic is set and a web request is running.
 */
using System.Data.Objects;
using System.Configuration;
using System.Web;

namespace Ixnerix.DataAccessLayer
{
    public class IxnerixEntitiesFactory
    {
        private static string _ConnectionString;
        private static string _ConnectionStringSqlClient;

        public static bool IsDynamic { get; set; }

        /// <summary>
        /// Holds the name of a configuration entry, not a connection string; GetConnectionString
        /// looks the entry up.
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                // In dynamic mode only the request's slot is read, so a request that never set it
                // gets null even if the static field has a value.
                if (IsDynamic && System.Web.HttpContext.Current != null)
                    return System.Web.HttpContext.Current.Items["IxnerixEntitiesFactory.ConnectionString"] as string;
                else
                    return _ConnectionString;
            }
            set
            {
                if (IsDynamic && System.Web.HttpContext.Current != null)
                    System.Web.HttpContext.Current.Items["IxnerixEntitiesFactory.ConnectionString"] = value;

                // The static field is always written, so it keeps the last value set by any
                // request.
                _ConnectionString = value;
            }
        }
        public static string ConnectionStringSqlClient
        {
            get
            {
                if (IsDynamic && System.Web.HttpContext.Current != null)
                    return System.Web.HttpContext.Current.Items["IxnerixEntitiesFactory.ConnectionStringSqlClient"] as string;
                else
                    return _ConnectionStringSqlClient;
            }
            set
            {
                if (IsDynamic && System.Web.HttpContext.Current != null)
                    System.Web.HttpContext.Current.Items["IxnerixEntitiesFactory.ConnectionStringSqlClient"] = value;

                _ConnectionStringSqlClient = value;
            }
        }

        public static string GetConnectionStringSqlClient()
        {
            return ConfigurationManager.ConnectionStrings[ConnectionStringSqlClient].ConnectionString;
        }

        public static string GetConnectionString()
        {
            return ConfigurationManager.ConnectionStrings[ConnectionString].ConnectionString;
        }


        /// <summary>
        /// Each call returns a new context, which the caller must dispose.
        /// </summary>
        public static IxnerixEntities CreateIxnerixEntities()
        {
            return new IxnerixEntities(GetConnectionString());
        }

    }
}
