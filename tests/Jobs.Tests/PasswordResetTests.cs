using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// Lost password from the start page ("Glömt lösenordet?" opens the dialog ~/Ajax/lostPass.aspx, whose script calls the page
    /// method Default.aspx/ChangePswrdLink, 007 UserManger.ChangePswrdLink):
    /// an e-mail (SMTP stand-in) with a link shortened by the shortener stand-in that leads to resetPasswordUrl with a
    /// JwtManager token for the user; the start page opened by that link sets the new password (page method ChangePswrd).
    /// </summary>
    public class PasswordResetTests
    {
        static readonly string outside = Path.Combine(Environment.GetEnvironmentVariable("IXNERIX_RUN") ?? "/tmp/ixnerix", "outside");

        [Fact]
        public void LostPasswordLinkLetsTheUserSetANewPassword()
        {
            var (userName, userId) = UsersTests.NewEmployee(Company.LogIn(), "Bertil", "0706" + new Random().Next(100000, 999999));
            Assert.Contains("OpenDialog('/Ajax/lostPass.aspx'", System.Web.HttpUtility.HtmlDecode(new Browser().Get("").Html));     // "Glömt lösenordet?"
            var b = new Browser().Get("Ajax/lostPass.aspx");
            Assert.Contains("PageMethod('/Default.aspx/ChangePswrdLink'", b.Html);

            var answer = (Dictionary<string, object>)b.PageMethod("Default.aspx/ChangePswrdLink", new { username = userName });

            Assert.Equal(0, answer["ID"]);
            Assert.Equal("Länk för att uppdatera lösenord skickad.", answer["Msg"]);
            string mail = Directory.GetFiles(Path.Combine(outside, "mail"), "*.eml").Select(File.ReadAllText)
                .Single(m => m.Contains("X-Envelope-To: " + userName + "@example.se"));
            Assert.Contains("Subject: =?utf-8?Q?=C3=85terst=C3=A4llning=20av=20l=C3=B6senord?=", mail);     // "Återställning av lösenord"
            // The first blank line ends the headers, so piece 1 of the split is the base64 body,
            // which is decoded as UTF-8.
            string body = Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Split(mail, "\r?\n\r?\n", RegexOptions.None)[1].Trim()));
            Assert.Contains("Användarnamn: " + userName, body);
            string shortLink = Regex.Match(body, "http://127\\.0\\.0\\.1:\\d+/\\S+").Value;
            Assert.NotEqual("", shortLink);

            var request = (HttpWebRequest)WebRequest.Create(shortLink);
            // Without this the request would follow the redirect, and its Location header, which
            // holds the long link, would be lost.
            request.AllowAutoRedirect = false;
            string longLink;
            using (var response = (HttpWebResponse)request.GetResponse())
                longLink = response.Headers["Location"];
            Assert.StartsWith(Browser.Root + "Default.aspx?token=", longLink);
            string[] token = longLink.Substring(longLink.IndexOf('=') + 1).Split('$');      // the JWT's dots stand as '$' in the link
            Assert.Equal(3, token.Length);
            // Turns base64url into base64 and pads to a multiple of four: a 10-character segment
            // becomes 12 with two '='.
            string payload = Encoding.UTF8.GetString(Convert.FromBase64String(token[1].Replace('-', '+').Replace('_', '/').PadRight((token[1].Length + 3) / 4 * 4, '=')));
            Assert.Contains("\"unique_name\":\"" + userId + "\"", payload);
            long expires = long.Parse(Regex.Match(payload, "\"exp\":(\\d+)").Groups[1].Value);
            // The expiry must be between 1 and 21 minutes after now.
            Assert.InRange(expires - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), 60, 20 * 60 + 60);

            var page = new Browser().Get(longLink);
            Assert.Contains("Nytt lösenord", page.Text);
            // Drops the signature's first character and appends 'A', so the length stays the same
            // but the signature differs.
            string tampered = string.Join("$", token[0], token[1], token[2].Substring(1) + "A");
            Assert.Equal(-1, ((Dictionary<string, object>)page.PageMethod("Default.aspx/ChangePswrd", new { token = tampered, password = "Nytt.lösen9" }))["ID"]);
            var changed = (Dictionary<string, object>)page.PageMethod("Default.aspx/ChangePswrd", new { token = string.Join("$", token), password = "Nytt.lösen9" });
            Assert.Equal(0, changed["ID"]);

            Assert.Contains("Fel login uppgifter.", JobTests.LogIn(userName, "Bertil.77").Text);
            Assert.EndsWith("/adminStart.aspx", JobTests.LogIn(userName, "Nytt.lösen9").Url.AbsolutePath);
        }
    }
}
