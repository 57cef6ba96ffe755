/*
 * Resolves the signed-in user for the current web request and clones objects through
 * serialization. WebUser is the principal built from forms ticket data: a JSON list whose
 * positions give the level, key, user name, full name, company and an optional schema-view flag.
 * RetriveCurrentWebUser only returns a user once the request's User is a WebUser, and it caches
 * that user per request; the data access classes pass its result to DBErrorLog. A bad ticket or
 * failed cast signs the user out.
 */
namespace Ixnerix.DataAccessLayer {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Security.Principal;
	using System.Web;
	using MELVALIN.Serialize;
	using System.Web.Security;
	using System.Xml.Serialization;


	public static class Util
	{
		#region Current user from forms authentication
        /// <summary>
        /// Returns null outside a request or when unauthenticated. A failed cast means the
        /// request's User is not a WebUser; that is logged, forms authentication is signed out, and
        /// null is returned.
        /// </summary>
        public static WebUser RetriveCurrentWebUser()
        {
            try
            {
                if (System.Web.HttpContext.Current != null)
                {
                    if (System.Web.HttpContext.Current.Request.IsAuthenticated)
                    {
                        try
                        {
                            // HttpContext.Items lives for one request, so the cast and lookup
                            // happen once per request.
                            WebUser wu = System.Web.HttpContext.Current.Items["currentUser"] as WebUser;
                            if (wu == null)
                            {
                                wu = (WebUser)System.Web.HttpContext.Current.User;
                                System.Web.HttpContext.Current.Items["currentUser"] = wu;
                            }
                            return wu;
                        }
                        catch (Exception ex1)
                        {
                            DBErrorLog.Log("Ixnerix.DataAccessLayer.Util.WebUser", "RetriveCurrentWebUser0 ", ex1);
                            FormsAuthentication.SignOut();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log("Ixnerix.DataAccessLayer.Util.WebUser", "RetriveCurrentWebUser1 ", ex);
                FormsAuthentication.SignOut();
            }
            return null;
        }
		#endregion
        #region CloneEntity
        /// <summary>
        /// Deep-copies obj by writing it to a memory stream with DataContractSerializer and reading
        /// it back. Using the runtime type keeps derived members. A null obj throws at GetType.
        /// </summary>
        public static T CloneEntity<T>(T obj)
        {
            System.Runtime.Serialization.DataContractSerializer dcs = new System.Runtime.Serialization.DataContractSerializer(obj.GetType());
            System.IO.MemoryStream msXML = new System.IO.MemoryStream();
            dcs.WriteObject(msXML, obj);
            msXML.Position = 0;
            return (T)dcs.ReadObject(msXML);
        }
        #endregion

	}

	public class WebUser : tblUsers, IPrincipal
	{
		#region fields

		private List<tblUserSchemaViewMapping> _UserSchemaViewMapping;
		private IIdentity _identity;

		#endregion

		#region properties
		/// <summary>
		/// Filled from the ticket data, not from the user table.
		/// </summary>
		public string CompanyId { set; get; }
		public string FullName { set; get; }

		/// <summary>
		/// Loaded on first access through UserManager using pkId and then cached on this instance.
		/// </summary>
		public List<tblUserSchemaViewMapping> UserSchemaViewMapping
		{ get
				{
					if (_UserSchemaViewMapping == null)
					{
						UserManager userm = UserManager.Instance;
						_UserSchemaViewMapping = userm.RetriveUser(pkId).tblUserSchemaViewMapping.ToList();
					}
					return _UserSchemaViewMapping;
				}
		}
		#endregion

		#region constructors
		/// <summary>
		/// Reads the identity from the current request, so an HttpContext is required. List
		/// positions: 0 level, 1 key, 2 user name, 3 full name, 4 company. If a sixth element is
		/// absent, canViewAllSchema defaults to true. A malformed list signs the user out and
		/// leaves the fields assigned so far.
		/// </summary>
		public WebUser(string ticketData)
		{
			
			_identity = HttpContext.Current.User.Identity;
			
			List<object> list = JSON.DeserializeJson<List<object>>(ticketData);

			try
			{
				UserLevel = (int)list[0];
				pkId = list[1].ToString();
				UserName = list[2].ToString();
				FullName = list[3].ToString();
				CompanyId = list[4].ToString();
				if (list.Count > 5)
				{
					canViewAllSchema = (bool)list[5];
				}
				else
				{
					canViewAllSchema = true;
				}
			}
			catch (Exception exd)
			{
				FormsAuthentication.SignOut();
				DBErrorLog.Log("Ixnerix.DataAccessLayer.WebUser", "WebUser", exd);
			}

		}

		/// <summary>
		/// Parameterless constructor; it sets no identity or ticket fields.
		/// </summary>
		public WebUser() { }
		#endregion

		#region IPrincipal Members

		public IIdentity Identity
		{
			get { return _identity; }
		}

		public bool IsInRole(string role)
		{
			return true;
		}

		#endregion
	}
}
