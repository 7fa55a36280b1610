/*
 * A customer account stored in the User table, adding to the BaseUser columns the chosen location,
 * language and currency, the registration source and site, a SalerID, a contact, Google and
 * Facebook sign-in IDs and an order company. SalerName and PasswordN are not columns, so Chloe
 * neither reads nor writes them.
 */
using Chloe.Annotations;

namespace Valrelio.Entity;
[Table("User")]
public class User : BaseUser
{
    /// <summary>
    /// 国家
    /// </summary>
    public string? Location { get; set; }
    /// <summary>
    /// 当前选择的语言
    /// </summary>
    public string? Language { get; set; }
    /// <summary>
    /// 当前选择的货币
    /// </summary>
    public string? Currency { get; set; }

    /// <summary>
    /// 注册来源 
    /// </summary>
    public int? RegisteSource { get; set; }
    /// <summary>
    /// SalerName beside it is not stored, so after a query it is null until set from this ID.
    /// </summary>
    public Guid? SalerID { get; set; }
    [NotMapped]
    public string? SalerName { get; set; }

    /// <summary>
    /// 用户密码
    /// </summary>
    public string Password { get; set; }
    /// <summary>
    /// (无加密密码) 非数据库映射
    /// </summary>
    [NotMapped]
    public string PasswordN { get; set; }
    public Guid? ContactID { get; set; }
    /// <summary>
    /// Google用户唯一Id
    /// </summary>
    public string GoogleID { get; set; }
    /// <summary>
    /// facbook用户唯一Id
    /// </summary>
    public string FaceBookID { get; set; }

    /// <summary>
    /// 注册站点
    /// </summary>
    public int? RegSite { get; set; }
    /// <summary>
    /// 订单专属公司ID
    /// </summary>
    public Guid? OCompanyID { get; set; }
}
