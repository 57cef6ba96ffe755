/*
 * Rich message payload for Newtonsoft.Json, with each property written under the snake_case name
 * in its JsonProperty attribute.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ixnerix.BusinessLogic.UrbanAirship.Dto
{
    public class RichMessage
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("body")]
        public string Body { get; set; }

        [JsonProperty("content_type")]
        public string ContentType { get; set; }

        [JsonProperty("content_encoding")]
        public string ContentEncoding { get; set; }

        /// <summary>
        /// Serialised under the singular name "extra"; both maps hold string keys and values.
        /// </summary>
        [JsonProperty("extra")]
        public IDictionary<string, string> Extras { get; set; }

        [JsonProperty("icons")]
        public IDictionary<string, string> Icons { get; set; }
    }
}
