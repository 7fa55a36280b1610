/*
 * Price and label lists; nothing here keeps their lengths equal.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class PriceTrend
    {
        public List<double?> price { get; set; }
        public List<long?> labels { get; set; }
    }
}
