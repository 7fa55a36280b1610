using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// Quote preview taking either ids or full BomDetail rows; the handler decides which one it
    /// uses.
    /// </summary>
    public class PreviewQuoteInputDto
    {
        /// <summary>
        /// 报价单IDs
        /// </summary>
        public List<Guid?> BDIDs { get; set; }

        /// <summary>
        /// 报价单集合
        /// </summary>
        public List<BomDetail> List { get; set; }
    }

    /// <summary>
    /// A null NoStock means the stock mark was not sent.
    /// </summary>
    public class MarkStockInputDto
    {
        /// <summary>
        /// 询价单ID
        /// </summary>
        public Guid? BDID { get; set; }

        /// <summary>
        /// 0有货 1无货
        /// </summary>
        public bool? NoStock { get; set; }
    }

    /// <summary>
    /// Sets the attachment of the quote identified by BMID.
    /// </summary>
    public class UpdateQuoteAttachmentInputDto
    {
        /// <summary>
        /// 询价单ID
        /// </summary>
        public Guid? BMID { get; set; }

        /// <summary>
        /// 附件
        /// </summary>
        public string DeliveryAttachUrl { get; set; }
    }
}
