using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// Request body for saving a manufacturer rule: MfgIds carries bare ids, MfgList carries
    /// id/name pairs, and Condition selects include or exclude.
    /// </summary>
    public class CustomManufacturerListInputDto
    {
        /// <summary>
        /// Id集合
        /// </summary>
        public List<int?> MfgIds { get; set; }

        /// <summary>
        /// 列表(如果是商城的规则保存按钮,状态是0前端也请写成下面的List格式)
        /// </summary>
        public List<CustomManufacturerDto> MfgList { get; set; }

        /// <summary>
        /// 状态(0-包含,1-不包含)
        /// </summary>
        public int Condition { get; set; }

        /// <summary>
        /// 是否置顶
        /// </summary>
        public bool? IsSelected { get; set; }
    }

    /// <summary>
    /// One manufacturer entry in a rule; a null or zero MfgID marks a new entry, per the existing
    /// field comments.
    /// </summary>
    public class CustomManufacturerDto
    {
        /// <summary>
        /// Id(新增时传0)
        /// </summary>
        public int? MfgID { get; set; }

        /// <summary>
        /// MFG(新增时不用传,修改时请传)
        /// </summary>
        public string MfgName { get; set; }
    }
}
