using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// 替代料
    /// </summary>
    public class ProReplacementModel
    {
        /// <summary>
        /// PID
        /// </summary>
        public int? PID { get; set; }

        /// <summary>
        /// MFG
        /// </summary>
        public string MFG { get; set; }
        /// <summary>
        /// MFGPartNo
        /// </summary>
        public string MFGPartNo { get; set; }

        /// <summary>
        /// Price
        /// </summary>
        public double? Price { get; set; }

        /// <summary>
        /// Distributor
        /// </summary>
        public string Distributor { get; set; }

        /// <summary>
        /// Package
        /// </summary>
        public string Package { get; set; }

        /// <summary>
        /// PicUrl
        /// </summary>

        public string PicUrl { get; set; }

        /// <summary>
        /// AttributesDetails
        /// </summary>
        public Dictionary<String, String> AttributesDetails { get; set; }
    }
}
