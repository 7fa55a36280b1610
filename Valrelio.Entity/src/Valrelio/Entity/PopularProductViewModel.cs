/*
 * Serializable popular product entry keyed by ID and category ID; ProductID is nullable, so an
 * entry can exist without a product ID.
 */
using System;

namespace Valrelio.Entity
{
    [Serializable]
    public class PopularProductViewModel
    {
        public int ID { get; set; }
        public int CategoryID { get; set; }
        public int? ProductID { get; set; }
        public string MFG { get; set; }
        public string PartNo { get; set; }
        public string Description { get; set; }
        public string DistributorUrl { get; set; }
    }
}
