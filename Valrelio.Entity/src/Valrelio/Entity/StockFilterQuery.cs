/*
 * Paged query filtering stock by PartNo, MFG and link URL.
 */
namespace Valrelio.Entity
{
    public class StockFilterQuery : BaseQuery
    {
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string LinkUrl { get; set; }
    }
}
