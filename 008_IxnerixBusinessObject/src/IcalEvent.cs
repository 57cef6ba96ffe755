/*
 * Plain data holder with contact fields, a numeric status, an optional alert type and time, a
 * non-nullable DateTime named CreateBy, and an integer key.
 */
namespace Ixnerix.BusinessObject
{
    public class IcalEvent
    {
        public string CompanyName { get; set; }
        public string TeleNumber { get; set; }
        public string Email { get; set; }
        public int Status { get; set; }
        public int? AlertType { get; set; }
        public System.DateTime? AlertDateTime { get; set; }
        public System.DateTime CreateBy { get; set; }
        public int PkId { get; set; }

    }
}
