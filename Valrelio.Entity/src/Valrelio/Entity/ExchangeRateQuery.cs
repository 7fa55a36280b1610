/*
 * Exchange-rate paging query filtered by one Currency string.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 汇率表查询参数
    /// </summary>
    public class ExchangeRateQuery : BaseQuery
    {
        public string Currency { get; set; }

    }
}
