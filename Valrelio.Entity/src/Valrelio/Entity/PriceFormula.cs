/*
 * Maps the PriceFormula table. Each Guid-keyed formula has a serial number, a name, two tag
 * strings, two decimal values, and eight quantity and rate pairs.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 价格公式表
    /// </summary>
    [Table("PriceFormula")]
    public class PriceFormula
    {
        /// <summary>
        /// Not nullable, so a new object has Guid.Empty until an ID is assigned.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid FormulaID { get; set; }
        public int? SerialNo { get; set; }
        public string FormulaName { get; set; }
        public decimal? SPValue { get; set; }
        public string SCOTag { get; set; }
        public string ECOTag { get; set; }
        public decimal? EPValue { get; set; }
        /// <summary>
        /// QtyN is stored beside RateN for N from 1 to 8; every one of them is nullable, so a
        /// formula can leave later pairs empty.
        /// </summary>
        public int? Qty1 { get; set; }
        public decimal? Rate1 { get; set; }
        public int? Qty2 { get; set; }
        public decimal? Rate2 { get; set; }
        public int? Qty3 { get; set; }
        public decimal? Rate3 { get; set; }
        public int? Qty4 { get; set; }
        public decimal? Rate4 { get; set; }
        public int? Qty5 { get; set; }
        public decimal? Rate5 { get; set; }
        public int? Qty6 { get; set; }
        public decimal? Rate6 { get; set; }
        public int? Qty7 { get; set; }
        public decimal? Rate7 { get; set; }
        public int? Qty8 { get; set; }
        public decimal? Rate8 { get; set; }
        public DateTime? CreateTime { get; set; }
    }
}
