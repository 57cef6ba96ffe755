using System;
using System.Collections.Generic;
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

        static List<tblUsers> Users()
        {
            return new[] { "u0", "u1", "u2" }.Select(id => new tblUsers { pkId = id }).ToList();
        }

        static List<tblEvent> Shifts()
        {
            return Enumerable.Range(0, 3).Select(i => new tblEvent { pkId = "e" + i, dateStart = start, orderBy = i, row = i }).ToList();
        }

        static List<tblEvent> Expand(SchemaRepeaterTypes type, int week)
        {
            TestConfig.Load();
            var repeater = new tblSchemaRepeater { StartDate = start };
            return SchemaManager.Instance.GetRepeatingEventsFromSchemaRepeaterListAndRepeaterUserList(Users(), Shifts(), repeater, start.AddDays(7 * week), "c1", type);
        }

        [Fact]
        public void RollingMovesEveryUserOneShiftPerWeek()
        {
            Assert.Equal(new[] { "u0", "u1", "u2" }, Expand(SchemaRepeaterTypes.ROLLING, 0).Select(e => e.tblUsers.pkId));
            Assert.Equal(new[] { "u2", "u0", "u1" }, Expand(SchemaRepeaterTypes.ROLLING, 2).Select(e => e.tblUsers.pkId));
            Assert.Equal(new[] { "u1", "u2", "u0" }, Expand(SchemaRepeaterTypes.ROLLING, 7).Select(e => e.tblUsers.pkId));
        }

        [Fact]
        public void FixedKeepsTheUsersOnTheirShifts()
        {
            Assert.Equal(new[] { "u0", "u1", "u2" }, Expand(SchemaRepeaterTypes.FIXED, 5).Select(e => e.tblUsers.pkId));
        }

        [Fact]
        public void RollingWeeksKeepsOnlyThisWeeksRow()
        {
            Assert.Equal(new[] { "e1" }, Expand(SchemaRepeaterTypes.ROLLINGBYONE, 1).Select(e => e.pkId));
            Assert.Equal(new[] { "e0" }, Expand(SchemaRepeaterTypes.ROLLINGBYONE, 3).Select(e => e.pkId));
        }
    }
}
