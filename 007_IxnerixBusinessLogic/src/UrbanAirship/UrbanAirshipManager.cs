using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Text;
using Ixnerix.BusinessLogic.UrbanAirship.Dto;
using Ixnerix.BusinessLogic.UrbanAirship.Type;
using Ixnerix.DataAccessLayer;
using Newtonsoft.Json;

namespace Ixnerix.BusinessLogic.UrbanAirship
{
    /// <summary>
    /// Sends push notifications to the app users: each push is posted as JSON to the push URL in
    /// appSettings["UrbanAirshipPushUrl"], addressed to the user's pkId as named user. Without the
    /// setting nothing is sent. Failures are logged, never thrown.
    /// </summary>
    public class UrbanAirshipManager
    {
        /// <summary>
        /// Tells the user who gave the event away that it was taken.
        /// </summary>
        public bool PushGiveEventAccepted(string giverUserId, string takerUserId, string eventId)
        {
            tblUsers taker = new UserManger().RetriveUser(takerUserId, true);
            tblEvent evt = SchemaManager.Instance.RetriveEvent(eventId);
            string text = string.Format("{0} har tagit ditt pass {1}.", taker != null ? taker.FullName : "", evt != null ? evt.dateStart.ToShortDateString() : "");
            return Send(giverUserId, text);
        }

        /// <summary>
        /// Tells the receiver that another user wants to give them the event.
        /// </summary>
        public bool PushGiveEventRequest(string receiverUserId, string giverUserId, string eventId)
        {
            tblUsers giver = new UserManger().RetriveUser(giverUserId, true);
            tblEvent evt = SchemaManager.Instance.RetriveEvent(eventId);
            string text = string.Format("{0} vill ge dig ett pass {1}.", giver != null ? giver.FullName : "", evt != null ? evt.dateStart.ToShortDateString() : "");
            return Send(receiverUserId, text);
        }

        public bool PushMessageToUser(string userId, string message)
        {
            return Send(userId, message);
        }

        /// <summary>
        /// The push for one user, as it is posted.
        /// </summary>
        static Push CreatePush(string userId, string text)
        {
            return new Push
            {
                Audience = new Dictionary<string, string> { { "named_user", userId } },
                Notification = new Dictionary<string, string> { { "alert", text } },
                DeviceTypes = DeviceType.All.ToString().ToLower()
            };
        }

        bool Send(string userId, string text)
        {
            string url = ConfigurationManager.AppSettings["UrbanAirshipPushUrl"];
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(userId))
            {
                return false;
            }
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    string key = ConfigurationManager.AppSettings["UrbanAirshipAppKey"];
                    string secret = ConfigurationManager.AppSettings["UrbanAirshipMasterSecret"];
                    if (!string.IsNullOrEmpty(key))
                    {
                        client.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(key + ":" + secret));
                    }
                    client.UploadString(url, "POST", JsonConvert.SerializeObject(CreatePush(userId, text)));
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogManager.Instance.Log("Ixnerix.BusinessLogic.UrbanAirship.UrbanAirshipManager.Send", ex);
                return false;
            }
        }
    }
}
