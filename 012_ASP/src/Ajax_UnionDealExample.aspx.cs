/*
 * Renders one week of a union deal's OB values. Page_Load picks the week and the deal from the
 * query string and binds the values in [dateStart, dateEnd) to a repeater. The other public
 * methods are called per row while binding and keep their state in the underscore fields. Weekday
 * and date appear only on the first row of each run, and row classes alternate per date, so rows
 * must be evaluated in order on a fresh page instance.
 */
using Ixnerix.BusinessLogic;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using Ixnerix.DataAccessLayer.Salary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Ajax_UnionDealExample : System.Web.UI.Page, IRequiresSessionState
{
    /// <summary>
    /// Defaults to the Monday of the current week; query parameters can replace it.
    /// </summary>
    public DateTime dateStart = GlobalFunctions.GetMondayFromDate(DateTime.Now).Date;
    public DateTime dateEnd;
    public int unionDealId; 
    string _CurrentRenderWeekDay;
    string _CurrentRowBorder;
    string _CurrentRenderDate;
    string _CurrentRowCSS = "dot";

    protected void Page_Load(object sender, EventArgs e)
    {
        String startDate = Request.QueryString["d"];
        String unionDealIdStr = Request.QueryString["uid"];
        String gotoWeek = Request.QueryString["p"];

        // An unparsable uid leaves 0, and "-1" selects the company's own union deal.
        int.TryParse(unionDealIdStr, out unionDealId);
        if (unionDealIdStr == "-1")
            unionDealId = IxbeDex.CurrentCompany.GetCompany().fkUnionDealId;

        // An unparsable d sets dateStart to DateTime.MinValue, since TryParse always writes its
        // out value.
        if (!String.IsNullOrEmpty(startDate))
            DateTime.TryParse(startDate, out dateStart);

        if (!String.IsNullOrEmpty(gotoWeek))
        {
            if (gotoWeek == "prev") dateStart = dateStart.AddDays(-7);
            if (gotoWeek == "next") dateStart = dateStart.AddDays(7);

        }
        // dateEnd is exclusive: from a Monday start, the range covers that Monday through Sunday.
        dateEnd = dateStart.AddDays(7);

        LoadUnionDealData();
    }    

    public string GetStartDate()
    {
        return dateStart.ToString("yyyy-MM-dd");
    }

    public string GetEndDate()
    {
        return dateEnd.ToString("yyyy-MM-dd");
    }

    public string GetWeekNumber()
    {
        return GlobalFunctions.getISOWeek(dateStart).ToString();
    }

    public List<tblOBValues> OBValuesForUnionDeal(int FkUnionDealId)
    {
        // The period query is filtered again so that only values starting inside the week remain.
        return OBHelper.Instance.GetOBListForPeriod(dateStart, dateEnd, FkUnionDealId)
            .Where(e => e.startDate >= dateStart && e.startDate < dateEnd)
            .OrderBy(x => x.startDate).ToList();
    }

    private void LoadUnionDealData()
    {
        repObValues.DataSource = OBValuesForUnionDeal(unionDealId);
        repObValues.DataBind();
    }

    /// <summary>
    /// Repeated days return an empty string, e.g. Mon, Mon, Tue renders as Mon, blank, Tue.
    /// </summary>
    public String GetRenderWeekDay(string day)
    {
        if (_CurrentRenderWeekDay == null)
        {            
            _CurrentRenderWeekDay = day;
            return _CurrentRenderWeekDay;
        }
        if (day == _CurrentRenderWeekDay)
            return "";

        _CurrentRenderWeekDay = day;
        return _CurrentRenderWeekDay;
    }

    public String GetRowCSS(tblOBValues ob)
    {
        String cssClass = "";
        
        cssClass += GetRedDayCSS(ob);

        cssClass += " " + GetAlternatingRowCSS(ob);
        return cssClass;
    }

    public String GetAlternatingRowCSS(tblOBValues ob)
    {
        String cssClass = "";


        // Reads the date set by GetDateForDay, so for each row it must run before GetDateForDay;
        // in the other order the dates always match and the class never alternates. Example: dates
        // A, A, B give "even dot", "even ", "odd dot".
        if (_CurrentRenderDate == null)
        {
            _CurrentRowBorder = "dot";
            _CurrentRowCSS = "even";
        }
        else if (ob.startDate.ToString("yyyy-MM-dd") == _CurrentRenderDate)
        {
            _CurrentRowBorder = "";
        }
        else
        {
            _CurrentRowBorder = "dot";

            if (_CurrentRowCSS == "odd")
                _CurrentRowCSS = "even";
            else
                _CurrentRowCSS = "odd";
        }

        cssClass += _CurrentRowCSS;

        cssClass += " ";
        cssClass += _CurrentRowBorder;

        return cssClass;
    }

    public String GetRedDayCSS(tblOBValues ob)
    {
        if (ob.isHoliday)
        {
            return "redDay";
        }

        return "";
    }

    public String GetTimeFromDate(DateTime? date)
    {
        // Expects a non-null date, because Value throws on null.
        return date.Value.ToString("HH:mm");
    }

    public String GetDescription(tblOBValues ob)
    {
        // Descriptions appear only on holiday rows, and the literal text NULL counts as missing.
        if (ob.description == null || ob.description == "NULL" || ob.isHoliday == false)
        {
            return "";
        }

        return ob.description;
    }

    public String GetDateForDay(DateTime? date)
    {
        if (_CurrentRenderDate == null)
        {
            _CurrentRenderDate = date.Value.ToString("yyyy-MM-dd");
            return _CurrentRenderDate;
        }
        if (date.Value.ToString("yyyy-MM-dd") == _CurrentRenderDate)
            return "";

        _CurrentRenderDate = date.Value.ToString("yyyy-MM-dd");
        return _CurrentRenderDate;
    }

    public String GetCompensationAppendix(bool? isPercent)
    {
        // Null and false both give " kr".
        if (isPercent == true && isPercent != null)
            return "%";
        else
            return " kr";
    }

}
