/*
 * Code-behind for a page whose load handler is empty and sets nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Ajax_V2_ctrlSchemaType3templates : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
