/*
 * Bundles three online-order reports, by source, cancellation and refund, each wrapped in
 * ReportBaseViewModel and created at construction. Every row has a count, a text percent, an order
 * type, a channel and a customer level; cancel and refund rows add the matching reason. In the
 * cancel and refund rows every string except Percent defaults to empty.
 */
using Valrelio.Model.PagerModel;
using Valrelio.Model.ReportModel.InquiryModel;
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    [Serializable]
    public class OnlineOrderViewModel
    {
        public ReportBaseViewModel<List<SourceOnlineOrderModel>> SourceReport { get; set; } = new ReportBaseViewModel<List<SourceOnlineOrderModel>>();

        public ReportBaseViewModel<List<CancleOnlineOrder>> CancleReport { get; set; } = new ReportBaseViewModel<List<CancleOnlineOrder>>();

        public ReportBaseViewModel<List<RefundOnlineOrder>> RefundReport { get; set; } = new ReportBaseViewModel<List<RefundOnlineOrder>>();
    }

    public class SourceOnlineOrderModel
    {
        /// <summary>
        /// Channel and CustomerLevel default to null here, unlike in the cancel and refund rows;
        /// only OrderType starts empty.
        /// </summary>
        public string Channel { get; set; }
        public string CustomerLevel { get; set; }
        public int Count { get; set; }
        public string Percent { get; set; }
        public string OrderType { get; set; } = "";
    }

    public class CancleOnlineOrder
    {
        public int Count { get; set; }
        public string Percent { get; set; }
        public string OrderType { get; set; } = "";
        public string Channel { get; set; } = "";
        public string CustomerLevel { get; set; } = "";
        public string CancelReason { get; set; } = "";
    }
    public class RefundOnlineOrder
    {
        public int Count { get; set; }
        public string Percent { get; set; }
        public string OrderType { get; set; } = "";
        public string Channel { get; set; } = "";
        public string CustomerLevel { get; set; } = "";
        public string RefundReason { get; set; } = "";
    }

}
