/*
 * Carries a signed-in web user's level, key and name in an encrypted forms-authentication cookie,
 * and restores that user as the request principal. LoginWeb calls the base Login and, on success,
 * SaveUserTicket serializes the list [Userlevel, Pkid, Username] as JSON into the ticket's user
 * data. On later requests LoadUserTicket decrypts the cookie and sets HttpContext.Current.User to
 * a new CurrentWebUser built from that list, which GetUser then casts back. A failure to write,
 * read or decrypt the ticket signs the user out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELVALIN.Serialize;
using System.Web;
using System.Web.Security;
using System.Security.Principal;
using System.Diagnostics;

namespace MELVALIN.Users
{
    public class CurrentWebUser : User, IPrincipal
    {
        private IIdentity _identity;

        public IIdentity Identity
        {
            get { return _identity; }
        }

        #region ctor()

        public CurrentWebUser(string ticketData)
        {
            // Keeps the identity that is on the request before LoadUserTicket replaces the
            // principal, so Identity still reflects the forms login; needs a live HttpContext.
            _identity = HttpContext.Current.User.Identity;

            // Deserialization sits outside the try, so malformed ticket data throws to the caller;
            // LoadUserTicket then signs the user out.
            List<object> items = JSON.DeserializeJson<List<object>>(ticketData);
            try
            {
                // Indexes must match the order SaveUserTicket writes: 0 level, 1 key, 2 name. If
                // any step throws, the fields after it stay unset and the error is only logged, so
                // a partly filled user is still built.
                this.Userlevel = (int)items[0];
                this.Pkid = items[1].ToString();
                this.Username = items[2].ToString();
            }
            catch (Exception ex)
            {
                Debug.WriteLine("#ERR MELVALIN.Users.CurrentWebUser(string ticketData) : " + ex.Message);
            }
            
        }

        /// <summary>
        /// Leaves _identity null, so Identity returns null for users built this way.
        /// </summary>
        public CurrentWebUser()
        {
        }
        #endregion ctor()

        /// <summary>
        /// Get CurrentWebUser from Cookie
        /// </summary>
        /// <returns></returns>
        public static CurrentWebUser GetUser()
        {
            // Returns null for unauthenticated requests, and also when the principal is not a
            // CurrentWebUser, because the failed cast is caught and logged.
            if (HttpContext.Current.Request.IsAuthenticated)
            {
                try
                {
                    return (CurrentWebUser)HttpContext.Current.User;
                }
                catch (Exception ex)
                {
                    Debug.WriteLine("#ERR MELVALIN.Users.CurrentWebUser.GetUser \t" + ex.Message);
                }
            }
            
            return null;
        }

        /// <summary>
        /// Used with .Login to create a cookie, when login is satisfied.
        /// Calls Login from User base class
        /// </summary>
        /// <param name="expirationInMin"></param>
        /// <param name="isPersistent"></param>
        /// <returns></returns>
        public bool LoginWeb(int expirationInMin, bool isPersistent)
        {
            // The ticket is written only when Login succeeds: version 1, name "MELVALIN.Users",
            // issued now (UTC) and expiring expirationInMin minutes later.
            bool tmp = this.Login();

            if (tmp)
                this.SaveUserTicket(1, "MELVALIN.Users", DateTime.UtcNow, DateTime.UtcNow.AddMinutes(expirationInMin), isPersistent);

            return tmp;

        }


        /// <summary>
        /// Write user data to cookie
        /// </summary>
        /// <param name="version"></param>
        /// <param name="name"></param>
        /// <param name="issuedate"></param>
        /// <param name="expiration"></param>
        /// <param name="isPersistent"></param>
        /// <returns></returns>
        public bool SaveUserTicket(int version, string name, DateTime issuedate, DateTime expiration, bool isPersistent)
        {
            bool result = true;

            try
            {
                List<object> userData = new List<object>();
                userData.Add(this.Userlevel);
                userData.Add(this.Pkid);
                userData.Add(this.Username);

                // userData was just created, so it is never null here and the JSON branch is
                // always taken.
                string ticketData = userData == null ? "" : JSON.SerializeJson(userData);

                FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(
                            version,
                            name,
                            issuedate,
                            expiration,
                            isPersistent,
                            ticketData);
                //Encrytp cookie
                string cookieStr = FormsAuthentication.Encrypt(ticket);
                
                HttpCookie cookie = new HttpCookie(FormsAuthentication.FormsCookieName, cookieStr);
                // A persistent cookie gets a fixed six-month expiry, whatever the ticket
                // expiration is; a non-persistent cookie has no Expires and lasts for the browser
                // session.
                if(isPersistent)
                    cookie.Expires = System.DateTime.Now.AddMonths(6);

                HttpContext.Current.Response.Cookies.Add(cookie);
                
                
            }
            catch (Exception)
            {
                // Any failure while building or writing the cookie clears the login and reports
                // false.
                SignOutUser();
                result = false;
            }

            return result;
        }


        public static void LoadUserTicket()
        {
            FormsAuthenticationTicket ticket = readTicket();
            // A missing or undecryptable cookie yields null and signs the user out.
            if (ticket != null)
            {
                try
                {
                    HttpContext context = HttpContext.Current;
                    context.User = new CurrentWebUser(ticket.UserData);
                }
                catch (Exception)
                {
                    SignOutUser();
                }
            }
            else
            {
                SignOutUser();
            }
        }

        private static FormsAuthenticationTicket readTicket()
        {
            FormsAuthenticationTicket ticket = null;
            HttpContext context = HttpContext.Current;
            HttpCookie cookie = null;
             string encryptedTicket = string.Empty;

            // A missing cookie becomes an empty string, which skips Decrypt and returns null.
            cookie = context.Request.Cookies[FormsAuthentication.FormsCookieName];
            encryptedTicket = cookie == null ? string.Empty : cookie.Value;

            try
            {
                if (!string.IsNullOrEmpty(encryptedTicket))
                    ticket = FormsAuthentication.Decrypt(encryptedTicket);
            }
            catch (Exception ex)
            {
                Debug.WriteLine("#ERR MELVALIN.Users.CurrentWebUser.readTicket \t" + ex.Message);
                // On a decrypt failure the user is signed out here and again by LoadUserTicket
                // when it receives null.
                SignOutUser();

            }

            return ticket;
        }

        public static void SignOutUser()
        {
            FormsAuthentication.SignOut();
        }

        public bool IsInRole(string role)
        {
            // Returns false whenever the role manager is disabled; roles are looked up by
            // Username.
            return Roles.Enabled && Roles.IsUserInRole(this.Username, role);
        }
    }
}
