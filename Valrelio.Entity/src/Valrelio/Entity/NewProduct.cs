/*
 * Maps the NewProduct table with a persisted subset of Product's catalogue columns; ProductID is
 * the primary key with no AutoIncrement, so the caller supplies it, and every column is nullable.
 */
using Chloe.Annotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// 新添加产品表
    /// </summary>
    [Table("NewProduct")]
    public class NewProduct
    {

        [Column(IsPrimaryKey = true)]
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public int? MFGID { get; set; }
        public string MFG { get; set; }
        public string Package { get; set; }
        public string ParentCategory { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public string PicUrl { get; set; }
        public string PdfUrl { get; set; }
        public bool? IsRoHS { get; set; }

    }
}
