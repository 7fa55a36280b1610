/*
 * One price break: a quantity with OPrice and Price, all nullable.
 */
namespace BELRIVEL.Entity
{
    public class PriceGrads
    {
        public int? Qty { get; set; }
        public decimal? OPrice { get; set; }
        public decimal? Price { get; set; }
    }
}
