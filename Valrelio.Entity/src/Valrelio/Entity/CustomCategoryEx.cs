/*
 * CustomCategory with a link URL and its ProductEx list.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class CustomCategoryEx : CustomCategory
    {
        public string LinkUrl { get; set; }

        public List<ProductEx> ProductList { get; set; }
    }
}
