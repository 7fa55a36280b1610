using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// 运费管理-地区模板
    /// </summary>
    public class FreightTemplateInputDto
    {
        /// <summary>
        /// 地区ID
        /// </summary>
        public int? RegionID { get; set; }

        /// <summary>
        /// 模板ID
        /// </summary>
        public List<int> TemplateIds { get; set; }
    }
}
