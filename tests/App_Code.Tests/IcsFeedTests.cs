using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Net;
using Xunit;

namespace App_Code.Tests
{
    /// <summary>
    /// The feed as the program serves it: ~/ics.ashx through nginx and fastcgi-mono-server4, whose
    /// handler reaches the database by the connection-string names that ASP.global_asax.Application_Start
    /// set from web.config.
    /// </summary>
    public class IcsFeedTests : IDisposable
    {
        readonly string url = Host.Url;     // ./start.sh first, when the host is not up yet
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own Db and Dispose
        /// drops it. The location holds ';' and ',' for the TEXT escaping checked below. The times
        /// 16:30 and 22:00 reappear as T163000 and T220000.
        /// </summary>
        readonly Db db = new Db("Kassa; Lager, Dag", "Kväll", new TimeSpan(16, 30, 0), new TimeSpan(22, 0, 0));

        public void Dispose()
        {
            db.Dispose();
        }

        string Feed(string userId)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
                return client.DownloadString(url + "ics.ashx/" + userId + ".ics");
        }

        [Fact]
        public void FeedHoldsTheUsersEventsAsFoldedEscapedICalendarText()
        {
            DateTime day1 = DateTime.Today.AddDays(1), day2 = DateTime.Today.AddDays(2);
            string first = db.AddEvent(day1), second = db.AddEvent(day2);
            db.AddEvent(DateTime.Today.AddDays(40));    // past the company's 30 days

            string ics = Feed(db.UserId);

            Assert.StartsWith("BEGIN:VCALENDAR\r\nVERSION:2.0\r\n", ics);
            Assert.EndsWith("END:VEVENT\r\nEND:VCALENDAR\r\n", ics);
            // The trailing CRLF is cut first so that Split yields no empty last line.
            string[] lines = ics.Substring(0, ics.Length - 2).Split(new[] { "\r\n" }, StringSplitOptions.None);
            // The limit counts UTF-8 bytes, not chars, so a line with 'ä' reaches 75 sooner.
            Assert.All(lines, l => Assert.True(Encoding.UTF8.GetByteCount(l) <= 75, l));
            Assert.Contains(lines, l => l.StartsWith(" "));                 // the long description is folded
            Assert.Contains("METHOD:PUBLISH", lines);
            Assert.Contains("X-WR-TIMEZONE:Europe/Stockholm", lines);

            string unfolded = ics.Replace("\r\n ", "");
            // Skip(1) drops the calendar header before the first event. Two events are expected
            // because the day-40 event lies outside the feed's range.
            var events = unfolded.Split(new[] { "BEGIN:VEVENT\r\n" }, StringSplitOptions.None).Skip(1).ToList();
            Assert.Equal(2, events.Count);
            Assert.Contains("UID:" + first + "@Ixnerix.example\r\n", events[0] + events[1]);
            Assert.Contains("UID:" + second + "@Ixnerix.example\r\n", events[0] + events[1]);
            Assert.Contains("DTSTART:" + day1.ToString("yyyyMMdd") + "T163000\r\n", unfolded);
            Assert.Contains("DTEND:" + day2.ToString("yyyyMMdd") + "T220000\r\n", unfolded);
            // TEXT values: ';' and ',' escaped, line breaks as \n
            Assert.Contains("LOCATION:Butiken/Kassa\\; Lager\\, Dag\r\n", unfolded);
            Assert.Contains("\\nPlats: Butiken/Kassa\\; Lager\\, Dag\\nExtra Info: Ta med nycklar\\, larmkod och kassaväska\\; ring Bo om något saknas", unfolded);
            Assert.Contains("STATUS:CONFIRMED\r\n", unfolded);
            Assert.Matches(@"DTSTAMP:\d{8}T\d{6}Z\r\n", unfolded);
        }

        [Fact]
        public void UnknownUserGetsNoCalendar()
        {
            // An unknown user gets an empty body, not an HTTP error.
            Assert.Equal("", Feed(Guid.NewGuid().ToString()));
        }
    }
}
