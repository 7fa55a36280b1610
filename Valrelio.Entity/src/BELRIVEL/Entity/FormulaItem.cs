/*
 * Pairs an optional quantity with an optional rate.
 */
namespace BELRIVEL.Entity
{
    public class FormulaItem
    {
        public int? Qty { get; set; }
        public decimal? Rate { get; set; }
    }
}
