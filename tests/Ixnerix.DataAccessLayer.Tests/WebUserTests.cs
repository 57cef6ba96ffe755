using System.Collections.Generic;
using System.Security.Principal;
using System.Web;
using MELVALIN.Serialize;
using Xunit;

namespace Ixnerix.DataAccessLayer.Tests
{
    public class WebUserTests
    {
        public WebUserTests()
        {
            TestConfig.UseBinEntityFramework();
        }

        [Fact]
        public void LoginTicketDataGivesTheSignedInUser()
        {
            TestConfig.NewRequest();
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity("anna"), null);

            // The ticket's UserData as the login writes it: level, id, user name, full name, company, canViewAllSchema.
            var user = new WebUser(new List<object> { 400, "u-1", "anna", "Anna Åberg", "c-1", false }.SerializeJson());
            Assert.Equal(400, user.UserLevel);
            Assert.Equal("u-1", user.pkId);
            Assert.Equal("anna", user.UserName);
            Assert.Equal("Anna Åberg", user.FullName);
            Assert.Equal("c-1", user.CompanyId);
            Assert.False(user.canViewAllSchema);
            Assert.Equal("anna", user.Identity.Name);

            // A ticket from before canViewAllSchema lets the user see every schema.
            var older = new WebUser(new List<object> { 100, "u-2", "bo", "Bo B", "c-1" }.SerializeJson());
            Assert.Equal(100, older.UserLevel);
            Assert.True(older.canViewAllSchema);
        }
    }
}
