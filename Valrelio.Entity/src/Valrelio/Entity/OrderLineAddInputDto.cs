using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 订单明细新增入参
    /// </summary>
    public class AddOrderLineInputDto
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public Guid? OrderID { get; set; }

        /// <summary>
        /// 产品ID
        /// </summary>
        public int? ProductID { get; set; }

        /// <summary>
        /// 图片地址
        /// </summary>
        public string PicUrl { get; set; }

        /// <summary>
        /// 型号
        /// </summary>
        public string PartNo { get; set; }

        /// <summary>
        /// 品牌
        /// </summary>
        public string MFG { get; set; }

        /// <summary>
        /// 封装
        /// </summary>
        public string Package { get; set; }

        /// <summary>
        /// 批次
        /// </summary>
        public string DateCode { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public int Qty { get; set; }

        /// <summary>
        /// 单价
        /// </summary>
        public decimal? UnitPrice { get; set; }

    }

    /// <summary>
    /// 更新订单物流附件入参
    /// </summary>
    public class UpdateDeliveryAttachInputDto
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public Guid? OrderID { get; set; }

        /// <summary>
        /// 物流附件
        /// </summary>
        public string DeliveryAttachUrl { get; set; }
    }
}
