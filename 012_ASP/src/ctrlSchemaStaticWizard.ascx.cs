/*
 * Prepares a schema wizard: on every load it sets the date range inputs, fixes the schema picker's
 * type and passes the object selector only those object groups and objects of the company that are
 * not internal. Two public helpers pass month and day offsets through to
 * GlobalFunctions.MilliTimeStamp.
 */
using System;
using System.Linq;
using MELVALIN;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class ctrl_schema_ctrlSchemaStaticWizard : System.Web.UI.UserControl
{
    protected ctrl_inner_ctrlTaxiSchemaPicker ctrlTaxiSchemaPicker1;
    protected System.Web.UI.HtmlControls.HtmlInputText fromDate;
    protected System.Web.UI.HtmlControls.HtmlInputText toDate;
    protected ctrl_object_ctrlObjectSelectList ctrlObjectSelectList1;
    protected ctrl_manual_ctrlManualTaxiWizard ctrlManualTaxiWizard1;
    private SchemaManager sm = SchemaManager.Instance;
    private ObjectManager om = new ObjectManager();
    /// <summary>
    /// Computed once, when the control instance is created.
    /// </summary>
    private DateTime firstdayofmonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

    protected void Page_Load(object sender, EventArgs e)
    {
        // The range ends on day 1 of the month six months after the current one, and both dates
        // are formatted in the current culture.
        toDate.Value = firstdayofmonth.AddMonths(6).ToShortDateString();
        fromDate.Value = (DateTime.Now).ToShortDateString();
        ctrlTaxiSchemaPicker1.SchemaType = "2";
        ctrlObjectSelectList1.ObjectGroup = (from g in sm.ListAllObjectGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId) where !g.isInternal select g).ToList();
        // Objects are filtered by their own group's isInternal flag, which matches the group
        // filter above.
        ctrlObjectSelectList1.ObjectList = om.GetObjectListFromCompanyId(IxbeDex.CurrentUser.CompanyId).Where(u => !u.tblObjectGroup.isInternal).ToList();
    }

    public double MilliTimeStamp(string addMonths)
    {
        return GlobalFunctions.MilliTimeStamp(addMonths);
    }

    public double MilliTimeStamp(string addMonths, string addDays)
    {
        return GlobalFunctions.MilliTimeStamp(addMonths, addDays);
    }
}
