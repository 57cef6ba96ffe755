/*
 * On each load, sets onAllSchemasChecked to a checked attribute when the current company's
 * defaultAbsenceOnAllSchemas is true, and to an empty string otherwise.
 */
using System;
using System.Web.SessionState;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class Ajax_V2_EventFreeDay : System.Web.UI.Page
{
    public string onAllSchemasChecked = "";

    protected System.Web.UI.HtmlControls.HtmlGenericControl divDayOff;

    #region Page Events

    protected void Page_Load(object sender, EventArgs e)
    {
        if (IxbeDex.CurrentCompany.GetCompany().defaultAbsenceOnAllSchemas)
        {
            onAllSchemasChecked = "checked='checked'";
        }
        else
        {
            onAllSchemasChecked = "";
        }
    } 

    #endregion
}
