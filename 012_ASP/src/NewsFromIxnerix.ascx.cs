/*
 * User control code-behind whose load handler is empty, so nothing runs on load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.DataAccessLayer;

public partial class ctrl_news_ctrlNewsFromIxnerix : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {        
        
    }
}
