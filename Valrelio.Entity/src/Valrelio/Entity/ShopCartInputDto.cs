using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Cart line; OrderQty is a non-nullable int, so an omitted value arrives as 0.
    /// </summary>
    public class ShopCartInputDto
    {
        /// <summary>
        /// 产品ID
        /// </summary>
        public int? ProductID { get; set; }
        /// <summary>
        /// 器件型号
        /// </summary>
        public string PartNo { get; set; }
        /// <summary>
        /// 品牌
        /// </summary>
        public string MFG { get; set; }
        /// <summary>
        /// 明细ID
        /// </summary>
        public Guid? DtlID { get; set; }
        /// <summary>
        /// 成交数量
        /// </summary>
        public int OrderQty { get; set; }
        /// <summary>
        /// 临时车ID
        /// </summary>
        public Guid? TempCartID { get; set; }
    }
}
