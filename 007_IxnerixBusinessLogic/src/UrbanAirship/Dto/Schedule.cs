/*
 * JSON data objects for a scheduled push: Schedule holds the name, timing, push payload and push
 * ids, and ScheduleInfo holds the scheduled and local scheduled times. The Url setter, which
 * Json.NET also uses when it reads a response, fills Id from the URL's last 36 characters.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ixnerix.BusinessLogic.UrbanAirship.Dto
{
    public class Schedule
    {
        /// <summary>
        /// Never serialised; it is set only through the Url setter.
        /// </summary>
        [JsonIgnore]
        public Guid Id;

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("schedule")]
        public ScheduleInfo ScheduleInfo { get; set; }

        [JsonProperty("push")]
        public Push Push { get; set; }

        [JsonProperty("push_ids")]
        public List<string> PushIds { get; set; }

        // response
        string _url;

        [JsonProperty("url")]
        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;

                // Note: it is a little ugly to have the id parsing in here
                if (_url != null && _url.Length >= 36)
                {
                    // 36 characters is the length of a hyphenated GUID, so a URL ending in
                    // "/schedules/<guid>" yields that GUID. Guid.Parse throws FormatException if
                    // those characters are not a GUID.
                    var idAsString = _url.Substring(_url.Length - 36);
                    Id = Guid.Parse(idAsString);
                }
            }
        }
    }

    public class ScheduleInfo
    {
        [JsonProperty("scheduled_time")]
        public DateTime? ScheduleTime { get; set; }

        [JsonProperty("local_scheduled_time")]
        public DateTime? LocalScheduleTime { get; set; }
    }
}
