/*
 * Carries the fields for a new-arrival product entry and derives from ValidationModel. The product
 * ID, part number, brand, name and description carry Required attributes whose messages name the
 * missing value. The picture, publish time and enabled flag may be left null.
 */
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// Required on the nullable ProductID fails only when it is null, so 0 passes. On the string
    /// fields it also rejects empty or whitespace-only text.
    /// </summary>
    public class NewArrivalInputDto : ValidationModel
    {
        /// <summary>
        /// 产品ID
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "ProductID不能为空")]
        public int? ProductID { get; set; }

        /// <summary>
        /// 型号
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "型号不能为空")]
        public string PartNo { get; set; }

        /// <summary>
        /// 品牌
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "品牌不能为空")]
        public string MFG { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string PicUrl { get; set; }

        /// <summary>
        /// 产品说明
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "产品说明不能为空")]
        public string ProductName { get; set; }

        /// <summary>
        /// 产品描述
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "产品描述不能为空")]
        public string Description { get; set; }

        /// <summary>
        /// 发布时间
        /// </summary>
        public DateTime? PublishTime { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool? IsEnabled { get; set; }
    }
}
