/*
 * Each row is one cart line keyed by its own DtlID; lines sharing a CartID form one cart, and
 * OrderID links a line to an order.
 */
using Chloe.Annotations;

namespace Valrelio.Entity;
[Table("ShopCart")]
public class ShopCart
{
    [Column(IsPrimaryKey = true)]
    public Guid DtlID { get; set; }
    public int? ProductID { get; set; }
    public string PartNo { get; set; }
    public string MFG { get; set; }
    public Guid? CartID { get; set; }
    public Guid? OrderID { get; set; }
    /// <summary>
    /// CartQty is not nullable, so every line has a quantity, zero until set.
    /// </summary>
    public int CartQty { get; set; }
    public string Remark { get; set; }
    public Guid? CreatorID { get; set; }
    public DateTime? CreateTime { get; set; }
    public string CreateAccount { get; set; }
    /// <summary>
    /// 0：待确认；1：确认
    /// </summary>
    public int Status { get; set; }
}
