/*
 * Shows a combined log of sent and received SMS messages of one message type, newest first, in a
 * repeater. It also supplies helper methods that the markup calls for each row. Page_Load loads
 * the company's non-internal users on every request, but builds and binds the merged log only on
 * the first load. When it builds the log, it matches each entry's number to a user by cell phone.
 * GetUserLinkCSS and GetSendMsgLink share the userExist flag, and GetUserFromNumber sets
 * currentName and currentPkId, so these helpers depend on the order in which they are called per
 * row.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.Security;
using System.Web.Profile;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;

public partial class Ajax_taxi_SmsMsgLog : System.Web.UI.Page, IRequiresSessionState
{
    protected Repeater repLog;
    public List<tblUsers> userlist = new List<tblUsers>();
    public List<tempLog> mergedList = new List<tempLog>();
    UserManger um = new UserManger();
    /// <summary>
    /// Default values for an unknown sender; GetUserFromNumber overwrites them when it finds a
    /// user.
    /// </summary>
    public string currentPkId = "-1";
    public string currentName = "Okänd avsändare";
    public bool userExist = false;


    new protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile;; }
    }
    new protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        GlobalFunctions.AjaxUserLoggedOutMessage("../../");
        userlist = um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").Where(u => !u.tblEmployeeGroup.isInternal).ToList();

        if (!Page.IsPostBack)
        {
            List<tblSmsSentItems> sentSmosLog = MessageManager.Instance.GetSmsLogOutgoing();
            List<tblSmsReceivedItems> receivedSmsLog = MessageManager.Instance.GetSmsLogIncoming();

            // Both logs keep only entries whose message type id is "11".
            sentSmosLog = sentSmosLog.Where(x => x.FkMessageTypeId == "11").ToList();
            receivedSmsLog = receivedSmsLog.Where(x => x.FkMessageTypeId == "11").ToList();

            // SmsType "1" marks outgoing entries and "2" incoming ones; incoming entries get
            // response code 0. tempLog does not override equality, so Union removes nothing here
            // and works as a concatenation before the sort by date.
            mergedList = sentSmosLog.Select(s => new tempLog
            {
                SmsType = "1",
                ResponseCode = s.ResponseCode,
                Text = s.text,
                Tele = s.telenumber.ToString(),
                Date = s.dateSent
            }).Union(
                receivedSmsLog.Select(r => new tempLog
                {
                    SmsType = "2",
                    ResponseCode = 0,
                    Text = r.text,
                    Tele = r.telenumber,
                    Date = r.dateRecieved
                })
            ).OrderByDescending(x => x.Date).ToList();


            foreach (tempLog item in mergedList)
            {
                // Outgoing numbers get a leading 0 before matching.
                if (item.SmsType == "1") item.Tele = "0" + item.Tele;
                // A user matches when the first cell phone in their extended records contains the
                // entry's number, compared ordinally and ignoring case; users with no cell phone
                // never match. ToList never returns null, so User ends up as the first match or
                // null.
                var findUser = userlist.Where(u => { string phone = u.tblUsersExtended.Select(x => x.cellPhone).FirstOrDefault(); return phone != null && phone.IndexOf(item.Tele, StringComparison.OrdinalIgnoreCase) > -1; }).ToList();
                if (findUser != null) item.User = findUser.FirstOrDefault();
            }

            repLog.DataSource = mergedList;
            repLog.DataBind();
        }
    }

    /// <summary>
    /// Resolves a number in steps. It first takes a user already matched in mergedList for that
    /// exact number; the list is empty on postbacks. Next it looks up a user by username or phone,
    /// and then an object. Before the later lookups, a number starting with "+" or "046" loses its
    /// first three characters and gains a leading 0, so "+46701234567" becomes "0701234567". With
    /// no match, a tblUsers with pkId "-1" is built from the object's name and identification
    /// value, or is named as unknown. The returned list always holds one element.
    /// </summary>
    public List<tblUsers> GetUserByPhone(string tele)
    {
        string newNumber;
        List<tblUsers> user = new List<tblUsers>();

        newNumber = tele;

        tblUsers rusers = null;

        if (mergedList.Where(e => e.Tele == newNumber).FirstOrDefault() != null) rusers = mergedList.Where(e => e.Tele == newNumber).FirstOrDefault().User;

        if(rusers == null)
        {
            if(tele.StartsWith("+") || tele.StartsWith("046"))
            {
                newNumber = tele.Remove(0, 3);
                newNumber = "0" + newNumber;
            }

            rusers = UserManager.Instance.RetriveUserFromUsernameOrTele(newNumber);
        }

        tblObject lObject = null;

        if(rusers == null)
        {
            ObjectManager om = new ObjectManager();
            lObject = om.RetriveObjectFromObjectnameOrTele(newNumber);

            if (rusers == null && lObject == null) rusers = new tblUsers { FirstName = "Okänd", LastName = "Avsändare", pkId = "-1" };
            if (lObject != null) rusers = new tblUsers { FirstName = "Bil: " + lObject.objectName, LastName = " Regnr: " + lObject.identificationValue, pkId = "-1" };
        }

        user.Add(rusers);

        return user;
    }

    /// <summary>
    /// For a non-empty number, returns the user and stores their name and id for later helper
    /// calls. When no user is found, currentPkId goes back to "-1" while currentName keeps its last
    /// value. An empty number returns null and changes nothing.
    /// </summary>
    public tblUsers GetUserFromNumber(string telnumber)
    {
        if (!string.IsNullOrEmpty(telnumber))
        {
            tblUsers user = MessageManager.Instance.GetUserFromNumber(telnumber);

            if (user != null)
            {
                currentName = user.FirstName + " " + user.LastName;
                currentPkId = user.pkId;

                return user;
            }
            else currentPkId = "-1";
        }

        return null;
    }

    public class tempLog
    {
        public int ResponseCode { get; set; }
        public string Text { get; set; }
        public string Tele { get; set; }
        public DateTime Date { get; set; }
        public string SmsType { get; set; }
        public tblUsers User { get; set; }
    }


    public class tempUser
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserGroup { get; set; }
        public string UserGroup2 { get; set; }
        public string Tele { get; set; }
        public string TaxiTele { get; set; }
    }

    /// <summary>
    /// Uses userExist as left by the latest GetUserLinkCSS call, so that method must run first for
    /// the same row. The id is JavaScript-encoded for the string literal and then
    /// attribute-encoded, because it sits inside an onclick attribute.
    /// </summary>
    public string GetSendMsgLink()
    {
        if (userExist) return "<div class=\"smsSendMsgLinkIcon\" onclick=\"openSendMsg('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(currentPkId)) + "')\" title=\"Skicka meddelande till " + 
            HttpUtility.HtmlAttributeEncode(currentName) + "\"></div>";
        else return "";
    }

    public string GetUserLinkCSS(string pkId)
    {
        if(pkId != "-1")
        {
            userExist = true;
            return "smsSendMsgLink";
        }
        else
        {
            userExist = false;
            return "";
        }
    }

    public string GetSmsType(string smstype)
    {
        if (smstype == "1") return "&nbsp;<img src='static/gfx/ico/sms_out.gif' title='Utgående SMS' />";
        else return "&nbsp;<img src='static/gfx/ico/sms_in.gif'  title='Inkommande SMS'/>";
        
    }

    public string GetSmsTypeString(string smstype)
    {
        if (smstype == "1") return "<span class=\"spanToFromLabel\">Till:</span>";
        else return "<span class=\"spanToFromLabel\">Från: </span>";
    }


    /// <summary>
    /// status is parsed from its string form, so null or non-numeric values throw. 0 gives the tick
    /// icon; any other code gives the error icon.
    /// </summary>
    public string GetStatus(object status)
    {
        int st;
        st = int.Parse(status.ToString());

        if (st == 0) return "tick.png";
        else return "error.png";
    }

    public string GetMessageContent()
    {
        return "";
    }

    /// <summary>
    /// Maps response codes to Swedish messages; codes not listed give an empty string.
    /// </summary>
    public string GetStatusString(object status)
    {
        int st;
        st = int.Parse(status.ToString());

        switch (st)
        {
            case 0:
                return "SMS skickat korrekt.";
            case 1:
                return "Inte skickat med USERNAME, PASSWORD, NR, TYPE eller DATA.";
            case 2:
                return "USERNAME eller PASSWORD är fel.";
            case 3:
                return "Inte tillräckligt med pengar på ditt MO-SMS konto för att skicka detta anrop.";
            case 4:
                return "Felaktig TYPE (skall vara 'text' eller 'wap').";
            case 5:
                return "Kan inte komma åt filen/URL:en. Gäller endast om type='wap'.";
            case 6:
                return "Ingen filändelse i urlen. Gäller endast om type='wap'.";
            case 7:
                return "Mottagarnummer i fel format (Korrekt: '0701234567' för Sverige eller '44701234567' för utland).";
            case 99:
                return "Annat fel från mobiloperatör. Felmeddelande i SMS-loggen.";
            default:
                return "";
                    
        }
    }

    /// <summary>
    /// Encodes before replacing so the inserted &lt;br&gt; tags are not escaped. Only the
    /// Environment.NewLine sequence is replaced; other line breaks stay as they are. Null gives an
    /// empty string.
    /// </summary>
    public string FixSpace(string data)
    {
        if (data == null) return "";
        if( data.Length > 0) return HttpUtility.HtmlEncode(data).Replace(Environment.NewLine, "<br>");
        return data;
    }
}
