/*
 * Maps TempQty rows holding one nullable quantity per ProductID, alongside the part number and
 * brand.
 */
using Chloe.Annotations;

namespace Valrelio.Entity
{
    [Table(Name = "TempQty")]
    public class TempQty
    {
        [Column(IsPrimaryKey = true)]
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public int? Qty { get; set; }
    }
}
