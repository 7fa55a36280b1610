/*
 * Maps cart lines to the "ShopCart" table. Each row holds one product and its quantity, grouped by
 * CartID and optionally linked to an OrderID. Status records whether the line is still in the
 * cart.
 */
using Chloe.Annotations;
using System;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 购物车表
    /// </summary>
    [Table(Name = "ShopCart")]
    public class ShopCart
    {
        /// <summary>
        /// DtlID is a non-nullable Guid with no AutoIncrement, so it stays Guid.Empty unless the
        /// caller sets it.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid DtlID { get; set; }

        /// <summary>
        /// A product is identified both by ProductID and by its PartNo and MFG text.
        /// </summary>
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public Guid? CartID { get; set; }

        public Guid? OrderID { get; set; }
        /// <summary>
        /// 购买数量
        /// </summary>
        public int CartQty { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public Guid? CreatorID { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }

        public string CreateAccount { get; set; }
        /// <summary>
        /// 状态：0已下单，1购物车
        /// </summary>
        public int Status { get; set; }
    }
}
