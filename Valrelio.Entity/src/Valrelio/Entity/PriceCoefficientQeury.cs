/*
 * Price-coefficient paging query filtered by one Channel string.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 价格系数分页查询参数
    /// </summary>
    public class PriceCoefficientQeury : BaseQuery
    {
        public string  Channel { get; set; }
    }
}
