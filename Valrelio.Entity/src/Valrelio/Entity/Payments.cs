/*
 * Maps the Payments table, where each row is one payment tied to a source bill. It holds the
 * payment method, currency, exchange rates, amounts and card details. Several columns carry
 * EntityChangeTrackingItem labels, and the rest are plain columns. A BankAccount object can be
 * attached in memory but is not stored.
 */
using Chloe.Annotations;
using TALVARIO.Util;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "Payments")]
    public class Payments
    {
        [Column(IsPrimaryKey = true)]
        public Guid? PaymentID { get; set; }
        public string PaymentNo { get; set; }
        public Guid? SourceBillID { get; set; }
        public string SourceBillNo { get; set; }
        public string SourceBillSubNo { get; set; }
        public string SourceBillType { get; set; }
        public string BalanceType { get; set; }
        public string TransactionID { get; set; }
        public string CardType { get; set; }
        public string CardNumber { get; set; }
        /// <summary>
        /// New objects start with OrderSource 1 and AfterSalesID set to Guid.Empty rather than
        /// null.
        /// </summary>
        public int? OrderSource { get; set; } = 1;
        public Guid? AfterSalesID { get; set; } = Guid.Empty;

        /// <summary>
        /// The attribute's label gives 1 for a receipt and 2 for a payment, yet the default here is
        /// 0, so a new object matches neither value until it is set.
        /// </summary>
        [EntityChangeTrackingItem("收付款类型(1,收款，2，付款）", false)]
        public int? PaymentType { get; set; } = 0;
        [EntityChangeTrackingItem("支付方式", false)]
        public string PaymentMethod { get; set; } = string.Empty;
        public string Currency { get; set; }
        [EntityChangeTrackingItem("水单", false)]
        public string ReceiptUrl { get; set; } = string.Empty;
        [EntityChangeTrackingItem("对人民币汇率", false)]
        public decimal? CNYExchangeRate { get; set; } = 0.0M;
        [EntityChangeTrackingItem("对目标币种汇率", false)]
        public decimal? TargetExchangeRate { get; set; } = 0.0M;
        [EntityChangeTrackingItem("支付金额", false)]
        public decimal? Amount { get; set; } = 0.0M;
        [EntityChangeTrackingItem("支付备注", false)]
        public string Remark { get; set; } = string.Empty;
        /// <summary>
        /// Filled from the local clock when the object is constructed.
        /// </summary>
        public DateTime? CreateTime { get; set; } = DateTime.Now;
        /// <summary>
        /// Not nullable, so it reads 0 until assigned.
        /// </summary>
        public int PaymentReceiptStatus { get; set; }
        public Guid? CreatorID { get; set; }
        public bool? IsSync { get; set; }
        [EntityChangeTrackingItem("支付账户", false)]
        public string AccountNum { get; set; } = string.Empty;
        [EntityChangeTrackingItem("实际到账金额", false)]
        public decimal? ActualAmount { get; set; } = 0.0M;
        /// <summary>
        /// Not stored; it stays null unless code attaches the matching account.
        /// </summary>
        [NotMapped]
        public BankAccount BankAccount { get; set; }

        /// <summary>
        /// 目标币种金额
        /// </summary>
        public decimal TargetAmount { get; set; }
        public decimal? Freight { get; set; }
        public decimal? HandlingCharge { get; set; }
    }
}
