using System.ComponentModel;

namespace Valrelio.Entity;

/// <summary>
/// 菜单排序变化方向
/// </summary>
public enum MenuMoveDirectionEnum
{
    /// <summary>
    /// 上移
    /// </summary>
    [Description("上移")]
    Up = -1,

    /// <summary>
    /// 下移
    /// </summary>
    [Description("下移")]
    Down = 1
}
