/*
 * Describes one after-sales case, a return or a refund, against a customer order and the company
 * that placed it. Stored columns hold the codes, the money fields and the links to the order,
 * outbound, sales and creator records. Properties marked NotMapped, such as TypeName,
 * InboundStateName and the Boms, Payments and Express lists, are left out of the table by Chloe
 * and must be filled by the caller after a query. Members with initializers start as empty
 * strings, empty lists, Guid.Empty links, State 0 and the current local time.
 */
using Chloe.Annotations;

namespace Valrelio.Entity;

public class AfterSalesModel
    {
        public Guid Id { get; set; }

        /// <summary>
        /// 类型： 1 退货  2 退款
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// Display text for Type; since it is not a column and has no initializer, it stays null
        /// until set after loading.
        /// </summary>
        [NotMapped]
        public string TypeName { get; set; }

        /// <summary>
        /// 是否已退款：0 未退款，1 已退款， 2 部分退款
        /// </summary>
        public int RefundState { get; set; }
        /// <summary>
        /// 是否已退款：已退款，未退款
        /// </summary>
        public string RefundStateName { get; set; }


        /// <summary>
        /// 入库发状态: 0 无 1 有
        /// </summary>
        public int InboundState { get; set; }

        [NotMapped]
        public string InboundStateName { get; set; }

        public Guid? CompanyId { get; set; }

        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName { get; set; } = string.Empty;

        /// <summary>
        /// 公司编码
        /// </summary>
        public string CompanyCatogory { get; set; } = string.Empty;
        [NotMapped]
        public string CompanyCategoryName { get; set; } = string.Empty;

        /// <summary>
        /// 客户级别编码
        /// </summary>
        public string CustomerLevel { get; set; } = string.Empty;

        [NotMapped]
        public string CustomerLevelName { get; set; } = string.Empty;

        /// <summary>
        /// 币种
        /// Unite.AD.ToString()
        /// </summary>
        public string Currency { get; set; } = string.Empty;


        public decimal Freight { get; set; }
        public decimal TestingFee { get; set; }
        public decimal Amount { get; set; }
        public decimal HandlingFee { get; set; }
        public decimal TotalAmount { get; set; }


        /// <summary>
        /// 跟单销售ID
        /// </summary>
        public Guid? SalesId { get; set; } = Guid.Empty;

        /// <summary>
        /// 跟单销售名字
        /// </summary>
        [NotMapped]
        public string SalesName { get; set; } = string.Empty;
        public string No { get; set; } = string.Empty;
        public int State { get; set; } = 0;
        public Guid? CreatorId { get; set; } = Guid.Empty;

        [NotMapped]
        public string CreatorName { get; set; } = string.Empty;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;
        public Guid? OutboundId { get; set; } = Guid.Empty;
        /// <summary>
        /// Defaults to Guid.Empty rather than null, so a case with no order can carry either value
        /// and checks must allow for both.
        /// </summary>
        public Guid? OrderId { get; set; } = Guid.Empty;
        public string OrderNo { get; set; } = string.Empty;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; } = string.Empty;
        /// <summary>
        /// 责任
        /// </summary>
        public string Responsibility { get; set; } = string.Empty;

        /// <summary>
        /// Bom lines of the case; not a column, so a queried case has an empty list here until the
        /// lines are loaded separately.
        /// </summary>
        [NotMapped]
        public List<AfterSalesBom> Boms { get; set; } = new List<AfterSalesBom>();

        [NotMapped]
        public List<Payments> Payments { get; set; } = new List<Payments>();

        [NotMapped]
        public List<Express> Express { get; set; } = new List<Express>();

    public PaymentModel PaymentData { get; set; } = new PaymentModel();
    public string RefundReason { get; set; }
    }
