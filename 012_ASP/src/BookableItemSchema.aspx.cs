/*
 * Sets up a monthly bookable-item schedule control from the d query value, falling back to now
 * when it is missing or invalid, and records the month in shared state; a web method adds
 * client-selected object ids to that state.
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

public partial class Ajax_taxi_BookableItemSchema : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string date = Request.QueryString["d"];
        DateTime dt;
        if (!DateTime.TryParse(date, out dt))
            dt = DateTime.Now;

        CurrentState.SelectedMonth = dt.ToShortDateString();

        // StartDate is pinned to the first of the month, so a date on the 17th gives the 1st of
        // that month.
        this.ctrlBookableItemSchema1.StartDate = (new DateTime(dt.Year, dt.Month, 1));
        ctrlBookableItemSchema1.CurrentMonth = dt;

    }

    [System.Web.Services.WebMethod]
    public static bool SetObjectsOnSchema(string[] newObjects)
    {
        // A null array is ignored and the method still returns true.
        if (newObjects != null)
        {
            foreach (var item in newObjects)
                CurrentState.SelectedObjects.Add(item);
        }

        return true;
    }
}
