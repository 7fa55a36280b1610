using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// Module with its link rows; MapList may be null or empty.
    /// </summary>
    public class ModuleInputDto
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 图片地址
        /// </summary>
        public string PicUrl { get; set; }

        /// <summary>
        /// 链接地址
        /// </summary>
        public string LinkUrl { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// 关联表信息
        /// </summary>
        public List<ModuleMapInputDto> MapList { get; set; }
    }

    /// <summary>
    /// Required on the non-nullable int ModuleID never fails, because 0 is not null; on ProductIds
    /// it rejects only a null list, not an empty one.
    /// </summary>
    public class ModuleProductInputDto : ValidationModel
    {
        /// <summary>
        /// ModuleId
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "ModuleId不能为空")]
        public int ModuleID { get; set; }
        /// <summary>
        /// Id集合
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "ProductId集合不能为空")]
        public List<int?> ProductIds { get; set; }
        /// <summary>
        /// 列表(如果是商城的规则保存按钮,状态是0前端也请写成下面的List格式)
        /// </summary>
        public List<ProductInputDto> ProductList { get; set; }
    }
}
