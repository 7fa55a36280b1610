using TALVARIO.DB.MarkAttribute;

namespace Valrelio.Entity
{
    /// <summary>
    /// 导出采购单模型
    /// </summary>
    public class PurchaseQuoteExcelModel
    {
        /// <summary>
        /// 第1行
        /// </summary>
        public string[] DataGroupA { get; set; } = new string[16];

        /// <summary>
        /// 第2行
        /// </summary>
        public string[] DataGroupB { get; set; } = new string[16];

        public int SequenceNumber { get; set; }
    }
}
