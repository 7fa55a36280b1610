/*
 * Carries one product for the home page's new arrivals list. It holds the product's identity,
 * manufacturer, links, pictures and text, plus a nullable publish time. Nothing here is computed.
 */
using System;

namespace BELRIVEL.Entity
{
    /// <summary>
    ///  首页的 new arrivals
    /// </summary>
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
