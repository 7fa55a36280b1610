/*
 * Product inputs in which site and platform are Required strings; the update shape adds a Required
 * IsSelected flag.
 */
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity
{
    public class TProductIDto : ValidationModel
    {
        /// <summary>
        /// 所属站点
        /// </summary>
        [Required(ErrorMessage = "请选择所属站点")]
        public string OwnSite { get; set; }

        /// <summary>
        /// 推广平台
        /// </summary>
        [Required(ErrorMessage = "请选择推广平台")]
        public string Platform { get; set; }
    }
    /// <summary>
    /// IsSelected is bool?, so Required can catch a missing value; a plain bool would default to
    /// false and always pass.
    /// </summary>
    public class TProductUpdateIDto : TProductIDto
    {
        /// <summary>
        /// true 还是false
        /// </summary>
        [Required(ErrorMessage = "请选择是否选中还是移除推广产品")]
        public bool? IsSelected { get; set; }
    }
}
