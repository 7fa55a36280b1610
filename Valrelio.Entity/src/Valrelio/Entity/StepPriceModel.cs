/*
 * One step with MinQty, MaxQty and Price; their order isn't checked here.
 */
namespace Valrelio.Entity
{
    public class StepPriceModel
    {
        public int? MinQty { get; set; }
        public int? MaxQty { get; set; }
        public double? Price { get; set; }
    }
}
