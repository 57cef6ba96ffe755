/*
 * Exposes one page method for client calls that updates a user's time bank balance and its
 * history; Page_Load does nothing.
 */
using System;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using IxbeDex;

public partial class Ajax_timebank_TimeBank : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
        
    }

    /// <summary>
    /// The date and timeToBank must both parse and userId must be non-empty before UserManger is
    /// called. timeToBank is a whole number of minutes, so '13:00' fails int.TryParse and returns
    /// the time message. Failures are checked in the order user, time, date, so only the first one
    /// is reported.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string UpdateUserTimebank(string userId, string date, string timeToBank)
    {
        bool dateParseSuccess;
        bool timeParseSuccess;
        bool userIdSucces;
        DateTime dateObject;
        int timeInMinutes;

        dateParseSuccess = DateTime.TryParse(date,out dateObject);
        timeParseSuccess = int.TryParse(timeToBank, out timeInMinutes);
        userIdSucces = !String.IsNullOrEmpty(userId);

        if (dateParseSuccess && timeParseSuccess && userIdSucces)
        {
            UserManger manezhi = new UserManger();

            //Spara senaste saldot
            if (manezhi.UpdateUserTimebankAndHistory(userId, dateObject, timeInMinutes))
                return "ok";
            else
                return "Kunde ej uppdatera";
        }

        if (string.IsNullOrEmpty(userId))
            return "Användaren kunde inte hittas";

        if (!timeParseSuccess)
            return "Tiden kunde inte utläsas, är tiden ifylld korrekt? Exempel: 13:00 för 13 timmar och 0 minuter";

        if (!dateParseSuccess)
            return "Datumet kunde inte utläsas. Är datumet ifyllt korrekt?";

        return "Tid eller Datum kunde inte utläsas.";

    }
}
