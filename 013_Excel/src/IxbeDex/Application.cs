/*
 * Gives static access to application-wide values. Two of these are cached in static fields the
 * first time they are read from appSettings, and the third is a flag read from the current
 * session.
 */
using System;
using System.Configuration;
using System.Web;

namespace IxbeDex
{
	public class Application
	{
        private static string _siteVersion = "";
        private static bool? _IsInDebugMode = null;

        public static bool IsWebbAdmin
        {
            get
            {
                // Needs an HTTP request with session state. It returns true only when "__sa" holds
                // the string "ok".
                if (HttpContext.Current.Session["__sa"] != null && HttpContext.Current.Session["__sa"].ToString() == "ok")
                    return true;
                else
                    return false;
            }
        }

        public static string SiteVersion
        {
            get
            {
                // A missing key caches null, which is not equal to "", so the setting is not read
                // again.
                if (_siteVersion == "")
                {
                    _siteVersion = ConfigurationManager.AppSettings["SiteVersion"];
                }
                return _siteVersion;
            }
        }

		public Application ()
		{
		}

        public static bool IsInDebugMode {
            get
            {
                if (_IsInDebugMode == null)
                    _IsInDebugMode = Convert.ToBoolean(ConfigurationManager.AppSettings["Debug"]);

                return (bool)_IsInDebugMode;
            }
        }
	}
	
}
