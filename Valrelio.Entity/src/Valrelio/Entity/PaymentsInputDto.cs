using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Links a payment to an ERP order number; both values are nullable.
    /// </summary>
    public class PaymentsInputDto
    {
        /// <summary>
        /// 付款id
        /// </summary>
        public Guid? PaymentID { get; set; }

        /// <summary>
        /// erp订单号
        /// </summary>
        public int? ErpOrderID { get; set; }
    }

    /// <summary>
    /// Payment sync envelope; its nested objects are created up front, so they are never null after
    /// construction.
    /// </summary>
    public class PaymentSyncDataModel
    {
        /// <summary>
        /// 签名
        /// </summary>
        public string Sign { get; set; } = string.Empty;

        /// <summary>
        /// 信息
        /// </summary>
        public MsgLogDto MsgLog { get; set; } = new MsgLogDto();

        /// <summary>
        /// 付款模型
        /// </summary>
        public PaymentsModel PaymentsModel { get; set; } = new PaymentsModel();
    }

    /// <summary>
    /// ErpID is the ERP's own int id, kept apart from the local Payments record.
    /// </summary>
    public class PaymentsModel
    {
        /// <summary>
        /// Erp付款ID
        /// </summary>
        public int? ErpID { get; set; }

        /// <summary>
        /// 付款
        /// </summary>
        public Payments Payments { get; set; } = new Payments();
    }

    /// <summary>
    /// 实收款修改
    /// </summary>
    public class ActualAmountDto
    {
        /// <summary>
        /// 付款id
        /// </summary>
        public Guid? PaymentID { get; set; }

        /// <summary>
        /// 实收款
        /// </summary>
        public decimal? ActualAmount { get; set; }
    }
}
