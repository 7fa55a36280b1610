/*
 * Paging query over part-number first letters, filtered by Index.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 型号首字母分页查询参数
    /// </summary>
    public class ProductIndexQuery : BaseQuery
    {
        public string Index { get; set; }
    }
}
