/*
 * Table rows that the services read and write through Chloe (Query/Insert/Update) and that had no
 * class here. Columns are the ones the services use.
 */
using Chloe.Annotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// 后台用户岗位
    /// </summary>
    [Table("AdminPosition")]
    public class AdminPosition
    {
        /// <summary>
        /// Keyed by the admin user, so each user has one row holding one Position string.
        /// DbContext's QueryByKey takes that user's Guid to read the row. A tracked Update never
        /// writes this column, because key columns are skipped when the changed columns are
        /// collected.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid AdminUserId { get; set; }
        public string Position { get; set; }
    }

    /// <summary>
    /// 售后配置
    /// </summary>
    [Table("AfterSaleConfig")]
    public class AfterSaleConfig
    {
        /// <summary>
        /// This Guid key has no AutoIncrement and nothing in this file generates it, so the caller
        /// assigns Id before Insert.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid Id { get; set; }
        public int Type { get; set; }
        public int State { get; set; }
    }

    /// <summary>
    /// 财务申请
    /// </summary>
    [Table("FinanceApplication")]
    public class FinanceApplication
    {
        [Column(IsPrimaryKey = true)]
        public Guid Id { get; set; }
        /// <summary>
        /// OrderID is nullable, so a finance row can exist without an order, and filters on it must
        /// allow for null. Type, Apply and State are plain ints with no enum here, so callers
        /// compare raw codes.
        /// </summary>
        public Guid? OrderID { get; set; }
        public int Type { get; set; }
        public int Apply { get; set; }
        public int State { get; set; }
    }

    /// <summary>
    /// 采购单费用明细
    /// </summary>
    [Table("PurchaseOrderFees")]
    public class PurchaseOrderFees
    {
        /// <summary>
        /// The caller assigns this Guid key before Insert, as with the other Guid-keyed rows in
        /// this file. PurchaseOrderId below is non-nullable, so every fee row names a purchase
        /// order.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid Id { get; set; }
        public Guid PurchaseOrderId { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// ExchangeRate is nullable but Tax and the three amounts are not. On a new object the
        /// amounts read 0 while the rate reads null, so an unset rate stays distinct from a rate of
        /// 0.
        /// </summary>
        public decimal? ExchangeRate { get; set; }
        public decimal Tax { get; set; }
        public decimal Amount { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal UntaxAmount { get; set; }
        public string Remark { get; set; }
        public Guid CreatorId { get; set; }
        /// <summary>
        /// The default takes the local clock when the object is constructed, not when the row is
        /// written. An object built earlier and inserted later records the earlier time.
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;
        /// <summary>
        /// UpdaterId and UpdateTime stay null until a caller sets them; nothing here fills them on
        /// update.
        /// </summary>
        public Guid? UpdaterId { get; set; }
        public DateTime? UpdateTime { get; set; }
    }

    /// <summary>
    /// 角色成员配置
    /// </summary>
    [Table("RoleMembersConfig")]
    public class RoleMembersConfig
    {
        /// <summary>
        /// Keyed by RoleID, so there is one RoleName per role, and QueryByKey or DeleteByKey take
        /// the role's Guid.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid RoleID { get; set; }
        public string RoleName { get; set; }
    }

    /// <summary>
    /// 销售分析报表（SalesData 为 JSON）
    /// </summary>
    [Table("SalesAnalysisReport")]
    public class SalesAnalysisReport
    {
        /// <summary>
        /// AutoIncrement marks Id as generated by the database, so Id reads 0 until Insert writes
        /// the returned identity back into it.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        [AutoIncrement]
        public int Id { get; set; }
        public int Type { get; set; }
        public int Num { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string SalesData { get; set; }
    }

    /// <summary>
    /// 销售公告
    /// </summary>
    [Table("SalesNotice")]
    public class SalesNotice
    {
        /// <summary>
        /// The key is int?, so a new notice has a null Id. After Insert, SetIdentity converts the
        /// returned identity to int, the underlying type of int?, before setting it. For example, a
        /// returned 7 becomes Id = 7.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        [AutoIncrement]
        public int? Id { get; set; }
        public int Type { get; set; }
        public string TypeName { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public int State { get; set; }
        public Guid CreatorId { get; set; }
        /// <summary>
        /// CreatorName is a mapped column here, unlike SupplierContact's, so it is stored with each
        /// notice.
        /// </summary>
        public string CreatorName { get; set; }
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// UpdateTime is non-nullable and has no default. A notice inserted without setting it
        /// carries DateTime.MinValue.
        /// </summary>
        public DateTime UpdateTime { get; set; }
    }

    /// <summary>
    /// 销售公告修改日志
    /// </summary>
    [Table("SalesNoticeLog")]
    public class SalesNoticeLog
    {
        [Column(IsPrimaryKey = true)]
        [AutoIncrement]
        public int Id { get; set; }
        /// <summary>
        /// NoticeId is int?, the same type as SalesNotice.Id, and it is not the key. One notice can
        /// therefore have many log rows, and a log row may have no notice.
        /// </summary>
        public int? NoticeId { get; set; }
        public int Type { get; set; }
        public string TypeName { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public Guid CreatorId { get; set; }
        public string CreatorName { get; set; }
        public DateTime CreateTime { get; set; }
    }

    /// <summary>
    /// 供应商联系人
    /// </summary>
    [Table("SupplierContact")]
    public class SupplierContact
    {
        [Column(IsPrimaryKey = true)]
        public Guid Id { get; set; }
        public Guid SupplierId { get; set; }
        public string Name { get; set; }
        public string Telephone { get; set; }
        public string Email { get; set; }
        public string WeChat { get; set; }
        public string QQ { get; set; }
        public string Position { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// A new contact starts with State 1 unless the caller sets another value.
        /// </summary>
        public int State { get; set; } = 1;
        public Guid? CreatorId { get; set; }
        /// <summary>
        /// NotMapped keeps CreatorName out of the table. The ORM neither writes nor reads it, so
        /// after a query it stays null until the caller fills it.
        /// </summary>
        [NotMapped]
        public string CreatorName { get; set; }
        public DateTime CreateTime { get; set; } = DateTime.Now;
        public DateTime? UpdateTime { get; set; }
    }

    /// <summary>
    /// 定时任务
    /// </summary>
    [Table("TaskJob")]
    public class TaskJob
    {
        /// <summary>
        /// This uses the same nullable AutoIncrement key as SalesNotice: Id is null before Insert
        /// and holds the generated int afterwards.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        [AutoIncrement]
        public int? Id { get; set; }
        public string TaskJobName { get; set; }
        public string TaskJobDescription { get; set; }
        public string CronExpression { get; set; }
        public string CronDescription { get; set; }
        /// <summary>
        /// LatestRunTime stays null until something sets it. UpdateTime below is non-nullable with
        /// no default, unlike CreateTime, so it reads DateTime.MinValue on a new object.
        /// </summary>
        public DateTime? LatestRunTime { get; set; }
        public int Status { get; set; }
        public DateTime CreateTime { get; set; } = DateTime.Now;
        public DateTime UpdateTime { get; set; }
    }

    /// <summary>
    /// 仓库
    /// </summary>
    [Table("Warehouses")]
    public class Warehouses
    {
        /// <summary>
        /// Keyed by the WarehouseID Guid, which the caller assigns; each warehouse row carries only
        /// its Name.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid WarehouseID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// 采购报价库存
    /// </summary>
    [Table("ProcureStock")]
    public class ProcureStock
    {
        [Column(IsPrimaryKey = true)]
        [AutoIncrement]
        public int Id { get; set; }
        public string PartNo { get; set; }
        public string Brand { get; set; }
        public string Model { get; set; }
        public int Quantity { get; set; }
        /// <summary>
        /// The prices, duties, VAT and MinOrderQty are nullable, so a missing value stays null
        /// rather than 0. Quantity is not nullable and reads 0 when unset.
        /// </summary>
        public decimal? UnaTaxPrice { get; set; }
        public decimal? TaxInclPrice { get; set; }
        public string SalesOrderNo { get; set; }
        public DateTime? PODeliveryDate { get; set; }
        public decimal? Customs { get; set; }
        public decimal? VAT { get; set; }
        public decimal? Price { get; set; }
        public string DateCode { get; set; }
        public string LeadTime { get; set; }
        public int? MinOrderQty { get; set; }
        public string SalesCurrency { get; set; }
        public decimal? PurchasePrice { get; set; }
        public string PurchaseCurrency { get; set; }
        public string Remark { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string CreateName { get; set; }
        /// <summary>
        /// CreateTime is nullable with no default here, unlike most tables in this file, so a row
        /// inserted without it stores null.
        /// </summary>
        public DateTime? CreateTime { get; set; }
    }
}
