//------------------------------------------------------------------------------
// Control fields of ctrl_user_ctrlEditUsers (its markup: ctrlEditUsers.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_user_ctrlEditUsers {
    protected global::ctrl_templates_CtrlTemplateCrudList2 CtrlTemplateCrudList1;
    protected global::ctrl_user_ctrlUserComboBox CtrlUserComboBox1;
    protected global::System.Web.UI.WebControls.Button btnLoginAsUser;
    protected global::System.Web.UI.WebControls.Button btnSendLogin;
    protected global::System.Web.UI.WebControls.CheckBox cbShowAll;
    protected global::System.Web.UI.WebControls.CheckBox cbUserCanViewAllSchema;
    protected global::ctrl_competence_ctrlCompetenceList ctrlCompetenceList;
    protected global::System.Web.UI.WebControls.DropDownList ddlLevel;
    protected global::System.Web.UI.WebControls.DropDownList ddlStaffGroup;
    protected global::System.Web.UI.WebControls.DropDownList ddlUserUnionDeal;
    protected global::System.Web.UI.WebControls.Label lblCurrentSalary;
    protected global::System.Web.UI.WebControls.Label lblErrCellPhone;
    protected global::System.Web.UI.WebControls.Label lblErrEmail;
    protected global::System.Web.UI.WebControls.Label lblErrPassword;
    protected global::System.Web.UI.WebControls.Label lblErrUserlevel;
    protected global::System.Web.UI.WebControls.Label lblErrUsername;
    protected global::System.Web.UI.WebControls.PlaceHolder phSalaryTab;
    protected global::System.Web.UI.WebControls.PlaceHolder phSalaryTabSelect;
    protected global::System.Web.UI.WebControls.RadioButtonList rbSallaryType;
    protected global::System.Web.UI.WebControls.RadioButton rbUserActive;
    protected global::System.Web.UI.WebControls.RadioButton rbUserInactive;
    protected global::System.Web.UI.WebControls.Repeater repSchemaList;
    protected global::System.Web.UI.WebControls.TextBox tbAdress;
    protected global::System.Web.UI.WebControls.TextBox tbAltEmployeeTax;
    protected global::System.Web.UI.WebControls.TextBox tbArea;
    protected global::System.Web.UI.WebControls.TextBox tbCellPhone;
    protected global::System.Web.UI.WebControls.TextBox tbCity;
    protected global::System.Web.UI.WebControls.TextBox tbClearingnummer;
    protected global::System.Web.UI.WebControls.TextBox tbComments;
    protected global::System.Web.UI.WebControls.TextBox tbEmail;
    protected global::System.Web.UI.WebControls.TextBox tbExternalEmployeeNumber;
    protected global::System.Web.UI.WebControls.TextBox tbFirstname;
    protected global::System.Web.UI.WebControls.TextBox tbKontonummer;
    protected global::System.Web.UI.WebControls.TextBox tbLastname;
    protected global::System.Web.UI.WebControls.TextBox tbNewEmployeeGroup;
    protected global::System.Web.UI.WebControls.TextBox tbPassword;
    protected global::System.Web.UI.WebControls.TextBox tbPersonalNumber;
    protected global::System.Web.UI.WebControls.TextBox tbPersonalNumber2;
    protected global::System.Web.UI.WebControls.TextBox tbPostalCode;
    protected global::System.Web.UI.WebControls.TextBox tbSalaryData;
    protected global::System.Web.UI.WebControls.TextBox tbTaxiNumber;
    protected global::System.Web.UI.WebControls.TextBox tbUsername;
    protected global::System.Web.UI.WebControls.TextBox tbWorkMinutesPerDay;
    protected global::ctrl_user_ctrlUserBigList ucctrlUserBigList;
}
