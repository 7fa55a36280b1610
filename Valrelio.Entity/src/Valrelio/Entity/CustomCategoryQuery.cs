/*
 * Custom-category query with a name filter and two nullable flags for navigation and popular
 * placement.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 自定义分类查询参数
    /// </summary>
    public class CustomCategoryQuery : BaseQuery
    {
        public string CategoryName { get; set; }

        public bool? InNavigation { get; set; }

        public bool? InPopular { get; set; }
    }
}
