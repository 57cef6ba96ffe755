/*
 * Lists a company's staff in a repeater, binding on every load, and offers per-user methods that
 * turn one user record into display text: group name, formatted phone and postal code, decrypted
 * bank details, current salary and competence names. The rows come from UserList, which a host
 * either assigns before this control's Load or which is loaded on first read. Missing fields give
 * an empty string, except the salary, which falls back to "0.00", and the postal code, which is
 * returned as stored.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
using Ixnerix.BusinessLogic;

public class ctrl_user_ctrlUserBigList : System.Web.UI.UserControl
{
    protected Repeater repUserList;

    /// <summary>
    /// Used by GetAccountNumber and GetClearingNumber to decrypt the stored bank fields.
    /// </summary>
    private readonly SimpleAes twoWay = new SimpleAes();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binds on every request, postbacks included, so the rows reflect UserList as it stands at
        // Load.
        BindData();
    }

    private void BindData()
    {
        repUserList.DataSource = UserList;
        repUserList.DataBind();
    }

    public string GetEmployeeGroupName(tblUsers user)
    {
        var employeeGroup = user.tblEmployeeGroup;
        if (employeeGroup != null)
            return employeeGroup.name;
        return "";
    }

    public string GetPhoneNumber(tblUsers user)
    {
        // Only the first extended row is consulted, and a user without one gets an empty string.
        var userExtended = user.tblUsersExtended.FirstOrDefault();
        if (userExtended != null && !string.IsNullOrEmpty(userExtended.cellPhone))
            return FormatPhoneNumber(userExtended.cellPhone);

        return "";
    }

    public string GetEmployeeNumber(tblUsers user)
    {
        if (!string.IsNullOrEmpty(user.ExternalEmployeeNumber))
            return user.ExternalEmployeeNumber;

        return "";
    }

    public string GetPersonalNumber(tblUsers user)
    {
        if (!string.IsNullOrEmpty(user.PersonalNumber))
            return user.PersonalNumber;

        return "";
    }

    public string GetZipCode(tblUsers user)
    {
        // A five-character code gets a space after its third character, so "12345" becomes "123
        // 45". Any other length, empty or null, is returned unchanged.
        if (!string.IsNullOrEmpty(user.PostalCode) && user.PostalCode.Length == 5)
            return user.PostalCode.Insert(3, " ");
        return user.PostalCode;
    }

    public string GetAccountNumber(tblUsers user)
    {
        var userExtended = user.tblUsersExtended.FirstOrDefault();
        if (userExtended != null && !string.IsNullOrEmpty(userExtended.bankAccount))
            return twoWay.TryToDecryptString(userExtended.bankAccount);

        return "";
    }

    public string GetClearingNumber(tblUsers user)
    {
        var userExtended = user.tblUsersExtended.FirstOrDefault();
        if (userExtended != null && !string.IsNullOrEmpty(userExtended.clearingNumber))
            return twoWay.TryToDecryptString(userExtended.clearingNumber);

        return "";
    }

    public string GetSalary(tblUsers user)
    {
        var userManger = new UserManger();
        // The whole company's salary list is fetched and then narrowed to this user's rows.
        var salaryList = userManger.GetCompanySalaryList(user.FkCompanyId).Where(e => e.UserId == user.pkId);

        string val = "";
        // Each row with a salary overwrites val. The loop stops at a row in force today, so that
        // row wins; otherwise the last such row in list order does.
        foreach (var item in salaryList)
        {
            if (item.Salary != null)
            {
                // Rows marked "Månad" take HourSalary and the others take Salary, both formatted
                // with the current culture.
                if (item.IsMonthly == "Månad")
                    val = item.HourSalary.ToString(System.Globalization.CultureInfo.CurrentCulture);
                else
                    val = item.Salary.Value.ToString(System.Globalization.CultureInfo.CurrentCulture);

                // Both bounds are strict, so a row that starts or ends today does not stop the
                // loop.
                if (item.DateStart < System.DateTime.Today && item.DateEnd > System.DateTime.Today)
                {
                    break;
                }
            }
        }

        if (!string.IsNullOrEmpty(val))
            return val;

        return "0.00";
    }

    public string GetFreeText(tblUsers user)
    {
        try
        {
            return user.Comments;
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetFreeText", ex);
            return "";
        }
    }

    public string GetCompetences(tblUsers user)
    {
        try
        {
            // Only competences flagged as held count. Their ids are matched against the company's
            // full competence list, and the names are sorted and joined with "; ", as in
            // "Forklift; Welding".
            var userComps = user.tblUserCompetence.Where(l => l.hasCompetence == true).ToList();
            List<int> compIds = userComps.Select(l => l.fkCompetenceId).ToList();
            List<string> names = CompetenceManager.ListAllCompetence(user.FkCompanyId).Where(l => compIds.Contains(l.pkId)).OrderBy(o => o.competenceName).Select(k => k.competenceName).ToList();


            string val = string.Join("; ", names);

            return val;
        }
        catch (Exception ex)
        {
            DBErrorLog.Log(Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetComptences", ex);
            return "";
        }
    }

    private string FormatPhoneNumber(string phone)
    {
        // Only a ten-character number starting with 0 is reshaped. Inserting from the right keeps
        // the earlier indices valid, so "0123456789" becomes "012 - 345 67 89".
        if (!string.IsNullOrEmpty(phone) && phone.StartsWith("0") && phone.Length == 10)
            return phone.Insert(8, " ").Insert(6, " ").Insert(3, " - ");
        return phone;
    }

    #region properties
    private List<tblUsers> _UserList;
    public List<tblUsers> UserList
    {
        // ctrlEditUsers hands its list on; hosted alone (Personalregister) the company's active staff are listed.
        get { return _UserList ?? (_UserList = new UserManger().GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId).Where(u => u.tblEmployeeGroup.isInternal == false && u.IsActive).ToList()); }
        // Assigning null makes the next read query the company list again.
        set { _UserList = value; }
    }
    #endregion




    public string GetSalaryType(tblUsers user)
    {
        //0 = Månad
        //1 = Timme
        if (user.SallaryType != null && !String.IsNullOrEmpty(user.SallaryType.Value.ToString()))
        {
            switch (user.SallaryType)
            {
                case (short)0:
                    return "Månadslön";
                case (short)1:
                    return "Timlön";
                default:
                    return "";
            }
        }
        return "";
    }
}
