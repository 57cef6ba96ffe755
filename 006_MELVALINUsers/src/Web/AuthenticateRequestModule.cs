/*
 * An HTTP module that, on AuthenticateRequest for requests already marked authenticated, replaces
 * the request principal with a CurrentWebUser restored by LoadUserTicket; other requests are left
 * untouched.
 */
using System;
using System.Web;

namespace MELVALIN.Users.Web
{
    public class AuthenticateRequestModule : IHttpModule
    {

        #region IHttpModule Members

        public void Dispose()
        {
            
        }

        public void Init(HttpApplication context)
        {
            context.AuthenticateRequest += new EventHandler(context_AuthenticateRequest);
        }

        #endregion

        void context_AuthenticateRequest(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;

            if (context.Request.IsAuthenticated)
            {
                CurrentWebUser.LoadUserTicket();
            }
        }
    }
}
