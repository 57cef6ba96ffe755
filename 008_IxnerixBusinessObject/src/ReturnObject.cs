/*
 * Simple result pair holding an integer return code and a message text.
 */
namespace Ixnerix.BusinessObject
{
    public class ReturnObject
    {
        public int ReturnValue { get; set; }
        public string Message { get; set; }
    }
}
