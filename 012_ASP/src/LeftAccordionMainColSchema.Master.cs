/*
 * Master page for schedule views. During OnInit it works out the selected week from the d
 * query-string date and stores it in CurrentState. In Page_Load it switches between the full and
 * mini menu using the Mini subkey of the SchemaSetup cookie.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;


public partial class masterpages_LeftAccordionMainColSchema : System.Web.UI.MasterPage
{
    public string DisplayMenu = "block";
    public string DisplayMiniMenu = "none";
    public string MenuWidth = "170";
    public string today;
    private DateTime _selectedCalendarDate;
    public string selectedWeek;

    /// <summary>
    /// Each read starts from today and then parses d, so the value always comes from the current
    /// query string. An unparsable d leaves DateTime.MinValue, because TryParse writes its out
    /// value even on failure.
    /// </summary>
    private DateTime selectedCalendarDate
    {
        get
        {
            _selectedCalendarDate = DateTime.Today;
            if (Request.QueryString["d"] != null && Request.QueryString["d"] != "")
                DateTime.TryParse(Request.QueryString["d"], out _selectedCalendarDate);
            return _selectedCalendarDate;
        }
        set
        {
            _selectedCalendarDate = value;
        }
    }

    public DateTime GetSelectedDate()
    {
        return selectedCalendarDate;
    }

    protected override void OnInit(EventArgs e)
    {
        // Runs in OnInit so that CurrentState.SelectedWeek is filled before Load. The stored value
        // is the date returned by GetMondayFromDate, formatted yyyy-MM-dd.
        selectedWeek = GlobalFunctions.GetMondayFromDate(GetSelectedDate()).ToString("yyyy-MM-dd");
        CurrentState.SelectedWeek = selectedWeek;
        today = DateTime.Now.ToShortDateString();
        base.OnInit(e);
    }

    /// <summary>
    /// Only a Mini subkey equal to "1" switches to the mini menu. The cookie's plain value is not
    /// parsed here.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        HttpCookie cookie = Request.Cookies["SchemaSetup"];
        if (cookie != null)
        {
            string mini = cookie["Mini"];
            if (!string.IsNullOrEmpty(mini))
            {
                if (mini == "1")
                {
                    DisplayMenu = "none";
                    DisplayMiniMenu = "block";
                    MenuWidth = "35";
                }
            }
        }
    }
}
