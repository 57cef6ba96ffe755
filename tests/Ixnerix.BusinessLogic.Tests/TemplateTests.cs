using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Ixnerix.BusinessLogic.Sms.Telenor;
using Xunit;

namespace Ixnerix.BusinessLogic.Tests
{
    /// <summary>
    /// The SMS gateway request and the Visma salary export are the embedded templates filled by
    /// Util.ParseTextTemplate; the gateway's answers are read back by the same classes.
    /// </summary>
    public class TemplateTests
    {
        public TemplateTests()
        {
            TestConfig.Load();
        }

        [Fact]
        public void SmsRequestFillsEveryTokenAndStaysValidXml()
        {
            // The message holds '&', '<' and '/', so XDocument.Parse below throws unless the
            // template escapes it. 14:07:45 is written as yyyyMMddHHmm, "202403051407", with the
            // seconds dropped.
            var sms = new Sms.Telenor.Sms("kund1", "hemligt", "Ixnerix", "Pass 5/3 08:00-16:00 & mer <ja/nej>", new DateTime(2024, 3, 5, 14, 7, 45));
            sms.Recipient.Add("0701234567");
            sms.Recipient.Add("0707654321");

            string xml = sms.ToXmlString();

            // Template tokens are marked with '$' and no test value contains one, so any '$' left
            // is an unfilled token.
            Assert.DoesNotContain("$", xml);
            var doc = XDocument.Parse(xml);
            Assert.Equal("kund1", doc.Descendants("customer_id").Single().Value);
            Assert.Equal("hemligt", doc.Descendants("password").Single().Value);
            Assert.Equal("202403051407", doc.Descendants("start_delivery").Single().Value);
            Assert.Equal("Pass 5/3 08:00-16:00 & mer <ja/nej>", doc.Descendants("message").Single().Value);
            Assert.Equal(new[] { "0701234567", "0707654321" }, doc.Descendants("to_msisdn").Select(e => e.Value).ToArray());
            // The body goes out as ISO-8859-1 bytes.
            Assert.Equal(xml, Encoding.GetEncoding("iso-8859-1").GetString(sms.toByteArray()));
        }

        [Fact]
        public void SmsWithoutSendingTimeHasNoStartDelivery()
        {
            var sms = new Sms.Telenor.Sms("kund1", "hemligt", "Ixnerix", "Hej", null);
            sms.Recipient.Add("0701234567");

            var doc = XDocument.Parse(sms.ToXmlString());

            Assert.Empty(doc.Descendants("start_delivery"));
            Assert.Equal("Hej", doc.Descendants("message").Single().Value);
        }

        [Fact]
        public void StatusRequestTemplateCarriesTheId()
        {
            // $Id$ is replaced directly here, not through ParseTextTemplate.
            string req = Util.GetTextTemplate("Ixnerix.BusinessLogic.Sms.Telenor.Xml.SmsStatus.xml").Replace("$Id$", "4711");

            Assert.Equal("4711", XDocument.Parse(req).Descendants("mobilectrl_id").Single().Value);
            // An unknown resource name throws ArgumentException rather than returning null.
            Assert.Throws<ArgumentException>(() => Util.GetTextTemplate("Ixnerix.BusinessLogic.Saknas.xml"));
        }

        [Fact]
        public void GatewayAnswersAndIncomingSmsAreParsed()
        {
            var sent = SmsSendResponse.ParseResponse(Encoding.UTF8.GetBytes(
                "<mobilectrl_response><status>0</status><mobilectrl_id>991</mobilectrl_id><message>OK</message></mobilectrl_response>"));
            Assert.Equal("0", sent.Status);
            Assert.Equal("991", sent.Id);

            var incoming = SmsIncoming.ParseResponse(new MemoryStream(Encoding.UTF8.GetBytes(
                "<mobilectrl_received_sms><header><mobilectrl_id>5</mobilectrl_id><customer_id>kund1</customer_id></header>" +
                "<payload><sms account=\"1\" destination_address=\"72550\"><message>ja 1234</message><from_msisdn>46701234567</from_msisdn></sms></payload></mobilectrl_received_sms>")));
            Assert.Equal("ja 1234", incoming.payload.sms.message);
            Assert.Equal("46701234567", incoming.payload.sms.from_msisdn);

            // A null stream yields null.
            Assert.Null(SmsIncoming.ParseResponse(null));
        }

        [Fact]
        public void VismaExportFillsHeaderAndEmployees()
        {
            var export = new Export.Visma.Export { Created = "2024-03-31T12:00:00", SalaryDataEmployeeFromDate = "2024-03-01", SalaryDataEmployeeToDate = "2024-03-31" };
            export.EmployeeList.Add(new Export.Visma.Export.EmployeeItem { EmploymentNo = "12", FirstName = "Anna", Name = "Berg", PersonalNo = "198001011234", HourlyWage = "150", FromDate = "2024-03-01" });

            var doc = XDocument.Parse(export.ToXmlString());

            // ProgramName comes from the template, since the Export sets no such value.
            Assert.Equal("BookingPortal Nordic AB", doc.Root.Attribute("ProgramName").Value);
            Assert.Equal("2024-03-01", doc.Descendants("SalaryDataEmployee").Single().Attribute("FromDate").Value);
            var employee = doc.Descendants("Employee").Single();
            Assert.Equal("12", employee.Attribute("EmploymentNo").Value);
            Assert.Equal("198001011234", employee.Attribute("PersonalNo").Value);
        }
    }
}
