/*
 * Promotion extended with the list of products it covers.
 */
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class PromotionEx : Promotion
    {
        public List<ProductEx> ProductList { get; set; }
    }
}
