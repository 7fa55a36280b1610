/*
 * Defines the product records used both as Chloe table mappings and as NEST search documents.
 * NewProductIndex and Product map database tables, while ProductLib and the EB types exist only as
 * search documents, and Product is both. Each search type takes its document _id from the property
 * named in IdProperty, so indexing a second document with the same value replaces the first.
 * Properties marked NotMapped are skipped by Chloe but are still part of the search document.
 * Boolean fields declare a null value of false, so a null IsRoHS is searched as false.
 */
using Chloe.Annotations;
using Nest;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Maps the NewProductIndex table; ProductID has no AutoIncrement, so the caller must supply it
    /// before insert.
    /// </summary>
    [Table("NewProductIndex")]
    public class NewProductIndex
    {
        [Column(IsPrimaryKey = true)]
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string Index { get; set; }
        //datasheet
        public string LinkUrl { get; set; }
    }
    /// <summary>
    /// Product产品索引
    /// 
    /// 废弃
    /// 
    /// </summary>
    [ElasticsearchType(Name="ProductLib",IdProperty =nameof(ProductID))]
    public class ProductLib
    {

        /// <summary>
        /// 产品ID
        /// </summary>
        public int ProductID { get; set; }

        /// <summary>
        /// 型号
        /// </summary>
        [Keyword]
        public string PartNo
        {
            // Keyword mapping indexes the whole part number as one exact, case-sensitive term, so
            // partial or differently cased input will not match a term query.
            get; set;
        }

        /// <summary>
        /// 品牌
        /// </summary>
        [Keyword]
        public string MFG
        {
            get; set;
        }

        /// <summary>
        /// 是否是锁仓
        /// </summary>
        [Boolean(NullValue = false)]
        public bool IsLock { get; set; }


        /// <summary>
        /// 是否被收藏 默认为false 如果准确查询的数据是收藏或者关注的
        /// </summary>
        [Boolean(NullValue = false)]
        public bool IsCollect { get; set; }

    }

    /// <summary>
    /// eb 产品
    /// </summary>
    [ElasticsearchType(Name = "EBProduct", IdProperty = nameof(ProductID))]
    public class EBProduct
    {

        /// <summary>
        /// 产品ID
        /// </summary>
        public int ProductID { get; set; }

        /// <summary>
        /// Stored as one keyword term, the JSON text is kept whole and can only be matched exactly;
        /// callers serialize and parse it themselves.
        /// </summary>
        [Keyword]
        public string ModelJson
        {
            get; set;
        }

    }

    /// <summary>
    /// eb 相关产品
    /// </summary>
    [ElasticsearchType(Name = "EBRelatedProductModel", IdProperty = nameof(ProductID))]
    public class EBRelatedProductModel
    {

        /// <summary>
        /// 产品ID
        /// </summary>
        public int ProductID { get; set; }

        /// <summary>
        /// ProductID 集合
        /// </summary>
        [Keyword]
        public string RelatedProductModelJson
        {
            // One document per ProductID holds the whole related-product list as a single JSON
            // string, so changing the list means rewriting the document.
            get; set;
        }

    }



    /// <summary>
    /// EB替代
    /// </summary>
    [ElasticsearchType(Name = "EBReplacements", IdProperty = nameof(ProductID))]
    public class EBReplacements
    {
        /// <summary>
        /// 产品ID
        /// </summary>
        public int ProductID { get; set; }

        [Keyword]
        public string ReplacementsJson
        {
            get; set;
        }
    }

    /// <summary>
    /// 搭配型号 Refer Pair 型号搜索匹配
    /// </summary>
    [ElasticsearchType(Name = "EBOtherInclude", IdProperty = nameof(Keywords))]
    public class EBOtherInclude
    {

        /// <summary>
        /// 关键字
        /// </summary>
        [Keyword]
        public string Keywords
        {
            // Keywords doubles as the document _id, so two writes with the same keyword string
            // leave one document holding the later OtherIncludeJson.
            get; set;
        }


        /// <summary>
        /// ProductID 集合
        /// </summary>
        [Keyword]
        public string OtherIncludeJson
        {
            get; set;
        }
    }

    /// <summary>
    /// 产品索引
    /// </summary>
    [ElasticsearchType(Name = "Product", IdProperty =nameof(ProductID))]
    [Table("Product")]
    public class Product
    {
        /// <summary>
        /// The same ProductID is the Chloe primary key and the search document _id, so a table row
        /// and its indexed document share one identity.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int? ProductID { get; set; }

        /// <summary>
        /// 型号
        /// </summary>
        [Keyword]
        public string PartNo { get; set; }


        /// <summary>
        /// Jak型号带后缀
        /// </summary>
        [Chloe.Annotations.NotMapped]
        [Keyword]
        public string ValrelioPartNo
        {
            // Explicitly Chloe's NotMapped: it is set in memory and sent to the index, and is
            // never read from or written to the Product table.
            get; set;
        }


        /// <summary>
        /// 品牌ID
        /// </summary>
        public int? MFGID { get; set; }

        /// <summary>
        /// 品牌
        /// </summary>
        [Keyword]
        public string MFG { get; set; }


        /// <summary>
        /// 备用品牌
        /// </summary>
        [NotMapped]
        public string CMFG
        {
            get; set;
        }

        /// <summary>
        /// 封装 
        /// </summary>
        [Keyword]
        public string Package { get; set; }


        /// <summary>
        /// 批号
        /// </summary>
        [NotMapped]
        [Keyword]
        public string DateCode
        {
            // Search-only keyword; Chloe never loads it, so a Product read from the table has
            // DateCode null until it is set.
            get; set;
        }


        /// <summary>
        /// 分类Id
        /// </summary>
        [NotMapped]
        public int CategoryID { get; set; }


        /// <summary>
        /// 分类 产品大类
        /// </summary>
        [Keyword]
        public string Category { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        [Keyword]
        public string Description { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        [Keyword]
        public string PicUrl { get; set; }

        /// <summary>
        /// 数据手册
        /// </summary>
        [Keyword]
        public string PdfUrl { get; set; }


        /// <summary>
        /// 库存
        /// </summary>
        [NotMapped]
        public int? MallQty
        {
            // MallQty has no initializer, so it stays null unless set, and NotMapped keeps it out
            // of the table.
            get; set;
        }
        /// <summary>
        /// 起订量
        /// </summary>
        [NotMapped]
        public int? MOQ
        {
            // MOQ and SPQ start at 1 on a new object rather than null, so a Product built without
            // them still indexes a minimum of one.
            get; set;
        } = 1;
        /// <summary>
        /// 产品SPQ
        /// </summary>
        [NotMapped]
        public int? SPQ
        {
            get; set;

        } = 1;

        /// <summary>
        /// 币种
        /// </summary>
        [NotMapped]
        [Keyword]
        public string Currency
        {
            get; set;
        }


        /// <summary>
        /// 货期
        /// </summary>
        [NotMapped]
        [Keyword]
        public string LeadTime
        {
            get; set;
        }


        /// <summary>
        /// 是否启用LeadTime代码
        /// </summary>
        public bool EnabledLeadTimeQty
        {
            // EnabledLeadTimeQty and LeadTimeQty are mapped columns, unlike the NotMapped LeadTime
            // text above, so they persist with the row.
            get; set;

        } = false;

        /// <summary>
        /// 交期
        /// </summary>
        public int LeadTimeQty
        {
            get; set;
        } = 0;


        /// <summary>
        /// 是否环保
        /// </summary>
        [Boolean(NullValue = false)]
        public bool? IsRoHS { get; set; }


        /// <summary>
        /// 大类(新增导出使用)
        /// </summary>
        [Keyword]
        public string ParentCategory { get; set; }

        /// <summary>
        /// 二级分类(新增导出使用)
        /// </summary>
        [Keyword]
        public string CategoryCustomName { get; set; }
    }
}
