using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// The ids are strings here, not Guids.
    /// </summary>
    public class OrgInputBase:ValidationModel
    {
        /// <summary>
        /// 机构名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 所属类型 1.系统内置 2.其他类型
        /// </summary>
        public int? OrgType { get; set; }
        /// <summary>
        /// 负责人ID
        /// </summary>
        public string ManagerId { get; set; }
        /// <summary>
        /// 父ID
        /// </summary>
        public string ParentId { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Description { get; set; }
    }
    /// <summary>
    /// 机构添加
    /// </summary>
    public class AddOrgInput:OrgInputBase
    {
        
    }
    /// <summary>
    /// 机构修改
    /// </summary>
    public class UpdateOrgInput : OrgInputBase
    {
        /// <summary>
        /// 机构Id
        /// </summary>
        [Required(ErrorMessage ="{0}不能为空")]
        public string Id { get; set; }
    }
}
