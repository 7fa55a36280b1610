/*
 * Product-page request models: DetailQuery names one product by several optional keys,
 * CompareQuery holds the products picked for comparison plus similar items, and CompareProductItem
 * is the display record for one such item. None of these classes derives from BaseQuery, so none
 * carries paging or time-range fields.
 */
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// 产品详情查询
    /// </summary>
    public class DetailQuery
    {
        public int? ProductID { get; set; }

        public string PartNo { get; set; }

        public string MFG { get; set; }

        public Guid? UID { get; set; }

        public string OldUrl { get; set; }

        public string SecretKey { get; set; }

    }

    /// <summary>
    /// 型号比对
    /// </summary>
    public class CompareQuery
    {
        public List<CompareProduct> ProductList { get; set; }

        /// <summary>
        /// Starts as an empty list so items can be added without a null check, unlike ProductList
        /// above.
        /// </summary>
        public List<CompareProductItem> OtherProductList { get; set; } = new List<CompareProductItem>();
    }

    /// <summary>
    /// 型号比对选择
    /// </summary>
    public class CompareProduct
    {
        public int? ProductID { get; set; }

        public string PartNo { get; set; }

    }

    /// <summary>
    /// 相似型号
    /// </summary>
    public class CompareProductItem
    {
        /// <summary>
        /// Every string in this class starts as empty rather than null, so a freshly built item can
        /// be read without null checks.
        /// </summary>
        public string Image { get; set; } = string.Empty;

        public string PartNo { get; set; } = string.Empty;

        public string MFG { get; set; } = string.Empty;

        public string Category { get; set; } = string.Empty;

        public string Package { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// 商品地址
        /// </summary>
        public string ProductUrl { get; set; } = string.Empty;

        /// <summary>
        /// 厂牌地址
        /// </summary>
        public string MfgUrl { get; set; } = string.Empty;

        /// <summary>
        /// 型号地址
        /// </summary>
        public string PartNoUrl { get; set; } = string.Empty;
    }
}
