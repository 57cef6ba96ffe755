/*
 * Builds an economy report per unit for a chosen period. For each day it derives staff cost,
 * turnover, work minutes, turnover per work hour (FAT) and staff cost as a percentage of turnover,
 * split by schema and, when the company shows its customer register, by customer. Page_Load sets
 * the period and binds the unit filter. On a postback, RaisePostBackEvent reads the checked units
 * and schemas from the form and narrows the selection, then SetDate parses the period and binds
 * the repeaters. The data sources are lazily cached properties, so anything dated must first be
 * read after the period is set, and the public Get/Set helpers share mutable fields, so their
 * output depends on call order.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.Administration;
using Ixnerix.BusinessObject;
using Ixnerix.DataAccessLayer;
using MELVALIN.Serialize;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.Common;
using MELVALIN;

public partial class ctrl_reports_ctrlDynamicEconomyReport : System.Web.UI.UserControl, IPostBackEventHandler
{
    /// <summary>
    /// Period bounds, defaulted to this week's Monday and Sunday on the first request and replaced
    /// by SetDate from the text boxes. EventList, TurnOver, RuleList and DatesInPeriod read them
    /// once, on first access, and keep that result.
    /// </summary>
    public DateTime DateStart;
    public DateTime DateEnd;
    /// <summary>
    /// Set by GenerateTotalResultsFromDateList with one staff cost and one turnover value per date;
    /// while it is null GetStatsForChart yields "[]".
    /// </summary>
    public HighchartEcoStats HighchartEconomyStatisticString;
    public GooglechartEcoStats GooglechartEconomyStatisticString;
    /// <summary>
    /// The period as yyyy/MM/dd strings, and below as milliseconds since the Unix epoch in
    /// invariant culture; Page_Load builds them and SetDate rebuilds them.
    /// </summary>
    public string StartDate;
    public string EndDate;
    public string StartDateUnix;
    public string EndDateUnix;
    /// <summary>
    /// Monday of the current week; Page_Load uses it and the six days after it as the default
    /// period.
    /// </summary>
    public DateTime DMonday = GlobalFunctions.GetMondayFromDate(DateTime.Today);
    SchemaManager sm = SchemaManager.Instance;
    /// <summary>
    /// JSON arrays of the checked unit ids and schema entries, filled from the postback; they stay
    /// "[]" when nothing was posted.
    /// </summary>
    public string CheckedUnits = "[]";
    public string CheckedSchemas = "[]";
    /// <summary>
    /// Holds whichever count the plain or the multiplied helper wrote last.
    /// </summary>
    public string NumberOfSchemasInUnit = "";
    public string NumberOfCustomersInUnit = "";
    /// <summary>
    /// Row colour shared by SetCurrentWeekNumber and SetCurrentTotalWeekNumber and read by
    /// GetRowBgColor; both helpers flip it whenever the week number rises.
    /// </summary>
    public bool CellBgWhite = true;
    /// <summary>
    /// Google chart rows appended by GenerateTotalResultsFromDateList, each with a leading comma
    /// such as ",[0, 5, 10]"; GetStringStatsForGoogleChart strips the first comma.
    /// </summary>
    public string StringTest = "";
    /// <summary>
    /// "v." plus the ISO week on the first row of a week, "&amp;nbsp;" on the rows after it.
    /// </summary>
    public string CurrentWeekNumberLabel = "";
    public string CurrentTotalWeekNumberLabel = "";
    public string CurrentSortGroup;
    /// <summary>
    /// Last week number seen by the per-unit and total week helpers, 0 meaning no row yet.
    /// SetCurrentWeekToZero resets _currentWeek; _currentTotalWeek has no reset.
    /// </summary>
    private int _currentWeek = 0;
    private int _currentTotalWeek = 0;
    /// <summary>
    /// Schemas chosen per unit from the posted cbSchema values. It is empty until
    /// SetSchemaListFilter sets it, and while empty GenerateResultForUnit returns null for every
    /// unit.
    /// </summary>
    List<SelectedSchemaAndUnitList> _selectedSchemaAndUnits;
    private tblUnit _currentFilterUnit;
    /// <summary>
    /// Set by SetCurrentUnit; the per-schema and per-customer total helpers read its pkId and throw
    /// while it is null.
    /// </summary>
    private tblUnit _currentUnit;
    /// <summary>
    /// Raised by IsOwner each time access is granted by user level or owner mapping, so a schema
    /// checked twice in one request counts twice.
    /// </summary>
    public int OwnedSchemaCount;
    protected void Page_Load(object sender, EventArgs e)
    {
        // This first read fills the cache with every unit that has a schema passing IsOwner; the
        // postback filter later narrows this same cached list.
        if (UnitListWhereSchemasExist.Count < 1)
        {
            phNoUnitsInList.Visible = true;
            phUnitsExist.Visible = false;
        }

        if (IxbeDex.CurrentCompany.DisplayCustomerRegister)
        {
            liCustomerTab.Visible = true;
            phCustomerTab.Visible = true;
        }

        // First request: show the empty-list state and default the period to Monday through
        // Sunday. On postback only the placeholders change here; RaisePostBackEvent runs after
        // Load and does the parsing and binding.
        if (!Page.IsPostBack)
        {
            phEmptyList.Visible = true;
            DateStart = DMonday;
            DateEnd = DMonday.AddDays(6);
        }
        else
        {
            phEmptyList.Visible = false;
            phHasNoDates.Visible = false;
            phListLoaded.Visible = true;
        }

        // The boxes are overwritten from DateStart and DateEnd as they stand during Load.
        tbDateStart.Text = DateStart.ToString("yyyy-MM-dd");
        tbDateEnd.Text = DateEnd.ToString("yyyy-MM-dd");

        // In a custom format "/" is the culture's date separator, so a culture using "-" would
        // print dashes; Replace turns them back into slashes.
        StartDate = DateStart.ToString("yyyy/MM/dd").Replace("-", "/");
        EndDate = DateEnd.ToString("yyyy/MM/dd").Replace("-", "/");

        StartDateUnix = GetUnixTimeFromDateTime(DateStart).ToString(System.Globalization.CultureInfo.InvariantCulture);
        EndDateUnix = GetUnixTimeFromDateTime(DateEnd).ToString(System.Globalization.CultureInfo.InvariantCulture);

        // Bound now, before RaisePostBackEvent narrows UnitListWhereSchemasExist, so the filter
        // still lists every unit with schemas.
        LoadUnitListForFilter();
    }

    private void LoadData()
    {
        LoadSchemaList();
    }

    public void LoadUnitListForFilter()
    {
        repUnits2.DataSource = UnitListWhereSchemasExist;
        repUnits2.DataBind();
    }

    /// <summary>
    /// Reading ResultList runs the whole per-unit calculation; TotalResultList then sums that same
    /// cached list.
    /// </summary>
    public void LoadSchemaList()
    {
        repUnits.DataSource = ResultList;
        repUnits.DataBind();

        // The customer repeater gets the same per-unit results and uses their customerTurnover
        // lists.
        if (IxbeDex.CurrentCompany.DisplayCustomerRegister)
        {
            repCustomers.DataSource = ResultList;
            repCustomers.DataBind();
        }

        repTotal.DataSource = TotalResultList;
        repTotal.DataBind();
    }

    /// <summary>
    /// ToDictionary throws if two customers share a pkId.
    /// </summary>
    public Dictionary<string, string> GetCustomerSort()
    {
        // Only customers that have at least one event in the period are listed, plus "Övrigt".
        // The id is the key and the name the value, so two customers with the same name keep an entry each.
        return CustomerList.Where(c => c.pkId == "Övrigt" || EventList.Any(e => e.tblEventType.CustomerId == c.pkId)).ToDictionary(c => c.pkId, c => c.customerName);
    }

    /// <summary>
    /// Maps the pseudo-customer "Övrigt" to the empty string before comparing, so that group takes
    /// events whose CustomerId is empty rather than "Övrigt".
    /// </summary>
    public List<tblEvent> GetEventsBySortGroup(string tempSortGroup)
    {
        if (tempSortGroup == "Övrigt") tempSortGroup = "";

        return EventList.Where(c => c.tblEventType.CustomerId == tempSortGroup).Select(evt => evt).ToList();
    }

    /// <summary>
    /// The argument must be "command:value" with exactly one colon, e.g. "setDate:1" or
    /// "toggleAttested:true"; any other shape returns after the unit and schema filter has already
    /// been applied.
    /// </summary>
    public void RaisePostBackEvent(string eventArgument)
    {
        if (String.IsNullOrEmpty(eventArgument)) return;

        // Several checked boxes of one name arrive comma-joined; empty entries are dropped.
        string unitItems = Request.Form["cbUnit"];
        string schemaItems = Request.Form["cbSchema"];
        List<string> unitList = new List<string>();
        List<string> selectedSchemas = new List<string>();

        // With no checked unit nothing is narrowed and SelectedSchemaAndUnits stays empty, so
        // every unit yields no result; units checked without any schema end the same way.
        if (!string.IsNullOrEmpty(unitItems))
        {
            unitList.AddRange(unitItems.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));

            if (!string.IsNullOrEmpty(schemaItems))
                selectedSchemas.AddRange(schemaItems.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));

            SetSchemaAndUnitListFilter(unitList, selectedSchemas);
        }

        string[] args = eventArgument.Split(':');

        if (args.Length != 2) return;

        switch (args[0])
        {
            case "setDate":
                SetDate();
                break;
            case "toggleAttested":
                // bool.Parse accepts only "true" or "false", in any case and with surrounding
                // spaces, and throws on anything else.
                bool val = bool.Parse(args[1]);
                Session["showAttested"] = val;
                SetDate();
                break;
        }
    }

    /// <summary>
    /// Milliseconds since the Unix epoch with no time zone conversion. The cast truncates to whole
    /// seconds before the multiplication, e.g. 1.5 days after the epoch gives 129600 * 1000 =
    /// 129600000.
    /// </summary>
    public long GetUnixTimeFromDateTime(DateTime date)
    {
        DateTime unixStart = new DateTime(1970, 1, 1, 0, 0, 0);
        long unixTimeStampInTicks = (long)(date - unixStart).TotalSeconds * 1000;
        return unixTimeStampInTicks;
    }

    /// <summary>
    /// The &amp;&amp; short-circuits, so a bad start leaves DateEnd untouched; a failed TryParse
    /// sets its own field to DateTime.MinValue.
    /// </summary>
    private void SetDate()
    {
        if (DateTime.TryParse(tbDateStart.Text, out DateStart) && DateTime.TryParse(tbDateEnd.Text, out DateEnd))
        {
            tbDateStart.Text = DateStart.ToString("yyyy-MM-dd");
            tbDateEnd.Text = DateEnd.ToString("yyyy-MM-dd");
            phInvalidDate.Visible = false;
            // ToUniversalTime treats a DateTime of unspecified kind as local, so in a zone ahead
            // of UTC midnight becomes the previous day's evening and the string shows that
            // previous day.
            StartDate = DateStart.Date.ToUniversalTime().ToString("yyyy/MM/dd").Replace("-", "/");
            EndDate = DateEnd.Date.ToUniversalTime().ToString("yyyy/MM/dd").Replace("-", "/");
            StartDateUnix = GetUnixTimeFromDateTime(DateStart).ToString(System.Globalization.CultureInfo.InvariantCulture);
            EndDateUnix = GetUnixTimeFromDateTime(DateEnd).ToString(System.Globalization.CultureInfo.InvariantCulture);
            // The period-dependent caches are first read inside LoadData, so they load for the
            // dates just parsed.
            LoadData();
        }
        else
        {
            // An unparsable date hides the list and loads no data.
            phInvalidDate.Visible = true;
            phEmptyList.Visible = true;
            phHasNoDates.Visible = true;
            phListLoaded.Visible = false;
        }
    }

    public Object GetStatsForChart()
    {
        if (HighchartEconomyStatisticString != null)
        {
            return JSON.SerializeJson(HighchartEconomyStatisticString);
        }
        return "[]";
    }

    public Object GetStatsForGoogleChart()
    {
        if (GooglechartEconomyStatisticString != null)
        {
            return JSON.SerializeJson(GooglechartEconomyStatisticString);
        }
        return "[]";
    }

    /// <summary>
    /// Drops the comma in front of the first row, e.g. ",[0, 5, 10],[86400000, 6, 12]" becomes "[0,
    /// 5, 10],[86400000, 6, 12]"; with no rows it returns "[]".
    /// </summary>
    public Object GetStringStatsForGoogleChart()
    {
        string temp = "[]";
        if (!string.IsNullOrEmpty(StringTest))
        {
            temp = StringTest.Remove(0, 1);
        }
        return temp;
    }

    /// <summary>
    /// Same branches as SetCurrentWeekNumber, but with its own week field and label for the totals
    /// rows; it shares CellBgWhite with it.
    /// </summary>
    public string SetCurrentTotalWeekNumber(DateTime date)
    {
        int week;
        Int32.TryParse(GlobalFunctions.getISOWeek(date), out week);

        if (_currentTotalWeek == 0)
        {
            _currentTotalWeek = week;
            CurrentTotalWeekNumberLabel = "v." + _currentTotalWeek;
        }
        else if (week > _currentTotalWeek)
        {
            CellBgWhite = !CellBgWhite;
            _currentTotalWeek = week;
            CurrentTotalWeekNumberLabel = "v." + _currentTotalWeek;
        }
        else if (week < _currentTotalWeek)
        {
            CellBgWhite = true;
            _currentTotalWeek = week;
            CurrentTotalWeekNumberLabel = "v." + _currentTotalWeek;
        }
        else
        {
            CurrentTotalWeekNumberLabel = "&nbsp;";
        }

        return "";
    }

    /// <summary>
    /// Trace for rows Monday of week 10 through Monday of week 11: first row "v.10", next six
    /// "&amp;nbsp;", then "v.11" with CellBgWhite flipped. A lower week number, as at a year turn,
    /// resets the colour to white. A week string that does not parse counts as 0. The empty return
    /// carries nothing; the effect is on the fields.
    /// </summary>
    public string SetCurrentWeekNumber(ResultsPerDay result)
    {
        int week;
        Int32.TryParse(GlobalFunctions.getISOWeek(result.date), out week);

        if (_currentWeek == 0)
        {
            _currentWeek = week;
            CurrentWeekNumberLabel = "v." + _currentWeek;
        }
        else if (week > _currentWeek)
        {
            CellBgWhite = !CellBgWhite;
            _currentWeek = week;
            CurrentWeekNumberLabel = "v." + _currentWeek;
        }
        else if (week < _currentWeek)
        {
            CellBgWhite = true;
            _currentWeek = week;
            CurrentWeekNumberLabel = "v." + _currentWeek;
        }
        else
        {
            CurrentWeekNumberLabel = "&nbsp;";
        }

        return "";
    }

    /// <summary>
    /// Keeps the cached units whose id was checked, in their existing sortOrder, and echoes the ids
    /// as JSON. Schemas are narrowed only when at least one was posted.
    /// </summary>
    private void SetSchemaAndUnitListFilter(List<string> selectedUnits, List<string> selectedSchemas)
    {
        UnitListWhereSchemasExist = UnitListWhereSchemasExist.Where(unit => selectedUnits.Contains(unit.pkId)).ToList();
        CheckedUnits = JSON.SerializeJson(selectedUnits);

        if (selectedSchemas.Count > 0)
        {
            SetSchemaListFilter(selectedSchemas);
        }
    }

    /// <summary>
    /// Each entry has the form schemaId_unitId, e.g. "s12_u3" gives schema "s12" in unit "u3". An
    /// entry without a second part makes splitString[1] throw, and parts after the second are
    /// ignored.
    /// </summary>
    private void SetSchemaListFilter(IEnumerable<string> selectedSchemas)
    {
        List<SchemaAndUnitStringList> stringList = new List<SchemaAndUnitStringList>();
        List<SelectedSchemaAndUnitList> tempList = new List<SelectedSchemaAndUnitList>();

        // With no units left after narrowing, SelectedSchemaAndUnits is left unchanged.
        if (UnitListWhereSchemasExist.Count > 0)
        {
            stringList.AddRange(selectedSchemas.Select(item => item.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries))
                .Select(splitString => new { splitString, item = splitString[0] })
                .Select(@t => new { @t, unitId = @t.splitString[1] })
                .Select(@t => new SchemaAndUnitStringList { unitId = @t.unitId, schemaId = @t.@t.item }));

            // Grouped so each unit gets one entry holding all of its checked schemas.
            var unitGroup = stringList.GroupBy(e => e.unitId).ToList();

            // The unit is looked up in the narrowed list, so it is null when its schemas were
            // checked but the unit was not; the e.unit != null checks elsewhere skip such entries.
            // Schemas come from GenerateSchemaListFromUnitId, so posted ids outside the unit or
            // failing IsOwner drop out, and IsOwner runs again for each schema of the unit.
            tempList.AddRange(unitGroup.Select(unit => new {unit, theUnit = UnitListWhereSchemasExist.FirstOrDefault(e => e.pkId == unit.Key)}).Select(@t => new {@t, theSchemas = GenerateSchemaListFromUnitId(@t.unit.Key).Where(schema => stringList.Where(e => e.unitId == @t.unit.Key).Select(f => f.schemaId).Contains(schema.pkId)).ToList()}).Select(@t => new SelectedSchemaAndUnitList { unit = @t.@t.theUnit, schema = @t.theSchemas }));

            SelectedSchemaAndUnits = tempList;
        }

        CheckedSchemas = JSON.SerializeJson(selectedSchemas);
    }

    public List<SelectedSchemaAndUnitList> SelectedSchemaAndUnits
    {
        // Created empty on first read so callers can use Any and FirstOrDefault without a null
        // check.
        get { return _selectedSchemaAndUnits ?? (_selectedSchemaAndUnits = new List<SelectedSchemaAndUnitList>()); }
        set { _selectedSchemaAndUnits = value; }
    }

    /// <summary>
    /// Stores the unit being bound so GetCurrentFilterUnit can return its pkId to later calls.
    /// </summary>
    public string SetUnitFilterCurrentUnit(tblUnit unit)
    {
        _currentFilterUnit = unit;
        return "";
    }

    /// <summary>
    /// Returns "" until SetUnitFilterCurrentUnit has run.
    /// </summary>
    public string GetCurrentFilterUnit()
    {
        if (_currentFilterUnit != null)
            return _currentFilterUnit.pkId;
        else
            return "";
    }

    /// <summary>
    /// Must run before the GetTotal…ForUnitFrom… helpers, which filter ResultList by
    /// _currentUnit.pkId.
    /// </summary>
    public string SetCurrentUnit(ResultPerUnit resultUnit)
    {
        _currentUnit = resultUnit.unit;

        return "";
    }

    /// <summary>
    /// Makes the next SetCurrentWeekNumber call take its first-row branch, restarting labels for a
    /// new unit.
    /// </summary>
    public string SetCurrentWeekToZero()
    {
        _currentWeek = 0;

        return "";
    }

    /// <summary>
    /// One entry per unit of the narrowed list that has selected schemas, in that list's order;
    /// units without a selection return null and are dropped.
    /// </summary>
    public List<ResultPerUnit> GenerateResultList()
    {
        List<ResultPerUnit> tempList = new List<ResultPerUnit>();
        foreach (tblUnit unit in UnitListWhereSchemasExist)
        {
            ResultPerUnit result = GenerateResultForUnit(unit);
            if (result != null)
                tempList.Add(result);
        }
        return tempList;
    }

    /// <summary>
    /// When the unit has a selection, the list holds "Övrigt" plus each customer with an event in
    /// the period on one of the unit's selected schemas; without a selection it is empty.
    /// </summary>
    private List<tblCustomer> ListCustomersInUnit(tblUnit unit)
    {
        List<tblCustomer> tempCustomerList = new List<tblCustomer>();
        SelectedSchemaAndUnitList tempSchemaAndUnit = SelectedSchemaAndUnits.FirstOrDefault(e => e.unit != null && e.unit.pkId == unit.pkId);

        if (tempSchemaAndUnit != null)
        {
            List<tblSchema> tempSchemaList = tempSchemaAndUnit.schema;
            List<string> schemaIds = tempSchemaList.Select(s => s.pkId).ToList();

            tempCustomerList.AddRange(CustomerList.Where(c => c.pkId == "Övrigt" || EventList.Any(e => e.tblEventType.CustomerId == c.pkId && schemaIds.Contains(e.FkSchemaId))));
        }

        return tempCustomerList;
    }

    /// <summary>
    /// Returns null when no schema is selected for this unit.
    /// </summary>
    private ResultPerUnit GenerateResultForUnit(tblUnit unit)
    {
        if (SelectedSchemaAndUnits.Any())
        {
            SelectedSchemaAndUnitList tempSchemaAndUnit = SelectedSchemaAndUnits.FirstOrDefault(e => e.unit != null && e.unit.pkId == unit.pkId);
            if (tempSchemaAndUnit != null)
            {
                List<tblSchema> tempSchemaList = tempSchemaAndUnit.schema;
                List<tblCustomer> tempCustomerList = ListCustomersInUnit(unit);

                ResultPerUnit result = new ResultPerUnit
                {
                    unit = unit,
                    dayResult = GenerateResultListForUnitAndPeriod(tempSchemaList, unit, tempCustomerList),
                    schemasInUnit = tempSchemaList,
                    customersInUnit = tempCustomerList
                };
                return result;
            }
        }
        return null;
    }

    /// <summary>
    /// Totals for one date across all units; staffCostPercent is set by
    /// GenerateTotalResultsFromDateList. FAT is turnover per work hour, e.g. 12000 over 480 minutes
    /// gives 12000 / 480 * 60 = 1500, and 0 when there are no minutes.
    /// </summary>
    public class TotalResultListPerDay
    {
        public DateTime date;
        public decimal totalStaffCost;
        public decimal totalTurnover;
        public decimal totalWorkMinutes;
        public decimal staffCostPercent;

        public decimal FAT
        {
            get
            {
                if (totalWorkMinutes > 0)
                    return ((totalTurnover / totalWorkMinutes) * 60);

                return 0;
            }
        }
    }

    /// <summary>
    /// One unit's report: a row per date in the period, plus the schemas and customers it covers.
    /// </summary>
    public class ResultPerUnit
    {
        public tblUnit unit { get; set; }
        public List<ResultsPerDay> dayResult { get; set; }
        public List<tblSchema> schemasInUnit { get; set; }
        public List<tblCustomer> customersInUnit { get; set; }
    }

    /// <summary>
    /// One unit's figures for one date. The totals sum the schema rows only; customerTurnover is
    /// kept apart and does not feed them.
    /// </summary>
    public class ResultsPerDay
    {
        public DateTime date { get; set; }
        public List<SchemaCost> schemaTurnover { get; set; }
        public List<CustomerCost> customerTurnover { get; set; }

        public decimal totalStaffCost
        {
            get { return schemaTurnover.Sum(e => e.staffCost); }
        }

        public decimal totalTurnover
        {
            get { return schemaTurnover.Sum(e => e.turnOver); }
        }

        public decimal totalWorkMinutes
        {
            get { return schemaTurnover.Sum(e => e.workMinutes); }
        }

        public decimal FAT
        {
            get
            {
                if (totalWorkMinutes == 0)
                    return 0;

                return ((totalTurnover / totalWorkMinutes) * 60);
            }
        }

        /// <summary>
        /// 100 when there is no turnover; otherwise e.g. staff cost 3000 over turnover 12000 gives
        /// 25.
        /// </summary>
        public decimal staffCostPercent
        {
            get
            {
                if (totalTurnover == 0)
                    return 100;

                return ((totalStaffCost / totalTurnover) * 100);
            }
        }
    }

    /// <summary>
    /// The nullable backing fields make an unset value read as 0, and the first read stores that 0;
    /// SchemaCost below follows the same pattern and adds turnover.
    /// </summary>
    public class CustomerCost
    {
        public tblCustomer customer { get; set; }

        private decimal? _staffCost;
        public decimal staffCost
        {
            get
            {
                if (!_staffCost.HasValue)
                    _staffCost = 0;

                return _staffCost.Value;
            }
            set { _staffCost = value; }
        }

        private decimal? _workMinutes;
        public decimal workMinutes
        {
            get
            {
                if (!_workMinutes.HasValue)
                    _workMinutes = 0;

                return _workMinutes.Value;
            }
            set { _workMinutes = value; }
        }
    }

    public class SchemaCost
    {
        public tblSchema schema { get; set; }

        private decimal? _staffCost;
        public decimal staffCost
        {
            get
            {
                if (!_staffCost.HasValue)
                    _staffCost = 0;

                return _staffCost.Value;
            }
            set { _staffCost = value; }
        }

        private decimal? _workMinutes;
        public decimal workMinutes
        {
            get
            {
                if (!_workMinutes.HasValue)
                    _workMinutes = 0;

                return _workMinutes.Value;
            }
            set { _workMinutes = value; }
        }

        private decimal? _turnOver;
        public decimal turnOver
        {
            get
            {
                if (!_turnOver.HasValue)
                    _turnOver = 0;

                return _turnOver.Value;
            }
            set { _turnOver = value; }
        }
    }

    /// <summary>
    /// Every date gets a row even without events, so all units carry the same dates.
    /// </summary>
    private List<ResultsPerDay> GenerateResultListForUnitAndPeriod(IEnumerable<tblSchema> schemasInUnit, tblUnit unit, IEnumerable<tblCustomer> customersInUnit)
    {
        return DatesInPeriod.Select(date => new ResultsPerDay
        {
            date = date,
            schemaTurnover = GenerateCostForSchemasFromDayAndUnit(date, schemasInUnit, unit),
            customerTurnover = GenerateCostForCustomersFromDayAndUnit(date, customersInUnit, unit)
        }).ToList();
    }

    private List<CustomerCost> GenerateCostForCustomersFromDayAndUnit(DateTime date, IEnumerable<tblCustomer> customersInUnit, tblUnit unit)
    {
        return customersInUnit.Select(customer => new CustomerCost
        {
            customer = customer,
            staffCost = GenerateStaffCostFromUnitAndDayAndCustomer(date, customer, unit),
            workMinutes = GenerateWorkMinutesFromUnitAndDayAndCustomer(date, customer, unit)
        }).ToList();
    }

    private List<SchemaCost> GenerateCostForSchemasFromDayAndUnit(DateTime date, IEnumerable<tblSchema> schemasInUnit, tblUnit unit)
    {
        return schemasInUnit.Select(schema => new SchemaCost
        {
            schema = schema,
            staffCost = GenerateStaffCostFromUnitAndDayAndSchema(date, schema, unit),
            workMinutes = GenerateWorkMinutesFromUnitAndDayAndSchema(date, schema, unit),
            turnOver = GenerateTurnOverFromUnitAndDayAndSchema(date, schema, unit)
        }).ToList();
    }

    /// <summary>
    /// Narrows the cached week turnover to this unit and lets RuleHelper pick the figure for this
    /// schema and date.
    /// </summary>
    private decimal GenerateTurnOverFromUnitAndDayAndSchema(DateTime date, tblSchema schema, tblUnit unit)
    {
        decimal turnOverCost = 0;
        List<tblWeekTurnoverSchema> tempTurnOver = TurnOver.Where(e => e.FkUnitId == unit.pkId).ToList();
        turnOverCost = RuleHelper.GetTurnOverFromTurnOverListAndSchemaAndDate(tempTurnOver, schema, date);
        return turnOverCost;
    }

    /// <summary>
    /// Takes this schema's events starting on this date; date must be a midnight value since it is
    /// compared with dateStart.Date. The cost comes from RuleHelper with the cached rules and
    /// users.
    /// </summary>
    private decimal GenerateStaffCostFromUnitAndDayAndSchema(DateTime date, tblSchema schema, tblUnit unit)
    {
        decimal staffCost = 0;
        List<tblWeekTurnoverSchema> turnOverListForUnit = new List<tblWeekTurnoverSchema>();

        List<tblEvent> tempEventList = EventList.Where(e => {
                                                              if (e.dateStart.Date == date) {
                                                                  return e.FkSchemaId == schema.pkId;}
                                                              return false;}).ToList();

        RuleHelper.DayCost result = RuleHelper.GetNewRuleCostForDay(schema, date, tempEventList, RuleList, turnOverListForUnit, UserList);
        staffCost = result.TotalDayCost;
        return staffCost;
    }

    /// <summary>
    /// Like the schema version, but the events are this customer's on this date within the unit's
    /// selected schemas, and RuleHelper gets no schema. Returns 0 when the unit has no selection.
    /// </summary>
    private decimal GenerateStaffCostFromUnitAndDayAndCustomer(DateTime date, tblCustomer customer, tblUnit unit)
    {
        decimal staffCost = 0;
        List<tblWeekTurnoverSchema> turnOverListForUnit = new List<tblWeekTurnoverSchema>();

        string customerId = customer.pkId;

        SelectedSchemaAndUnitList tempSchemaAndUnit = SelectedSchemaAndUnits.FirstOrDefault(e => e.unit != null && e.unit.pkId == unit.pkId);
        if (tempSchemaAndUnit != null)
        {
            List<tblSchema> tempSchemaList = tempSchemaAndUnit.schema;
            List<string> schemaIds = tempSchemaList.Select(s => s.pkId).ToList();

            List<tblEvent> tempEventList = EventList.Where(e => {
                                                                 if (e.dateStart.Date == date && e.tblEventType.CustomerId == customerId)
                                                                 {
                                                                     return schemaIds.Contains(e.FkSchemaId);
                                                                 }
                                                                 return false;
                                                                }).ToList();

            RuleHelper.DayCost result = RuleHelper.GetNewRuleCostForDay(null, date, tempEventList, RuleList, turnOverListForUnit, UserList);
            staffCost = result.TotalDayCost;
        }
        return staffCost;
    }

    /// <summary>
    /// Work minutes are the TimeUnit sum minus the part of each set absence the employer does not
    /// pay, floored at 0; events classified 4 or 14 are left out. Example: events of 480 and 240
    /// with a 240-minute absence of which 60 cost the employer give 720 - 180 = 540.
    /// </summary>
    private decimal GenerateWorkMinutesFromUnitAndDayAndSchema(DateTime date, tblSchema schema, tblUnit unit)
    {
        decimal totalMinutes = 0;
        decimal totalAbsence = 0;
        decimal totalWork = 0;

        List<tblEvent> tempEventList = EventList.Where(e => {
                                                                if (e.FkSchemaId == schema.pkId) {
                                                                    if (e.dateStart.Date == date) {
                                                                        if (e.tblEventType.tblEventTypeClassification.pkId != 4 && e.tblEventType.tblEventTypeClassification.pkId != 14) {
                                                                                return true;
                                                                        } return false;}
                                                                    return false;}
                                                                return false;}).ToList();

        totalMinutes = tempEventList.Sum(f => f.tblEventType.TimeUnit);

        totalAbsence = tempEventList.Where(f => f.Absence != null && f.Absence.isSet).Sum(e => (e.Absence.minutes - e.Absence.minutesThatCostEmployer));

        totalWork = totalMinutes - totalAbsence;
        if (totalWork < 0)
            totalWork = 0;

        return totalWork;
    }

    /// <summary>
    /// Same calculation for one customer's events within the unit's selected schemas; unlike the
    /// schema version, classifications 4 and 14 are not excluded. Returns 0 when the unit has no
    /// selection.
    /// </summary>
    private decimal GenerateWorkMinutesFromUnitAndDayAndCustomer(DateTime date, tblCustomer customer, tblUnit unit)
    {
        decimal totalMinutes = 0;
        decimal totalAbsence = 0;
        decimal totalWork = 0;

        string customerId = customer.pkId;

        SelectedSchemaAndUnitList tempSchemaAndUnit = SelectedSchemaAndUnits.FirstOrDefault(e => e.unit != null && e.unit.pkId == unit.pkId);
        if (tempSchemaAndUnit != null)
        {
            List<tblSchema> tempSchemaList = tempSchemaAndUnit.schema;
            List<string> schemaIds = tempSchemaList.Select(s => s.pkId).ToList();

            List<tblEvent> tempEventList = EventList.Where(e => {
                                                                  if (e.tblEventType.CustomerId == customerId) {
                                                                      if (e.dateStart.Date == date) {
                                                                          return schemaIds.Contains(e.FkSchemaId);}
                                                                      return false;
                                                                  }
                                                                  return false;
                                                                }).ToList();

            totalMinutes = tempEventList.Sum(f => f.tblEventType.TimeUnit);

            totalAbsence = tempEventList.Where(f => f.Absence != null && f.Absence.isSet).Sum(e => (e.Absence.minutes - e.Absence.minutesThatCostEmployer));
        }

        totalWork = totalMinutes - totalAbsence;
        if (totalWork < 0)
            totalWork = 0;

        return totalWork;
    }

    /// <summary>
    /// Inclusive list of days: Monday to Sunday gives 6 + 1 = 7 dates, equal dates give one, and an
    /// end a whole day or more before the start gives none.
    /// </summary>
    public List<DateTime> GenerateDateListFromDates(DateTime dateStart, DateTime dateEnd)
    {
        TimeSpan difference = dateEnd - dateStart;

        int days = (int)difference.TotalDays + 1;
        List<DateTime> dateList = new List<DateTime>();
        for (int i = 0; i < days; i++)
        {
            dateList.Add(dateStart.AddDays(i));
        }
        return dateList;
    }

    /// <summary>
    /// Queries the unit's mappings again on each call, and IsOwner can raise OwnedSchemaCount for
    /// each matching schema.
    /// </summary>
    public List<tblSchema> GenerateSchemaListFromUnitId(string unitId)
    {
        /* List all sm mappings that exist for the given unitId */
        List<tblStationUnitMapping> listSum = ListSuMappings(unitId);

        /* Create a list that contain all schemas that belongs to the given unitId */
        return ListSchema.Where(s =>
                                        {
                                            // return all schemas that has the given FkStationId since each unit can have several sm mappings to differentiate schemas that belong to the same unit
                                            if (listSum.Count(x => { return x.FkStationId == s.FkStationId; }) > 0)
                                            {
                                                return IsOwner(s.pkId);
                                            }
                                            return false;
                                        }).ToList();
    }

    /// <summary>
    /// Checks in order: the company setting, a user level of 500 or more, then an owner mapping
    /// with CanSeeEconomy; only the last two raise OwnedSchemaCount. A null UserLevel fails the
    /// &gt;= test and falls through to the owner check.
    /// </summary>
    public bool IsOwner(string schemaId)
    {
        // Start by checking if the company allows users to input turnover
        if (IxbeDex.CurrentCompany.AllowTurnOverInputByUsers)
            return true;

        if (IxbeDex.CurrentUser.User.UserLevel >= 500 && IxbeDex.CurrentUser.User.UserLevel != null)
        {
            OwnedSchemaCount++;
            return true;
        }

        List<tblSchemaOwnerMapping> tempOwnerList = OwnerList(schemaId);

        if (tempOwnerList != null)
        if (tempOwnerList.Count(u => u.FkUserId == IxbeDex.CurrentUser.User.pkId && u.CanSeeEconomy) > 0)
        {
            OwnedSchemaCount++;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Builds per-date totals from ResultList and, as side effects, appends chart rows to
    /// StringTest and sets HighchartEconomyStatisticString. With an empty ResultList no rows are
    /// produced, yet the Highchart object is still set, with empty lists, when the period has a
    /// date.
    /// </summary>
    public List<TotalResultListPerDay> GenerateTotalResultsFromDateList()
    {
        List<TotalResultListPerDay> returnList = new List<TotalResultListPerDay>();
        List<decimal> staffCost = new List<decimal>();
        List<decimal> turnOver = new List<decimal>();
        List<string[]> rowData = new List<string[]>();

        // Add column headers for data
        rowData.Add(new string[] { "Datum", "StaffCost", "TurnOver" });

        foreach (DateTime dateInPeriod in DatesInPeriod)
        {
            ResultPerUnit test = ResultList.FirstOrDefault();
            if (test != null && ResultList.Count > 0 && test.dayResult != null)
            {
                // Each sum takes every unit's row for this date; the percent is the ratio of these
                // sums, 100 when turnover is 0.
                decimal totalStaffCost = ResultList.Sum(e => e.dayResult.Where(f => f.date == dateInPeriod).Sum(g => g.totalStaffCost));
                decimal totalTurnover = ResultList.Sum(e => e.dayResult.Where(f => f.date == dateInPeriod).Sum(g => g.totalTurnover));
                decimal averageStaffCostInPercent = 0;

                if (totalTurnover == 0)
                    averageStaffCostInPercent = 100;
                else
                    averageStaffCostInPercent = (totalStaffCost / totalTurnover * 100);

                returnList.Add(new TotalResultListPerDay { date = dateInPeriod, totalStaffCost = totalStaffCost, totalTurnover = totalTurnover, totalWorkMinutes = ResultList.Sum(e => e.dayResult.Where(f => f.date == dateInPeriod).Sum(g => g.totalWorkMinutes)), staffCostPercent = averageStaffCostInPercent });

                // Add data to lists so we can show economy chart
                staffCost.Add(totalStaffCost);
                turnOver.Add(totalTurnover);

                // Created to add data with correct format for google charts
                long date = GetUnixTimeFromDateTime(dateInPeriod);
                // Values are rounded with banker's rounding, e.g. 2.5 becomes 2 and 3.5 becomes 4;
                // Convert.ToInt32 throws outside the int range.
                StringTest += ",[" + date + ", " + Convert.ToInt32(Math.Round(totalStaffCost, MidpointRounding.ToEven)) + ", " + Convert.ToInt32(Math.Round(totalTurnover, MidpointRounding.ToEven)) + "]";
            }
            // Serialize data, create string to be inserted in html
            HighchartEconomyStatisticString = new HighchartEcoStats()
            {
                staffcost = staffCost,
                turnover = turnOver
            };
        }
        return returnList;
    }

    /// <summary>
    /// These accessors return the stored lists themselves, not copies.
    /// </summary>
    public List<SchemaCost> ListTurnoverForSchemaFromDayResult(ResultsPerDay resultDay)
    {
        return resultDay.schemaTurnover;
    }

    public List<CustomerCost> ListTurnoverForCustomerFromDayResult(ResultsPerDay resultDay)
    {
        return resultDay.customerTurnover;
    }

    public List<tblSchema> ListSchemasFromResultUnit(ResultPerUnit resultUnit)
    {
        return resultUnit.schemasInUnit;
    }

    public List<tblCustomer> ListCustomersFromResultUnit(ResultPerUnit resultUnit)
    {
        return resultUnit.customersInUnit;
    }

    public List<ResultsPerDay> ListDayResultsFromResultUnit(ResultPerUnit unitResult)
    {
        return unitResult.dayResult;
    }

    /// <summary>
    /// Sum over all units for one date; the same figure as the matching TotalResultList row.
    /// </summary>
    public decimal GetTotalStaffCostFromResultListForDate(DateTime date)
    {
        return ResultList.Sum(e => e.dayResult.Where(f => f.date == date).Sum(g => g.totalStaffCost));
    }

    public DateTime GetDateFromTotalResultListPerDay(TotalResultListPerDay totRedDayItem)
    {
        return (totRedDayItem.date);
    }


    /// <summary>
    /// {0:N0} prints a whole number with the current culture's group separators, e.g. 1234567.6 as
    /// 1,234,568 under an English culture.
    /// </summary>
    public string GetStaffCostFromTotalResultListPerDay(TotalResultListPerDay totRedDayItem)
    {
        return string.Format("{0:N0}", (totRedDayItem.totalStaffCost));
    }

    public string GetTurnoverFromTotalResultListPerDay(TotalResultListPerDay totRedDayItem)
    {
        return string.Format("{0:N0}", (totRedDayItem.totalTurnover));
    }

    /// <summary>
    /// Minutes shown as hours with at most two decimals, e.g. 90 minutes as 1.5.
    /// </summary>
    public string GetWorkHoursFromTotalResultListPerDay(TotalResultListPerDay totRedDayItem)
    {
        return string.Format("{0:0.##}", (totRedDayItem.totalWorkMinutes / 60));
    }

    public string GetFatFromTotalResultListPerDay(TotalResultListPerDay totRedDayItem)
    {
        return string.Format("{0:N0}", (totRedDayItem.FAT));
    }

    public string GetAverageStaffCostFromTotalResultListPerDay(TotalResultListPerDay totRedDayItem)
    {
        return string.Format("{0:0.##}%", (totRedDayItem.staffCostPercent));
    }

    public string GetTotalStaffCostFromTotalResultList()
    {
        decimal staffCost = TotalResultList.Sum(e => e.totalStaffCost);
        return string.Format("{0:N0}", staffCost);
    }

    public string GetTotalTurnoverFromTotalResultList()
    {
        decimal temp = 0;
        temp = TotalResultList.Sum(e => e.totalTurnover);
        return string.Format("{0:N0}", temp);
    }

    public string GetTotalWorkHoursFromTotalResultList()
    {
        decimal totalWorkHours = 0;
        totalWorkHours = TotalResultList.Sum(e => e.totalWorkMinutes);
        return string.Format("{0:0.##}", (totalWorkHours / 60));
    }

    /// <summary>
    /// Plain mean of the daily FAT values, not total turnover over total hours, e.g. days of 1500
    /// and 0 give 750. An empty list divides by 1 and shows 0.
    /// </summary>
    public string GetTotalFatFromTotalResultList()
    {
        decimal fat = TotalResultList.Sum(e => e.FAT);
        int count = TotalResultList.Count();
        if (count == 0)
            count = 1;
        decimal averageFat = fat / count;
        return string.Format("{0:N0}", averageFat);
    }

    /// <summary>
    /// Ratio of the period totals, not the mean of daily percents: 1000/2000 and 0/8000 give 1000 /
    /// 10000 = 10%, not 25%.
    /// </summary>
    public string GetTotalAverageStaffCostFromTotalResultList()
    {
        decimal totalTurnOver = TotalResultList.Sum(e => e.totalTurnover);
        decimal totalStaffCost = TotalResultList.Sum(e => e.totalStaffCost);
        decimal averageStaffCostPercent;

        if (totalTurnOver == 0)
            averageStaffCostPercent = 100;
        else
            averageStaffCostPercent = (totalStaffCost / totalTurnOver * 100);

        return string.Format("{0:0.##}%", averageStaffCostPercent);
    }

    public string GetRowBgColor()
    {
        if (CellBgWhite)
            return "bgWhite";
        return "bgGray";
    }

    /// <summary>
    /// Also stores the count in NumberOfSchemasInUnit, replacing what the TimesThree helper wrote.
    /// </summary>
    public string GetNumberOfSchemasFromUnitId(ResultPerUnit result)
    {
        NumberOfSchemasInUnit = result.schemasInUnit.Count().ToString(System.Globalization.CultureInfo.InvariantCulture);
        return NumberOfSchemasInUnit;
    }

    public string GetNumberOfCustomersFromUnitId(ResultPerUnit result)
    {
        NumberOfCustomersInUnit = result.customersInUnit.Count().ToString(System.Globalization.CultureInfo.InvariantCulture);
        return NumberOfCustomersInUnit;
    }

    public string GetTurnOverFromSchemaCost(SchemaCost schemaCost)
    {
        return string.Format("{0:N0}", (schemaCost.turnOver));
    }

    public string GetWorkHoursFromSchemaCost(SchemaCost schemaCost)
    {
        return string.Format("{0:0.##}", ((schemaCost.workMinutes) / 60));
    }

    public string GetWorkHoursFromCustomerCost(CustomerCost customerCost)
    {
        return string.Format("{0:0.##}", ((customerCost.workMinutes) / 60));
    }

    public string GetStaffCostFromSchemaCost(SchemaCost schemaCost)
    {
        return string.Format("{0:N0}", (schemaCost.staffCost));
    }

    public string GetStaffCostFromCustomerCost(CustomerCost customerCost)
    {
        return string.Format("{0:N0}", (customerCost.staffCost));
    }

    public string GetUnitName(ResultPerUnit result)
    {
        return result.unit.alias;
    }

    public string GetDateFromDayResult(ResultsPerDay dayResult)
    {
        return dayResult.date.ToString("yyyy-MM-dd");
    }

    public string GetTotalStaffCostForUnitFromDay(ResultsPerDay resultDay)
    {
        return string.Format("{0:N0}", (resultDay.totalStaffCost));
    }

    public string GetTotalTurnoverForUnitFromDay(ResultsPerDay resultDay)
    {
        return string.Format("{0:N0}", (resultDay.totalTurnover));
    }

    public string GetTotalWorkHourForUnitFromDay(ResultsPerDay resultDay)
    {
        return string.Format("{0:0.##}", (resultDay.totalWorkMinutes / 60));
    }

    public string GetFatForUnitFromDay(ResultsPerDay resultDay)
    {
        return string.Format("{0:N0}", (resultDay.FAT));
    }

    public string GetStaffCostForUnitFromDayInPercent(ResultsPerDay resultDay)
    {
        return string.Format("{0:0.##}%", resultDay.staffCostPercent);
    }

    /// <summary>
    /// Sums this schema's work minutes over every day of the unit set by SetCurrentUnit and shows
    /// them as hours.
    /// </summary>
    public string GetTotalWorkHourForUnitFromSchema(tblSchema schema)
    {
        decimal workHour = ResultList.Where(u => u.unit.pkId == _currentUnit.pkId).Sum(e => e.dayResult.Sum(f => f.schemaTurnover.Where(k => k.schema.pkId == schema.pkId).Sum(l => l.workMinutes)));
        return string.Format("{0:0.##}", (workHour / 60));
    }

    /// <summary>
    /// Matched by customer id, so "Övrigt" sums the pseudo-customer's own rows.
    /// </summary>
    public string GetTotalWorkHourForUnitFromCustomer(tblCustomer customer)
    {
        string customerId = customer.pkId;
        decimal workHour = ResultList.Where(u => u.unit.pkId == _currentUnit.pkId).Sum(e => e.dayResult.Sum(f => f.customerTurnover.Where(k => k.customer.pkId == customerId).Sum(l => l.workMinutes)));
        return string.Format("{0:0.##}", (workHour / 60));
    }

    public string GetTotalStaffCostForUnitFromSchema(tblSchema schema)
    {
        decimal temp = ResultList.Where(u => u.unit.pkId == _currentUnit.pkId).Sum(e => e.dayResult.Sum(f => f.schemaTurnover.Where(k => k.schema.pkId == schema.pkId).Sum(l => l.staffCost)));
        return string.Format("{0:N0}", temp);
    }

    public string GetTotalStaffCostForUnitFromCustomer(tblCustomer customer)
    {
        string customerId = customer.pkId;
        decimal temp = ResultList.Where(u => u.unit.pkId == _currentUnit.pkId).Sum(e => e.dayResult.Sum(f => f.customerTurnover.Where(k => k.customer.pkId == customerId).Sum(l => l.staffCost)));
        return string.Format("{0:N0}", temp);
    }

    public string GetTotalTurnOverForUnitFromSchema(tblSchema schema)
    {
        decimal temp = ResultList.Where(u => u.unit.pkId == _currentUnit.pkId).Sum(e => e.dayResult.Sum(f => f.schemaTurnover.Where(k => k.schema.pkId == schema.pkId).Sum(l => l.turnOver)));
        return string.Format("{0:N0}", temp);
    }

    public string GetTotalHoursForUnit(ResultPerUnit resultUnit)
    {
        decimal sumResult = resultUnit.dayResult.Sum(e => e.totalWorkMinutes);
        return string.Format("{0:0.##}", (sumResult / 60));
    }

    public string GetTotalStaffCostForUnit(ResultPerUnit resultUnit)
    {
        decimal sumResult = resultUnit.dayResult.Sum(e => e.totalStaffCost);
        return string.Format("{0:N0}", sumResult);
    }

    public string GetTotalTurnOverForUnit(ResultPerUnit resultUnit)
    {
        decimal sumResult = resultUnit.dayResult.Sum(e => e.totalTurnover);
        return string.Format("{0:N0}", sumResult);
    }

    /// <summary>
    /// Unweighted mean of the unit's daily FAT; days without work add 0 and still count.
    /// </summary>
    public string GetAverageFatForUnit(ResultPerUnit resultUnit)
    {
        int count = resultUnit.dayResult.Count();
        if (count == 0)
            count = 1;
        decimal sumResult = resultUnit.dayResult.Sum(e => e.FAT);
        decimal averageFat = sumResult / count;
        return string.Format("{0:N0}", averageFat);
    }

    /// <summary>
    /// "100%" without turnover; otherwise the ratio of the unit's totals.
    /// </summary>
    public string GetAverageStaffCostInPercentForUnit(ResultPerUnit resultUnit)
    {
        decimal staffCost = resultUnit.dayResult.Sum(e => e.totalStaffCost);
        decimal turnOver = resultUnit.dayResult.Sum(e => e.totalTurnover);

        if (turnOver == 0)
            return "100%";

        decimal staffCostPercent = (staffCost / turnOver) * 100;
        return string.Format("{0:0.##}%", staffCostPercent);
    }

    /// <summary>
    /// Count times three, e.g. 4 schemas give "12"; also overwrites NumberOfSchemasInUnit.
    /// </summary>
    public string GetNumberOfSchemasFromUnitIdTimesThree(ResultPerUnit result)
    {
        NumberOfSchemasInUnit = (result.schemasInUnit.Count() * 3).ToString(System.Globalization.CultureInfo.InvariantCulture);
        return NumberOfSchemasInUnit;
    }

    /// <summary>
    /// Count times two; also overwrites NumberOfCustomersInUnit.
    /// </summary>
    public string GetNumberOfCustomersFromUnitIdTimesTwo(ResultPerUnit result)
    {
        NumberOfCustomersInUnit = (result.customersInUnit.Count() * 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
        return NumberOfCustomersInUnit;
    }

    private List<tblCustomer> _customerList;
    /// <summary>
    /// Company customers sorted by name, with "Övrigt" ("Ej specificerat") appended after sorting
    /// so it comes last.
    /// </summary>
    public List<tblCustomer> CustomerList
    {
        get
        {
            if (_customerList == null)
            {
                _customerList = CustomerManager.Instance.ListAllCustomersByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(c => c.customerName).ToList();
                _customerList.Add(new tblCustomer { pkId = "Övrigt", customerName = "Ej specificerat" });
            }
            return _customerList;
        }
    }

    private List<TotalResultListPerDay> _totalResultList;
    public List<TotalResultListPerDay> TotalResultList
    {
        // Computed once from ResultList on first read, so reading it before the filter and period
        // are set keeps stale totals.
        get { return _totalResultList ?? (_totalResultList = GenerateTotalResultsFromDateList()); }
        set { _totalResultList = value; }
    }

    private List<tblWeekTurnoverSchema> _turnOver;
    public List<tblWeekTurnoverSchema> TurnOver
    {
        get
        {
            if (_turnOver == null)
            {
                // Reaches from the Monday of the start's week to the Monday of the week after the
                // end, e.g. a Wednesday-to-Friday period reaches the following week's Monday.
                DateTime tempEndDate = DateEnd.AddDays(7);
                _turnOver = sm.GetWeekTurnoverSchemaByCompanyId(IxbeDex.CurrentUser.CompanyId, GlobalFunctions.GetMondayFromDate(DateStart), GlobalFunctions.GetMondayFromDate(tempEndDate));
            }
            return _turnOver;
        }
        set { _turnOver = value; }
    }

    private List<DateTime> _datesInPeriod;
    public List<DateTime> DatesInPeriod
    {
        // Built once from DateStart and DateEnd on first read.
        get { return _datesInPeriod ?? (_datesInPeriod = GenerateDateListFromDates(DateStart, DateEnd)); }
        set { _datesInPeriod = value; }
    }

    private List<tblUnit> _unitListWhereSchemasExist;
    public List<tblUnit> UnitListWhereSchemasExist
    {
        // Company units in sortOrder that have at least one schema passing IsOwner; building it
        // runs GenerateSchemaListFromUnitId per unit. SetSchemaAndUnitListFilter narrows it
        // through the setter.
        get
        {
            if (_unitListWhereSchemasExist == null)
            {
                List<tblUnit> tempList = sm.ListAllUnitsByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(e => e.sortOrder).ToList();
                List<tblUnit> returnList = new List<tblUnit>();
                foreach (tblUnit u in tempList)
                {
                    if (GenerateSchemaListFromUnitId(u.pkId).Any())
                        returnList.Add(u);
                }
                _unitListWhereSchemasExist = returnList;
            }
            return _unitListWhereSchemasExist;
        }
        set { _unitListWhereSchemasExist = value; }
    }

    private List<tblUnit> _unitListFull;
    public List<tblUnit> UnitListFull
    {
        // All company units in sortOrder, with or without schemas.
        get { return _unitListFull ?? (_unitListFull = sm.ListAllUnitsByCompanyId(IxbeDex.CurrentUser.CompanyId).OrderBy(e => e.sortOrder).ToList()); }
        set { _unitListFull = value; }
    }

    public List<tblSchemaOwnerMapping> OwnerList(string schemaId)
    {
        return sm.GetOwnersFromSchemaId(schemaId);
    }

    private List<tblSchema> _listSchema;
    public List<tblSchema> ListSchema
    {
        get
        {
            if (_listSchema == null)
                _listSchema = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId);
            return _listSchema;
        }
        set { _listSchema = value; }
    }

    private List<tblStationUnitMapping> _listSuMappings;
    public List<tblStationUnitMapping> ListSuMappings(string unitId)
    {
        // Queries again on every call and overwrites the field.
        _listSuMappings = sm.GetStationUnitsMappingsFromUnitId(unitId);
        return _listSuMappings;
    }


    private List<tblEvent> _eventList;
    public List<tblEvent> EventList
    {
        // Events from DateStart up to the day after DateEnd, so the whole end day counts, kept
        // only when the event's user has a UserLevel above 99.
        get { return _eventList ?? (_eventList = sm.GetEventFromDateIdAndCompany(DateStart, DateEnd.AddDays(1), IxbeDex.CurrentUser.CompanyId).Where(e => { if (e.tblUsers.UserLevel > 99 && e.tblUsers.UserLevel != null) { return true; } return false; }).ToList()); }
        set { _eventList = value; }
    }

    private List<ResultPerUnit> _resultList;
    public List<ResultPerUnit> ResultList
    {
        // Built from the narrowed units and SelectedSchemaAndUnits, so it must first be read after
        // RaisePostBackEvent has applied the filter.
        get { return _resultList ?? (_resultList = GenerateResultList()); }
        set { _resultList = value; }
    }

    private List<tblUsers> _userList;
    public List<tblUsers> UserList
    {
        get
        {
            if (_userList == null)
            {
                UserManager userManager = UserManager.Instance;
                _userList = userManager.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId);
            }
            return _userList;
        }
        set { _userList = value; }
    }

    private List<tblRules> _ruleList;
    public List<tblRules> RuleList
    {
        get
        {
            if (_ruleList == null)
            {
                // Rules fetched for DateStart, minus names starting with "OB", in CalculateOrder;
                // rules RuleHelper derives from the events go in front. Reading this loads
                // EventList.
                _ruleList = sm.GetRulesFromCompanyId(IxbeDex.CurrentUser.CompanyId, DateStart).Where(r => !r.Name.StartsWith("OB")).OrderBy(r => r.CalculateOrder).ToList();
                _ruleList.InsertRange(0, RuleHelper.AddRulesFromEventOb(EventList));
            }
            return _ruleList;
        }
        set { _ruleList = value; }
    }

    /// <summary>
    /// Checked schemas for one unit; unit is null when schemas were posted for a unit missing from
    /// the narrowed list.
    /// </summary>
    public class SelectedSchemaAndUnitList
    {
        public tblUnit unit;
        public List<tblSchema> schema;
    }

    public class GooglechartEcoStats
    {
        public List<string[]> rowData;
    }

    /// <summary>
    /// Parallel lists with one value per date that has results, serialised by GetStatsForChart.
    /// </summary>
    public class HighchartEcoStats
    {
        public List<decimal> staffcost { get; set; }
        public List<decimal> turnover { get; set; }
    }

    /// <summary>
    /// One parsed schemaId_unitId entry from the posted schema filter.
    /// </summary>
    public class SchemaAndUnitStringList
    {
        public string unitId;
        public string schemaId;
    }
}
