/*
 * Paged query filtering products by PartNo, site, platform and MFG; OwnSite is text here.
 */
namespace Valrelio.Entity
{
    public class TProductQuery : BaseQuery
    {
        public string PartNo { get; set; }
        public string OwnSite { get; set; }
        public string Platform { get; set; }
        public string MFG { get; set; }
    }
}
