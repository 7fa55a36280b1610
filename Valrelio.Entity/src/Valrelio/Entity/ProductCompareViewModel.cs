/*
 * Compare page data: compared products and other candidate products start as empty lists, while
 * the part number, alternative parts, attribute name lists and redirect target stay null until
 * assigned.
 */
using Valrelio.Model.PagerModel;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ProductCompareViewModel
    {
        public List<CompareProductEx> ProductList { get; set; } = new ();
        public List<CompareProductItem> OtherProductList { get; set; }=new ();
        public string PartNo { get; set; }  
        
        public string AlternativeParts { get; set; }
        public List<string> AttributeNames { get; set; }
        public List<string> SharedAttributeNames { get; set; }
        public string RedirectUrl { get; set; }

    }
}
