using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.Administration;
using System.Transactions;

using Ixnerix.Common;


/// <summary>
/// Sign-up wizard that creates a trial company with an admin user and six placeholder employees. On
/// success it logs the admin in.
/// </summary>
public class ctrl_wizard_ctrlWizard : System.Web.UI.UserControl, System.Web.UI.IPostBackEventHandler
{
    /// <summary>
    /// Looked up by exact name in GetGlobalCompany and GetGlobalAdmin, so these must match the
    /// stored names.
    /// </summary>
    public const string GlobalCompName = "__Ixnerix System Global";
    public const string GlobalAdminName = "__Global Admin";
    public const string SystemAdminName = "admin";
    private WizardConfig _getWizardConfig = null;
    public string ErrorReason = "";
    SimpleAes twoWay = new SimpleAes();

    protected void Page_Load(object sender, EventArgs e)
    {
        //Prevent from indexing.
        SetRobotsHeaderMetadata();

        // A first GET by someone already logged in clears the state and signs them out before the
        // redirect. Response.Redirect ends the request, so the rest of Page_Load is skipped.
        if (!Page.IsPostBack)
            if (IxbeDex.CurrentUser.User != null)
                ClearStateAndRedirect();

        // Runs before RunWizardCreation, so a failed postback shows the right form again.
        SetVisibleElementsBasedOnAppConfig();

        // Creation runs on every postback. RaisePostBackEvent does not start it.
        if (IsPostBack)
            RunWizardCreation();

    }

    /// <summary>
    /// Sets HTML header so the site cannot be crawled by a robot.
    /// </summary>
    private void SetRobotsHeaderMetadata() {
        var robotsTags = new HtmlMeta {
            Name = "robots",
            Content = "noindex,follow"
        };
        var googleBotTags = new HtmlMeta {
            Name = "googlebot",
            Content = "noindex,follow"
        };
        // Needs the master page to contain a control named cphPageMetaData.
        if (this.Page.Master != null) {
            this.Page.Master.FindControl("cphPageMetaData").Controls.Add(robotsTags);
            this.Page.Master.FindControl("cphPageMetaData").Controls.Add(googleBotTags);
        }
    }
    public WizardConfig WizardConfiguration
    {
        get
        {
            if (_getWizardConfig == null)
                _getWizardConfig = GetWizardConfigValuesFromAppConfig();
            return _getWizardConfig;
        }
        set { _getWizardConfig = value; }
    }

    private void SetVisibleElementsBasedOnAppConfig()
    {
       
        if (WizardConfiguration.RequireFullDetail)
        {
            phFullForm.Visible = true;
            phSimpleForm.Visible = false;
        }
        else
        {
            phFullForm.Visible = false;
            phSimpleForm.Visible = true;


            if (WizardConfiguration.RequireManualPassword)
                phRequirePassword.Visible = true;
            else
                phRequirePassword.Visible = false;

            // Only ever switched on here. With captcha off, its visibility is whatever the markup
            // sets.
            if (WizardConfiguration.RequireCaptcha)
                phRequireCaptcha.Visible = true;
        }
    }

    private void ClearStateAndRedirect()
    {
        CurrentState.ClearState();
        new UserManger().SignOutUser();
        Response.Redirect("wizard.aspx");

    }

    private void WizardSuccessful(tblUsers createdAdminUser, string password)
    {
        CurrentState.ClearState();

        int ticketExpTime;
        // Falls back to 60 when the setting is missing or not an integer.
        if (!int.TryParse(ConfigurationManager.AppSettings["TicketExparationTime"], out ticketExpTime))
            ticketExpTime = 60;

        string ErrorMessage;
        bool loginResult = new UserManger().LoginWebUser(createdAdminUser.UserName, password, ticketExpTime, true, out ErrorMessage);
        // The company already exists at this point. When the automatic login fails, the success
        // panel is still shown instead of redirecting.
        if (!loginResult)
        {
            this.phWizardSuccess.Visible = true;
            this.phWizardForm.Visible = false;
            this.phErrorForm.Visible = false;
        }
        else
        {
            
            //Accept termns and condition
            string unEncCompanyId = createdAdminUser.FkCompanyId;
            CompanyManager.Instance.AcceptTermsAndCondition(createdAdminUser.pkId);
            
            //Omdirigerar till förstasidan om allt gick bra.
                    Response.Redirect("~/Schema.aspx?k=w&cid=" + unEncCompanyId);
        }
    }
    /// <summary>
    /// Shows the different error-message when something went wrong creating the company.
    /// </summary>
    private void WizardFailedToCreate()
    {

        phErrorForm.Visible = true;
        phWizardSuccess.Visible = false;
        phWizardForm.Visible = true;
    }

    /// <summary>
    /// Called from the Page_Load to start the company creation.
    /// Creates all the necessary objects, based on wizard mode (simple or detailed.)
    /// </summary>
    private void RunWizardCreation()
    {
        //Gets the Captcha-answer.
        string captchaAnswer;
        // The lowercased answer must equal the fixed word. On a mismatch nothing is looked up or
        // created.
        if (WizardConfiguration.RequireCaptcha) {
            captchaAnswer = Request.Form["captcha"].ToLower();
            if (captchaAnswer != "tre") {
                ErrorReason = "Svaret på frågan \"Vad är ett plus två? - Svara med bokstäver\" var fel.";
                WizardFailedToCreate();
                return;
            }
        }

        // New check if user / company already created.
        // "Reverse" lookup from the Form.

        tblUsers createdAdminUserWithoutSirFox;
        // ErrorReason is passed as the out argument, so every write to errorReason inside lands
        // directly in this field.
        if (StartWizardCreation(out ErrorReason, out createdAdminUserWithoutSirFox))
        {
            // The form is parsed a second time only to read the password used for the login.
            InfoFromWizard wizData = GetFormData();
            string adminPassword = wizData.AdminInfo.AdminPassword;
            WizardSuccessful(createdAdminUserWithoutSirFox, adminPassword);
        }
        else 
        {
            // Any exception here, including a null form result, is swallowed so
            // WizardFailedToCreate still runs.
            try {
                // Maybe someone hacked the company somehow. log it and then continue to wizard failed
                InfoFromWizard form = GetFormData();
                string adminEmail = form.AdminInfo.AdminEmail;
                string adminCellPhone = form.AdminInfo.AdminCellphone;
                MessageManager.Instance.SendEmailToIxnerixSalesWhenMoreAttemptsOnWizard(adminEmail, adminCellPhone);
            }
            catch
            { 
            //just catch it
            }
            WizardFailedToCreate();
        }
    }
    /// <summary>
    /// takes the company, adminuser and employeelist and posts it.
    /// </summary>
    /// <returns></returns>
    
    private bool StartWizardCreation(out string errorReason, out tblUsers createdAdminUser) {

        InfoFromWizard formdata = GetFormData();
        if (formdata == null)
        {
            createdAdminUser = null;
            // Keeps a message GetFormData already wrote into ErrorReason, such as an empty email
            // or mismatched passwords. Otherwise it uses a generic one.
            errorReason = string.IsNullOrEmpty(ErrorReason) ? "Kunde inte skapa företag då det fattas data i fälten." : ErrorReason;
            return false;
        }
        string email = formdata.AdminInfo.AdminEmail;
        string cellphone = formdata.AdminInfo.AdminCellphone;
        // Stored Email values are compared against this encrypted form. A match depends on
        // EncryptToString giving the same output for the same input.
        string encryptedEmail = twoWay.EncryptToString(email);
        try // Första test för att kolla om användaren redan finns i systemet?
        {
            // The duplicate check runs only when this system setting is true. Any exception inside
            // it is swallowed and creation goes ahead.
            bool checkIfExists = SystemSettingsManager.Instance.GetSystemSetting<bool>("CheckAllReadyExistsOnWizard");
            if (checkIfExists == true)
            {
                // Hämtar första företag med spec email som är skapat senast
                tblCompany companyByEmail = CompanyManager.Instance.ListCompaniesByName(email)
                                                .OrderByDescending(l => l.createdDate).FirstOrDefault();
                
                // Matched by name because the simple form names the company after the email. The
                // most recently created match wins.
                if (companyByEmail != null)
                {
                    var employ = companyByEmail.tblUsers;
                    if (companyByEmail.activeToDate.Value >= DateTime.Now)
                    {
                        // användaradmin
                        tblUsers exists = employ.FirstOrDefault(l => l.Email == encryptedEmail && l.UserLevel.Value == (int)Ixnerix.Common.Constants.UserLevel.Administrator && !l.tblEmployeeGroup.isInternal);
                        if (exists != null)
                        {
                            // Each branch that finds an existing account returns false with
                            // createdAdminUser null. Login details are resent only when the
                            // cellphone matches exactly.
                            if (exists.CellPhone == cellphone)
                            {
                                var sms = MessageManager.Instance;
                                sms.ResSendLoginToUserSmsAndWizard(exists.UserName, companyByEmail.pkId, companyByEmail.activeToDate.Value);
                                errorReason = "Det finns redan ett konto skapat med denna email-adress. Instruktioner om ditt lösenord har skickats på email till: " + email;
                                createdAdminUser = null;
                                return false;
                            }
                            else
                            {
                                errorReason = "Det finns redan ett konto skapat med denna email-adress. Men mobilnumret du har matat in stämmer ej överens med det vi har i vårt system, mata in rätt mobilnummer eller kontakta oss på support@helpdesk.example";
                                createdAdminUser = null;
                                return false;
                            }
                        }
                        else // hittar ej med val av email
                        {
                            exists = employ.FirstOrDefault(l => l.Email == encryptedEmail && l.UserLevel.Value == (int)Ixnerix.Common.Constants.UserLevel.Administrator && l.tblEmployeeGroup.isInternal);
                            errorReason = "Det finns redan ett konto skapat med denna email-adress. Men vi hittar ingen användare med denna email kontakta oss på support@helpdesk.example";
                            createdAdminUser = null;
                            return false;
                        }
                    }
                    else // else non active
                    {
                        errorReason = "Det finns redan ett konto skapat med denna email-adress. Men kontot har blivit inaktiverat, vänligen kontakta oss på support@helpdesk.example";
                        createdAdminUser = null;
                        return false;
                    }
                }
                else // behöver använda mer djupgående sök i databasen
                {
                    // Hämtar alla liknande email user vi har
                    List<tblUsers> users = new UserManger().ListUsersByEmailCheckUserName(email);
                    // test om någon kund har detta email med admin par
                    tblUsers exists = users.Where(l => l.UserLevel == (int)Ixnerix.Common.Constants.UserLevel.Administrator && !l.tblEmployeeGroup.isInternal).FirstOrDefault();
                    
                    if (exists != null)
                    {
                        var t = exists.tblCompany;
                        if (t.activeToDate.Value >= DateTime.Now)
                        {
                            if (exists.CellPhone == cellphone)
                            {
                                var sms = MessageManager.Instance;
                                sms.ResSendLoginToUserSmsAndWizard(exists.UserName, t.pkId, t.activeToDate.Value);
                                errorReason = "Det finns redan ett konto skapat med denna email-adress. Instruktioner om ditt lösenord har skickats på email till: " + email;
                                createdAdminUser = null;
                                return false;
                            }
                            else
                            {
                                errorReason = "Det finns redan ett konto skapat med denna email-adress. Men mobilnumret du har matat in stämmer ej överens med det vi har i vårt system, mata in rätt mobilnummer eller kontakta oss på support@helpdesk.example";
                                createdAdminUser = null;
                                return false;
                            }
                        }
                        else // else non active
                        {
                            errorReason = "Det finns redan ett konto skapat med denna email-adress. Men kontot har blivit inaktiverat, vänligen kontakta oss på support@helpdesk.example";
                            createdAdminUser = null;
                            return false;
                        
                        }
                    }
                
                }
            }
        } catch (Exception e)
        {
            //just catch so the new user can be created
        }



        if (formdata != null)
        {
            // These objects are built unsaved. CreateCompanyForWizard persists them together, with
            // the global admin passed alongside.
            tblCompany company = CreateCompanyObjectFromWizard(formdata);
            tblUsers adminUser = CreateAdminUserFromWizard(formdata, out string unencpass);
            List<tblUsers> wizardUsers = CreateUserListFromWizard(formdata);

            createdAdminUser = null;
            bool createFinished = CompanyManager.Instance.CreateCompanyForWizard(company, adminUser, GetGlobalAdmin(), wizardUsers, out createdAdminUser, unencpass);
            errorReason = "";
            return createFinished;

        }
        else
        {
            createdAdminUser = null;
            errorReason = "Kunde inte skapa företag då det fattas data i fälten.";
            return false;
        }
    }
    /// <summary>
    /// Returns the input, or an empty string when the input is null or empty.
    /// </summary>
    /// <param name="input">The input</param>
    /// <returns>The input, never null</returns>
    public static string ParseString(string input) {
        if (string.IsNullOrEmpty(input))
            return "";
        return input;
    }

    public static tblCompany GetGlobalCompany()
    {
        return CompanyManager.Instance.GetCompanyByName(GlobalCompName);
    }

    public static tblUsers GetGlobalAdmin()
    {
        // Returns null when the global company has no user with that exact name.
        return GetGlobalCompany().tblUsers.FirstOrDefault(u => u.UserName == GlobalAdminName);
    }

    /// <summary>
    /// Gets the wizard config from the app.config
    /// </summary>
    /// <returns></returns>
    private WizardConfig GetWizardConfigValuesFromAppConfig() {
        NameValueCollection config = ConfigurationManager.AppSettings;

        WizardConfig wiz = new WizardConfig();

        // bool.Parse throws when a setting is missing or is not "true"/"false". The first read of
        // WizardConfiguration then fails.
        bool needFulldetails = bool.Parse(config["WizardRequireFullDetails"]);
        bool needManualPassword = bool.Parse(config["WizardRequirePassword"]);
        bool requirecaptcha = bool.Parse(config["WizardRequireCaptcha"]);

        wiz.RequireFullDetail = needFulldetails;
        wiz.RequireManualPassword = needManualPassword;
        wiz.RequireCaptcha = requirecaptcha;

        return wiz;
    }
    /// <summary>
    /// Simple configuration class for the wizard, in order to tell it what to look for in the Form-object.
    /// </summary>
    public class WizardConfig {
        public bool RequireFullDetail;
        public bool RequireManualPassword;
        public bool RequireCaptcha;
    }
    /// <summary>
    /// Creates a full info class based upon the Forms content in a full detail wizard request.
    /// </summary>
    /// <returns>All the user inputs</returns>
    private InfoFromWizard CreateFormDataFromWizardFullDetails()
    {
        InfoFromWizard formData = new InfoFromWizard();

        CompanyInfoFromWizardForm companyData = new CompanyInfoFromWizardForm();
        AdminInfoFromWizardForm adminData = new AdminInfoFromWizardForm();
        ExtraInfoFromWizardExtraEmployee extraData = new ExtraInfoFromWizardExtraEmployee();

        // Each public field name doubles as the form key it is read from, so renaming a field
        // changes the input it expects.
        FieldInfo[] companyDataFields = companyData.GetType().GetFields();
        FieldInfo[] adminDataFields = adminData.GetType().GetFields();
        FieldInfo[] extraDataFields = extraData.GetType().GetFields();


        //Company data-part
        foreach (FieldInfo companyProp in companyDataFields)
        {
            // A form key that is absent gives null, so Trim throws.
            string formField = Request.Form[companyProp.Name].Trim();
            // Every company field is required. One empty value makes the whole result null.
            if (!string.IsNullOrEmpty(formField))
                companyProp.SetValue(companyData, formField);
            else
                return null;
        }
 
        
        //Admin User Part
        foreach (FieldInfo adminProp in adminDataFields)
        {
            string formField = Request.Form[adminProp.Name].Trim();
            if (!string.IsNullOrEmpty(formField))
                adminProp.SetValue(adminData, formField);
            else
                return null;
        }

        //Extra Employee Part
        foreach (FieldInfo extraProp in extraDataFields) {
            string formField = Request.Form[extraProp.Name].Trim();
            // Employee fields are optional and stay null when left empty.
            if (!string.IsNullOrEmpty(formField)) {
                extraProp.SetValue(extraData, formField);
            }
        }

        formData.CompanyInfo = companyData;
        formData.AdminInfo = adminData;
        formData.ExtraInfo = extraData;

        return formData;

        

    }
    private InfoFromWizard AppendPasswordToFormData(InfoFromWizard formInfo)
    {
        string formField = Request.Form["adminPwd"].Trim();
        formInfo.AdminInfo.AdminPassword = formField;
        return formInfo;
    }
    public bool ValidatePasswords() {
        string oldPwd = Request.Form["adminPwd"].Trim();
        string newPwd = Request.Form["adminPwdRepeat"].Trim();
        // Compares the trimmed values, so two empty inputs count as matching.
        return (oldPwd == newPwd);
    }
    /// <summary>
    /// Creates a full info class based upon the Forms content in a simple request.
    /// Same as the full detail crate, but tries to leave unfilled fields out.
    /// </summary>
    /// <returns>All the user inputs</returns>
    private InfoFromWizard CreateFormDataFromEmail()
    {
        InfoFromWizard formData = new InfoFromWizard();

        string adminEmail = Request.Form["adminEmail"].Trim();
        string adminCellphone = Request.Form["adminCellphone"].Trim();


        if (string.IsNullOrEmpty(adminEmail)) {
            ErrorReason = "Du måste fylla i en e-post adress.";
            return null;
        }
        //Lets create a full dataset from the e-mail, and give it some default fillings.
        CompanyInfoFromWizardForm companyData = new CompanyInfoFromWizardForm() {
            CompanyAdress = "",
            CompanyCity = "",
            CompanyName = adminEmail,
            CompanyOrgNumber = "",
            CompanyPostNumber = "",
        };

        AdminInfoFromWizardForm adminData = new AdminInfoFromWizardForm() {
            AdminCellphone = adminCellphone,
            AdminEmail = adminEmail, 
            AdminFirstName = "AdminFörnamn",
            AdminLastName = "AdminEfternamn",
            AdminUserName = adminEmail,
        };

        ExtraInfoFromWizardExtraEmployee extraData = new ExtraInfoFromWizardExtraEmployee();

        formData.CompanyInfo = companyData;
        formData.AdminInfo = adminData;
        formData.ExtraInfo = extraData;

        return formData;
    }
    /// <summary>
    /// General method to get the input from the Form on the site.
    /// </summary>
    /// <returns>The InfoFromWizard class object representing the inputs from the form.</returns>
    private InfoFromWizard GetFormData()
    {
        InfoFromWizard inputData;
        if (WizardConfiguration.RequireFullDetail)
            inputData = CreateFormDataFromWizardFullDetails();
        else {
            inputData = CreateFormDataFromEmail();
            // A password is read separately only in simple mode with RequireManualPassword. In
            // full mode it arrives through the AdminPassword field.
            if (inputData != null && WizardConfiguration.RequireManualPassword) {
                if (ValidatePasswords())
                    inputData = AppendPasswordToFormData(inputData);
                else {
                    ErrorReason = "Lösenorden matchar inte.";
                    return null;
                }
            }
        }
        return inputData;
    }
    /// <summary>
    /// Create the company object for usage in the database most of the data is coming from the Form input.
    /// </summary>
    /// <param name="formData">The formdata from the wizard</param>
    /// <returns>A tblCompany object to insert to database</returns>
    private tblCompany CreateCompanyObjectFromWizard(InfoFromWizard formData)
    {
        CompanyInfoFromWizardForm cInfo = formData.CompanyInfo;

        int companyPostNumber;
        // Spaces are stripped before parsing, so "123 45" gives 12345. Empty or non-numeric input
        // leaves 0.
        int.TryParse(cInfo.CompanyPostNumber.Replace(" ", ""), out companyPostNumber);
        tblCompanyInvoiceInfo cCompanyInvoiceInfo = new tblCompanyInvoiceInfo()
        {
            address = cInfo.CompanyAdress,
            city = cInfo.CompanyCity,
            zipCode = companyPostNumber,
            country = "Sweden",
            custReference = formData.AdminInfo.AdminFirstName + " " + formData.AdminInfo.AdminLastName,
        };

        tblCompanyInfo cCompanyInfo = new tblCompanyInfo()
        {
            city = cInfo.CompanyCity,
            streetAddress = cInfo.CompanyAdress,
            zipCode = companyPostNumber,
            email = formData.AdminInfo.AdminEmail,
            teleNumber = formData.AdminInfo.AdminCellphone,
            longname = cInfo.CompanyName,
            country = "Sweden",
            orgNumber = cInfo.CompanyOrgNumber
        };

        tblCompany cCompany = new tblCompany()
        {
            Name = cInfo.CompanyName,
            tblCompanyInfo = cCompanyInfo,
            tblCompanyInvoiceInfo= cCompanyInvoiceInfo,
            status = (int)Ixnerix.Common.Constants.CompanyStatus.Testar,
            activeToDate = DateTime.Now.Date.AddDays(15)
        };

        
        return cCompany;
    }
    /// <summary>
    /// Creates an adminuser for using in either the full or simple wizard mode.
    /// </summary>
    /// <param name="formData">The formdata from the wizard</param>
    /// <param name="unhashedPassword">Out for the actual password in use, taken from the Form when one was given.</param>
    /// <returns>A tblUsers object in the level of an admin.</returns>
    private tblUsers CreateAdminUserFromWizard(InfoFromWizard formData, out string unhashedPassword)
    {
        AdminInfoFromWizardForm aInfo = formData.AdminInfo;

        tblUsers adminUser = new tblUsers()
        {
            FirstName = aInfo.AdminFirstName,
            LastName = aInfo.AdminLastName,
            Email = aInfo.AdminEmail,
            UserLevel = (int)Ixnerix.Common.Constants.UserLevel.Administrator,
        };

        //Sets password if we have one from the Form.
        if (!string.IsNullOrEmpty(aInfo.AdminPassword))
            adminUser.Password = aInfo.AdminPassword;


        // UserName is left unset when the form gives none.
        if (!string.IsNullOrEmpty(aInfo.AdminUserName))
            adminUser.UserName = aInfo.AdminUserName;


        //Write out the password that is used.
        unhashedPassword = adminUser.Password;

        return adminUser;
    }

    /// <summary>
    /// Creates a list of 6 dummy employees as part of the wizard so the company has something to work on directly.
    /// Filled with "Person X" for names.
    /// </summary>
    /// <param name="formData">The formdata from the wizard</param>
    /// <returns>6 unsaved tblUsers object in the employee level, filled with "Person X" for names.</returns>
    private List<tblUsers> CreateUserListFromWizard(InfoFromWizard formData)
    {
        List<tblUsers> tempList = new List<tblUsers>();

        // Runs for i = 1..6, giving "Person 1" to "Person 6".
        for (int i = 1; i < 7; i++)
        {

            tempList.Add(new tblUsers()
            {

                FirstName = "Person",
                LastName = i.ToString(),
                UserLevel = (int)Ixnerix.Common.Constants.UserLevel.User
            });
        }

        return tempList;


    }
    

    //-------------------------------------------------------Klasser för wizarden----------------------
    
    private class CompanyInfoFromWizardForm
    {
        public string CompanyName;
        public string CompanyAdress;
        public string CompanyPostNumber;
        public string CompanyCity;
        public string CompanyOrgNumber;
    }

    private class AdminInfoFromWizardForm
    {
        public string AdminFirstName;
        public string AdminLastName;
        public string AdminEmail;
        public string AdminCellphone;
        public string AdminPassword;
        public string AdminUserName;
    }

    private class ExtraInfoFromWizardExtraEmployee
    {
        public string employee1FirstName;
        public string employee1LastName;
        public string employee2FirstName;
        public string employee2LastName;
        public string employee3FirstName;
        public string employee3LastName;
    }

    private class InfoFromWizard
    {
        public CompanyInfoFromWizardForm CompanyInfo;
        public AdminInfoFromWizardForm AdminInfo;
        public ExtraInfoFromWizardExtraEmployee ExtraInfo;
    }

    public void RaisePostBackEvent(string eventArgument)
    {
              
        if (string.IsNullOrEmpty(eventArgument))
            return;
        // Expects exactly "name:argument". Anything else is ignored, and "submitWizard" currently
        // does nothing.
        string[] eves = eventArgument.Split(new char[] { ':' });
        if (eves.Length != 2)
            return;
        string eve;
        eve = eves[0];
        
        switch (eve)
        {
            case "submitWizard":
                break;
           
        }
    }

    protected System.Web.UI.WebControls.PlaceHolder phErrorForm;
    protected System.Web.UI.WebControls.PlaceHolder phWizardSuccess;
    protected System.Web.UI.WebControls.PlaceHolder phRequirePassword;
    protected System.Web.UI.WebControls.PlaceHolder phRequireCaptcha;
    protected System.Web.UI.WebControls.PlaceHolder phSimpleForm;
    protected System.Web.UI.WebControls.PlaceHolder phFullForm;
    protected System.Web.UI.WebControls.PlaceHolder phWizardForm;
}
