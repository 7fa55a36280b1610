/*
 * Product extended for display and ordering. It adds manufacturer and price objects, price breaks,
 * pictures, attributes, and order quantity, price and amount. It also carries lowest prices,
 * links, a datasheet file ID, discount, heat, update time and category names. Only GradsList is
 * created by the constructor; every other list and object stays null until filled.
 */
using System;
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class ProductEx : Product
    {

        public ProductEx()
        {
            // The implicit constructor of CompareProductEx calls this one too, so GradsList is
            // never null on a fresh object and callers can add breaks directly.
            GradsList = new List<PriceGrads>();
        }
        public ManufacturerDto Manufacturer { get; set; }
        public ProductPrice PriceObject { get; set; }
        /// <summary>
        /// 阶梯价格列表
        /// </summary>
        public List<PriceGrads> GradsList { get; set; }

        /// <summary>
        /// 厂家图片列表.
        /// </summary>
        public List<string> InternalPicUrlList { get; set; }
        /// <summary>
        /// 内部图片列表.
        /// </summary>
        public List<string> PicList { get; set; }

        public List<ProductAttributeOutputDto> AttributeList { get; set; }

        /// <summary>
        /// A string kept beside GradsList; nothing here keeps the two in step.
        /// </summary>
        public string GradsJson { get; set; }
        public int? OrderQty { get; set; }
        public decimal? OrderPrice { get; set; }
        public decimal? ItemAmount { get; set; }

        public decimal? OLowestPrice { get; set; }
        public decimal? LowestPrice { get; set; }
        public int? MaxQty { get; set; }
        /// <summary>
        /// 生命周期
        /// </summary>
        public string Lifecycle { get; set; }

        public string ProductUrl { get; set; }
        public string MfgUrl { get; set; }
        /// <summary>
        /// 数据手册fileid
        /// </summary>
        public string FileID { get; set; }
        /// <summary>
        /// 折扣
        /// </summary>
        public decimal? Discount { get; set; }
        /// <summary>
        /// 热度
        /// </summary>
        public int? Heat { get; set; }

        /// <summary>
        /// 最新更新时间.
        /// </summary>
        public DateTime? UpdateTime { get; set; }

        /// <summary>
        /// 分类名称
        /// </summary>
        public string CategoryName { get; set; }
        public string ParentCategoryName { get; set; }
        /// <summary>
        /// Not nullable, unlike most numbers here, so an unset parent reads as 0.
        /// </summary>
        public int ParentCategoryId { get; set; }
    }
}
