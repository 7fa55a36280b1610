namespace Valrelio.Entity;

public enum AddressType : int
{
    /// <summary>
    /// 发货地址
    /// </summary>
    ShippingAddress = 1,
    /// <summary>
    /// 账单地址
    /// </summary>
    BillingAddress = 2
}
