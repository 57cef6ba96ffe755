using System;

namespace Jobs.Tests
{
    /// <summary>
    /// The one company that the screens' job tests share: made once per test run through the sign-up wizard (a trial),
    /// as the wizard takes most of a minute under Mono. Each test logs its admin in with a browser of its own.
    /// </summary>
    static class Company
    {
        static readonly Lazy<(string id, string admin, string adminId)> company = new Lazy<(string, string, string)>(() =>
        {
            var (_, id, admin) = JobTests.SignUp();
            return (id, admin, ScheduleTests.Id("SELECT pkId FROM tblUsers WHERE UserName = @u", ("@u", admin)));
        });

        public static string Id => company.Value.id;
        public static string Admin => company.Value.admin;
        public static string AdminId => company.Value.adminId;

        /// <summary>A new browser with the company's admin logged in.</summary>
        public static Browser LogIn() => JobTests.LogIn(Admin, JobTests.Password);

        /// <summary>
        /// Switches a module that a trial lacks on for the company (Constants.ProductTypes' number, tblProduct's Name), as the
        /// tries did by SQL: no page of the program does it. A gated job's test begins behind its check.
        /// </summary>
        public static void EnableModule(string product)
        {
            Db.Execute("INSERT INTO tblProductMapping (Enabled, fkCompanyId, fkProductId) SELECT 1, @c, PkId FROM tblProduct p WHERE Name = @p " +
                "AND NOT EXISTS (SELECT 1 FROM tblProductMapping m WHERE m.fkCompanyId = @c AND m.fkProductId = p.PkId)", ("@c", Id), ("@p", product));
            new Browser().Get("CompanyCache.aspx?companyId=" + Id);    // the program's own reset of a changed company's cache
        }
    }
}
