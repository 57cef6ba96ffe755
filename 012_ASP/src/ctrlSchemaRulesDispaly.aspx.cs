/*
 * A user control that adds up labour cost per weekday for the current schema and compares it with
 * turnover and percentage goals to produce display strings and a status colour. Callers feed
 * events through CalculateCost, which adds rule costs into ruleCost and core costs into coreCost
 * and collects the rules that RenderRules binds to the repeater. GetRuleCost adds matched rule
 * costs into totalCost, so GetTotalCost includes a day's rule costs only once GetRuleCost has run
 * for that day. CalcTurnOverPersCostGetColor stores the day's cost, turnover and goal in fields
 * that GetCostDivdedByNetTurnover and GetPersCostGoal read once and then reset, so those calls
 * must follow it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System.Linq;

public partial class ctrl_schema_ctrlSchemaRulesDispaly : System.Web.UI.UserControl
{

    SchemaManager sm = SchemaManager.Instance;

    private tblSchema _CurrentSchema;
    /// <summary>
    /// Falls back to CurrentState.CurrentSchema when nothing was set, and asks again on each read
    /// while the result is still null.
    /// </summary>
    public tblSchema CurrentSchema
    {
        get
        {
            if (_CurrentSchema == null)
                _CurrentSchema = CurrentState.CurrentSchema;
            return _CurrentSchema;
        }
        set
        {
            _CurrentSchema = value;
        }
    }

    
    bool firstTime = true;
    private List<tblWeekTurnoverSchema> _CurrentTurnOverList;

    private List<tblEmployeeNotInSchema> _EmployeeGroupNotCalcInSchema;
    private List<tblEmployeeNotInSchema> EmployeeGroupNotCalcInSchema
    {
        get
        {
            if (_EmployeeGroupNotCalcInSchema == null)
                _EmployeeGroupNotCalcInSchema = sm.ListAllEmployeeGroupsNotInclCostInSchema();
            return _EmployeeGroupNotCalcInSchema;
        }
    }

    /// <summary>
    /// Costs an event only when its employee group is calculated on this schema. The company's
    /// rules valid at the event's start date are applied in CalculateOrder.
    /// </summary>
    public void CalculateCost(DateTime currentEventDateStart, tblEvent currentEvent, Decimal currentHourCost)
    {
        decimal eventCosts = 0;
        string userId = currentEvent.FkUserId;


        if (RuleHelper.CalcThisEmployeeGroupOnThisSchema(currentEvent, CurrentSchema.pkId))
        {
            var ruleListThisCalc = sm.GetRulesFromCompanyId(IxbeDex.CurrentUser.CompanyId, currentEvent.dateStart).OrderBy(r => r.CalculateOrder).ToList();
            // Rules from every call are kept for RenderRules, which later drops repeated names.
            ruleListAll.AddRange(ruleListThisCalc);

            // RuleHelper accumulates the event's core cost in eventCosts and per-rule amounts in
            // ruleCost.
            RuleHelper.CalculateCost(currentEventDateStart, currentEvent, currentHourCost, ref eventCosts, ref ruleListThisCalc, ref ruleCost);
            // The day key is the DayOfWeek number: Sunday is 0 and Saturday is 6.
            SaveCoreCost((int)currentEventDateStart.DayOfWeek, eventCosts);
        }
    }
    /// <summary>
    /// Keys are "ruleId_day", the format that GetRuleCost builds when it reads them.
    /// </summary>
    public Dictionary<string, decimal> ruleCost = new Dictionary<string, decimal>();
    /// <summary>
    /// Sums of rule costs per day string, filled only by GetRuleCost.
    /// </summary>
    public Dictionary<string, decimal> totalCost = new Dictionary<string, decimal>();
    /// <summary>
    /// Core event cost per DayOfWeek number, filled by SaveCoreCost.
    /// </summary>
    private Dictionary<int, decimal> coreCost = new Dictionary<int, decimal>();

    #region dataTypes

    private List<tblRules> ruleListAll = new List<tblRules>();
    #endregion

    #region GetData

    private decimal _TotalCost;

    private decimal _DayTurnOver;
    private decimal _PersCostDayGoal;

    /// <summary>
    /// Loaded once per instance. It covers the company's turnover from the day before the selected
    /// date to seven days after it, and GetDayTurnover later filters it by schema.
    /// </summary>
    public List<tblWeekTurnoverSchema> CurrentTurnOverList
    {
        get
        {
            if (_CurrentTurnOverList == null)
            {
                DateTime startDate = CurrentState.SelectedDate;
                _CurrentTurnOverList = RuleHelper.GetTurnoverWeekByCompanyId(IxbeDex.CurrentUser.CompanyId, startDate.AddDays(-1), startDate.AddDays(7));
            }
            return _CurrentTurnOverList;
        }
    }

    /// <summary>
    /// Returns the goal stored by CalcTurnOverPersCostGetColor and clears it, so a second call
    /// returns 0.
    /// </summary>
    public decimal GetPersCostGoal()
    {
        decimal val = _PersCostDayGoal;
        _PersCostDayGoal = 0;
        return val;
    }
    /// <summary>
    /// Returns the schema's percentage goal for the weekday, or 0 when there is no schema.
    /// </summary>
    public decimal GetPersCostGoal(DayOfWeek day)
    {
        if (CurrentSchema == null)
            return 0;
        switch (day)
        {
            case DayOfWeek.Friday :
                return CurrentSchema.persCostGoalPrcFriday;
            case DayOfWeek.Monday:
                return CurrentSchema.persCostGoalPrcMonday;
            case DayOfWeek.Saturday:
                return CurrentSchema.persCostGoalPrcSaturday;
            case DayOfWeek.Sunday:
                return CurrentSchema.persCostGoalPrcSunday;
            case DayOfWeek.Thursday:
                return CurrentSchema.persCostGoalPrcThursday;
            case DayOfWeek.Tuesday:
                return CurrentSchema.persCostGoalPrcTuesday;
            case DayOfWeek.Wednesday:
                return CurrentSchema.persCostGoalPrcWednesday;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Context.Items["TotWeekHours"] holds a count of minutes. A missing value gives an empty
    /// string, and so does a value that cannot be parsed.
    /// </summary>
    public string GetTotalWeekHours()
    {
        try
        {
            string ret = "";
            if (Context.Items["TotWeekHours"] != null)
            {

                int minutes=int.Parse( Context.Items["TotWeekHours"].ToString());
                ret = GlobalFunctions.GetDisplayHoursAndMinutes(minutes);
                
            }
            return ret;
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// Adds turnover for all seven days and costs for day keys "0" to "6", the same numbering
    /// coreCost uses.
    /// </summary>
    public string GetWeekTotalCostDivdedByNetTurnover()
    {
        decimal cost = 0;
        decimal totalturnover =
            GetDayTurnover(DayOfWeek.Sunday) +
            GetDayTurnover(DayOfWeek.Monday) +
            GetDayTurnover(DayOfWeek.Tuesday) +
            GetDayTurnover(DayOfWeek.Wednesday) +
            GetDayTurnover(DayOfWeek.Thursday) +
            GetDayTurnover(DayOfWeek.Friday) +
            GetDayTurnover(DayOfWeek.Saturday);

        for (int i = 0; i < 7; i++)
        {
            cost += GetTotalCost(i.ToString());
        }
        return RuleHelper.GetCostDivdedByNetTurnover(cost, totalturnover);
    }
    /// <summary>
    /// Reads the values stored by CalcTurnOverPersCostGetColor and zeroes them, so only the first
    /// call after it sees them.
    /// </summary>
    public string GetCostDivdedByNetTurnover()
    {
        decimal cost = _TotalCost;
        decimal totalturnover = _DayTurnOver;
        _TotalCost = 0;
        _DayTurnOver = 0;

        return RuleHelper.GetCostDivdedByNetTurnover(cost, totalturnover);
    }
    public string GetCost(decimal cost, decimal costGoal)
    {
        try
        {
            // Scales the cost by the goal fraction. For example, cost 500 with goal 25 gives 500 /
            // 0.25 = 2000, formatted with no decimals. A goal of 0 throws on division and falls to
            // "-".
            decimal retvalue = cost / (costGoal / 100);
            return retvalue.ToString("c0");

        }
        catch (Exception)
        {
            return "-";
        }
    }

    public decimal GetDayTurnover(DayOfWeek day)
    {

        if (CurrentSchema == null)
            return 0;

        if (CurrentTurnOverList != null)
        {
            // Keeps only the turnover rows that belong to the current schema, since the list holds
            // the whole company.
            var currentTurnover = CurrentTurnOverList.Where(t => t.tblSchema.pkId == CurrentSchema.pkId).ToList();

            if (currentTurnover != null)
            {
                switch (day)
                {
                    case DayOfWeek.Monday:
                        // Sum over nullable values skips nulls and returns 0 for no rows, so Value
                        // is set.
                        return (decimal)currentTurnover.Sum(t => t.turnoverMonday).Value;
                    case DayOfWeek.Tuesday:
                        return (decimal)currentTurnover.Sum(t => t.turnoverTuesday).Value;
                    case DayOfWeek.Wednesday:
                        return (decimal)currentTurnover.Sum(t => t.turnoverWednesday).Value;
                    case DayOfWeek.Thursday:
                        return (decimal)currentTurnover.Sum(t => t.turnoverThursday).Value;
                    case DayOfWeek.Friday:
                        return (decimal)currentTurnover.Sum(t => t.turnoverFriday).Value;
                    case DayOfWeek.Saturday:
                        return (decimal)currentTurnover.Sum(t => t.turnoverSaturday).Value;
                    case DayOfWeek.Sunday:
                        return (decimal)currentTurnover.Sum(t => t.turnoverSunday).Value;
                }
            }
        }
        return 0;
        
    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        

    }

    public void RenderRules()
    {

        // Keeps the first rule for each Name in the order the rules were collected, so a rule
        // gathered from several events is listed once.
        List<tblRules> dist = new List<tblRules>();
        foreach (var rule in ruleListAll)
        {
            if (dist.Where(r => r.Name == rule.Name).Count() == 0)
                dist.Add(rule);
        }

        ruleListAll = dist.ToList();
        repRules.DataSource = ruleListAll.Distinct();
        repRules.DataBind();
    }
    public string GetRuleCost(string name, string day)
    {


        // Looks up rules valid now, not at the event date, and matches them by name. One name can
        // map to several rule ids.
        var ruleCostList = sm.GetRulesFromCompanyId(IxbeDex.CurrentUser.CompanyId, DateTime.Now).Where(z => z.Name == name);

        decimal totalRuleCost = 0;
        foreach (var i in ruleCostList)
        {
            string key = i.pkId + "_" + day;
            decimal retValue = 0;
            if (ruleCost.ContainsKey(key))
            {
                retValue = ruleCost[key];
                if (totalCost.ContainsKey(day))
                {
                    // Each call adds again. One call per rule name and day keeps GetTotalCost from
                    // counting a rule cost twice.
                    totalCost[day] += retValue;
                }
                else
                    totalCost.Add(day, retValue);
                totalRuleCost += retValue;
            }


        }
        // A total of zero or less is shown as "-".
        if (totalRuleCost > 0)
            return totalRuleCost.ToString("C0");
        else
            return "-";
    }

    private void SaveCoreCost(int day, decimal cost)
    {
        if (!coreCost.ContainsKey(day))
        {
            coreCost.Add(day, cost);
        }
        else
        {
            // Several events on the same weekday add up to one total.
            coreCost[day] = coreCost[day] + cost;
        }
    }

    public decimal GetTotalCost(string day)
    {
        decimal retValue = 0;

        // The day string is parsed for the coreCost key and used as-is for totalCost. For example,
        // "1" with core 800 and rules 150 returns 950. A non-numeric string throws
        // FormatException.
        if (coreCost.ContainsKey(Convert.ToInt32(day)))
        {
            retValue += coreCost[Convert.ToInt32(day)];

        }


        if (totalCost.ContainsKey(day))
        {
            retValue += totalCost[day];

        }

        return retValue;
    }

    /// <summary>
    /// används i kalender sidan för att kalla koden som returnerar om cost om calen är grön eller röd.
    /// dvs om calen är mer än satt i balansmål % så är den röd, annars grön..
    /// </summary>
    public string CalcTurnOverPersCostGetColor(string dayNr, DayOfWeek day)
    {
        // Stored in fields so that GetCostDivdedByNetTurnover and GetPersCostGoal can use the same
        // values afterwards.
        _TotalCost = GetTotalCost(dayNr);
        _DayTurnOver = GetDayTurnover(day);
        _PersCostDayGoal = GetPersCostGoal(day);
        decimal netTurnover = 0;
        if (_DayTurnOver > 0)
            netTurnover = _DayTurnOver / (decimal)1.25;
        // Cost with no turnover is shown as over budget.
        if (_TotalCost > 0 && netTurnover == 0)
            return "Red";
        if (netTurnover != 0)
        {
            // For example, cost 2800 against net 10000 gives 0.28, which is 28 percent. It is
            // green with a goal of 30 and red with a goal of 25.
            decimal outcome = _TotalCost / netTurnover;

            if (outcome * 100 <= _PersCostDayGoal)
                return "green";
            else
                return "red";
        }
        else
            return "black";
    }

}
