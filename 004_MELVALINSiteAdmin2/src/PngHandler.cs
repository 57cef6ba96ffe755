/*
 * An HTTP handler that serves PNG icons embedded in the assembly, chosen by the f query parameter.
 */
using System;
using System.Web;
using System.Reflection;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
namespace MELVALIN.Site.Admin2
{
    public class PngHandler : IHttpHandler
    {

      


        /// <summary>
        /// Keeps no per-request fields, so one instance can serve many requests.
        /// </summary>
        public bool IsReusable {
            get { return true; }
        }

        /// <summary>
        /// Serves embedded icons such as "ico.add" from the resource
        /// "MELVALIN.Site.Admin2.ico.add.png". Public caching lasts two days.
        /// </summary>
        public void ProcessRequest (HttpContext context) {

           

            // Without f, nothing is written and Response.End is not called.
            if (context.Request.QueryString["f"] != null)
            {
                try
                {
                    string file = context.Request.QueryString["f"];
                    string filename=string.Format("MELVALIN.Site.Admin2.{0}.png",file);

                    Assembly cr = Assembly.GetExecutingAssembly();
            
                    MemoryStream streamTmp = new MemoryStream();
                    // An unknown name makes GetManifestResourceStream return null, and the Bitmap
                    // constructor then throws. The empty catch leaves an empty body, and
                    // Response.End still runs.
                    Bitmap bmpTmp = new Bitmap(cr.GetManifestResourceStream(filename));

                    context.Response.Clear();
                    // PNG encoding needs a seekable stream, which the response stream is not, so
                    // the image is encoded into a MemoryStream and copied out.
                    bmpTmp.Save(streamTmp, ImageFormat.Png);
                    streamTmp.WriteTo(context.Response.OutputStream);
                    streamTmp.Dispose();
                    bmpTmp.Dispose();
                    context.Response.Cache.SetMaxAge(TimeSpan.FromDays(2));
                    context.Response.Cache.SetCacheability(HttpCacheability.Public);
                    context.Response.ContentType = "image/png";
                }
                catch (Exception er)
                {
                    
                  }

                context.Response.End();
            }
        }

       
    }
}
