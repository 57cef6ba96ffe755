/*
 * Models the provider's SMS messages. Sms renders an outgoing send request from a template,
 * exposing ready-made XML fragments (SendingTime, RecipientList) alongside plain values.
 * toByteArray encodes the result as ISO-8859-1. Three XmlSerializer-mapped classes read the
 * provider's XML for incoming messages, send responses and delivery status. Each ParseResponse
 * logs through DBErrorLog and returns null when deserialization fails.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using Ixnerix.DataAccessLayer;
using System.Web;
using System.Configuration;

namespace Ixnerix.BusinessLogic.Sms.Telenor
{
  /// <summary>
  /// Neither constructor sets recipients; numbers are added to the Recipient list after
  /// construction.
  /// </summary>
  public  class Sms
    {
        private string _CustomerId;
        private string _Password;
        private string _RequestId;
        private string _SendNumber;
        private string _Message;
        private string _SendingTime;
        /// <summary>
        /// Starts empty, so RecipientList gives an empty string until numbers are added.
        /// </summary>
        private List<string> _Recipient = new List<string>();
        private SmsSendResponse _Response;

        public string CustomerId { get { return _CustomerId; } set { _CustomerId = value; } }
        public string Password { get { return _Password; } set { _Password = value; } }
        public string RequestId { get { return _RequestId; } set { _RequestId = value; } }
        public string SendNumber { get { return _SendNumber; } set { _SendNumber = value; } }


        public string Message
        {
            get
            {

                return _Message;
            }
            set
            {
                _Message = value;
            }
        }

      

        /// <summary>
        /// The getter returns the stored value already wrapped in start_delivery tags, or an empty
        /// string when unset. Writing a value and reading it back therefore does not give the same
        /// string.
        /// </summary>
        public string SendingTime
        {
           get
           {
               if (!string.IsNullOrEmpty(_SendingTime)) {
                return "<start_delivery>" + _SendingTime + "</start_delivery>" ;
                }
                return "";
            }
           set
           {
               _SendingTime = value;
           }
        }
        public List<string> Recipient
        {
            get { return _Recipient; }
            set { _Recipient = value; }
        }

        public SmsSendResponse Response { get { return _Response; } set { _Response = value; } }

        /// <summary>
        /// Concatenates one to_msisdn element per entry, with no separator and no XML escaping. An
        /// entry containing &lt; or &amp; is written into the XML as is.
        /// </summary>
        public string RecipientList
        {
            get
            {
                System.Text.StringBuilder builder = new StringBuilder();
                foreach (string reciever in Recipient)
                {
                    builder.AppendFormat("<to_msisdn>{0}</to_msisdn>", reciever);
                }
                return builder.ToString();

            }
        }

        /// <summary>
        /// Read from app settings on every access, independently of the SendNumber set by the
        /// constructors.
        /// </summary>
        public string SmsSendNumber { get { return ConfigurationManager.AppSettings["SmsSendNumber"]; } }



        public Sms(string customerId, string password, string sendNumber, string message)
        {
            CustomerId = customerId;
            Password = password;
            SendNumber = sendNumber;
            Message = message;
        }


        /// <summary>
        /// A null sendingTime leaves SendingTime unset, giving the same request as the
        /// four-argument constructor.
        /// </summary>
        public Sms(string customerId, string password, string sendNumber, string message, DateTime? sendingTime)
        {
            CustomerId = customerId;
            Password = password;
            SendNumber = sendNumber;
            Message = message;
            if (sendingTime != null)
            {
                // Formats to twelve digits with minutes last and no seconds, so a time of 14:05
                // ends in "1405".
                SendingTime = ((DateTime)sendingTime).ToString("yyyyMMddHHmm");
            }
        }



        public byte[] toByteArray()
        {
            // ISO-8859-1 uses one byte per character. Characters outside Latin-1, such as emoji,
            // are replaced with '?' by the default fallback.
            return System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(ToXmlString());

        }



        public string ToXmlString()
        {


            // The template is looked up by this fixed resource name and filled from this instance
            // by Util.ParseTextTemplate.
            string template = Util.GetTextTemplate("Ixnerix.BusinessLogic.Sms.Telenor.Xml.Sms.xml");
            return Util.ParseTextTemplate<Sms>(this, template);
        }
    }



    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "mobilectrl_received_sms", Namespace = "")]
    public class SmsIncoming
    {
        [XmlElement("header")]
        public Header header { get; set; }

        [XmlElement("payload")]
        public Payload payload { get; set; }

        /// <summary>
        /// Takes ownership of the stream and disposes it. Returns null for a null stream, or when
        /// deserialization fails after logging.
        /// </summary>
        public static SmsIncoming ParseResponse(Stream stream)
        {
            SmsIncoming response = null;
            if (stream != null)
            {
                using (stream)
                {

                    try
                    {

                        try
                        {
                            HttpContext currentContext = HttpContext.Current;

                        }
                        catch (Exception e)
                        {

                        }
                        // The XmlRoot attribute above makes the serializer expect a root element
                        // named mobilectrl_received_sms in no namespace.
                        XmlSerializer xmlSerializer = new XmlSerializer(typeof(SmsIncoming));
                        response = (SmsIncoming)xmlSerializer.Deserialize(stream);
                    }
                    catch (Exception ex)
                    {
                        DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Ixnerix.BusinessLogic.Sms.Telenor.SmsIncoming.ParseResponse: ", ex);


                    }
                }
            }
            return response;


        }

        [XmlType(AnonymousType = true)]
        [XmlRoot(ElementName = "payload", Namespace = "")]
        public class Payload
        {

            /// <summary>
            /// Inside SmsIncoming the name Sms resolves to the nested class below, not to the
            /// outgoing Sms class in this namespace.
            /// </summary>
            [XmlElement("sms")]
            public Sms sms { get; set; }
        }

        [XmlType(AnonymousType = true)]
        [XmlRoot(ElementName = "sms", Namespace = "")]
        public class Sms
        {
            /// <summary>
            /// These three values are read from attributes of the sms element, while message and
            /// from_msisdn are read from child elements.
            /// </summary>
            [XmlAttribute("account")]
            public string account { get; set; }
            [XmlAttribute("premiumrate")]
            public string premiumrate { get; set; }
            [XmlAttribute("destination_address")]
            public string destination_address { get; set; }
            [XmlElement("message")]
            public string message { get; set; }
            [XmlElement("from_msisdn")]
            public string from_msisdn { get; set; }
        }

        [XmlType(AnonymousType = true)]
        [XmlRoot(ElementName = "header", Namespace = "")]
        public class Header
        {
            [XmlElement("mobilectrl_id")]
            public string mobilectrl_id { get; set; }

            [XmlElement("customer_id")]
            public string customer_id { get; set; }

            [XmlElement("datetime")]
            public string datetime { get; set; }
        }
    }

    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "mobilectrl_response", Namespace = "")]
    public class SmsSendResponse
    {
        [XmlElement("status")]
        public string Status { get; set; }

        [XmlElement("mobilectrl_id")]
        public string Id { get; set; }

        [XmlElement("code")]
        public string Code { get; set; }

        [XmlElement("errorcode")]
        public string Errorcode { get; set; }

        [XmlElement("message")]
        public string Message { get; set; }

        [XmlElement("datetime")]
        public string date { get; set; }




        /// <summary>
        /// A null array makes the MemoryStream constructor throw before the try, so callers must
        /// pass a buffer. Malformed XML is logged together with the raw bytes and gives null.
        /// </summary>
        public static SmsSendResponse ParseResponse(byte[] xml)
        {
            SmsSendResponse response = null;
            using (MemoryStream stream = new MemoryStream(xml))
            {

                try
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(SmsSendResponse));
                    response = (SmsSendResponse)xmlSerializer.Deserialize(stream);
                }
                catch (Exception ex)
                {
                    DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Ixnerix.BusinessLogic.Sms.Telenor.SmsSendResponse", ex, new object[] { xml });
               
                }
                
            }
            return response;
        }


    }
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "mobilectrl_delivery_status", Namespace = "")]
    public class SmsStatusResponse
    {
        [XmlElement("mobilectrl_id")]
        public string Id { get; set; }

        [XmlElement("status")]
        public string Status { get; set; }

        [XmlElement("delivery_status")]
        public string Delivery_status { get; set; }

        [XmlElement("message")]
        public string Message { get; set; }


        /// <summary>
        /// Same contract as SmsSendResponse.ParseResponse, but for a document whose root element is
        /// mobilectrl_delivery_status.
        /// </summary>
        public static SmsStatusResponse ParseResponse(byte[] xml)
        {
            SmsStatusResponse response = null;
            using (MemoryStream stream = new MemoryStream(xml))
            {

                try
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(SmsStatusResponse));
                    response = (SmsStatusResponse)xmlSerializer.Deserialize(stream);
                }
                catch (Exception ex)
                {
                    DBErrorLog.Log(Util.RetriveCurrentWebUser(), "Ixnerix.BusinessLogic.Sms.Telenor.SmsStatusResponse", ex, new object[] { xml });

                }

            }
            return response;

        }

    }


}
