using System;
using System.Linq;
using Ixnerix.DataAccessLayer;
using Xunit;
using static Ixnerix.Common.Constants;

namespace Ixnerix.BusinessLogic.Tests
{
    /// <summary>
    /// A schema repeater hands its shifts to its users week by week: rolling moves each user one
    /// shift on per week, fixed keeps them, rolling weeks keeps only the week row whose turn it is.
    /// </summary>
    public class SchemaRepeaterTests
    {
        static readonly DateTime start = new DateTime(2024, 3, 4);

        public SchemaRepeaterTests()
        {
            TestConfig.Load();
        }

        /// <summary>The three shifts (orderBy and row 0-2) of the repeater's first day for the week: "shift:user".</summary>
        static string[] Expand(SchemaRepeaterTypes type, int week)
        {
            var users = new[] { "u0", "u1", "u2" }.Select(id => new tblUsers { pkId = id }).ToList();
            var shifts = Enumerable.Range(0, 3).Select(i => new tblEvent { pkId = "e" + i, dateStart = start, orderBy = i, row = i }).ToList();
            var repeater = new tblSchemaRepeater { StartDate = start };
            return SchemaManager.Instance.GetRepeatingEventsFromSchemaRepeaterListAndRepeaterUserList(users, shifts, repeater, start.AddDays(7 * week), "c1", type)
                .Select(e => e.pkId + ":" + e.tblUsers.pkId).ToArray();
        }

        [Fact]
        public void RollingMovesEveryUserOneShiftPerWeek()
        {
            Assert.Equal(new[] { "e0:u0", "e1:u1", "e2:u2" }, Expand(SchemaRepeaterTypes.ROLLING, 0));
            Assert.Equal(new[] { "e0:u2", "e1:u0", "e2:u1" }, Expand(SchemaRepeaterTypes.ROLLING, 2));
            Assert.Equal(new[] { "e0:u1", "e1:u2", "e2:u0" }, Expand(SchemaRepeaterTypes.ROLLING, 7));
        }

        [Fact]
        public void FixedKeepsTheUsersOnTheirShifts()
        {
            Assert.Equal(new[] { "e0:u0", "e1:u1", "e2:u2" }, Expand(SchemaRepeaterTypes.FIXED, 5));
        }

        [Fact]
        public void RollingWeeksKeepsOnlyThisWeeksRow()
        {
            Assert.Equal(new[] { "e1:u1" }, Expand(SchemaRepeaterTypes.ROLLINGBYONE, 1));
            Assert.Equal(new[] { "e0:u0" }, Expand(SchemaRepeaterTypes.ROLLINGBYONE, 3));
        }
    }
}
