/*
 * Shapes for stock and price lookups: StockPriceParam and PriceParameters are requests,
 * StockPriceResponseModel carries StepPriceResponseDto rows with a LastID, and each row nests a
 * list of PricingModel entries.
 */
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class StockPriceParam {

        public int? LastID {get;set;}
        public int? Limit {get;set;}
    
    }
    public class PriceParameters
    {
        public int? Limit {get;set;}
        /// <summary>
        /// Non-nullable DateTime: if omitted it binds as DateTime.MinValue, not null, and
        /// StartingTime behaves the same way.
        /// </summary>
        public DateTime Deadline {get;set;}
        public DateTime StartingTime {get;set;}
        /// <summary>
        /// PIDs travel as strings here, unlike the int PID on each response row.
        /// </summary>
        public List<string> PIDs { get; set; }
        public int? SID { get; set; }
        public List<string> Distributors { get; set; }
        public List<string> MFGPartNos { get; set; }

    }

    public class StockPriceResponseModel
    {
        public int? LastID {get;set;}
        public List<StepPriceResponseDto> StockPriceArray {get;set;}
    }

    public class StepPriceResponseDto
    {
        public int PID {get;set;}
        public string MFGPartNo { get; set; }
        public int? MFGID {get; set; }
        public string MFG { get; set; }
        public int? Stock {get; set; }
        public double Price {get; set; }
        public string PriceSource {get; set; }

        public List<PricingModel> StepPrice {get;set;}
        public string Currency{get;set;} 
        public DateTime ExpiredDateTime{get;set;}
    }
}
