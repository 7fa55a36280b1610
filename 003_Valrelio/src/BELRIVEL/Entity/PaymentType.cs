namespace BELRIVEL.Entity;

public enum PaymentType
{
    /// <summary>
    /// 收款
    /// </summary>
    Receipt = 1,

    /// <summary>
    /// 付款
    /// </summary>
    Payment = 2
}
