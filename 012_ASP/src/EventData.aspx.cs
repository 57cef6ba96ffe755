/*
 * Writes every public property of the event looked up by the atiData query value straight to the
 * response, as HTML rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ixnerix.DataAccessLayer;

public partial class Admin_popups_EventData : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string eventID = Request.QueryString["atiData"];
        tblEvent tEvent = Ixnerix.BusinessLogic.SchemaManager.Instance.RetriveEvent(eventID);
        OutputPropertiesToConsole(tEvent);

    }

    public static void OutputPropertiesToConsole(object o)
    {
        OutputPropertiesToConsole(o, "");
    }

    /// <summary>
    /// Writes one div per property with its value HTML-encoded. An even/odd counter alternates a
    /// plain and a grey background. The space argument is put before each name to indent nested
    /// rows.
    /// </summary>
    public static void OutputPropertiesToConsole(object o, string space)
    {

        Type t = o.GetType();
        int i = 0;

        foreach (var p in t.GetProperties())
        {
            var value = p.GetValue(o, null);
            string encodedValue = HttpUtility.HtmlEncode(Convert.ToString(value));

            if (i % 2 == 0)
                HttpContext.Current.Response.Write(string.Format(
                                   "<div style='' class='divRow'><span style='display:inline-table;width:400px;'>{2}{0}</span> = {1}</div>",
                                   p.Name, encodedValue, space));
            else
                HttpContext.Current.Response.Write(string.Format(
                                  "<div style='background:#f1f1f1;' class='divRow'><span style='display:inline-table;width:400px;'>{2}{0}</span> = {1}</div>",
                                  p.Name, encodedValue, space));
            i++;
            // Only tblEventType is expanded, one level deep and indented. Any exception raised
            // while listing it is caught and ignored, so the remaining rows are still written.
            if (value != null && p.Name == "tblEventType")
            {
                try
                {
                    OutputPropertiesToConsole(value, "&nbsp;&nbsp;&nbsp;");
                }
                catch (Exception)
                {

                }
            }
        }
    }
}
