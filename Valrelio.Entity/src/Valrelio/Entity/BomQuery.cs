/*
 * BOM paging query that mixes single-value and multi-value filters, where the list and array
 * members let a caller pass several countries, quote statuses or company IDs at once.
 */
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
	/// <summary>
	/// BomQuery查询参数
	/// </summary>
	public class BomQuery : BaseQuery
	{
        /// <summary>
        /// 报价展示编号
        /// </summary>
        public Guid? BMID { get; set; }

        public string BomNo { get; set; }

        public string CompanyName { get; set; }

        /// <summary>
        /// Array of nullable GUIDs, kept apart from the string CompanyID below.
        /// </summary>
        public Guid?[] CompanyIDs { get; set; }


        public string CompanyID { get; set; }

        public string PartNo { get; set; }

        public string Email { get; set; }

        public List<string> Country { get; set; }

        public List<string> QuoteStatus { get; set; }

        public string SalerID { get; set; }

        public int? Status { get; set; }

        public string SourceBomNo { get; set; }

        public string FollowState { get; set; }

        /// <summary>
        /// Defaults to OrderSource.Online, so a fresh query carries Online unless the caller sets
        /// another value.
        /// </summary>
        public OrderSource OrderSource { get; set; } = OrderSource.Online;
    }
}
