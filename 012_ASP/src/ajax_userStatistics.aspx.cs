/*
 * Code-behind whose Page_Load is empty, so the page renders its markup without loading any
 * server-side data.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;

public partial class ajax_userStatistics : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
}
