/*
 * Runs the login box in several modes: username and password sign-in, staff-timer sign-in by
 * personal identity number, new-user and lost-password panels, and sign-out. Page_Load chooses the
 * visible panel from query flags and the login state. Most handlers redirect back to the raw URL
 * with such a flag, so the next Page_Load shows the matching panel. Staff-timer options depend on
 * a staff-timer cookie and on the company's DisplayStaffTimer setting.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Ixnerix.BusinessLogic;
using System.Configuration;
using System.Windows.Forms;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;


public partial class ctrl_inner_ctrlLogin : System.Web.UI.UserControl, IPostBackEventHandler
{
    protected void Page_Load(object sender, EventArgs e)
    {
        lblError.Text = "";

        bool isStaffTimerSignIn = !string.IsNullOrEmpty(Request.QueryString["StaffTimerSignIn"]);
        bool isNewUser = !string.IsNullOrEmpty(Request.QueryString["NewUser"]);
        bool isLostPass = !string.IsNullOrEmpty(Request.QueryString["LostPass"]);

        // Stavtime handler
        if (Request.IsAuthenticated && !StaffTimerActiveOnComputerAndCompany())
        {
            // The checks run in order and the first match wins. A signed-in user without an active
            // staff timer gets the whole control hidden.
            this.Visible = false;
            divLogout.Visible = true;
        }
        else if (Request.IsAuthenticated && StaffTimerActiveOnComputerAndCompany() && isStaffTimerSignIn)
        {
            // This branch needs a signed-in user, a staff timer active for both the computer and
            // the company, and the StaffTimerSignIn flag. It shows only the staff-timer panel,
            // with ShowAutoScripts on.
            divLogin.Visible = false;
            divLogout.Visible = false;
            divStaffTimerLogin.Visible = true;
            divNewUser.Visible = false;
            divLostPass.Visible = false;
            CtrlStaffTimerSignInOutCurrentUser.ShowAutoScripts = true;
        }
        else if (isNewUser)
        {
            divLogin.Visible = false;
            divLogout.Visible = false;
            divStaffTimerLogin.Visible = false;
            divNewUser.Visible = true;
            divLostPass.Visible = false;
        }
        else if (isLostPass)
        {
            divLogin.Visible = false;
            divLogout.Visible = false;
            divStaffTimerLogin.Visible = false;
            divNewUser.Visible = false;
            divLostPass.Visible = true;
        }
        else
        {
            //Pga kopplade domäner, lägg på en cookie när någon loggar ut. Kan tas bort på sikt
            HttpCookie cookie = new HttpCookie(System.Web.Security.FormsAuthentication.FormsCookieName, null);
            // A cookie with the forms-authentication name and an expiry in the past makes the
            // browser delete its copy, so reaching the login panel drops the forms ticket.
            cookie.Expires = DateTime.Now.AddDays(-1);
            HttpCookie cookie2 = cookie;
            HttpContext.Current.Response.Cookies.Add(cookie2);

            if (StaffTimerActiveOnComputer())
                btnStaffTimeLogin.Visible = true;

            if (AllowCreateNewUserActive())
                divUserSSN.Visible = true;

            if (AllowStaffTimeBreaks())
                btnStaffTimeBreak.Visible = true;

            divLogin.Visible = true;
            divLogout.Visible = false;
        }
    }

    #region Staff timer functions
    private bool StaffTimerActiveOnComputer()
    {
        return Request.Cookies.Get(Constants.IXNERIX_STAFFTIMER_COOKIE_NAME) != null;
    }

    private bool AllowCreateNewUserActive()
    {
        string tmp = new GlobalFunctions().GetSpecificValueFromStaffTimerCookie("createNewUser");
        bool allow = false;
        // TryParse leaves false for a missing or unparsable value: "True" or "true" allow it,
        // while "1" or "yes" do not.
        bool.TryParse(tmp, out allow);

        return allow;
    }

     private bool AllowStaffTimeBreaks()
    {
        string tmp = new GlobalFunctions().GetSpecificValueFromStaffTimerCookie("breaks");
        bool allow = false;
        bool.TryParse(tmp, out allow);

        return allow;
    }

    private bool StaffTimerActiveOnComputerAndCompany()
    {
        return IxbeDex.CurrentCompany.DisplayStaffTimer && StaffTimerActiveOnComputer();
    }
    #endregion

    protected void btnLogin_Click(object sender, EventArgs e)
    {
        CurrentState.ClearState();
        int ticketExparationTime = 60;
        int.TryParse(ConfigurationManager.AppSettings["TicketExparationTime"], out ticketExparationTime);

        string errMsg;
        UserManger manager = new UserManger();
        // On success the same URL is reloaded, so the page renders for the signed-in user. On
        // failure the manager's own error text is shown, or a generic message if it gives none.
        if (manager.LoginWebUser(tbUsername.Text, tbPassword.Text, ticketExparationTime, true, out errMsg))
            Response.Redirect(Request.RawUrl);
        else
        {
            if (!string.IsNullOrEmpty(errMsg))
                GlobalFunctions.SetErrorMessage(errMsg);
            else
                GlobalFunctions.SetErrorMessage("Fel login uppgifter.");

        }
    }


    protected void btnStaffTimeLogin_Click(object sender, EventArgs e)
    {
        // The company comes from the staff-timer cookie rather than from a signed-in user, so SSN
        // lookups are limited to the company set on this computer.
        string companyId = new GlobalFunctions().GetSpecificValueFromStaffTimerCookie("companyId");
        CurrentState.ClearState();
        int ticketExparationTime = 60;

        // The two boxes are joined with a hyphen: six digits, a hyphen and four digits make 11
        // characters, such as "850101-1234". Empty boxes give "-" (length 1), which falls through
        // to username and password, as does any length over 11. Lengths 2 to 10 are rejected.
        string ssn = tbUserSSN1.Text + "-" + tbUserSSN2.Text;
        int.TryParse(ConfigurationManager.AppSettings["TicketExparationTime"], out ticketExparationTime);

        if (ssn.Length == 11)
        {
            tblUsers user = UserManager.Instance.RetriveUserFromSSNAndCompanyId(ssn, companyId);
            if (user != null)
            {
                if (user.IsActive)
                {
                    UserManger manager = new UserManger();
                    if (!manager.LoginWebUserWithSSN(user, ticketExparationTime, true))
                        return;

                    // Appends the flag with "&" or "?" depending on whether a query already
                    // exists: "/Start.aspx" becomes "/Start.aspx?StaffTimerSignIn=1", and
                    // "/Start.aspx?a=1" becomes "/Start.aspx?a=1&StaffTimerSignIn=1".
                    string redirectUrl = Request.RawUrl + (Request.RawUrl.Contains("?") ? "&" : "?") + "StaffTimerSignIn=1";
                    Response.Redirect(redirectUrl);
                }
                else
                {
                    GlobalFunctions.SetErrorMessage("Användaren är inaktiv, kontakta din administratör.");
                }
            }
            else
            {
                // An unknown SSN opens the new-user panel and carries the SSN in the query.
                string redirectUrl = Request.RawUrl + "?NewUser=1&ssn=" + ssn;
                Response.Redirect(redirectUrl);
            }
        }
        else if (ssn.Length > 1 && ssn.Length < 11)
        {
            GlobalFunctions.SetErrorMessage("Personnummer är inte korrekt ifyllt.");
        }
        else
        {
            string errMsg;
            UserManger manager = new UserManger();
            // Without an SSN, the username and password are used instead, and the user then lands
            // on the staff-timer panel just as on the SSN path.
            if (manager.LoginWebUser(tbUsername.Text, tbPassword.Text, ticketExparationTime, true, out errMsg))
            {
                string redirectUrl = Request.RawUrl + (Request.RawUrl.Contains("?") ? "&" : "?") + "StaffTimerSignIn=1";
                Response.Redirect(redirectUrl);
            }
            else
            {
                if (!string.IsNullOrEmpty(errMsg))
                    GlobalFunctions.SetErrorMessage(errMsg);
                else
                    GlobalFunctions.SetErrorMessage("Fel login uppgifter.");
            }
        }
    }

    protected void linkPasswordReset_Click(object sender, EventArgs eventArgs)
    {
        // LostPass=1 makes Page_Load show the lost-password panel.
        string redirectUrl = Request.RawUrl + "?LostPass=1";
        Response.Redirect(redirectUrl);
    }

    protected void breakInOut_Click(object sender, EventArgs eventArgs)
    {
        string companyId = new GlobalFunctions().GetSpecificValueFromStaffTimerCookie("companyId");
        CurrentState.ClearState();

        // Follows the same SSN rules as staff-timer login, but only identifies the user to record
        // a break; nobody is signed in. An unknown SSN gives an error here instead of the new-user
        // panel.
        string ssn = tbUserSSN1.Text + "-" + tbUserSSN2.Text;

        if (ssn.Length == 11)
        {
            tblUsers user = UserManager.Instance.RetriveUserFromSSNAndCompanyId(ssn, companyId);
            if (user != null)
            {
                if (user.IsActive)
                {
                    string message;
                    // The staff-timer manager decides the outcome and supplies the message shown
                    // in either case.
                    if (Ixnerix.BusinessLogic.StaffTimer.Manager.Instance.AddBreakOnStaffTimer(user, out message))
                        GlobalFunctions.SetSuccessMessage(message);
                    else
                        GlobalFunctions.SetErrorMessage(message);
                }
                else
                {
                    GlobalFunctions.SetErrorMessage("Användaren är inaktiv, kontakta din administratör.");
                }
            }
            else
            {
                GlobalFunctions.SetErrorMessage("Kontrollera ditt personnummer och försök igen.");
            }
        }
        else if (ssn.Length > 1 && ssn.Length < 11)
        {
            GlobalFunctions.SetErrorMessage("Personnummer är inte korrekt ifyllt.");
        }
        else
        {
            //Försöker logga in
            UserManager manager = UserManager.Instance;
            // The username box may also hold a phone number. The password is checked against the
            // stored hash here, without signing in.
            tblUsers user = manager.RetriveUserFromUsernameOrTele(tbUsername.Text);
            if (user != null && PasswordHash.ValidatePassword(tbPassword.Text, user.Password))
            {
                if (user.IsActive)
                {
                    string message;
                    if (Ixnerix.BusinessLogic.StaffTimer.Manager.Instance.AddBreakOnStaffTimer(user, out message))
                        GlobalFunctions.SetSuccessMessage(message);
                    else
                        GlobalFunctions.SetErrorMessage(message);
                }
                else
                {
                    GlobalFunctions.SetErrorMessage("Användaren är inaktiv, kontakta din administratör.");
                }

            }
            else
                GlobalFunctions.SetErrorMessage("Felaktigt användarnamn och/eller lösenord. Försök igen");
        }
    }

    void opendialog(object sender, EventArgs e)
    {
        Form f = new Form();
        f.ShowDialog();
    }

    protected void btn_Click(object sender, EventArgs e)
    {
        // Clears the state, signs the user out through the manager and reloads the page.
        CurrentState.ClearState();
        UserManger manager = new UserManger();
        manager.SignOutUser();
        Response.Redirect(Request.RawUrl);

    }

    public void RaisePostBackEvent(string eventArgument)
    {
        if (String.IsNullOrEmpty(eventArgument))
            return;

        string[] arguments = eventArgument.Split(':');
        // Only "getLostPass:" followed by any value is acted on; the part after the colon is not
        // read.
        if (arguments.Length != 2)
            return;

        switch (arguments[0])
        {
            case "getLostPass":
                GetLostPass();
                break;
        }
    }

    private void GetLostPass()
    {
        // Read directly from the posted form. An empty value, or a username or phone number that
        // matches no user, ends with no message or redirect.
        string usernameOrTele = Request.Form["tbUsernameOrTele"]; ;
        if (string.IsNullOrEmpty(usernameOrTele))
            return;

        tblUsers user = new UserManger().RetriveUserFromUsernameOrTele(usernameOrTele);
        if (user != null)
        {
            // The result is reported through RedirectLostPass as true or false, and each outcome
            // is written to the event log with the user name.
            if (MessageManager.Instance.SendLoginToUser(user.UserName, user.FkCompanyId))
            {
                GlobalFunctions.RedirectLostPass(true);
                EventLogManager.Instance.AddLogChange("{0} har skickat inloggningsuppgifter till: " + user.UserName, "", null, null);
            }
            else
            {
                GlobalFunctions.RedirectLostPass(false);
                EventLogManager.Instance.AddLogChange("{0} misslyckades med att skicka inloggningsuppgifter till: " + user.UserName, "", null, null);
            }
        }
    }
}
