/*
 * Bundles three inquiry reports, by source, by out-of-stock and by nullify reason, each wrapped in
 * ReportBaseViewModel and created at construction, so no report is null on a fresh instance. Rows
 * share Source, Channel, Count and Percent, with Percent held as text rather than a number. Source
 * rows add CustomerLevel, and nullify rows add NullifyReason so counts can be reported per reason.
 */
using Valrelio.Model.PagerModel;
using Valrelio.Model.ReportModel.InquiryModel;
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    [Serializable]
    public class InquiryViewModel
    {
        public ReportBaseViewModel<List<SourceInquiryModel>> SourceReport { get; set; }=new ReportBaseViewModel<List<SourceInquiryModel>>();

        public ReportBaseViewModel<List<OutStockModel>> OutStockReport { get; set; } = new ReportBaseViewModel<List<OutStockModel>>();

        public ReportBaseViewModel<List<NullifyModel>> NullifyReport { get; set; } = new ReportBaseViewModel<List<NullifyModel>>();
    }
    [Serializable]
    public class SourceInquiryModel
    {
        public string Source { get; set; }
        public string CustomerLevel { get; set; }
        public string Channel { get; set; }
        public int Count { get; set; }
        public string Percent { get; set; }
    }
    public class OutStockModel
    {
        public string Source { get; set; }
        public string Channel { get; set; }
        public int Count { get; set; }
        public string Percent { get; set; }
    }
    public class NullifyModel
    {
        public string Source { get; set; }
        public string Channel { get; set; }
        public string NullifyReason { get; set; }
        public int Count { get; set; }
        public string Percent { get; set; }
    }

}
