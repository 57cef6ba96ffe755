/*
 * Lets the user list, create, edit and delete units for the current company through the shared
 * CRUD list control, whose events are wired on every load. LoadUnits fills the list ordered by
 * sortOrder and rebuilds a position dropdown with one entry per unit. Create and update read the
 * name, the alias, two time pickers and that position, then set log text and a redirect flag on
 * the list control when SchemaManager succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class ctrl_schema_ctrlEditUnit : System.Web.UI.UserControl
{
    private SchemaManager sm = SchemaManager.Instance;
    protected System.Web.UI.WebControls.TextBox tbName;
    protected System.Web.UI.WebControls.TextBox tbAlias;
    protected ctrl_inner_ctrlTimePicker ctrlTimePicker1;
    protected ctrl_inner_ctrlTimePicker ctrlTimePicker2;
    protected System.Web.UI.WebControls.DropDownList ddlSortOrder;
    protected ctrl_templates_CtrlTemplateCrudList2 CtrlTemplateCrudList1;
    /// <summary>
    /// Parsed from the s query string; it is 0 when the value is absent or not an integer.
    /// </summary>
    private int success;
    protected void Page_Load(object sender, EventArgs e)
    {
        CtrlTemplateCrudList1.OnCrudAdd += new ctrl_templates_CtrlTemplateCrudList2.onCrudAdd(CtrlTemplateCrudList1_OnCrudAdd);
        CtrlTemplateCrudList1.OnCrudDelete += new ctrl_templates_CtrlTemplateCrudList2.onCrudDelete(CtrlTemplateCrudList1_OnCrudDelete);
        CtrlTemplateCrudList1.OnCrudSelelectItem += new ctrl_templates_CtrlTemplateCrudList2.onCrudSelelectItem(CtrlTemplateCrudList1_OnCrudSelelectItem);
        CtrlTemplateCrudList1.OnCrudUpdate += new ctrl_templates_CtrlTemplateCrudList2.onCrudUpdate(CtrlTemplateCrudList1_OnCrudUpdate);
        Int32.TryParse(Request.QueryString["s"], out success);
        // Runs on every request, so the list and the position dropdown are filled before any
        // handler here reads them.
        LoadUnits();
    }

    private void LoadUnits()
    {
        List<tblUnit> units = sm.ListAllUnitsByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(u => u.sortOrder).ToList();
        Dictionary<string, string> dicUnits = units.ToDictionary(k => k.pkId, v => "<img src='static/gfx/ico/coins.png' /> " + System.Web.HttpUtility.HtmlEncode(v.name));
        CtrlTemplateCrudList1.LoadCrudList(dicUnits, true);
        // The previous index is restored after the rebuild only when it is still in range.
        // Example: three units give items 1, 2 and 3, so a posted index of 2 is kept, while an
        // index of 5 is not restored.
        int selectedSortIndex = ddlSortOrder.SelectedIndex;
        ddlSortOrder.Items.Clear();
        for (int i = 1; i < units.Count+1; i++)
            ddlSortOrder.Items.Add(i.ToString(System.Globalization.CultureInfo.InvariantCulture));
        if (selectedSortIndex >= 0 && selectedSortIndex < ddlSortOrder.Items.Count)
            ddlSortOrder.SelectedIndex = selectedSortIndex;
    }

    private void CreateUnit()
    {
        tblUnit u = new tblUnit();
        if (tbName.Text.Trim().Length == 0)
        {
            GlobalFunctions.SetErrorMessage(DictionaryManager.GetDictionary("ctrlEditUnit.tbName.valError", "sv"));
            return;
        }
        u.name = tbName.Text;
        u.alias = tbAlias.Text;
        // TimeSpan.Parse throws when the picker text is not a valid time span.
        u.DateStart = TimeSpan.Parse(ctrlTimePicker1.Value);
        u.DateEnd = TimeSpan.Parse(ctrlTimePicker2.Value);
        // The position is stored 1-based, so index 0 saves sortOrder 1.
        u.sortOrder = ddlSortOrder.SelectedIndex + 1;

        string unitId;
        // A null result is shown to the user as a duplicate-name error.
        if (sm.CreateUnit(u, out unitId) != null)
        {
            CtrlTemplateCrudList1.LogAddSubject = "{0} har skapat ekonomiskgrupp:" + u.name + " (" + unitId + ")";
            CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
            CtrlTemplateCrudList1.SelectedValue = unitId;
        }
        else
        {
            GlobalFunctions.SetErrorMessage("Ekonomiska grupper får inte ha samma namn. Var god skriv in ett nytt namn");
        }
    }

    private void UpdateUnit(string unitId)
    {
        tblUnit unit = sm.GetUnitById(unitId);
        if (unit != null)
        {
            if (tbName.Text.Trim().Length == 0)
            {
                GlobalFunctions.SetErrorMessage(DictionaryManager.GetDictionary("ctrlEditUnit.tbName.valError", "sv"));
                return;
            }

            unit.pkId = unitId;
            unit.name = tbName.Text;
            unit.alias = tbAlias.Text;
            unit.DateStart = TimeSpan.Parse(ctrlTimePicker1.Value);
            unit.DateEnd = TimeSpan.Parse(ctrlTimePicker2.Value);
            unit.sortOrder = ddlSortOrder.SelectedIndex + 1;
            if (sm.UpdateUnit(unit))
            {
                CtrlTemplateCrudList1.LogUpdateSubject = "{0} har uppdaterat ekonomiskgrupp:" + unit.name + " (" + unitId + ")";
                CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
                CtrlTemplateCrudList1.SelectedValue = unit.pkId;
            }
            else
            {
                GlobalFunctions.SetDefaultErrorMessage();
            }
        }
        else
        {
            GlobalFunctions.SetDefaultErrorMessage();
        }
    }

    private void CtrlTemplateCrudList1_OnCrudUpdate(string key)
    {
        // An empty key means the form holds a new unit.
        if (String.IsNullOrEmpty(key))
            CreateUnit();
        else
            UpdateUnit(key);
    }

    private void CtrlTemplateCrudList1_OnCrudSelelectItem(string key)
    {
        tblUnit unit = sm.GetUnitById(key);
        if (unit != null)
        {
            tbName.Text = unit.name;
            tbAlias.Text = unit.alias;
            ctrlTimePicker1.Value = unit.DateStart.ToString();
            ctrlTimePicker2.Value = unit.DateEnd.ToString();
            // Converts the stored 1-based position back to a dropdown index; a null sortOrder
            // selects the first position.
            if (unit.sortOrder != null)
                ddlSortOrder.SelectedIndex = (int)unit.sortOrder - 1;
            else
                ddlSortOrder.SelectedIndex = 0;
        }
    }

    private void CtrlTemplateCrudList1_OnCrudDelete(string key)
    {
        tblUnit unit = new tblUnit { pkId = key };

        // A failed delete shows the error message for the DELETE_UNIT system event.
        if (sm.DeleteUnit(unit))
        {
            CtrlTemplateCrudList1.LogDeleteSubject = "{0} har tagit bort ekonomiskgrupp (" + key + ")";
            CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
        }
        else
        {
            GlobalFunctions.SetExceptionErrorMessage(GlobalEnums.SystemEvents.DELETE_UNIT);
        }
    }

    private void CtrlTemplateCrudList1_OnCrudAdd()
    {
        // The placeholder name lets a save without edits pass the name check; the time pickers
        // keep their current values.
        tbName.Text = "#Ny ekonomiskgrupp";
        tbAlias.Text = "";
        LoadUnits();
    }
}
