using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// Bulk product-flag request; each Is* value is paired with an Enable* switch, so a null or
    /// false Enable* can leave that flag out of the change.
    /// </summary>
    public class CustomProductListInputDto
    {
        /// <summary>
        /// Id集合
        /// </summary>
        public List<int?> ProductIds { get; set; }

        /// <summary>
        /// 列表(如果是商城的规则保存按钮,状态是0前端也请写成下面的List格式)
        /// </summary>
        public List<ProductInputDto> ProductList { get; set; }

        /// <summary>
        /// 分类ID
        /// </summary>
        public int CategoryID { get; set; }

        /// <summary>
        /// 是否特色
        /// </summary>
        public bool? IsFeatured { get; set; }

        /// <summary>
        /// 是否推荐
        /// </summary>
        public bool? IsHot { get; set; }

        /// <summary>
        /// 是否新品
        /// </summary>
        public bool? IsNew { get; set; }

        /// <summary>
        /// 是否启用特色
        /// </summary>
        public bool? EnableIsFeatured { get; set; }

        /// <summary>
        /// 是否启用推荐
        /// </summary>
        public bool? EnableIsHot { get; set; }

        /// <summary>
        /// 是否启用新品
        /// </summary>
        public bool? EnableIsNew { get; set; }
    }

    /// <summary>
    /// Flags and picture shared by several products; every member is nullable, so an absent field
    /// reaches the handler as null, not as false or zero.
    /// </summary>
    public class CustomProductInputDto
    {
        /// <summary>
        /// 图片地址(公共情况)
        /// </summary>
        public string PicUrl { get; set; }

        /// <summary>
        /// 是否特色(公共情况)
        /// </summary>
        public bool? IsFeatured { get; set; }

        /// <summary>
        /// 是否推荐(公共情况)
        /// </summary>
        public bool? IsHot { get; set; }

        /// <summary>
        /// 是否新品(公共情况)
        /// </summary>
        public bool? IsNew { get; set; }

        /// <summary>
        /// 热度（公共情况）
        /// </summary>
        public int? Heat { get; set; }
    }
}
