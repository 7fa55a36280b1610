/*
 * Paged query over viewed products by optional product ID, PartNo, MFG and an optional numeric
 * OrderBy value.
 */
using Valrelio.Model.PagerModel;
using System;

namespace Valrelio.Entity
{
    public class ViewedProductQuery : BaseQuery
    {
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public int? OrderBy { get; set; }
    }
}
