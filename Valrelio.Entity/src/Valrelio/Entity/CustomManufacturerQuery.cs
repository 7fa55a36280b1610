/*
 * Custom-manufacturer query with a name filter and nullable navigation and featured flags.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 自定义厂牌查询参数
    /// </summary>
    public class CustomManufacturerQuery : BaseQuery
    {
        public string MfgName { get; set; }

        public bool? InNavigation { get; set; }

        public bool? InFeatured { get; set; }
    }
}
