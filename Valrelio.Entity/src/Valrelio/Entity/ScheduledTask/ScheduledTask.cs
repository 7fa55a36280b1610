/*
 * Types of the scheduled-task system that the product service and its DTOs name: the daily list
 * of parts found out of stock abroad, and its handling state.
 */
using Chloe.Annotations;
using Valrelio.ScheduledTaskSystem.Model.Enum;

namespace Valrelio.ScheduledTaskSystem.Model.Enum
{
    /// <summary>
    /// 国外缺货产品处理状态
    /// </summary>
    public enum DailyNoStockProductState
    {
        UnHandled = 0
    }
}

namespace Valrelio.ScheduledTaskSystem.Model.Entity.BELRIVEL_New
{
    /// <summary>
    /// 国外缺货产品
    /// </summary>
    [Table("DailyNoStockProduct")]
    public class DailyNoStockProduct
    {
        [Column(IsPrimaryKey = true)]
        [AutoIncrement]
        public int Id { get; set; }
        public string Manufacturer { get; set; }
        public string PartNo { get; set; }
        public int ProductId { get; set; }
        public DailyNoStockProductState State { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime? UpdateTime { get; set; }
    }
}
