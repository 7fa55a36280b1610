/*
 * Account, menu, category, task and status kinds named across the services and controllers.
 * AccountType.Customer and CategoryLocation.HeaderMenu are 0 because the controllers pass them
 * as a count, where 0 means "all"; HomeWin is the count of featured parents on the home page
 * (CategoryService.GetCategoryList's example: 6).
 */
namespace Valrelio.Entity
{
    public enum AccountType
    {
        Customer = 0
    }

    /// <summary>
    /// 分类展示位置
    /// </summary>
    public enum CategoryLocation
    {
        /// <summary>
        /// 顶部菜单
        /// </summary>
        HeaderMenu = 0,

        /// <summary>
        /// 首页橱窗
        /// </summary>
        HomeWin = 6
    }

    public enum CompanyCategoryEnum
    {
        Customer = 1
    }

    /// <summary>
    /// 单据编码前缀
    /// </summary>
    public enum BLLEnum
    {
        C = 1
    }

    public enum BoolEnum
    {
        True = 1
    }

    public enum ConfigDataType
    {
        RichText = 1
    }

    /// <summary>
    /// 菜单层级
    /// </summary>
    public enum MenuTypeEnum
    {
        MainMenu = 1,

        SubMenu = 2
    }

    public enum RouteTypeEnum
    {
        Menu = 1
    }

    /// <summary>
    /// 后台用户类型（存于 AdminUser.UserType）
    /// </summary>
    public enum UserTypeEnum
    {
        Admin = 1
    }

    public enum UserStatus
    {
        Disabled = 0,

        Enabled = 1
    }

    /// <summary>
    /// 购物车明细状态
    /// </summary>
    public enum StatusEnum
    {
        Normal = 0,

        Inuse = 1
    }

    public enum ReferrerType
    {
        Reg = 1
    }

    public enum StatisticPeriodTypeEnum
    {
        Weekly = 1
    }

    /// <summary>
    /// 定时任务状态
    /// </summary>
    public enum TaskJobStatusEnum
    {
        禁用 = 0,

        运行 = 1
    }

    public enum RFQFollowEnum
    {
    }

    /// <summary>
    /// 字典表名（DictLine.DictTableName）
    /// </summary>
    public enum DictTableNameEnum
    {
        sl_dict_refund_reason = 1
    }
}
