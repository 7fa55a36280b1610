using System.ComponentModel;

namespace Valrelio.Entity
{
    /// <summary>
    /// BOM状态枚举
    /// </summary>
    public enum PurchasePendingOrderBomStateEnum
    {
        [Description("")]
        None = 0,

        /// <summary>
        /// 正常
        /// </summary>
        [Description("正常")]
        Normal = 1,

        /// <summary>
        /// 已取消
        /// </summary>
        [Description("已取消")]
        Canceled = 2

    }
}
