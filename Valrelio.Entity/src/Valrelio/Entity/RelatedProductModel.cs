/*
 * Product list with keywords and an image prefix; ProductCount is non-nullable and reads 0 when
 * unset.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public partial class RelatedProductModel
    {
        public List<Products> Products { get; set; }
        public string Keywords { get; set; }
        public int ProductCount { get; set; }
    }
}
