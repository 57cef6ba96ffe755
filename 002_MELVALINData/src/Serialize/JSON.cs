using System.Web.Script.Serialization;

namespace MELVALIN.Serialize
{
    /// <summary>
    /// JSON text of an object graph and back, through JavaScriptSerializer: numbers and booleans
    /// read into an object come back as Int32/Boolean, so callers can unbox them from a List&lt;object&gt;.
    /// </summary>
    public static class JSON
    {
        public static string SerializeJson(this object obj)
        {
            return new JavaScriptSerializer().Serialize(obj);
        }

        public static T DeserializeJson<T>(string json)
        {
            return new JavaScriptSerializer().Deserialize<T>(json);
        }
    }
}
