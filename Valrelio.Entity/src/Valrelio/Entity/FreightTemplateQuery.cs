/*
 * Two freight paging queries: templates filtered by name, express and an optional base fee, and
 * pricing filtered by country.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 运费模板分页查询
    /// </summary>
    public class FreightTemplateQuery : BaseQuery
    {
        public string TemplateName { get; set; }

        public string Express { get; set; }

        public decimal?  BaseFee { get; set; }

    }

    /// <summary>
    /// 运费价格分页查询
    /// </summary>
    public class FreightPricingQuery : BaseQuery
    {
        public string Country { get; set; }

    }
}
