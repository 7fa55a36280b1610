/*
 * One newly arrived product for display: its part number, manufacturer, product and manufacturer
 * links and pictures, name, description and an optional publish time.
 */
using System;

namespace Valrelio.Entity
{
    public class NewArrivalOutputDto
    {
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string ProductUrl { get; set; }
        public string MFGUrl { get; set; }
        public string MfgPic { get; set; }
        public string PicUrl { get; set; }
        public string ProductName { get; set; }
        public string Description { get; set; }
        public DateTime? PublishTime { get; set; }
    }
}
