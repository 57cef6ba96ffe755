/*
 * Rewrites friendly page requests onto default.aspx at the start of each request. If the
 * lowercased file name ends in 'x' and matches a menu Url, the menu's Qstring goes first and the
 * original query after. Example: contact.aspx?a=1 with Qstring __p=3 becomes
 * ~/default.aspx?__p=3&a=1.
 */
using System;
using System.Web;
using MELVALIN.Data.XML;
using MELVALIN.Site.Structure;
using System.IO;

namespace MELVALIN.Site.Web
{
    class BeginRequestModule : IHttpModule
    {
        public void Dispose()
        {
            
        }

        public void Init(HttpApplication context)
        {
            context.BeginRequest += new EventHandler(context_BeginRequest);
        }

        private void context_BeginRequest(object sender, EventArgs e)
        {
            HttpApplication a = (HttpApplication)sender;
            // Built before the rewrite, so its site id comes from the original __s value and is
            // cached in HttpContext.Items for the rest of the request.
            SiteManager sm = new SiteManager();

            string rurl = a.Request.RawUrl.ToString();
            string qs = a.Request.QueryString.ToString();
            string localPath = a.Request.Url.LocalPath.ToLower();
            string fileName = Path.GetFileName(localPath);

            if (fileName.ToLower().EndsWith("x"))
            {
                Menu m = sm.GetMenuFromUrl(fileName);
                if (m != null)
                {
                    string defaultFile = "~/default.aspx?" + m.Qstring + "&" + qs;
                    a.Context.RewritePath(defaultFile, false);
                }
            }
        }
    }
}
