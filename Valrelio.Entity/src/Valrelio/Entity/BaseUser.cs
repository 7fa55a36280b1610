using Chloe.Annotations;

namespace Valrelio.Entity;
/// <summary>
/// 基础用户类
/// </summary>
public class BaseUser
{
    /// <summary>
    /// 用户ID
    /// </summary>
    [Column(IsPrimaryKey = true)]
    public Guid? UserID { get; set; }
    /// <summary>
    /// 登录名
    /// </summary>
    public string UserName { get; set; }
    /// <summary>
    /// 昵称
    /// </summary>
    public string NickName { get; set; }
    /// <summary>
    /// 密码
    /// </summary>
    public string PasswordHash { get; set; }

    /// <summary>
    /// E_MAIl
    /// </summary>
    public string Email { get; set; }
    /// <summary>
    /// 电话
    /// </summary>
    public string Telephone { get; set; }

    /// <summary>
    /// 传真
    /// </summary>
    public string Fax { get; set; }

    /// <summary>
    /// Skype
    /// </summary>
    public string Skype { get; set; }
    /// <summary>
    /// 用户类型
    /// </summary>
    public int? UserType { get; set; }
    /// <summary>
    /// 公司ID
    /// </summary>
    public Guid? CompanyID { get; set; }
    /// <summary>
    /// 公司名称
    /// </summary>
    [NotMapped]
    public string CompanyName { get; set; }
    /// <summary>
    /// 创建时间
    /// </summary>
    public DateTime? CreateTime { get; set; }
    /// <summary>
    /// 修改时间
    /// </summary>
    public DateTime? UpdateTime { get; set; }
    /// <summary>
    /// IP
    /// </summary>
    public string IpAddress { get; set; }

    /// <summary>
    /// 最后登录时间
    /// </summary>
    public DateTime? LastLogInTime { get; set; }
    /// <summary>
    /// 状态
    /// </summary>
    public int? Status { get; set; } = 0;
}
