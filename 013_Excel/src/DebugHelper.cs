/*
 * Collects debug messages for the current HTTP request and renders them as HTML into a page
 * container. Messages live in a list stored in HttpContext.Current.Items, so every call within one
 * request shares it and it starts empty on the next request. Add must run before Write in the same
 * request for its text to appear. Because the public methods carry Conditional("DEBUG"), the
 * compiler drops calls to them unless DEBUG is defined where they are called.
 */
using System.Diagnostics;
using System.Web;
using System.Collections.Generic;
using System.Text;
using System.Collections.Specialized;

public class DebugHelper
{
    public DebugHelper()
    {

    }

    /// <summary>
    /// Created lazily on first access and stored under "_DebugList" in the request's Items, so it
    /// exists only for the request that created it.
    /// </summary>
    private static List<string> DebugList
    {
        get
        {
            List<string> result = HttpContext.Current.Items["_DebugList"] as List<string>;
            if (result == null)
            {
                HttpContext.Current.Items["_DebugList"] = new List<string>();
                result = HttpContext.Current.Items["_DebugList"] as List<string>;
            }
            return result;
        }
    }

    /// <summary>
    /// When DEBUG is not defined at a call site, the call and the evaluation of its argument are
    /// removed.
    /// </summary>
    [Conditional("DEBUG")]
    public static void Add(string value)
    {
        DebugList.Add(value);
    }

    [Conditional("DEBUG")]
    public static void AddRange(StringCollection li)
    {
        int count = 0;
        if (li != null)
        {
            foreach (string storedProcedure in li)
            {
                count++;
            }
        }
    }

    [Conditional("DEBUG")]
    public static void AddRange(List<object> li)
    {

        int count = 0;

        if (li != null)
        {
            foreach (object storedProcedure in li)
            {
                count++;
            }
        }
    }

    [Conditional("DEBUG")]
    public static void AddRange(List<string> li)
    {
        int count = 0;

        if (li != null)
        {
            foreach (string storedProcedure in li)
            {
                count ++;
            }
        }
    }

    [Conditional("DEBUG")]
    public static void Write(System.Web.UI.HtmlControls.HtmlGenericControl container)
    {
        // Clearing first means an empty list leaves no stale markup, and the container is then
        // hidden.
        container.InnerHtml = "";

        if (DebugList.Count == 0)
        {
            container.Visible = false;
            return;
        }

        StringBuilder sb = new StringBuilder();

        foreach (string item in DebugList)
        {
            // Each entry is followed by a break, e.g. entries "a" and "b" render as "a<br>b<br>".
            sb.Append(item + "<br>");
        }

        // Turning off view state keeps this per-request output out of the page's view state, so it
        // is not carried into the next postback.
        container.EnableViewState = false;
        container.InnerHtml = sb.ToString();
        container.DataBind();
    }
}
