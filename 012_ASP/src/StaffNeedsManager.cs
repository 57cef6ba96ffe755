using System.Linq;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

/// <summary>
/// Staff needs of a schedule: every company has a system user "__StaffNeedsDynamicUser" that holds
/// the dynamic (unbooked) need events.
/// </summary>
public class StaffNeedsManager
{
    public const string DynamicUserName = "__StaffNeedsDynamicUser";

    /// <summary>The company's dynamic staff-needs user, or null when the company has none.</summary>
    public tblUsers GetDynamicUser(Ixnerix.Common.Company company)
    {
        return new UserManger().RetriveSystemUserFromCompanyId(company.Id).FirstOrDefault(u => u.UserName == DynamicUserName);
    }
}
