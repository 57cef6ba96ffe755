using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.MessageSystem;

public partial class ctrl_Messages_CtrlSendMsg : UserControl
{
    public List<tblUsers> Userlist = new List<tblUsers>();
    private readonly UserManger uManager = new UserManger();
    private string _usersToSendMailTo;
    public string ReplyId = "";

    public bool ShowRecipents
    {
        get { return divRecipents.Visible; }
        set { divRecipents.Visible = value; }
    }

    public bool SendAsAjax
    {
        get { return divSendAsAjax.Visible; }
        set { divSendAsAjax.Visible = value; }
    }

    public string UsersToSendMailTo
    {
        get
        {
            // Null and empty both come back as "".
            if (!String.IsNullOrEmpty(_usersToSendMailTo))
                return _usersToSendMailTo;
            return "";
        }
        set { _usersToSendMailTo = value; }
    }

    /// <summary>
    /// Determines if user should be stoped from sending SMS, if feature is avaible on company
    /// </summary>
    /// <returns>Empty string or "disabled='disabled'" depending on usertype.</returns>
    public string PreventSms()
    {
        // Returns the disabled attribute only when the setting exists, is true and the user is a
        // Scheduler.
        tblCompanySettingsMapping tblCsm =
            CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(
                IxbeDex.CurrentCompany.GetCompany().pkId,
                (int)Ixnerix.Common.Constants.CompanySettings.PreventSms);
        int? userlvl = IxbeDex.CurrentUser.User.UserLevel;

        if (tblCsm != null)
            if (tblCsm.val_bool != null)
                if (userlvl == (int)Ixnerix.Common.Constants.UserLevel.Scheduler)
                    if (tblCsm.val_bool.Value)
                        return "disabled='disabled'";
        return "";
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Ajax sending hides the regular send section.
        if (SendAsAjax)
            divSendRegular.Visible = false;
        else
            divSendRegular.Visible = true;

        // The lists on every load, a postback's too: ctrlUserSelectList binds its rows from them on each request.
        {
            // The lists on every load, a postback's too: ctrlUserSelectList binds its rows from
            // them on each request.
            SchemaManager sManager = SchemaManager.Instance;
            UserManger uManager = new UserManger();
            var user = uManager.RetriveUser(IxbeDex.CurrentUser.User.pkId, true);
            var userlist = new List<tblUsers>();

            // A Scheduler with view mappings gets User-level users plus users of each mapped
            // group; everyone else gets active, non-internal users.
            List<tblEmployeeGroupSchemaViewMapping> viewMappingList = sManager.GetEmployeeGroupIdByUser(user.pkId);
            List<tblEmployeeGroupSchemaViewMapping> SchemaAdmins = sManager.GetEmployeeGroupSchemaAdmins(user.FkEmployeeGroup);
            // Department Admin can be admin of one or multiple employee groups.
            if (user.UserLevel == (int)Ixnerix.Common.Constants.UserLevel.Scheduler && viewMappingList != null && viewMappingList.Any())
            {
                // user with role "departments admin" - logic to fecth all the users the admin can see.

                // find all users with user level "user".
                userlist.AddRange(uManager.GetUserAllListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "")
                                           .FindAll(
                                               s =>
                                               s.UserLevel == (int)Ixnerix.Common.Constants.UserLevel.User));

                // for each view mapping the department admin has, i.e. what employee groups can this department admin see.
                foreach (tblEmployeeGroupSchemaViewMapping userGroup in viewMappingList)
                {
                    // The company list is fetched again per mapping, and users matched by several
                    // passes appear several times.
                    userlist.AddRange(uManager.GetUserAllListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "")
                                               .FindAll(s => s.FkEmployeeGroup == userGroup.fkEmployeeGroupId));
                }
                Userlist = userlist;
            }
            else
                Userlist =
                    this.uManager.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").Where(u =>
                        // active
                                                                                                u.IsActive &&
                        // and not internal
                                                                                                !u.tblEmployeeGroup.isInternal).ToList ();

            if (Userlist != null && Userlist.Any())
            {
                // if user is admin, fetch all admins under current combined with users in Userlist variable.
                if (user.UserLevel == (int)Ixnerix.Common.Constants.UserLevel.Scheduler && SchemaAdmins != null && SchemaAdmins.Any())
                {
                    // For a Scheduler with schema admins, the list is narrowed to their own group
                    // or User level, then the admins are appended.
                    Userlist = Userlist.FindAll(s => s.FkEmployeeGroup == user.FkEmployeeGroup ||
                        // or users
                                                     s.UserLevel == (int)Ixnerix.Common.Constants.UserLevel.User);
                    Userlist.AddRange(
                        SchemaAdmins.Select(admin => uManager.RetriveUser(admin.fkUserId, true)));
                }
            }

            // Both controls receive the same final list.
            ctrlUserList1.UserEmployeeGroup = sManager.ListAllEmployeeGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId);
            ctrlUserList1.UserList = Userlist;
            ctrlUserList1.CheckedUsers = UsersToSendMailTo;
            CtrlUserComboBox1.UserList = Userlist;
        }
    }
}
