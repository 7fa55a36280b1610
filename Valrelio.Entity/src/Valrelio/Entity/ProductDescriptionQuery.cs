/*
 * Product-description query filtered by one PartNo string.
 */
namespace Valrelio.Entity
{
    public class ProductDescriptionQuery : BaseQuery
    {
        public string PartNo { get; set; }
    }
}
