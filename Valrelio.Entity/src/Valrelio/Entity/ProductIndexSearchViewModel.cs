/*
 * Holds an index value, its product index entries, paging state and a redirect target, all null
 * until assigned.
 */
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ProductIndexSearchViewModel
    {
        public string Index { get; set; }
        public List<ProductIndex> ProductIndexList { get; set; }
        public Pager Pager { get; set; }

        public string RedirectUrl { get; set; }
    }
}
