namespace Valrelio.Entity;

public enum PaymentType
{
    /// <summary>
    /// 收款
    /// </summary>
    Receipt = 1,

    /// <summary>
    /// 付款
    /// </summary>
    Payment = 2,

    /// <summary>
    /// 退款
    /// </summary>
    退款 = 3
}
