/*
 * Wraps a single item identifier, held as a string.
 */
namespace Ixnerix.BusinessObject.Taxiwizard
{
    public class ItemFromTaxiWizard
    {
        public string pkId { get; set; }
    }
}
