/*
 * Same shape as RelatedProductModel except that ProductCount is nullable here, so an unset count
 * stays null.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class OtherInclude
    {
        public List<Products> Products { get; set; }
        public string Keywords { get; set; }
        public int? ProductCount { get; set; }
        public string PrefixImg { get; set; }
    }
}
