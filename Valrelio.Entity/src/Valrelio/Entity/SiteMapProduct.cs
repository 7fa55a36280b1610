/*
 * Maps SiteMapProduct rows: a part number and brand keyed by a caller-supplied ProductID.
 */
using Chloe.Annotations;

namespace Valrelio.Entity
{
    [Table("SiteMapProduct")]
    public class SiteMapProduct
    {
        [Column(IsPrimaryKey = true)]
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
    }
}
