/*
 * Edits the current company's rules through a CRUD list control. Page_Load subscribes to the
 * list's add, delete, select and update events on every request and reloads the list. Selecting a
 * rule fills the form through LoadItem. Saving builds a fresh tblRules from the form in
 * CreateOrUpdateRule and passes it to SchemaManager, which creates the rule or updates it
 * depending on the key. SetRuleType keeps the public display and radio strings in step with
 * whether the rule is fixed or dynamic, and every data call is scoped by
 * IxbeDex.CurrentUser.CompanyId.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class ctrl_schema_ctrlEditSchemaRules : UserControl
{

    /// <summary>
    /// Shared SchemaManager instance; every read and write in this control goes through it.
    /// </summary>
    SchemaManager sm = SchemaManager.Instance;
    String selectedId = "";
    /// <summary>
    /// Each holds either an empty string or the attribute text "checked='checked'"; only
    /// SetRuleType changes them.
    /// </summary>
    public string RBtnRuleTypeDynamic = "";
    public string RBtnRuleTypeFixed = "";
    /// <summary>
    /// Together with "none" for the fixed part, these defaults match SetRuleType(false), so the
    /// dynamic part shows until another type is set.
    /// </summary>
    private String _displayRuleTypeDynamic = "block";

    public String DisplayRuleTypeDynamic
    {
        get { return this._displayRuleTypeDynamic; }
        set { this._displayRuleTypeDynamic = value; }
    }
    private String _displayRuleTypeFixed = "none";

    public String DisplayRuleTypeFixed
    {
        get { return this._displayRuleTypeFixed; }
        set { this._displayRuleTypeFixed = value; }
    }

    /// <summary>
    /// Set when the control is created; CreateOrUpdateRule overwrites them through TryParse out
    /// parameters.
    /// </summary>
    public DateTime RuleValidFrom = DateTime.Now;
    public DateTime RuleValidTo = DateTime.Now.AddYears(1);

    protected void Page_Load(object sender, EventArgs e)
    {
        // Lägg Event inte i !isPostback
        CtrlTemplateCrudList1.OnCrudAdd += new ctrl_templates_CtrlTemplateCrudList2.onCrudAdd(CtrlTemplateCrudList1_OnCrudAdd);
        CtrlTemplateCrudList1.OnCrudDelete += new ctrl_templates_CtrlTemplateCrudList2.onCrudDelete(CtrlTemplateCrudList1_OnCrudDelete);
        CtrlTemplateCrudList1.OnCrudSelelectItem += new ctrl_templates_CtrlTemplateCrudList2.onCrudSelelectItem(CtrlTemplateCrudList1_OnCrudSelelectItem);
        CtrlTemplateCrudList1.OnCrudUpdate += new ctrl_templates_CtrlTemplateCrudList2.onCrudUpdate(CtrlTemplateCrudList1_OnCrudUpdate);
        // End of event declarations

        LoadRuleList();
    }

    /// <summary>
    /// The key is passed straight through; an empty key makes CreateOrUpdateRule create a new rule
    /// instead of updating.
    /// </summary>
    void CtrlTemplateCrudList1_OnCrudUpdate(string key)
    {
        CreateOrUpdateRule(key);
    }

    void CtrlTemplateCrudList1_OnCrudSelelectItem(string key)
    {
        // If no rule is found for this key and company, LoadItem receives null and leaves the form
        // unchanged.
        tblRules r = sm.GetRule(key, IxbeDex.CurrentUser.CompanyId);
        LoadItem(r);
    }

    void CtrlTemplateCrudList1_OnCrudDelete(string key)
    {
        // The log texts and the redirect flag are only set when the delete succeeds; a failed
        // delete sets nothing here.
        if (sm.DeleteRule(key, IxbeDex.CurrentUser.CompanyId))
        {
            // The subject keeps a {0} placeholder that this control does not fill in.
            CtrlTemplateCrudList1.LogDeleteSubject = "{0} har tagit bort regel (" + key + ")";
            CtrlTemplateCrudList1.LogDeleteMsg = "";
            CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
        }
    }

    void CtrlTemplateCrudList1_OnCrudAdd()
    {
        Clear();
        tbName.Text = "#Ny regel";
        LoadRuleList();
    }

    /// <summary>
    /// Tvingar UI update
    /// </summary>
    private void LoadRuleList()
    {
        // Keeps only rules with Priority below 2, for example 0 and 1.
        _ruleList = sm.GetAllRulesFromCompanyId(IxbeDex.CurrentUser.CompanyId).Where(r=>r.Priority < 2).ToList(); ;
        // Rules whose Alias starts with "OB" stay in _ruleList but are left out of the visible
        // list. Names are HTML-encoded because the label is raw HTML with an icon. ToDictionary
        // throws if two rules share a pkId.
        CtrlTemplateCrudList1.LoadCrudList(_ruleList.Where(e=>!e.Alias.StartsWith("OB")).ToDictionary(k => k.pkId, v => "<img src='static/gfx/ico/coins.png' /> " + System.Web.HttpUtility.HtmlEncode(v.Name)));
    }

    private void LoadItem(tblRules item)
    {
        // A null item is ignored. For the nullable day and default flags below, only values that
        // are present are applied, so a missing value leaves the checkbox as it was.
        if (item != null)
        {
            tbAlias.Text = item.Alias;
            tbCalOrder.Text = item.CalculateOrder.ToString();
            tbCompensation.Text = item.Compensation.ToString();
            tbName.Text = item.Name;

            // Times are written as strings here and read back with
            // Convert.ToDateTime(...).TimeOfDay when saving, so the format must stay parseable.
            tpTimeEnd1.Value = item.Day1DateStop.ToString();
            tpTimeEnd2.Value = item.Day2DateStop.ToString();
            tpTimeEnd3.Value = item.Day3DateStop.ToString();
            tpTimeEnd4.Value = item.Day4DateStop.ToString();
            tpTimeEnd5.Value = item.Day5DateStop.ToString();
            tpTimeEnd6.Value = item.Day6DateStop.ToString();
            tpTimeEnd7.Value = item.Day7DateStop.ToString();

            tpTimeStart1.Value = item.Day1DateStart.ToString();
            tpTimeStart2.Value = item.Day2DateStart.ToString();
            tpTimeStart3.Value = item.Day3DateStart.ToString();
            tpTimeStart4.Value = item.Day4DateStart.ToString();
            tpTimeStart5.Value = item.Day5DateStart.ToString();
            tpTimeStart6.Value = item.Day6DateStart.ToString();
            tpTimeStart7.Value = item.Day7DateStart.ToString();

            if (item.Day1Enabled.HasValue) cbDay1.Checked = item.Day1Enabled.Value;
            if (item.Day2Enabled.HasValue) cbDay2.Checked = item.Day2Enabled.Value;
            if (item.Day3Enabled.HasValue) cbDay3.Checked = item.Day3Enabled.Value;
            if (item.Day4Enabled.HasValue) cbDay4.Checked = item.Day4Enabled.Value;
            if (item.Day5Enabled.HasValue) cbDay5.Checked = item.Day5Enabled.Value;
            if (item.Day6Enabled.HasValue) cbDay6.Checked = item.Day6Enabled.Value;
            if (item.Day7Enabled.HasValue) cbDay7.Checked = item.Day7Enabled.Value;

            if (item.DefaultRule.HasValue) cbDefaultRule.Checked = item.DefaultRule.Value;

            // Short date strings depend on the current culture and are parsed back with
            // DateTime.TryParse in the same culture.
            dpValidFrom.Text = item.DateValidFrom.ToShortDateString();
            dpValidTo.Text = item.DateValidTo.ToShortDateString();

            SetRuleType(item.IsFixed);

            // Falls back to today when FixedDate is null, so the picker always has a date that
            // CreateOrUpdateRule can parse.
            tbDatePicker.Text = (item.FixedDate.HasValue) ? item.FixedDate.Value.ToShortDateString() : DateTime.Today.ToShortDateString();

            // Setting SelectedValue to a value that is not in the list throws; in that case the
            // selection is cleared.
            try { ddlCompensationType.SelectedValue = item.CompensationType.ToString(); }
            catch (Exception) { ddlCompensationType.SelectedIndex = -1; }
        }
    }

    private void CreateOrUpdateRule(String pkId)
    {
        // A new entity is built rather than the stored one being loaded, so any column not set
        // below keeps the entity default.
        tblRules rule =
            new tblRules()
            {
                pkId = pkId,
            };


        Decimal decComp = 0;
        Int32 intCalcOrder = 0;
        // A failed parse yields 0, so "abc" in the calculation order becomes 0.
        Int32.TryParse(tbCalOrder.Text, out intCalcOrder);
        Decimal.TryParse(tbCompensation.Text, out decComp);

        Int32 compType = 0;
        // An empty selection does not parse, so compType becomes 0.
        Int32.TryParse(ddlCompensationType.SelectedValue, out compType);
        rule.CalculateOrder = intCalcOrder;
        rule.Alias = tbAlias.Text;
        rule.Name = tbName.Text;
        rule.DefaultRule = cbDefaultRule.Checked;
        rule.Compensation = decComp;
        rule.CompensationType = compType;

        // Reads the raw posted radio value. "0" means dynamic and any other non-empty value means
        // fixed. If nothing is posted, IsFixed keeps its entity default. SetRuleType then makes
        // the re-rendered form show the same type.
        String ruleType = Request.Form["rbRuleType"];

        if (!String.IsNullOrEmpty(ruleType))
            if (ruleType == "0") rule.IsFixed = false;
            else rule.IsFixed = true;
        SetRuleType(rule.IsFixed);

        DateTime fixedDate;
        // A fixed rule is valid only on its single date, so both ends are set to it. An
        // unparseable date is rejected at the next step.
        if (rule.IsFixed)
        {
            if (DateTime.TryParse(tbDatePicker.Text, out fixedDate))
            {
                rule.DateValidFrom = fixedDate;
                rule.DateValidTo = fixedDate;
            }
        }
        else
        {
            // Because || short-circuits, RuleValidTo is not parsed when RuleValidFrom fails. On
            // any failure, the error is shown and nothing is saved.
            if (!DateTime.TryParse(dpValidFrom.Text, out RuleValidFrom) || !DateTime.TryParse(dpValidTo.Text, out RuleValidTo))
            {
                GlobalFunctions.SetErrorMessage("Datum kunde inte sättas korrekt. Är datum ifyllt korrekt?");
                return;
            }
            rule.DateValidFrom = RuleValidFrom;
            rule.DateValidTo = RuleValidTo;
        }

        // This runs for both rule types, so even a dynamic rule needs a parseable date in
        // tbDatePicker; Clear and LoadItem always fill it.
        if (DateTime.TryParse(tbDatePicker.Text, out fixedDate))
            rule.FixedDate = fixedDate;
        else
        {
            GlobalFunctions.SetErrorMessage("Datum kunde inte sättas korrekt. Är datum ifyllt korrekt?");
            return;
        }

        if (rule.Name.Length < 1)
        {
            GlobalFunctions.SetErrorMessage(DictionaryManager.GetDictionary("ctrlEditSchemarules.tbName.valError", "sv"));
            return;
        }

        // Compensation text that fails to parse also becomes 0 and is rejected here.
        if (rule.Compensation == 0 && rule.Compensation != null)
        {
            GlobalFunctions.SetErrorMessage(DictionaryManager.GetDictionary("ctrlEditSchemarules.tbCompensation.valError", "sv"));
            return;
        }

        // Each of the seven day blocks follows the same pattern. An enabled day parses its
        // pickers, so "08:30" is stored as 08:30:00, and Convert.ToDateTime throws on text it
        // cannot parse. A disabled day stores 00:00 for both start and stop.
        if (cbDay1.Checked)
        {
            rule.Day1Enabled = true;
            rule.Day1DateStart = Convert.ToDateTime(tpTimeStart1.Value).TimeOfDay;
            rule.Day1DateStop = Convert.ToDateTime(tpTimeEnd1.Value).TimeOfDay;
        }
        else
        {
            rule.Day1Enabled = false;
            rule.Day1DateStart = Convert.ToDateTime("00:00").TimeOfDay;
            rule.Day1DateStop = Convert.ToDateTime("00:00").TimeOfDay;
        }

        if (cbDay2.Checked)
        {
            rule.Day2Enabled = true;
            rule.Day2DateStart = Convert.ToDateTime(tpTimeStart2.Value).TimeOfDay;
            rule.Day2DateStop = Convert.ToDateTime(tpTimeEnd2.Value).TimeOfDay;
        }
        else
        {
            rule.Day2Enabled = false;
            rule.Day2DateStart = Convert.ToDateTime("00:00").TimeOfDay;
            rule.Day2DateStop = Convert.ToDateTime("00:00").TimeOfDay;
        }

        if (cbDay3.Checked)
        {
            rule.Day3Enabled = true;
            rule.Day3DateStart = Convert.ToDateTime(tpTimeStart3.Value).TimeOfDay;
            rule.Day3DateStop = Convert.ToDateTime(tpTimeEnd3.Value).TimeOfDay;
        }
        else
        {
            rule.Day3Enabled = false;
            rule.Day3DateStart = Convert.ToDateTime("00:00").TimeOfDay;
            rule.Day3DateStop = Convert.ToDateTime("00:00").TimeOfDay;
        }

        if (cbDay4.Checked)
        {
            rule.Day4Enabled = true;
            rule.Day4DateStart = Convert.ToDateTime(tpTimeStart4.Value).TimeOfDay;
            rule.Day4DateStop = Convert.ToDateTime(tpTimeEnd4.Value).TimeOfDay;
        }
        else
        {
            rule.Day4Enabled = false;
            rule.Day4DateStart = Convert.ToDateTime("00:00").TimeOfDay;
            rule.Day4DateStop = Convert.ToDateTime("00:00").TimeOfDay;
        }

        if (cbDay5.Checked)
        {
            rule.Day5Enabled = true;
            rule.Day5DateStart = Convert.ToDateTime(tpTimeStart5.Value).TimeOfDay;
            rule.Day5DateStop = Convert.ToDateTime(tpTimeEnd5.Value).TimeOfDay;
        }
        else
        {
            rule.Day5Enabled = false;
            rule.Day5DateStart = Convert.ToDateTime("00:00").TimeOfDay;
            rule.Day5DateStop = Convert.ToDateTime("00:00").TimeOfDay;
        }

        if (cbDay6.Checked)
        {
            rule.Day6Enabled = true;
            rule.Day6DateStart = Convert.ToDateTime(tpTimeStart6.Value).TimeOfDay;
            rule.Day6DateStop = Convert.ToDateTime(tpTimeEnd6.Value).TimeOfDay;
        }
        else
        {
            rule.Day6Enabled = false;
            rule.Day6DateStart = Convert.ToDateTime("00:00").TimeOfDay;
            rule.Day6DateStop = Convert.ToDateTime("00:00").TimeOfDay;
        }

        if (cbDay7.Checked)
        {
            rule.Day7Enabled = true;
            rule.Day7DateStart = Convert.ToDateTime(tpTimeStart7.Value).TimeOfDay;
            rule.Day7DateStop = Convert.ToDateTime(tpTimeEnd7.Value).TimeOfDay;
        }
        else
        {
            rule.Day7Enabled = false;
            rule.Day7DateStart = Convert.ToDateTime("00:00").TimeOfDay;
            rule.Day7DateStop = Convert.ToDateTime("00:00").TimeOfDay;
        }

        // An empty key means the rule is new. Either way, a failed call shows the default error
        // and does not set the redirect flag.
        if (rule.pkId == "")
        {
            if (sm.CreateRule(rule, IxbeDex.CurrentUser.CompanyId))
            {
                CtrlTemplateCrudList1.LogAddSubject = "{0} har skapat regel " + rule.Name;
                CtrlTemplateCrudList1.LogAddMsg = "";
                CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
            }
            else
                GlobalFunctions.SetDefaultErrorMessage();

        }
        else
        {
            if (sm.UpdateRule(rule, IxbeDex.CurrentUser.CompanyId))
            {
                CtrlTemplateCrudList1.LogUpdateSubject = "{0} har updaterat regel " + rule.Name + " (" + rule.pkId + ")";
                CtrlTemplateCrudList1.LogUpdateMsg = "";
                CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
            }
            else
                GlobalFunctions.SetDefaultErrorMessage();
        }
    }
    /// <summary>
    /// Rensar formulärets alla element
    /// </summary>
    private void Clear()
    {
        tbAlias.Text = "";
        tbCompensation.Text = "";
        tbName.Text = "";
        tpTimeEnd1.Value = "00:00";
        tpTimeEnd2.Value = "00:00";
        tpTimeEnd3.Value = "00:00";
        tpTimeEnd4.Value = "00:00";
        tpTimeEnd5.Value = "00:00";
        tpTimeEnd6.Value = "00:00";
        tpTimeEnd7.Value = "00:00";

        tpTimeStart1.Value = "00:00";
        tpTimeStart2.Value = "00:00";
        tpTimeStart3.Value = "00:00";
        tpTimeStart4.Value = "00:00";
        tpTimeStart5.Value = "00:00";
        tpTimeStart6.Value = "00:00";
        tpTimeStart7.Value = "00:00";

        cbDay1.Checked = false;
        cbDay2.Checked = false;
        cbDay3.Checked = false;
        cbDay4.Checked = false;
        cbDay5.Checked = false;
        cbDay6.Checked = false;
        cbDay7.Checked = false;

        tbCompensation.Text = "0";
        cbDefaultRule.Checked = false;

        // An index of -1 clears the selection, so a later save reads compensation type 0.
        ddlCompensationType.SelectedIndex = -1;

        tbCalOrder.Text = "0";
        tbDatePicker.Text = DateTime.Today.ToShortDateString();
        SetRuleType(false);
    }

    /// <summary>
    /// When isFixed is true, the fixed part is shown with "block", the dynamic part is hidden with
    /// "none", and the fixed radio is checked. When false, the values are reversed.
    /// </summary>
    private void SetRuleType(Boolean isFixed)
    {
        if (isFixed)
        {
            DisplayRuleTypeDynamic = "none";
            DisplayRuleTypeFixed = "block";

            RBtnRuleTypeDynamic = "";
            RBtnRuleTypeFixed = "checked='checked'";
        }
        else
        {
            DisplayRuleTypeDynamic = "block";
            DisplayRuleTypeFixed = "none";

            RBtnRuleTypeDynamic = "checked='checked'";
            RBtnRuleTypeFixed = "";
        }
    }

    /// <summary>
    /// Filled by LoadRuleList with every rule below priority 2, including those with an "OB" alias
    /// that are hidden from the list.
    /// </summary>
    private List<tblRules> _ruleList;
}
