/*
 * Product view model shared by listing, inquiry, detail and shop pages. It adds the manufacturer,
 * a price object, PriceGrads breaks, and picture and attribute lists to Product, then groups extra
 * fields by use. Inquiry fields carry the grads as JSON text plus order quantity, quoted price,
 * item amount, raw and processed lowest price, and a maximum quantity. Search adds Lifecycle,
 * detail pages add product and manufacturer URLs, and shop pages add discount, heat and update
 * time. Nothing here derives ItemAmount from OrderQty and OrderPrice; whoever fills the object
 * sets each value.
 */
using Chloe.Annotations;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class ProductEx : Product
    {
        /// <summary>
        /// Only GradsList is created here; Manufacturer, PriceObject, PicList and AttributeList
        /// start null until a caller fills them.
        /// </summary>
        public ProductEx()
        {
            // An empty list lets code add price breaks directly, and a product with no breaks
            // reads as Count 0 rather than null.
            GradsList = new List<PriceGrads>();
        }

        /// <summary>
        /// 制造商
        /// </summary>
        public ManufacturerDto Manufacturer { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public ProductPrice PriceObject { get; set; }

        /// <summary>
        /// 梯度列表
        /// </summary>
        public List<PriceGrads> GradsList { get; set; }

        /// <summary>
        /// 图像集合
        /// </summary>
        public List<string> PicList { get; set; }

        /// <summary>
        /// 属性集合
        /// </summary>
        public List<ProductAttributeOutputDto> AttributeList { get; set; }

        #region 询价使用

        /// <summary>
        /// 梯度JSON字符串
        /// </summary>
        public string GradsJson { get; set; }

        /// <summary>
        /// 订货数量
        /// </summary>
        public int? OrderQty { get; set; }

        /// <summary>
        /// 报价
        /// </summary>
        public decimal? OrderPrice { get; set; }

        /// <summary>
        /// 总金额(总价)
        /// </summary>
        public decimal? ItemAmount { get; set; }

        /// <summary>
        /// 最低价格原始数据
        /// </summary>
        public decimal? OLowestPrice { get; set; }

        /// <summary>
        /// 最低价格处理价
        /// </summary>
        public decimal? LowestPrice { get; set; }

        /// <summary>
        /// 最大数量
        /// </summary>
        public int? MaxQty { get; set; }
        #endregion

        #region 搜索匹配结果
        /// <summary>
        /// 生命周期
        /// </summary>
        public string Lifecycle { get; set; }
        #endregion
        #region 详情使用

        /// <summary>
        /// 产品地址
        /// </summary>
        public string ProductUrl { get; set; }

        /// <summary>
        /// 制造商地址
        /// </summary>
        public string MfgUrl { get; set; }
        #endregion

        #region Pad

        /// <summary>
        /// 文件ID
        /// </summary>
        public string FileID { get; set; }   
        #endregion

        #region 商城专用模型
        /// <summary>
        /// 折扣
        /// </summary>
        public decimal? Discount { get; set; }

        /// <summary>
        /// 热度
        /// </summary>
        public int? Heat { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public System.DateTime? UpdateTime { get; set; }
        #endregion
    }
}
