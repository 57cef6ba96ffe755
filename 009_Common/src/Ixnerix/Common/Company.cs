/*
 * Holds a company Id and two user strings, RequestJobUser and RepeaterUser, as settable
 * properties.
 */
using System.Web;

namespace Ixnerix.Common
{
    public class Company
    {
        public string RequestJobUser
        {
            get;
            set;
        }

        public string RepeaterUser
        {
            get;
            set;
        }

        public string Id { set; get; }
    }
}
