using System;
using System.IO;
using System.Reflection;
using System.Text;
using Ixnerix.DataAccessLayer;

namespace Ixnerix.BusinessLogic
{
    /// <summary>
    /// The business layer's Util: the current user's company, the embedded text templates, and the
    /// members of Ixnerix.Common.Util and Ixnerix.DataAccessLayer.Util that its classes call.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// The company of the signed-in web user, or null when nobody is signed in.
        /// </summary>
        public static string CompanyId()
        {
            WebUser user = RetriveCurrentWebUser();
            return user != null ? user.CompanyId : null;
        }

        /// <summary>
        /// The text of a resource embedded in this assembly, by its full name
        /// (e.g. "Ixnerix.BusinessLogic.Sms.Telenor.Xml.Sms.xml").
        /// </summary>
        public static string GetTextTemplate(string name)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name))
            {
                if (stream == null)
                {
                    throw new ArgumentException("Resursen finns inte: " + name, "name");
                }
                using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Replaces each $Property$ token of the template with that public property's value of obj
        /// (an empty string for null).
        /// </summary>
        public static string ParseTextTemplate<T>(T obj, string template)
        {
            StringBuilder builder = new StringBuilder(template);
            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                string token = "$" + property.Name + "$";
                if (template.IndexOf(token, StringComparison.Ordinal) < 0)
                {
                    continue;
                }
                object value = property.GetValue(obj, null);
                builder.Replace(token, value != null ? value.ToString() : "");
            }
            return builder.ToString();
        }

        /// <summary>
        /// Option elements for the numbers from..to, with selected marked.
        /// </summary>
        public static string CreateIntegerOptionsListStr(int selected, int from, int to)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = from; i <= to; i++)
            {
                builder.AppendFormat(i == selected ? "<option value=\"{0}\" selected=\"selected\">{0}</option>" : "<option value=\"{0}\">{0}</option>", i);
            }
            return builder.ToString();
        }

        public static WebUser RetriveCurrentWebUser()
        {
            return Ixnerix.DataAccessLayer.Util.RetriveCurrentWebUser();
        }

        public static T CloneEntity<T>(T obj)
        {
            return Ixnerix.DataAccessLayer.Util.CloneEntity<T>(obj);
        }

        public static string CreateSMSDateText(DateTime eventStartDate, TimeSpan eventStartTime, TimeSpan eventEndTime)
        {
            return Ixnerix.Common.Util.CreateSMSDateText(eventStartDate, eventStartTime, eventEndTime);
        }

        public static string GetRandomPassword()
        {
            return Ixnerix.Common.Util.GetRandomPassword();
        }

        public static string GetMessageFooter(string companyName, string userName = null)
        {
            return Ixnerix.Common.Util.GetMessageFooter(companyName, userName);
        }

        public static bool IsValidEmail(string emailaddress)
        {
            return Ixnerix.Common.Util.IsValidEmail(emailaddress);
        }
    }
}
