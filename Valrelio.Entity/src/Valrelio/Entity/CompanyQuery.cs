/*
 * Customer paging query with text filters, a list of salesperson IDs and a list of countries.
 */
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
	/// <summary>
	/// 客户查询
	/// </summary>
	public class CompanyQuery : BaseQuery
	{
		public string CompanyName { get; set; }

		public string CompanyCode { get; set; }

		public string Contact { get; set; }

		public string Email { get; set; }

		public List<Guid?> SalerIds { get; set; }

        public List<string> Country { get; set; }

        /// <summary>
        /// Nullable, so a caller can leave it unset instead of sending false.
        /// </summary>
        public bool? OnlySimilar { get; set; }
        public Guid? CompanyID { get; set; }

        public string CompanyLevel { get; set; }
    }
}
