/*
 * Batch request of PID and PartNo pairs with an optional Limit.
 */
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ProductParameters
    {
        public List<ParametersPidPartNos> ParametersPidPartNos { get; set; }
        public Int32? Limit { get; set; }

    }
}
