/*
 * Price-filter paging query by part number and link URL.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 价格异常过滤分页查询参数
    /// </summary>
    public class PriceFilterQuery : BaseQuery
    {
        public string PartNo { get; set; }

        public string LinkUrl { get; set; }
    }
}
