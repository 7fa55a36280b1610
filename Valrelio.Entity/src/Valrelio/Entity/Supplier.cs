/*
 * A supplier with its name, code, country, address, State and contacts. New suppliers start with
 * State 2, CreatorId Guid.Empty, and both timestamps at the current local time. CreatorName and
 * SupplierContacts are not columns, so after a query they hold an empty string and an empty list
 * until filled separately.
 */
using Chloe.Annotations;

namespace Valrelio.Entity;

public class Supplier
{
    [Column(IsPrimaryKey = true)]
    public Guid Id { get; set; }
    /// <summary>
    /// 供应商名称
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// 供应商编码
    /// </summary>
    public string Code { get; set; }
    /// <summary>
    /// 国家
    /// </summary>
    public string Country { get; set; }
    /// <summary>
    /// 地址
    /// </summary>
    public string Address { get; set; }
    
    /// <summary>
    /// 状态：1=合格；2=潜力；3=黑名单
    /// </summary>
    public int State { get; set; } = 2;
    /// <summary>
    /// 创建人ID
    /// </summary>
    public Guid? CreatorId { get; set; } = Guid.Empty;
    /// <summary>
    /// 创建人名称
    /// </summary>
    [NotMapped] public string CreatorName { get; set; } = string.Empty;
    /// <summary>
    /// 创建时间
    /// </summary>
    public DateTime CreateTime { get; set; } = DateTime.Now;
    /// <summary>
    /// 更新时间
    /// </summary>
    public DateTime? UpdateTime { get; set; } = DateTime.Now;
    /// <summary>
    /// 供应商联系人（Bom表分开多，只能传一个对象）
    /// </summary>
    [NotMapped] public List<SupplierContact> SupplierContacts { get; set; } = new List<SupplierContact>();
}
