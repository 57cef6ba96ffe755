/*
 * Sets up the users schedule control for a month: parses d, falls back to the current time,
 * records the month in shared state and gives the control the month's first day and the parsed
 * date.
 */
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Ajax_taxi_BookableItemSchemaUsers : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string date = Request.QueryString["d"];
        DateTime dt;
        if (!DateTime.TryParse(date, out dt))
            dt = DateTime.Now;

        CurrentState.SelectedMonth = dt.ToShortDateString();

        this.ctrlTaxiUsersSchema1.StartDate = (new DateTime(dt.Year, dt.Month, 1));
        ctrlTaxiUsersSchema1.CurrentMonth = dt;
    }
}
