/*
 * Gives static, request-level access to the signed-in web user and related checks. The user is
 * cached in HttpContext.Items, so the data-access lookup runs once per request when it finds a
 * user. A swap-event id is kept in session state. The two schema checks grant access to users of
 * level 500 or more, or to users listed among the schema's owners.
 */
using System.Linq;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

namespace IxbeDex
{
	public class CurrentUser
	{
		public CurrentUser()
		{
		}

        /// <summary>
        /// Centralize get of current webuser for request
        /// </summary>
        public static WebUser User
        {
            get
            {
                WebUser user = System.Web.HttpContext.Current.Items["currentUser"] as WebUser;
                // A null result is not stored, so every access retries the lookup while no user is
                // found.
                if (user == null)
                {
                    user = Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser();
                    System.Web.HttpContext.Current.Items["currentUser"] = user;
                }
                return user;
            }
        }

        public static string CompanyId
        {
            get
            {
                // Returns an empty string rather than null when there is no current user.
                if (User == null)
                { return ""; }
                else
                {
                    return User.CompanyId;
                }
            }
        }

        public static string RequestSwapEventId
        {
            get
            {
                // Returns "" when the session value is missing or empty. The setter stores
                // whatever it is given, including null.
                if(System.Web.HttpContext.Current.Session["requestSwapEventId"]!=null && !string.IsNullOrEmpty(System.Web.HttpContext.Current.Session["requestSwapEventId"].ToString()))
                {
                    return System.Web.HttpContext.Current.Session["requestSwapEventId"].ToString();
                }
                else
                {
                    return "";
                }

            }
            set
            {
                System.Web.HttpContext.Current.Session["requestSwapEventId"] = value;
            }
        }

        public static bool CanUserViewSchemaCheck(string schemaId)
        {
            // Both schema checks read User without a null test, unlike CompanyId, so a current
            // user must exist.
            if (User.UserLevel >= 500 && User.UserLevel != null)
                return true;

            var owners = SchemaManager.Instance.GetOwnersFromSchemaId(schemaId);
            if (owners != null)
            {
                // Grants access when any owner row's FkUserId equals the current user's pkId.
                if (owners.Count(u => u.FkUserId == User.pkId) > 0)
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Applies the same level and ownership rules as CanUserViewSchemaCheck.
        /// </summary>
        public static bool IsOwnerSchema(string schemaId)
        {
            if (User.UserLevel >= 500 && User.UserLevel != null)
                return true;

            var owners = SchemaManager.Instance.GetOwnersFromSchemaId(schemaId);
            if (owners != null)
            {
                if (owners.Count(u => u.FkUserId == User.pkId) > 0)
                    return true;
            }

            return false;
        }


    }
}
