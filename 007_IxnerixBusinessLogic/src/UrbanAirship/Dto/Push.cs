using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ixnerix.BusinessLogic.UrbanAirship.Dto
{
    /// <summary>
    /// One push: who gets it (audience, e.g. named_user = the user's pkId), the notification text
    /// and the device types it goes to.
    /// </summary>
    public class Push
    {
        [JsonProperty("audience")]
        public IDictionary<string, string> Audience { get; set; }

        [JsonProperty("notification")]
        public IDictionary<string, string> Notification { get; set; }

        [JsonProperty("device_types")]
        public string DeviceTypes { get; set; }
    }
}
