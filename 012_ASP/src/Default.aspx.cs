/*
 * Main page whose code-behind handles sign-out and static page methods for the staff-timer and
 * password flows. OnPreInit copies the signed-in user's level into CurrentAccessLevel before the
 * base page runs. It signs out and redirects when a request is authenticated but no user record is
 * found. Each WebMethod returns an anonymous object whose ID is 0 on success and -1 with a Swedish
 * message on failure.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MELVALIN.Site;
using Ixnerix.BusinessLogic;
using System.Web.Services;
using System.Web.Services.Protocols;

public partial class _Default : MELVALIN.Site.Page
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl divMain;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    #region Event Handlers
    protected override void OnPreInit(EventArgs e)
    {
        // Without braces, the else pairs with the inner User null check; anonymous requests go
        // straight to base.OnPreInit. UserLevel.Value throws if the level is null.
        if (Request.IsAuthenticated)
            if (IxbeDex.CurrentUser.User != null)
                CurrentAccessLevel = IxbeDex.CurrentUser.User.UserLevel.Value;
            else
            {
                CurrentState.ClearState();
                UserManger userMgr = new UserManger();
                userMgr.SignOutUser();
                // Response.Redirect(string) ends the response, so base.OnPreInit is not reached on
                // this path.
                Response.Redirect("?");
            }
        base.OnPreInit(e);
    }
    
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
    }
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // Any signout value triggers sign-out: state is cleared, the user is signed out, and the
        // redirect to "?" ends the response.
        if (Request.QueryString["signout"] != null)
        {
            CurrentState.ClearState();
            UserManger userMgr = new UserManger();
            userMgr.SignOutUser();
            Response.Redirect("?");
        }
    }
    #endregion
    [WebMethod]
    public static object CreateUserAndLog(string firstName, string lastName, string ssn)
    {

        try
        {
            // The company comes from the staff-timer cookie, not from the caller's arguments.
            string companyKey = new GlobalFunctions().GetSpecificValueFromStaffTimerCookie("companyId");

            // Only the first and last names are required. The personal number is stored as given.
            if (string.IsNullOrEmpty(firstName))
                return new { ID = -1, Msg = "Förnamn är obligatoriskt" };
            if (string.IsNullOrEmpty(lastName))
                return new { ID = -1, Msg = "Efternamn är obligatoriskt" };

            Ixnerix.DataAccessLayer.tblUsers newUser = new Ixnerix.DataAccessLayer.tblUsers();

            newUser.FirstName = firstName;
            newUser.LastName = lastName;
            newUser.PersonalNumber = ssn;

            //kolla om användargrupp finns

            string egId = "";

            // Reuses the company's first staff-timer employee group. If none exists, it creates
            // one with a fixed Swedish name and description and uses the key Create returns.
            var emplGropReturnVal = Ixnerix.DataAccessLayer.EmployeeGroupDB.Instance.ListStafftimerEmployeeGroupByCompanyId(companyKey);

            if (emplGropReturnVal.Count > 0)
                egId = emplGropReturnVal[0].pkId;
            else
            {
                //skapa upp användargrupp
                Guid newId = Guid.NewGuid();

                Ixnerix.DataAccessLayer.tblEmployeeGroup newEmployeeGroup = Ixnerix.DataAccessLayer.tblEmployeeGroup.CreatetblEmployeeGroup(newId.ToString(), "Skapad via stämpelklockan", "Skapad via stämpelklockan", true);
                string newEmployeeGroupKey = "";

                var retVal = Ixnerix.DataAccessLayer.EmployeeGroupDB.Instance.Create(newEmployeeGroup, out newEmployeeGroupKey, companyKey);

                if (retVal == false)
                    return new { ID = -1, Msg = "Något gick fel, avbryt och försök igen." };

                egId = newEmployeeGroupKey;
            }

            // Links the new user to the group by EntityKey alone, without loading the group
            // entity.
            newUser.tblEmployeeGroupReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblEmployeeGroup", "pkId", egId);

            string webUserKey = "";
            string userPassword = "";

            UserManger userManger = new UserManger();
            // CreateStafftimeUsers returns the generated password and the web-user key through out
            // parameters. An empty key is treated as failure.
            userManger.CreateStafftimeUsers(newUser, companyKey, out userPassword, out webUserKey);

            if (webUserKey == "")
                return new { ID = -1, Msg = "Något gick fel, avbryt och försök igen." };



            Ixnerix.DataAccessLayer.tblUsers userObj = new Ixnerix.DataAccessLayer.tblUsers();
            userObj = userManger.RetriveUser(webUserKey, true);

            string errorMessage;
            // Signs the new user in with the generated password for 60 and with persistence on.
            // Any error message from the login is returned to the caller.
            userManger.LoginWebUser(userObj.UserName, userPassword, 60, true, out errorMessage);


            if (!string.IsNullOrEmpty(errorMessage))
                return new { ID = -1, Msg = errorMessage };
            else
                return new { ID = 0, Msg = "Ny användare skapad. Stämplar in..." };
        }
        catch (Exception ex)
        {
            return new { ID = -1, Msg = "Något gick fel, avbryt och försök igen." };
        }


    }

    /// <summary>
    /// After a successful login, redirects to the current raw URL with StaffTimerSignIn=1 appended,
    /// the flag CtrlStartPage checks before its role redirects.
    /// </summary>
    public void LoginNewUser(string username, string userPassword, int expirationMin, bool isPersistent)
    {
        string errorMessage;
        if (new UserManger().LoginWebUser(username, userPassword, 60, true, out errorMessage))
        {
            string url = Request.RawUrl + "?StaffTimerSignIn=1";
            Response.Redirect(url);
        }
    }


    [WebMethod]
    public static object ChangePswrdLink(string username)
    {

        try
        {

            UserManger userManger = new UserManger();

            if (string.IsNullOrEmpty(username))
                return new { ID = -1, Msg = "Användarnamn är obligatoriskt" };
            // The username "admin" is rejected before ChangePswrdLink is called.
            if (username == "admin")
                return new { ID = -1, Msg = "Ogiltigt användarnamn" };


            if (userManger.ChangePswrdLink(username))
                return new { ID = 0, Msg = "Länk för att uppdatera lösenord skickad." };
            else
                return new { ID = -1, Msg = "Något gick fel, avbryt och försök igen." };
        }
        catch (Exception ex)
        {
            return new { ID = -1, Msg = "Något gick fel, avbryt och försök igen." };
        }


    }

    /// <summary>
    /// Sets a new password from the link ChangePswrdLink sends: resetPasswordUrl + the JwtManager token, its dots written as '$'.
    /// </summary>
    [WebMethod]
    public static object ChangePswrd(string token, string password)
    {
        // The token is checked before the password, so a bad or expired link reports the link
        // error even when the password is empty.
        string userId = string.IsNullOrEmpty(token) ? null : new JwtManager().ValidateToken(token.Replace("$", "."));
        if (userId == null)
            return new { ID = -1, Msg = "Länken är ogiltig eller för gammal. Begär en ny länk." };
        if (string.IsNullOrEmpty(password))
            return new { ID = -1, Msg = "Lösenord är obligatoriskt" };

        if (new UserManger().ChangeUserPswrd(userId, password))
            return new { ID = 0, Msg = "Ditt lösenord är ändrat. Logga in med det nya lösenordet." };
        return new { ID = -1, Msg = "Något gick fel, avbryt och försök igen." };
    }
}
