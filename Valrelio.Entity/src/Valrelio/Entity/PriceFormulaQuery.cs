/*
 * Supplier price-formula query filtered by formula name.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 供应商价格公式查询参数
    /// </summary>
    public class PriceFormulaQuery : BaseQuery
    {
        public string FormulaName { get; set; }
    }
}
