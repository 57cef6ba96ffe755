/*
 * Sends an SMS, an invoice mail with a PDF attachment and a push notification through the
 * program's managers, then checks the files the outside services kept under Services.Data.
 * Services.Kept finds each file by a text unique to its test. The shared Services fixture supplies
 * the company, users and event that the SMS and push refer to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Xml.Linq;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.Email;
using Ixnerix.BusinessLogic.UrbanAirship;
using Ixnerix.DataAccessLayer;
using Newtonsoft.Json.Linq;
using Xunit;

[Collection("services")]
public class OutsideServiceTests
{
    readonly Services services;

    public OutsideServiceTests(Services services) { this.services = services; }

    /// <summary>
    /// The managers run inside a request, as the pages call them: their caches are the application's, which Mono's
    /// System.Web keeps only for a hosted worker request, whose application paths come from the AppDomain's data.
    /// </summary>
    static void InRequest()
    {
        AppDomain.CurrentDomain.SetData(".appVPath", "/");
        AppDomain.CurrentDomain.SetData(".appPath", Path.GetDirectoryName(typeof(Services).Assembly.Location) + "/");
        // The SMS and push tests call this before touching a manager; the mail test calls a static
        // EmailManager method without it.
        HttpContext.Current = new HttpContext(new SimpleWorkerRequest("Default.aspx", "", new StringWriter()));
    }

    [Fact]
    public void Sms_sent_by_MessageManager_reaches_the_gateway_and_is_logged_as_sent()
    {
        InRequest();
        // The GUID part makes the text unique, so Kept's Single matches just this message even
        // when earlier runs have left files.
        string text = "Passförfrågan måndag " + Guid.NewGuid().ToString("N").Substring(0, 8);
        var m = MessageManager.Instance;
        var response = m.SendMessage(m.GenerateMessageObjectForSending("0701234567", "", text, MessageManager.MessageTypesId.SMS, services.CompanyId, ""), false, true);
        Assert.Equal("0", response["sms"]);

        // The text has non-ASCII letters, so the mark matches only when the kept file is decoded
        // with the encoding the test expects, ISO-8859-1.
        XElement sms = XDocument.Parse(Services.Kept("sms/sent", text, Encoding.GetEncoding("iso-8859-1"))).Root;
        Assert.Equal(new[] { "0701234567" }, sms.Descendants("to_msisdn").Select(x => x.Value));
        Assert.StartsWith(text, sms.Descendants("message").Single().Value);
        Assert.EndsWith("Testföretaget", sms.Descendants("message").Single().Value);
        Assert.Equal("ixnerix", (string)sms.Element("header").Element("customer_id"));
        // Single expects exactly one logged SMS for the fixture's company, with response code 0 to
        // match the "0" in the response.
        using (var db = IxnerixEntitiesFactory.CreateIxnerixEntities())
            Assert.Equal(0, db.tblSmsSentItems.Where(s => s.fkCompanyId == services.CompanyId).Select(s => s.ResponseCode).Single());
    }

    [Fact]
    public void Invoice_mail_arrives_with_its_pdf_whole()
    {
        string subject = "Faktura " + Guid.NewGuid().ToString("N").Substring(0, 8);
        // The content holds every byte value from 0 to 255 and a CRLF.CRLF sequence, which ends
        // message data in SMTP. Any loss or change in encoding or transport then shows as a
        // mismatch below.
        byte[] pdf = Encoding.ASCII.GetBytes("%PDF-1.4\n").Concat(Enumerable.Range(0, 256).Select(i => (byte)i)).Concat(Encoding.ASCII.GetBytes("\r\n.\r\n%%EOF")).ToArray();
        string file = Path.Combine(Path.GetTempPath(), subject.Replace(' ', '_') + ".pdf");
        File.WriteAllBytes(file, pdf);
        try
        {
            Assert.True(EmailManager.SendInvoiceMailWithAttachment("Hej, här kommer fakturan.", "kund@example.se", subject, new List<string> { file }));
        }
        finally { File.Delete(file); }

        string mail = Services.Kept("mail", "Subject: " + subject, Encoding.GetEncoding("iso-8859-1"));
        Assert.Contains("X-Envelope-To: kund@example.se, kundfaktura@booking-service.example", mail);
        Assert.Contains("X-Auth-User: faktura@booking-service.example", mail);
        // The boundary is the text after the first boundary= up to the line end, without quotes:
        // boundary="b1" gives b1.
        string boundary = mail.Split(new[] { "boundary=" }, StringSplitOptions.None)[1].Split('\r')[0].Trim('"');
        string part = mail.Split(new[] { "--" + boundary }, StringSplitOptions.None).Single(p => p.Contains("attachment"));
        // The part's body starts after its first blank line; Convert.FromBase64String skips the
        // line breaks inside it.
        string base64 = part.Substring(part.IndexOf("\r\n\r\n")).Trim();
        Assert.Equal(pdf, Convert.FromBase64String(base64));
    }

    [Fact]
    public void Give_event_push_names_the_giver_and_the_event_to_the_receiver()
    {
        InRequest();
        // The push goes to the first user: the audience is that user, while the alert names the
        // second user, to whom the seeded event belongs.
        Assert.True(new UrbanAirshipManager().PushGiveEventRequest(services.Anna, services.Bo, services.EventId));

        JObject push = JObject.Parse(Services.Kept("push", services.Anna, Encoding.UTF8));
        Assert.Equal(services.Anna, (string)push["audience"]["named_user"]);
        Assert.Equal("Bo Ek vill ge dig ett pass " + services.EventStart.ToShortDateString() + ".", (string)push["notification"]["alert"]);
    }
}
