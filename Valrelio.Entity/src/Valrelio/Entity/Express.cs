using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Shipment record. It has no Table attribute, so the class name is the table name.
    /// </summary>
    public class Express
    {
        [Column(IsPrimaryKey = true)]
        public Guid? Id { get; set; }

        /// <summary>
        /// 快递来源Id：dict:ExpressType
        /// </summary>
        public Guid SourceId { get; set; }

        /// <summary>
        ///  快递来源编号：
        ///  dict:ExpressType = RFQ 询价编号
        ///  dict:ExpressType = RMA 且是客戶创建则显示 订单编号，如果是员工创建则显示 售后编号
        ///  dict:ExpressType = REPAIR 订单编号
        /// </summary>
        public string SourceNo { get; set; } = string.Empty;

        /// <summary>
        /// 快递类型
        /// </summary>
        public ExpressTypeEnum Type { get; set; } = ExpressTypeEnum.None;

        /// <summary>
        /// 订单Id
        /// dict:ExpressType = RFQ 订单Id（即：创建订单但未支付）
        /// dict:ExpressType = RMA null
        /// dict:ExpressType = REPAIR 订单Id（即：创建订单）
        /// </summary>
        public Guid OrderId { get; set; }

        /// <summary>
        /// 订单编号
        /// dict:ExpressType = RFQ 订单编号
        /// dict:ExpressType = RMA null
        /// dict:ExpressType = REPAIR 订单编号
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 快递单号
        /// </summary>
        public string ExpressNo { get; set; } = string.Empty;

        /// <summary>
        /// 快递公司字典编码
        /// </summary>
        public string ExpressCompany { get; set; } = string.Empty;

        /// <summary>
        /// Freight is the amount charged. FreightSettlement is a plain int code.
        /// </summary>
        public decimal Freight { get; set; }

        public int FreightSettlement { get; set; }

        /// <summary>
        /// 货币
        /// </summary>
        public string Currency { get; set; } = string.Empty;

        /// <summary>
        /// 所属Id
        /// dict:ExpressType = RFQ 所属Id：客司PJID
        /// dict:ExpressType = RMA 所属Id：客司PJID
        /// dict:ExpressType = REPAIR 所属Id：客司PJID
        /// </summary>
        public Guid? SalesId { get; set; } = Guid.Empty;

        /// <summary>
        /// Not stored; it is filled for display, as is CreatorName.
        /// </summary>
        [NotMapped]
        public string SalesName { get; set; } = string.Empty;

        /// <summary>
        /// 创建人ID
        /// </summary>
        public Guid? CreatorId { get; set; }

        [NotMapped]
        public string CreatorName { get; set; } = string.Empty;

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;

        /// <summary>
        /// 附件地址，逗号分隔
        /// </summary>
        public string FileUrls { get; set; } = string.Empty;
    }
}
