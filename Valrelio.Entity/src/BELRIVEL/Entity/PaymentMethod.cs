namespace Valrelio.Entity;

public enum PaymentMethod
{
    /// <summary>
    /// 银行转账
    /// </summary>
    BankTransfer = 0,

    /// <summary>
    /// Paypal
    /// </summary>
    PayPal = 1,

    /// <summary>
    /// 信用卡
    /// </summary>
    CreditCard = 2,

    /// <summary>
    /// 货到付款
    /// </summary>
    COD = 3,

    WorldFirst = 4,
}
