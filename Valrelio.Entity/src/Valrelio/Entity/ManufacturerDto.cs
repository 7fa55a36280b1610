/*
 * Two manufacturer shapes: ManufacturerDto has a nullable ID and count plus text fields with
 * defaults, and ManufacturerOutputDto is smaller, with a non-nullable ID and count.
 */
using System;

namespace Valrelio.Entity
{
    public class ManufacturerDto
    {
        public int? MfgID { get; set; }
        public string MfgName { get; set; }
        public int? GoodsCount { get; set; }
        /// <summary>
        /// Index, Image, WebSite, CustomName and CMFG start as empty strings, while MfgName and
        /// EnName start as null.
        /// </summary>
        public string Index { get; set; } = string.Empty;
        public string Image { get; set; } = string.Empty;
        public string EnName { get; set; }
        public string WebSite { get; set; } = string.Empty;
        public string CustomName { get; set; } = string.Empty;
        public int OldMfgId { get; set; }
        public string CMFG { get; set; } = string.Empty;
        /// <summary>
        /// These integers start at 1 for IsInStock and 0 for IsHide on a new instance.
        /// </summary>
        public int IsInStock { get; set; } = 1;
        public int IsHide { get; set; } = 0;
    }


    public class ManufacturerOutputDto
    {
        public int MfgID { get; set; }
        public string MfgName { get; set; }
        public string CustomName { get; set; }
        public int GoodsCount { get; set; }
        public string Image { get; set; }
    }
}
