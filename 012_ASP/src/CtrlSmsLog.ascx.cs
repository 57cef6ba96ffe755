/*
 * Builds one SMS log by merging sent and received messages into tempLog rows, newest first, and
 * binds them to the repLog repeater on the first request. Outgoing rows carry type "1" and their
 * stored response code. Incoming rows carry type "2" and code 0. Public helpers let the repeater
 * template turn a row's type and code into icon markup, image names and Swedish status text, and
 * turn newlines into line breaks.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Ixnerix.DataAccessLayer;
using MELVALIN;
public partial class ctrl_Log_CtrlSmsLog : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Skipped on postback, so both logs are queried once per page visit.
        if (!Page.IsPostBack)
        {
            List<tblSmsSentItems> outgoing =  Ixnerix.BusinessLogic.MessageManager.Instance.GetSmsLogOutgoing();
            List<tblSmsReceivedItems> incoming =  Ixnerix.BusinessLogic.MessageManager.Instance.GetSmsLogIncoming();

            // tempLog does not override equality, so Union keeps every row because each one is a
            // new instance; the merged sequence is then sorted by Date descending.
            var data =(from s in outgoing
                                      select new tempLog
                                      {
                                          SmsType = "1",
                                          ResponseCode =  s.ResponseCode,
                                          Text = s.text,
                                          Tele = s.telenumber.ToString(System.Globalization.CultureInfo.InvariantCulture),
                                          Date = s.dateSent
                                      }
                                         ).Union(from r in incoming
                                                   select new tempLog
                                                   {
                                                       SmsType = "2",
                                                       ResponseCode = 0,
                                                       Text = r.text,
                                                       Tele = r.telenumber,
                                                       Date = r.dateRecieved
                                                   }).OrderByDescending (x=> x.Date);

        
             repLog.DataSource = data;


            repLog.DataBind();
        }
    }

    /// <summary>
    /// One row shape for both message sources lets the repeater bind a single type.
    /// </summary>
    public class tempLog
    {
        public int ResponseCode { get; set; }
        public string Text { get; set; }
        public string Tele { get; set; }
        public DateTime Date { get; set; }
        public string SmsType { get; set; }

    }


    /// <summary>
    /// Any value other than "1", null included, gives the incoming icon.
    /// </summary>
    public string GetSmsType(string smstype)
    {
        if (smstype == "1")
            return "&nbsp;<img src='static/gfx/ico/sms_out.gif' title='utgående sms' />";
        else
            return "&nbsp;<img src='static/gfx/ico/sms_in.gif'  title='inkomande sms'/>";
    }

    public string GetStatus(object status)
    {
        // The status is parsed from its string form, so a null or non-numeric value throws instead
        // of falling back to a default.
        Int32 currentStatus = Int32.Parse(status.ToString());
        // Only 0 counts as success; any other code, such as 3 or 99, maps to error.png.
        if (currentStatus == 0)
        {
            return "tick.png"; 
        }
        else {
            return "error.png";
        }
        

    }

    public string GetStatusString(object status)
    {
        Int32 currentStatus = Int32.Parse(status.ToString());
        // Codes 0 to 7 and 99 have messages; any other code returns an empty string.
        switch (currentStatus)
        {
            case 0:  // Lyckades
                {
                    return "SMS skickat korrekt.";

                }
            case 1:
                {
                    return "Inte skickat med USERNAME, PASSWORD, NR, TYPE eller DATA.";

                }
            case 2:
                {
                    return "USERNAME eller PASSWORD är fel.";

                }
            case 3:
                {
                    return "Inte tillräckligt med pengar på ditt MO-SMS konto för att skicka detta anrop.";

                }
            case 4:
                {
                    return "Felaktig TYPE (skall vara 'text' eller 'wap').";

                }
            case 5:
                {
                    return "Kan inte komma åt filen/URL:en. Gäller endast om type='wap'.";

                }
            case 6:
                {
                    return "Ingen filändelse i urlen. Gäller endast om type='wap'.";

                }
            case 7:
                {
                    return "Mottagarnummer i fel format (Korrekt: '0701234567' för Sverige eller '44701234567' för utland).";

                }
            case 99:
                {
                    return "Annat fel från mobiloperatör. Felmeddelande i SMS-loggen.";

                }


            default:
                {
                    return "";
                }
        }
    }


    /// <summary>
    /// Unlike the log reader's FixSpace, this one does not HTML-encode the text before newlines
    /// become &lt;br /&gt;.
    /// </summary>
    public string FixSpace(string data)
    {
        if (data == null)
            return "";
        else
            if (data.Length > 0)
                return data.Replace(Environment.NewLine, "<br />");
            else
                return data;

    }
}
