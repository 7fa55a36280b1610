/*
 * Product list with keywords and an image prefix; ProductCount is non-nullable and reads 0 when
 * unset.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class RelatedProductModel
    {
        public List<Products> Products { get; set; }
        public string Keywords { get; set; }
        public int ProductCount { get; set; }
        public string PrefixImg { get; set; }
    }
}
