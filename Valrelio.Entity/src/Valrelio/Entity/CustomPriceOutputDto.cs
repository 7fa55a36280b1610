/*
 * Pairs a list of AbstractPrice entries with a single CustomPrice object.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class CustomPriceOutputDto
    {
        public List<AbstractPrice> PriceList { get; set; }

        public CustomPrice CustomPrice { get; set; }
    }
}
