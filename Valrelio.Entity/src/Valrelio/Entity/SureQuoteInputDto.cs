/*
 * Quote confirmation inputs: ids in BDIDs with mail content and a CC address, or a list of
 * BomDetail rows.
 */
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class SureQuoteInputDto
    {
        public List<Guid?> BDIDs { get; set; }

        public string Content { get; set; }
        /// <summary>
        /// Starts true, so mail is requested unless the caller sends false or null.
        /// </summary>
        public bool? BeSendMail { get; set; } = true;

        public string CCEmail { get; set; }
    }

    public class SureQuoteOffLineDto
    {
        public List<BomDetail> BomDetails { get; set; } = new();
    }

}
