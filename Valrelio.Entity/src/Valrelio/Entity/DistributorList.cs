/*
 * One distributor offer for a part: seller, stock, currency, stepped price, warehouse and update
 * time.
 */
using System;

namespace Valrelio.Entity
{
    public class DistributorList
    {
        public string PartNo { get; set; }
        public string Package { get; set; }
        public string Distributor { get; set; }
        public string DistributorPartUrl { get; set; }

        public string CountryName { get; set; }
        public string DistributorGrade { get; set; }
        public int? StockNum { get; set; }

        public string Currency { get; set; }

        /// <summary>
        /// One string, not a StepPriceModel list; this class fixes no format for it.
        /// </summary>
        public string StepPrice { get; set; }
        public string Warehouse { get; set; }
        public DateTime? UpdateTime { get; set; }

    }
}
