/*
 * Batch of ProductRequest keys held in one list named ProductRequsts.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ProductRequstModel
    {
        public List<ProductRequest> ProductRequsts { get; set; }


    }
}
