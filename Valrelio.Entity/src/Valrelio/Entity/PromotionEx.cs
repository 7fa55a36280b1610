/*
 * Promotion together with its ProductEx list.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class PromotionEx : Promotion
    {
        public List<ProductEx> ProductList { get; set; }
    }
}
