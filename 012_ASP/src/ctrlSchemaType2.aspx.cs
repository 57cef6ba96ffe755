/*
 * A page method builds schedule data for a span of days. It adds newly chosen users to
 * CurrentState.SelectedUsers and fetches events for the current schema. It returns a pair: the
 * distinct users with their full names, and for each day its dd/MM label and the events starting
 * that day. An unparseable start date returns null.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using System.Web.Services;
using System.Collections.Generic;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;

public partial class MethodProxy_ctrlSchemaType2 : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    protected void Page_Load(object sender, EventArgs e)
    {
        ;
    }

    [WebMethod]
    public static Object GetEventsFromDate(string startdate, int days, string[] newUsers)
    {
        // Added users stay in CurrentState, so later calls still include them.
        if (newUsers != null)
        {
            foreach (var user in newUsers)
                CurrentState.SelectedUsers.Add(user);
        }

        DateTime selectDate = DateTime.Today;
        DateTime endDate = DateTime.Today;

        if (DateTime.TryParse(startdate, out selectDate))
        {
            // With days = 6 the day list covers seven days, from the start day through endDate.
            endDate = selectDate.AddDays(days);

            SchemaManager sm = SchemaManager.Instance;

            // The fetch window is wider than the day list: from the day before the start to days +
            // 1 days past endDate.
            var eventData = sm.GetEventFromDateIdAndSchema(selectDate.AddDays(-1), endDate.AddDays(days + 1), CurrentState.CurrentSchema.pkId);

            UserManger um = new UserManger();
        
            List<DateTime> dates = new List<DateTime>();

            DateTime day = selectDate;
            // The do-while adds the start day even when days is zero or negative.
            do
            {
                dates.Add(day);
                day = day.AddDays(1);
            } while (day <= endDate);

            // Selected users without events get an empty tblEvent, so they still appear in the
            // user list.
            foreach (string userId in CurrentState.SelectedUsers)
            {
                if (eventData.Count(x => x.FkUserId == userId) == 0)
                    eventData.Add(new tblEvent() { tblUsers = new tblUsers { pkId = userId } });
            }

            var test = 
            from e in eventData
            select new Tuple<string, String>(e.FkUserId, um.RetriveUser(e.FkUserId, true).FullName);

            // Events are matched to a day only when dateStart equals that day's value exactly.
            var dates2 = (
            from date in
                (from date in dates
                orderby date
                select date)
            select new Tuple<String, IEnumerable<Tuple<string, string, string, String>>>(
                date.ToString("dd/MM"),
                (
                    from ev in eventData
                    where ev.dateStart == date
                    select new Tuple<string, string, string, String>(ev.FkUserId, ev.tblEventType.DisplayDateLable, ev.pkId, ev.tblEventType.Color)))).Distinct();

                   
            var entireData = new Tuple<IEnumerable<Tuple<string, String>>, IEnumerable<Tuple<String, IEnumerable<Tuple<string, string, string, String>>>>>(test.Distinct(), dates2);
            
            return entireData;
		}

        return null;

    }
}
