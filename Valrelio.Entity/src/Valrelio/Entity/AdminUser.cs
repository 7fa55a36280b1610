/*
 * A back-office user in the AdminUser table, adding a department, a function type, a mail password
 * and CusCount to the BaseUser columns. DeptName, HasRole, RoleIDs, RoleNames and CustomStyle are
 * display fields Chloe neither reads nor writes, so after a query they stay at their defaults:
 * null, false or an empty string.
 */
using System.ComponentModel.DataAnnotations;

using Chloe.Annotations;

using Newtonsoft.Json;

namespace Valrelio.Entity;
[Table("AdminUser")]
public class AdminUser : BaseUser
{
    /// <summary>
    /// 部门ID
    /// </summary>
    public Guid? DeptID { get; set; }
    /// <summary>
    /// 部门名称
    /// </summary>
    [NotMapped]
    public  string DeptName { get; set; }
    /// <summary>
    /// 用户类型 1 客服经理 2 销售总监 3 销售经理 4 仓库管理
    /// </summary>
    public int? FunctionType { get; set; }
    /// <summary>
    /// 邮箱密码
    /// </summary>
    public  string MailPassword { get; set; }


    /// <summary>
    /// 是否绑定角色
    /// </summary>
    [NotMapped]
    public  bool HasRole { get; set; }
    /// <summary>
    /// 绑定角色信息
    /// </summary>
    [NotMapped]
    public  string RoleIDs { get; set; }
    [NotMapped]
    public  string RoleNames { get; set; }


        public int? CusCount { get; set; }
        [NotMapped]
        public string CustomStyle { get; set; }= string.Empty;
}
