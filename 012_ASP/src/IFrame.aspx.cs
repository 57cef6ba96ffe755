/*
 * Hosts an iframe inside a dialog frame, taking its source, an optional u value, a title, a height
 * and a width from query parameters. The source is set only when IsFrameSource accepts it.
 * IsFrameSource accepts absolute http or https URIs, and relative references with no colon before
 * their first path, query or fragment delimiter.
 */
using System;

public partial class Ajax_IFrame : System.Web.UI.Page
{
    public string dialogTitle = "";
    public string frameWidth = "100px";
    public string frameHeight = "100px";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!String.IsNullOrEmpty(Request.QueryString["src"]) && IsFrameSource(Request.QueryString["src"]))
        {
            String u = "";

            if (!String.IsNullOrEmpty(Request.QueryString["u"]))
            {
                u = Request.QueryString["u"];
                this.iFrame.Attributes["src"] = Request.QueryString["src"] + "?u=" + u;

            }
            else
                this.iFrame.Attributes["src"] = Request.QueryString["src"];
        }
        if (!String.IsNullOrEmpty(Request.QueryString["dt"]))
        {
            dialogTitle = Request.QueryString["dt"];
            this.CtrlDialogFrame1.DialogTitle = dialogTitle;
        }
        if (!String.IsNullOrEmpty(Request.QueryString["h"]))
        {
            // Height and width are attribute-encoded before use; when the parameters are absent,
            // the 100px defaults remain.
            frameHeight = System.Web.HttpUtility.HtmlAttributeEncode(Request.QueryString["h"]);
        }
        if (!String.IsNullOrEmpty(Request.QueryString["w"]))
        {
            frameWidth = System.Web.HttpUtility.HtmlAttributeEncode(Request.QueryString["w"]);
        }
    }

    private static bool IsFrameSource(string src)
    {
        string s = src.Trim();
        Uri uri;
        // Text that cannot be parsed as any URI is refused outright.
        if (!Uri.TryCreate(s, UriKind.RelativeOrAbsolute, out uri))
            return false;
        if (uri.IsAbsoluteUri)
            return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
        // For relative input, any colon before the first /, ? or # means refusal. For example,
        // ../page.aspx?x=a:b passes because the first delimiter is the / at index 2 and the text
        // before it holds no colon.
        int end = s.IndexOfAny(new[] { '/', '?', '#' });
        string first = end < 0 ? s : s.Substring(0, end);
        return first.IndexOf(':') < 0;
    }

}
