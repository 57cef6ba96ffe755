/*
 * Edits a company's event type templates and their extra classification rows through a crud list
 * control that shows the templates and raises add, select, update and delete events. Each request
 * rebinds the filter and classification dropdowns, restores the schema and show-all filters from
 * cookies on a first load, and reloads the list through LoadEventTypeList. Selecting fills the
 * form from a template. Updating checks the break and calls UpdateOrCreate, which inserts a new
 * template, marks an edited one custom, attaches classes parsed from Request.Form plus
 * competences, and moves upcoming events to the new id. Lazily cached properties hold the
 * template, schema and class type lists for the life of the control, so EventTypeClassification
 * and SchemaType must be set before their first read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.Administration;
using Ixnerix.BusinessLogic.TimeReport;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using System.Data;
using System.Web.UI.HtmlControls;

public partial class ctrl_schema_ctrlEditEventType : System.Web.UI.UserControl
{
    /// <summary>
    /// Every schema, template and class call goes through this one shared manager instance.
    /// </summary>
    private readonly SchemaManager sm = SchemaManager.Instance;
    /// <summary>
    /// Template length in minutes as invariant text; ClearForm resets it to "0", and selecting or
    /// saving a template sets it from TimeUnit.
    /// </summary>
    public string Min = "0";
    /// <summary>
    /// "-1" stands for no accountable; on select an empty AccountableId becomes "-1" and hides the
    /// remove option.
    /// </summary>
    public string AccountableId = "-1";
    /// <summary>
    /// Set on select only when the template has a schema, together with the hidden field
    /// hfSchemaFKId.
    /// </summary>
    public string SelectedFkSchemaId = "-1";
    /// <summary>
    /// Key of the template last loaded by the select handler; stays empty otherwise.
    /// </summary>
    public string EventTypeId = "";

    /// <summary>
    /// Filled once by GetCustomerList; while null the option list has not been built yet.
    /// </summary>
    public List<ComboBoxList> Clist;
    /// <summary>
    /// Backing fields for the lazy properties below; each is filled on first read and then reused
    /// until its setter replaces it.
    /// </summary>
    private List<tblEventType> _eventTypeList;
    private List<tblSchema> _schemaOwnerList;
    private string _schemaType;
    private List<tblSchema> _fullList;
    private int? _eventTypeClassification;
    private List<tblEventClassType> _eventClassTypesForRepeater;
    private List<tblEventClassType> _eventClassTypes;

    protected CheckBox cbShowAll;
    protected DropDownList ddlSchemas;
    protected ctrl_inner_ctrlTimePicker timePickerStart;
    protected ctrl_inner_ctrlTimePicker timePickerEnd;
    protected TextBox tbBrake;
    protected ctrl_inner_ctrlTimePicker tpBrakeStartTime;
    protected TextBox tbName;
    protected TextBox tbAlias;
    protected HtmlGenericControl divTextBox;
    protected ctrl_inner_ctrlColorPicker ctrlColorPicker1;
    protected HtmlGenericControl divColor;
    protected RadioButtonList rbBgImage;
    protected HtmlGenericControl divPattern;
    protected HtmlInputHidden hfSchemaFKId;
    protected ctrl_inner_ctrlSchemaSelectPicker ctrlSchemaSelectPicker1;
    protected HtmlGenericControl divSchemaSelect;
    protected CheckBox chkBxActive;
    protected PlaceHolder phEditEventWarning;
    protected PlaceHolder phOptionRemove;
    protected HtmlInputHidden hfAccountable;
    protected PlaceHolder phAccountable;
    protected Repeater repEventClass;
    protected DropDownList ddlEventClassTypeExtraRow1;
    protected ctrl_inner_ctrlTimePicker tbTimeStartExtraRow1;
    protected HtmlGenericControl ddlEventClassTypeExtraRow1_tbTimeStartExtraRow;
    protected ctrl_inner_ctrlTimePicker tbTimeEndExtraRow1;
    protected HtmlGenericControl ddlEventClassTypeExtraRow1_tbTimeEndExtraRow;
    protected ctrl_inner_ctrlFactorPicker tbFactorExtraRow1;
    protected HtmlGenericControl ddlEventClassTypeExtraRow1_divFactor;
    protected ctrl_inner_ctrlExportDespiteAbsencePicker cbExportExtraRow1;
    protected HtmlGenericControl ddlEventClassTypeExtraRow1_divExport;
    protected DropDownList ddlEventClassTypeExtraRow2;
    protected ctrl_inner_ctrlTimePicker tbTimeStartExtraRow2;
    protected HtmlGenericControl ddlEventClassTypeExtraRow2_tbTimeStartExtraRow;
    protected ctrl_inner_ctrlTimePicker tbTimeEndExtraRow2;
    protected HtmlGenericControl ddlEventClassTypeExtraRow2_tbTimeEndExtraRow;
    protected ctrl_inner_ctrlFactorPicker tbFactorExtraRow2;
    protected HtmlGenericControl ddlEventClassTypeExtraRow2_divFactor;
    protected ctrl_inner_ctrlExportDespiteAbsencePicker cbExportExtraRow2;
    protected HtmlGenericControl ddlEventClassTypeExtraRow2_divExport;
    protected DropDownList ddlEventClassTypeExtraRow3;
    protected ctrl_inner_ctrlTimePicker tbTimeStartExtraRow3;
    protected HtmlGenericControl ddlEventClassTypeExtraRow3_tbTimeStartExtraRow;
    protected ctrl_inner_ctrlTimePicker tbTimeEndExtraRow3;
    protected HtmlGenericControl ddlEventClassTypeExtraRow3_tbTimeEndExtraRow;
    protected ctrl_inner_ctrlFactorPicker tbFactorExtraRow3;
    protected HtmlGenericControl ddlEventClassTypeExtraRow3_divFactor;
    protected ctrl_inner_ctrlExportDespiteAbsencePicker cbExportExtraRow3;
    protected HtmlGenericControl ddlEventClassTypeExtraRow3_divExport;
    protected ctrl_competence_ctrlCompetenceComboBox ctrlCompetenceComboBox;
    protected ctrl_competence_ctrlCompetenceList ctrlCompetenceList;
    protected ctrl_manual_ctrlManualEditEventType ctrlManualEditEventType1;
    protected ctrl_templates_CtrlTemplateCrudList2 CtrlTemplateCrudList1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Set first so the bookable-item branch below can hide the section again whatever the
        // company setting is.
        phAccountable.Visible = IxbeDex.CurrentCompany.DisplayCustomerRegister;
        
        // Handlers are attached on every request, postbacks included, before the crud list needs
        // them.
        CtrlTemplateCrudList1.OnCrudAdd += CtrlTemplateCrudList1_OnCrudAdd;
        CtrlTemplateCrudList1.OnCrudDelete += CtrlTemplateCrudList1_OnCrudDelete;
        CtrlTemplateCrudList1.OnCrudSelelectItem += CtrlTemplateCrudList1_OnCrudSelelectItem;
        CtrlTemplateCrudList1.OnCrudUpdate += CtrlTemplateCrudList1_OnCrudUpdate;

        // The schema picker offers a none option and only the schemas this user may use.
        ctrlSchemaSelectPicker1.ShowOptionNone = true;
        ctrlSchemaSelectPicker1.FullList = SchemaOwnerList;

        // Bookable-item templates hide the text, schema, pattern and accountable sections;
        // UpdateOrCreate also gives them a userCount of 1.
        if (this.EventTypeClassification == (int)Ixnerix.Common.Constants.EventTypeClassification.BOOKABLE_ITEM_EVENT)
        {
            divTextBox.Visible = false;
            divSchemaSelect.Visible = false;
            divPattern.Visible = false;
            phAccountable.Visible = false;
        }

        // Binds the schema filter only while it has no items, so a selection that is already there
        // is not replaced.
        CheckToBindSchemaSortFilter();

        // The three extra-row dropdowns are rebound and reset to their placeholder on every
        // request. Posted choices are not lost, because GenerateEventClassList reads them from
        // Request.Form and not from these controls.
        BindEventClassDropDown();

        if (!IsPostBack)
        {
            // On a first load the show-all box is restored from its cookie only when the value
            // parses as a bool.
            var cbCookie = Request.Cookies.Get("cbShowAll");
            bool showAll;
            if (cbCookie != null && bool.TryParse(cbCookie.Value, out showAll)) this.cbShowAll.Checked = showAll;

            var diCookie = Request.Cookies.Get("ddlFilterEventTypesBySchema");
            // A saved schema filter is used only if that value is still among the dropdown items;
            // otherwise the filter falls back to "Alla".
            if (diCookie != null && this.ddlSchemas.Items.FindByValue(diCookie.Value) != null) this.ddlSchemas.SelectedValue = diCookie.Value;
            else this.ddlSchemas.SelectedValue = "Alla";
        }

        // Runs on every request; the schema and checkbox change handlers then reload the list a
        // second time with their own filter.
        LoadEventTypeList(ddlSchemas.SelectedValue);

        // Attached after the first load of the list, so a changed checkbox reloads the list again
        // with no schema filter.
        this.cbShowAll.CheckedChanged += cbShowAll_CheckedChanged;
    }

    private void CheckToBindSchemaSortFilter()
    {
        // Binds only when the dropdown is empty, so items already present are left as they are.
        if (ddlSchemas.Items.Count == 0)
        {
            ddlSchemas.Items.Clear();
            ddlSchemas.DataTextField = "Name";
            ddlSchemas.DataValueField = "pkId";
            ddlSchemas.DataSource = SchemaOwnerList;
            ddlSchemas.DataBind();
            // "Alla" (all schemas) goes first and "-1" goes last; FilterEventTypesBySchema reads
            // "-1" as templates with no schema.
            ddlSchemas.Items.Insert(0, new ListItem("Alla", "Alla"));
            ddlSchemas.Items.Add(new ListItem("Enbart Globala", "-1"));
        }
    }

    /// <summary>
    /// Gives each of the three extra rows the active class types, then a "-1" remove option at the
    /// end and a disabled placeholder with an empty value, selected, at the top. Both the empty
    /// value and "-1" are skipped when rows are read back from the form.
    /// </summary>
    protected void BindEventClassDropDown()
    {
        ddlEventClassTypeExtraRow1.DataTextField = "name";
        ddlEventClassTypeExtraRow1.DataValueField = "id";
        ddlEventClassTypeExtraRow1.DataSource = EventClassTypes;
        ddlEventClassTypeExtraRow1.DataBind();
        ddlEventClassTypeExtraRow1.Items.Add(new ListItem("-- Ta bort --", "-1"));
        ddlEventClassTypeExtraRow1.Items.Insert(0, new ListItem("-- Välj en klassificering --", ""));
        // The disabled attribute is written to the HTML option, so the placeholder cannot be
        // picked in the browser.
        ddlEventClassTypeExtraRow1.Items[0].Attributes.Add("disabled", "disabled");
        ddlEventClassTypeExtraRow1.SelectedIndex = 0;

        ddlEventClassTypeExtraRow2.DataTextField = "name";
        ddlEventClassTypeExtraRow2.DataValueField = "id";
        ddlEventClassTypeExtraRow2.DataSource = EventClassTypes;
        ddlEventClassTypeExtraRow2.DataBind();
        ddlEventClassTypeExtraRow2.Items.Add(new ListItem("-- Ta bort --", "-1"));
        ddlEventClassTypeExtraRow2.Items.Insert(0, new ListItem("-- Välj en klassificering --", ""));
        ddlEventClassTypeExtraRow2.Items[0].Attributes.Add("disabled", "disabled");
        ddlEventClassTypeExtraRow2.SelectedIndex = 0;

        ddlEventClassTypeExtraRow3.DataTextField = "name";
        ddlEventClassTypeExtraRow3.DataValueField = "id";
        ddlEventClassTypeExtraRow3.DataSource = EventClassTypes;
        ddlEventClassTypeExtraRow3.DataBind();
        ddlEventClassTypeExtraRow3.Items.Add(new ListItem("-- Ta bort --", "-1"));
        ddlEventClassTypeExtraRow3.Items.Insert(0, new ListItem("-- Välj en klassificering --", ""));
        ddlEventClassTypeExtraRow3.Items[0].Attributes.Add("disabled", "disabled");
        ddlEventClassTypeExtraRow3.SelectedIndex = 0;
    }

    public tblEventClass CreateEventClass(string fkEventTypeId, int fkEventClassTypeId, TimeSpan startTime, 
        TimeSpan endTime, double factor, bool export)
    {
        // Adds the current user's pkId to the call, and the manager's result is passed straight
        // back.
        return sm.CreateEventClass(fkEventTypeId, fkEventClassTypeId, startTime, endTime, ((tblUsers)IxbeDex.CurrentUser.User).pkId, factor, export);
    }

    /// <summary>
    /// Creates one event class under fkEventTypeId for each row parsed from the posted form, extra
    /// rows first. The results of the single creates are not checked, and the method returns true
    /// in every case.
    /// </summary>
    public bool CreateEventClassesForEventType(string fkEventTypeId)
    {
        List<EventClassRow> eventClassList = GenerateEventClassList();
        foreach (var eventClassRow in eventClassList)
        {
            CreateEventClass(fkEventTypeId, eventClassRow.FkEventClassType, eventClassRow.StartTime, eventClassRow.EndTime,
                eventClassRow.Factor, eventClassRow.Export);
        }
        return true;
    }

    /// <summary>
    /// Turns a flag into a CSS display value: true gives "block", false gives "none".
    /// </summary>
    public string UsesFactor(bool factor)
    {
        if (!factor)
            return "none";
        return "block";
    }

    public string Factor(double factor)
    {
        // Writes the factor in invariant form, so 1.5 is always "1.5" and never "1,5", which
        // matches the invariant parse used when rows are read back.
        return factor.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// One classification row as parsed from the form and not yet saved.
    /// </summary>
    public class EventClassRow
    {
        public int FkEventClassType { get; set; }
        public TimeSpan StartTime { get; set; }
        public TimeSpan EndTime { get; set; }
        public double Factor { get; set; }
        public bool Export { get; set; }
    }

    /// <summary>
    /// Finds the dropdown form keys that start with matchingPatternForDdl, takes the row index
    /// digit from each key, and reads that row's start, end, factor and export fields by name
    /// (field prefix + digit + extraRowHf). A row is kept only when its class type is chosen and
    /// all five values parse.
    /// </summary>
    public List<EventClassRow> GenerateEventClassListFromSavedOrExtraRows(string[] allFormKeys, string matchingPatternForDdl,
        int charIndex, string startRow, string endRow, string factorRow, string exportRow, string extraRowHf = "")
    {
        List<EventClassRow> eventClassList = new List<EventClassRow>();

        // Only the key prefix is matched here; the row digit is checked per key below.
        var ddlTypes = allFormKeys.Where(e => e.StartsWith(matchingPatternForDdl));
        
        foreach (var s in ddlTypes)
        {
            var sLen = s.Length;
            // Reads one character at charIndex from the end, so only indexes 0 to 9 are
            // recognised. With charIndex 1 the key "…$ddlEventClassTypeExtraRow2" gives a = 2, and
            // the start field becomes "tbTimeStartExtraRow2_hf".
            var lastChar = s.Substring(sLen-charIndex, 1);
            int a;
            // Keys whose character at that spot is not a digit are skipped.
            if(int.TryParse(lastChar, out a))
            {
                // A missing key gives null; when the key repeats, only the first posted value is
                // used.
                string[] ddltypeValue = Request.Form.GetValues(s);
                if (ddltypeValue != null)
                {
                    string ddlVal = ddltypeValue[0];
                    // An empty value (the placeholder) and "-1" (the remove option) give no row.
                    if (!String.IsNullOrEmpty(ddlVal) && ddlVal != "-1")
                    {
                        // Field names are bare names, not prefixed with the control path, so they
                        // must be posted under exactly these names.
                        var startId = startRow + a + extraRowHf;
                        var endId = endRow + a + extraRowHf;
                        var factorId = factorRow + a + extraRowHf;
                        var exportId = exportRow + a + extraRowHf;

                        string[] startTimeTbValue = Request.Form.GetValues(startId);
                        string[] endTimeTbValue = Request.Form.GetValues(endId);
                        string[] factorTbValue = Request.Form.GetValues(factorId);
                        string[] exportTbValue = Request.Form.GetValues(exportId);
                        string startTimeStr = "";
                        string endTimeStr = "";
                        string factorStr = "";
                        string exportStr = "";

                        // Fields that are absent or empty stay empty strings, and their TryParse
                        // below then fails.
                        if (startTimeTbValue != null && startTimeTbValue.Length > 0)
                            startTimeStr = startTimeTbValue[0];
                        if (endTimeTbValue != null && endTimeTbValue.Length > 0)
                            endTimeStr = endTimeTbValue[0];
                        if (factorTbValue != null && factorTbValue.Any())
                            factorStr = factorTbValue[0];
                        if (exportTbValue != null && exportTbValue.Any())
                            exportStr = exportTbValue[0];

                        int fkEventClassType;
                        TimeSpan tsStart, tsEnd;
                        double factor;
                        bool export;
                        // A row is dropped silently if any one field fails to parse. The factor is
                        // parsed invariantly, matching how Factor() writes it out.
                        if (int.TryParse(ddlVal, out fkEventClassType) &&
                            TimeSpan.TryParse(startTimeStr, out tsStart) &&
                            TimeSpan.TryParse(endTimeStr, out tsEnd) &&
                            double.TryParse(factorStr, NumberStyles.Float, CultureInfo.InvariantCulture, out factor) &&
                            bool.TryParse(exportStr, out export))
                        {
                            // Start and end are kept as parsed; unlike UpdateOrCreate, nothing
                            // here moves an end that falls before its start onto the next day.
                            var newClass = new EventClassRow
                            {
                                FkEventClassType = fkEventClassType,
                                EndTime = tsEnd,
                                StartTime = tsStart,
                                Factor = factor,
                                Export = export
                            };
                            eventClassList.Add(newClass);
                        }
                    }
                }
            }

        }

        return eventClassList;
    }

    /// <summary>
    /// Genererar en lista med EventClass rader med information från Request.Form så att det går hantera
    /// direkt i databasen om posten ska sparas eller inte (beroende på om det exekveras på
    /// skapa- eller uppdatera).
    /// </summary>
    /// <returns>listan med EventClass rader</returns>
    public List<EventClassRow> GenerateEventClassList()
    {
        // hämtar alla formets nyckelnamn, dvs alla formulärelementens id och namn
        string[] allKeys = Request.Form.AllKeys;

        // skapa en lista med de EventClass rad som hittas från Request.Form
        List<EventClassRow> eventClassList = new List<EventClassRow>();

        // Rows already saved come from the repEventClass items under the crud list. ClientID with
        // "_" turned into "$" matches the posted key form, so "ctl00_main_edit" becomes
        // "ctl00$main$edit". Their field names end in "_hf" followed by the digit, and the caller
        // passes 28 as the index position.
        var savedRows = GenerateEventClassListFromSavedOrExtraRows(allKeys, ClientID.Replace("_", "$") +
        "$CtrlTemplateCrudList1$repEventClass$", 28, "tbTimeStart_hf", "tbTimeEnd_hf", "tbFactor_hf", "cbExport_hf");

        // parsar alla nyckelnamn dvs varje elements id och namn
        // börjar med att leta efter alla dropdownlists som heter "ddlEventClassTypeExtraRow"
        // parsar ut det senaste tecknet i elementets namn/id som kommer att vara
        // index värdet i arrayen som accepterar form-elementets möjliga värden
        // (värden i dropdown-listan)
        var extraRows = GenerateEventClassListFromSavedOrExtraRows(allKeys, ClientID.Replace("_", "$") + "$CtrlTemplateCrudList1$ddlEventClassTypeExtraRow", 1,
            "tbTimeStartExtraRow", "tbTimeEndExtraRow", "tbFactorExtraRow", "cbExportExtraRow", "_hf");
        
        // Extra rows are added before saved rows, and CreateEventClassesForEventType creates them
        // in this order.
        if (extraRows.Count > 0)
            eventClassList.AddRange(extraRows);
        if (savedRows.Count > 0)
            eventClassList.AddRange(savedRows);

        return eventClassList;
    }

    /// <summary>
    /// Builds the HTML option list of cost centres from active project activities ("A_"), active
    /// projects ("P_") and active customers ("C_"), each value being prefix + pkId, plus a "-1"
    /// placeholder. Only the first call on an instance returns HTML; once Clist is set, every later
    /// call returns null.
    /// </summary>
    public string GetCustomerList()
    {
        string s = "";
        if (Clist == null)
        {
            Clist = new List<ComboBoxList>();
            // An activity is kept only when both its project and that project's customer are
            // active.
            var projActivities = ProjectActivityManager.Instance.ListAllByCompanyId(IxbeDex.CurrentUser.CompanyId)
                .OrderBy(c => c.tblProject.tblCustomer.customerName).ThenBy(c => c.tblProject.projectName).Where(
                    c => c.tblProject.active && c.tblProject.tblCustomer.active).ToList();
            var projects = ProjectManager.Instance.ListAllProjectsByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(c => c.tblCustomer.customerName)
                .ThenBy(c => c.projectName).Where(c => c.active && c.tblCustomer.active).ToList();
            var customers = TimeReportManager.Instance.ListAllCustomersByCompanyId(IxbeDex.CurrentUser.CompanyId).Where(c => c.active).ToList();
            
            if (customers != null)
            {
                Clist.Add(new ComboBoxList
                {
                    CPA = "-1",
                    CPAName = "-- Välj kostnadsställe --"
                });

                // Names are HTML-encoded one by one, and the " &raquo; " separators are left raw
                // so they show as arrows.
                foreach (var proj in projActivities)
                    Clist.Add(new ComboBoxList
                    {
                        CPA = "A_" + proj.pkId,
                        CPAName = HttpUtility.HtmlEncode(proj.tblProject.CustomerName) + " &raquo; " + HttpUtility.HtmlEncode(proj.tblProject.projectName) + " &raquo; " + HttpUtility.HtmlEncode(proj.activityName)
                    });

                foreach (var proj in projects)
                    Clist.Add(new ComboBoxList
                    {
                        CPA = "P_" + proj.pkId,
                        CPAName = HttpUtility.HtmlEncode(proj.CustomerName) + " &raquo; " + HttpUtility.HtmlEncode(proj.projectName)
                    });

                foreach (var cust in customers)
                    Clist.Add(new ComboBoxList
                    {
                        CPA = "C_" + cust.pkId,
                        CPAName = HttpUtility.HtmlEncode(cust.customerName)
                    });
            }
            else
                s = "<option disabled=\"disabled\">Inga projekt</option>";
            // Every entry, the placeholder included, is ordered by its encoded display text.
            // Values are attribute-encoded, while display text is added as it was built above.
            return Clist.OrderBy(e => e.CPAName).Aggregate(s,
                (current, item) => current + ("<option value=\"" + HttpUtility.HtmlAttributeEncode(item.CPA) + "\">" + item.CPAName + "</option>"));
        }
        return null;
    }

    protected void ddlSchemas_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Page_Load has already loaded the list for this value; this reload repeats it after the
        // change event.
        LoadEventTypeList(ddlSchemas.SelectedValue);
    }

    private void cbShowAll_CheckedChanged(object sender, EventArgs e)
    {
        // Passes "Alla", so this reload uses no schema filter whatever the dropdown shows, though
        // the cookie still stores the dropdown value.
        LoadEventTypeList("Alla");
    }

    private void CtrlTemplateCrudList1_OnCrudUpdate(string key)
    {
        // An invalid break stops the save before UpdateOrCreate can mark the old template custom.
        if (ValidateInputFields())
            UpdateOrCreate(key);
    }

    /// <summary>
    /// Checks only the break field: it must be non-empty and parse as an Int32. "15" passes, "1.5"
    /// and "" fail, and negative numbers pass. Errors go through GlobalFunctions and make the
    /// method return false.
    /// </summary>
    private bool ValidateInputFields()
    {
        if (tbBrake.Text.Length == 0)
        {
            GlobalFunctions.SetErrorMessage("'Inkluderad rast' saknar värde");
            return false;
        }
        else
        {
            int brake;
            if (!Int32.TryParse(tbBrake.Text, out brake))
            {
                GlobalFunctions.SetErrorMessage("'Inkluderad rast' måste vara numeriskt");
                return false;
            }
        }
        return true;
    }

    private void CtrlTemplateCrudList1_OnCrudSelelectItem(string key)
    {
        // Cleared first so fields the template does not set keep their defaults.
        ClearForm();
        // The lookup is limited to the current company; when nothing is found the form is left
        // cleared.
        var e = sm.GetEventTypeTemplate(key, IxbeDex.CurrentUser.CompanyId);
        if (e == null) return;

        // Pairs each class with its class type, the item shape that the repeater binds to.
        var eventClasses = e.tblEventClass.Select(eventClass => new EventClassWithType {EventClass = eventClass, EventClassType = eventClass.tblEventClassType}).ToList();

        EventTypeId = key;

        if (eventClasses.Any())
        {
            // The repeater is bound only when the template has classes.
            repEventClass.DataSource = eventClasses;
            repEventClass.DataBind();
        }

        phEditEventWarning.Visible = true;

        tbBrake.Text = e.BreakInMinutes.ToString();

        // Without a stored break start the picker shows "00:00".
        if (e.BreakStartTime.HasValue)
            tpBrakeStartTime.Value = e.BreakStartTime.Value.ToString();
        else tpBrakeStartTime.Value = "00:00";

        ctrlColorPicker1.Color = "#" + e.Color;
        try
        {
            // ListControl.SelectedValue throws when the value is not one of the items, so an
            // unknown pattern falls back to the second option.
            rbBgImage.SelectedValue = e.BgImage;
        }
        catch (Exception)
        {
            rbBgImage.SelectedIndex = 1;
        }

        // Name and alias are HTML-decoded before they go into the text boxes.
        tbName.Text = HttpUtility.HtmlDecode(e.Name);
        tbAlias.Text = HttpUtility.HtmlDecode(e.Alias);
        Min = e.TimeUnit.ToString(CultureInfo.InvariantCulture);
        
        if (e.TimeStart != null) timePickerStart.Value = e.TimeStart.ToString();
        if (e.TimeEnd != null) timePickerEnd.Value = e.TimeEnd.ToString();
        chkBxActive.Checked = e.isActive;

        // An empty or null accountable becomes "-1", which hides the remove option.
        AccountableId = string.IsNullOrEmpty(e.AccountableId) ? "-1" : e.AccountableId;

        if (AccountableId == "-1")
            phOptionRemove.Visible = false;
        else
            phOptionRemove.Visible = true;

        if (e.FkSchemaId != null)
            hfSchemaFKId.Value = SelectedFkSchemaId = e.FkSchemaId;

        // Errors while loading competences are logged inside that method and do not stop the
        // select.
        LoadEventCompetences(key);
    }

    private void CtrlTemplateCrudList1_OnCrudDelete(string key)
    {
        // Deletion marks the template custom, as a save does with the template it replaces.
        // The result decides whether it succeeded, and a failure is reported as the
        // template being in use on schedules.
        var compId = IxbeDex.CurrentUser.CompanyId;

        if (sm.SetEventTypeIsCustom(key, true, compId))
        {
            // The subject holds a "{0}" format placeholder together with the deleted key.
            CtrlTemplateCrudList1.LogDeleteSubject = "{0} har tagit bort schemapassmall (" + key + ")";
            CtrlTemplateCrudList1.LogDeleteMsg = "";
            // The crud list redirects only after the template was marked custom.
            CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
        }
        else
        {
            GlobalFunctions.AppendErrorMessage("Passmallen kan inte tas bort för den används på scheman. Du kan istället inaktivera den.");
        }
    }

    private void CtrlTemplateCrudList1_OnCrudAdd()
    {
        tbName.Text = "#Ny eventtype";
        ClearForm();
        // Reloads with the default "Alla", so no schema filter is applied.
        LoadEventTypeList();
    }

    /// <summary>
    /// Stores both filter settings in cookies for the next first load, then filters the cached
    /// templates: active only unless show all is checked, then by the user's rights (sorted), then
    /// by schema unless schemaId is "Alla". Each template is passed to the crud list as pkId mapped
    /// to an img tag plus its encoded label.
    /// </summary>
    private void LoadEventTypeList(string schemaId = "Alla")
    {
        Response.Cookies.Add(new HttpCookie("cbShowAll", this.cbShowAll.Checked.ToString()));
        // Stores the dropdown value, not schemaId, so a reload from the checkbox still remembers
        // the dropdown.
        Response.Cookies.Add(new HttpCookie("ddlFilterEventTypesBySchema", this.ddlSchemas.SelectedValue));

        var eventTypes = EventTypeList;
        if (!cbShowAll.Checked) eventTypes = eventTypes.Where(a => a.isActive).ToList();
        eventTypes = FilterAndSortEventTypes(eventTypes);

        if (schemaId != "Alla") eventTypes = FilterEventTypesBySchema(eventTypes, schemaId);
                
        // ToDictionary throws if two templates share a pkId.
        CtrlTemplateCrudList1.LoadCrudList(eventTypes.ToDictionary(
                k => k.pkId,
                v => GetBgImageCss(v.Color, v.BgImage) + " " + HttpUtility.HtmlEncode(v.DisplayDateLableAndName))
                , true);
    }

    /// <summary>
    /// Uppdaterar eller skapar schemapass
    /// </summary>
    /// <param name="pkId">EventTypes nyckel</param>
    protected void UpdateOrCreate(string pkId)
    {
        // A new entity is built every time; editing also goes through a create, with the old
        // template marked custom below.
        tblEventType e = new tblEventType();
        var companyId = IxbeDex.CurrentUser.CompanyId;
        var accountableId = hfAccountable.Value;
        var schemaId = hfSchemaFKId.Value;
        int brake;
        // A failed parse leaves brake and brakeStartTime at zero; the update path has already
        // checked the break.
        Int32.TryParse(tbBrake.Text, out brake);
        TimeSpan brakeStartTime;
        TimeSpan.TryParse(tpBrakeStartTime.Value, out brakeStartTime);
        e.isActive = chkBxActive.Checked;
        e.Alias = tbAlias.Text;
        
        // Removes the "#" that the select handler puts in front; when the picker returns null, the
        // default colour "2B9600" is used.
        if (ctrlColorPicker1.Color != null)
            e.Color = ctrlColorPicker1.Color.Replace("#", "");
        else e.Color = "2B9600";

        sm.SetAccountableFKs(accountableId, e);

        // Empty, "-1" and "undefined" all save the template under schema "-1".
        if (schemaId == "" || schemaId == "-1" || schemaId == "undefined")
            e.tblSchema = new tblSchema {pkId = "-1"};
        else e.tblSchema = new tblSchema { pkId = schemaId };
        
        e.tblCompany = new tblCompany {pkId = companyId};
        e.BreakInMinutes = brake;
        e.BgImage = rbBgImage.SelectedValue;

        if (this.EventTypeClassification == (int) Ixnerix.Common.Constants.EventTypeClassification.BOOKABLE_ITEM_EVENT)
            e.userCount = 1;

        var timeStart = new DateTime();
        // Times are parsed against a fixed date so only the time of day counts; a time that fails
        // to parse gives DateTime's default.
        DateTime.TryParse("2001-01-01 " + timePickerStart.Value, out timeStart);
        var timeEnd = new DateTime();
        DateTime.TryParse("2001-01-01 " + timePickerEnd.Value, out timeEnd);
        // An end at or before the start means the next day. 22:00 to 06:00 gives 480 minutes, and
        // with a 30-minute break TimeUnit is 450; 08:00 to 08:00 gives 1440.
        if (timeEnd <= timeStart) timeEnd = timeEnd.AddDays(1);
        e.TimeUnit = (int)(timeEnd - timeStart).TotalMinutes - brake;
        Min = e.TimeUnit.ToString(CultureInfo.InvariantCulture);

        // Only times of day are stored, so the day shift is dropped and an end earlier than the
        // start marks an overnight template.
        e.TimeStart = timeStart.TimeOfDay;
        e.TimeEnd = timeEnd.TimeOfDay;
        e.Name = tbName.Text;

        // With a break, the save stops with an error unless GetMatchingMinutes, given the break
        // range (start plus brake minutes) and the template range, returns exactly the break
        // length. With no break, the break start is cleared.
        if (brake > 0)
        {
            e.BreakStartTime = brakeStartTime;

            var breakRange = new TimeRange(brakeStartTime, brakeStartTime.Add(new TimeSpan(0, brake, 0)));
            var eventRange = new TimeRange(e.TimeStart.Value, e.TimeEnd.Value);

            var visibleMinutes = TimeRange.GetMatchingMinutes(breakRange, eventRange);
            if (brake != Convert.ToInt32(visibleMinutes))
            {
                GlobalFunctions.SetErrorMessage("Rasten är inte rätt placerad.<br>En del eller hela rasten är utanför passtiden.");
                // Nothing has been written yet at this point, so the edited template stays as it
                // was; Min has already been updated.
                return;
            }
        }
        else e.BreakStartTime = null;

        // Sets the classification both by an entity key on the reference and by a stub object with
        // the same pkId.
        e.tblEventTypeClassificationReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblEventTypeClassification", "pkId", EventTypeClassification);
        e.tblEventTypeClassification = new tblEventTypeClassification { pkId = EventTypeClassification };

        var isUpdate = false;
        // A non-empty key means an edit, and the old template is marked custom before the new one
        // is created.
        if (!string.IsNullOrEmpty(pkId))
        {
            isUpdate = true;
            sm.SetEventTypeIsCustom(pkId, true, companyId);
        }

        string autoGeneratedUuid = "";

        if (sm.CreateEventType(e, companyId, ref autoGeneratedUuid))
        {
            CreateEventClassesForEventType(autoGeneratedUuid);
            //Create competenses
            CompetenceManager.AddCompetencesToEventType(autoGeneratedUuid, ctrlCompetenceList.SelectedCompetencesIds);
            
            
            CtrlTemplateCrudList1.LogUpdateSubject = "{0} har updaterat schemapass " + e.DisplayDate + " (" + e.pkId + ")";
            CtrlTemplateCrudList1.LogUpdateMsg = "";
            CtrlTemplateCrudList1.UpdateSuccessDoRedirect = true;
            // Selects the newly created template in the list.
            CtrlTemplateCrudList1.SelectedValue = autoGeneratedUuid;
            // edit is reload, and the old event changes
            if (isUpdate)
                sm.UpdateEventChangeEventTypeOnAllUpcoming(autoGeneratedUuid, pkId, DateTime.Now);
        }
        else
        {
            GlobalFunctions.SetDefaultErrorMessage();
        }
    }

    /// <summary>
    /// Form defaults: first pattern option, active checked, all times "00:00", break "0".
    /// </summary>
    private void ClearForm()
    {
        tbAlias.Text = "";
        ctrlColorPicker1.ResetColorPicker();
        tbName.Text = "";
        Min = "0";
        timePickerStart.Value = "00:00";
        timePickerEnd.Value = "00:00";
        tbBrake.Text = "0";
        tpBrakeStartTime.Value = "00:00";
        rbBgImage.SelectedIndex = 0;
        chkBxActive.Checked = true;
    }

    /// <summary>
    /// Returns an HTML img tag, not CSS: a 15×15 preview from the image handler. Colour defaults to
    /// "770e0e" and pattern to "bgE0.png" when empty, and each value is URL-encoded and then
    /// attribute-encoded.
    /// </summary>
    public string GetBgImageCss(string color, string bgImage)
    {
        var maxWidth = "15"; 
        var maxHeight = "15";

        if(string.IsNullOrEmpty(color))
            color = "770e0e"; //red

        if (string.IsNullOrEmpty(bgImage))
            bgImage = "bgE0.png";

        return string.Format("<img src='static/gfx/event/img/EventImg.ashx?c={0}&p={1}&w={2}&h={3}'>",
            HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(color)),
            HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(bgImage)), maxWidth, maxHeight);
    }

    /// <summary>
    /// "-1" keeps only templates with no schema; any other value keeps templates whose FkSchemaId
    /// equals it exactly.
    /// </summary>
    private List<tblEventType> FilterEventTypesBySchema(IEnumerable<tblEventType> allTypes, string schemaId)
    {
        if (schemaId != "-1")
            return allTypes.Where(e => e.FkSchemaId == schemaId).ToList();
        return allTypes.Where(e => e.FkSchemaId == null).ToList();
    }

    /// <summary>
    /// A user with a level below 500 sees templates of schemas in SchemaOwnerList plus templates
    /// with no schema, and sees none when that list is null. A null level or a level of 500 or more
    /// sees all. Results are ordered by colour, then name, then start time.
    /// </summary>
    private List<tblEventType> FilterAndSortEventTypes(IEnumerable<tblEventType> allTypes)
    {
        var eventTypes = new List<tblEventType>();
        var un = ((tblUsers) IxbeDex.CurrentUser.User).UserLevel;
        // The lifted comparison is false for a null level, so a null level takes the else branch.
        if (un < 500 && un.HasValue)
        {
            if (SchemaOwnerList != null)
            {
                var stringList = SchemaOwnerList.Select(s => s.pkId).ToList();
                eventTypes = allTypes.Where(e => stringList.Contains(e.FkSchemaId) || e.FkSchemaId == null).OrderBy(
                    b => b.Color).ThenBy(e => e.Name).ThenBy(c => c.TimeStart).ToList();
            }
        }
        else eventTypes = allTypes.OrderBy(b => b.Color).ThenBy(e => e.Name).ThenBy(c => c.TimeStart).ToList();
        return eventTypes;
    }

    /// <summary>
    /// On first read, loads the company's templates for the current EventTypeClassification. A
    /// later change of that value does not refresh the cache unless the setter clears it.
    /// </summary>
    private List<tblEventType> EventTypeList
    {
        get
        {
            if (_eventTypeList == null)
            {
                _eventTypeList = sm.GetEventTypeTemplateFromCompanyId(IxbeDex.CurrentUser.CompanyId)
                                  .Where(e => e.FkEventTypeClassificationId == EventTypeClassification).ToList();
            }
            return _eventTypeList;
        }
        set { _eventTypeList = value; }
    }

    /// <summary>
    /// A user below level 500 gets the schemas from FullList that their ownership rows point to;
    /// anyone else gets FullList itself.
    /// </summary>
    private List<tblSchema> SchemaOwnerList
    {
        get
        {
            if (_schemaOwnerList == null)
            {
                //show only schemas owned by user level 500 (Calls database most times, but leaving for readability)
                var un =
                    ((tblUsers) IxbeDex.CurrentUser.User).UserLevel;
                if (un < 500 && un.HasValue)
                {
                    var somList =
                        sm.GetSchemasOwnedByUserId(((tblUsers) IxbeDex.CurrentUser.User).pkId);
                    // When the user owns no schemas the field stays null, so every read queries
                    // again and callers get null.
                    if (somList != null && somList.Count > 0)
                    {
                        // Ownership rows whose schema is not in FullList are dropped, so only
                        // schemas of the current SchemaType remain.
                        var schemas = somList.Where(som => FullList.Any(s => s.pkId == som.FkSchemaId)).Select(som => FullList.FirstOrDefault(s => s.pkId == som.FkSchemaId))
                            .ToList();

                        _schemaOwnerList = schemas;
                    }
                }
                else _schemaOwnerList = FullList;
            }
            return _schemaOwnerList;
        }
        set { _schemaOwnerList = value; }
    }

    /// <summary>
    /// Reads as "1" until set; it must be set before FullList is first read to have any effect.
    /// </summary>
    public string SchemaType
    {
        get
        {
            if (_schemaType == null)
            {
                _schemaType = "1";
            }
            return _schemaType;
        }
        set { _schemaType = value; }
    }

    /// <summary>
    /// The company's schemas of the current SchemaType, ordered by name and cached after the first
    /// read.
    /// </summary>
    public List<tblSchema> FullList
    {
        get
        {
            if (_fullList == null)
            {
                //Gets all schemas for company and filters out omskiftning and roterade pass
                _fullList =
                    sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId)
                      .Where(e => e.FkSchemaType == SchemaType)
                      .OrderBy(s => s.name)
                      .ToList();
            }
            return _fullList;
        }
        set { _fullList = value; }
    }

    public int EventTypeClassification
    {
        get
        {
            // An unset classification reads as 0, and that 0 is then stored.
            if (!_eventTypeClassification.HasValue) _eventTypeClassification = 0;
            return _eventTypeClassification.Value;
        }
        set { _eventTypeClassification = value; }
    }

    public List<tblEventClassType> GetEventClassTypes()
    {
        // Returns a new list, so the caller can change it without touching the cached one.
        return EventClassTypes.ToList();
    }

    /// <summary>
    /// Drops every class type named "-- Ta bort --" and adds one with id -1 at the end, so each
    /// repeater dropdown has exactly one remove option. FindAll returns a new list, so the cached
    /// EventClassTypes is not changed.
    /// </summary>
    public List<tblEventClassType> EventClassTypesForRepeater
    {
        get
        {
            if (_eventClassTypesForRepeater == null)
            {
                _eventClassTypesForRepeater = EventClassTypes.FindAll(e => e.name != "-- Ta bort --");
                _eventClassTypesForRepeater.Add(new tblEventClassType() { id = -1, name = "-- Ta bort --" }); //Lägger till som en option i dropdowns, används för att ta bort typer
            }

            return _eventClassTypesForRepeater;
        }
        set
        {
            _eventClassTypesForRepeater = value;
        }
    }

    /// <summary>
    /// Active class types, loaded once and shared by the three extra-row dropdowns and the repeater
    /// list.
    /// </summary>
    public List<tblEventClassType> EventClassTypes
    {
        get
        {
            if (_eventClassTypes == null)
                _eventClassTypes = sm.ListAllActiveEventTypeClass();
            return _eventClassTypes;
        }
        set
        {
            _eventClassTypes = value;
        }
    }

    /// <summary>
    /// Item type bound to repEventClass: a saved class together with its class type.
    /// </summary>
    class EventClassWithType
    {
        public tblEventClass EventClass { get; set; }
        public tblEventClassType EventClassType { get; set; }
    }

    #region Modularized methods
    /// <summary>
    /// Selects only the competences marked requiresCompetence, as a comma-joined id list, then
    /// rebinds the list control. Any exception is logged with pkId and not rethrown, so a failure
    /// here does not stop the template from loading.
    /// </summary>
    private void LoadEventCompetences(string pkId)
    {
        try
        {
            var comps = CompetenceManager.ListEventTypeCompetences(pkId);
            if (comps != null)
                ctrlCompetenceList.SelectedCompetencesIds = string.Join(",",
                    comps.Where(l => l.requiresCompetence).Select(l => l.fkCompetenceId));
            ctrlCompetenceList.DataBind();
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(IxbeDex.CurrentUser.User, "ctrlEditEventType", "LoadEventCompetences", ex, new object[]{pkId});
        }
    }
    #endregion
}
