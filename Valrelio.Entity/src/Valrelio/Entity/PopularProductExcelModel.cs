/*
 * Serializable flat row of a popular product: category name, product ID, MFG, PartNo, description
 * and distributor URL.
 */
using System;

namespace Valrelio.Entity
{
    [Serializable]
    public class PopularProductExcelModel
    {
        public string CategoryName { get; set; }
        public int ProductID { get; set; }
        public string MFG { get; set; }
        public string PartNo { get; set; }
        public string Description { get; set; }
        public string DistributorUrl { get; set; }
    }
}
