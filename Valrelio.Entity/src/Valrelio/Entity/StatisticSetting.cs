/*
 * Holds the thresholds used by order and RFQ statistics: an online RFQ-to-order reference count,
 * the no-stock rate, and the upper and lower ratios bounding how far the order total may move
 * within the chosen statistic period. CreateTime has no initializer, so it is DateTime.MinValue
 * until set.
 */
using Chloe.Annotations;

namespace Valrelio.Entity;
[Table("StatisticSetting")]
public class StatisticSetting
{
    /// <summary>
    /// 主键，唯一标识
    /// </summary>
    [Column(IsPrimaryKey = true)]
    public Guid Id { get; set; }

    /// <summary>
    /// 询价单转订单 线上（官网）参考值，单位：个
    /// </summary>
    public int RfqOnlineOrderRefValue { get; set; }

    /// <summary>
    /// 询价无库存率（与系统维护的询价单的比值得出）
    /// </summary>
    public decimal RfqOutOfStockRate { get; set; }

    /// <summary>
    /// 订单总额波动上限比例
    /// </summary>
    public decimal UpperLimitRatio { get; set; }

    /// <summary>
    /// 订单总额波动下限比例
    /// </summary>
    public decimal LowerLimitRatio { get; set; }

    /// <summary>
    /// 统计周期类型（本月、本周、本季）
    /// </summary>
    public int StatisticPeriodType { get; set; }

    /// <summary>
    /// 记录创建时间
    /// </summary>
    public DateTime CreateTime { get; set; }

    /// <summary>
    /// 记录最后修改时间
    /// </summary>
    public DateTime? UpdateTime { get; set; }
}
