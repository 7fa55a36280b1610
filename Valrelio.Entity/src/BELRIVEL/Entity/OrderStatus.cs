/*
 * Values run from 0 to 11, and each Description repeats its member name.
 */
using System.ComponentModel;

namespace BELRIVEL.Entity;

public enum OrderStatus
{
    [Description("Canceled")]
    Canceled = 0,

    [Description("Audited")]
    Audited = 1,

    [Description("Paid")]
    Paid = 2,

    [Description("Receipt")]
    Receipt = 3,

    [Description("Stocked")]
    Stocked = 4,

    [Description("Packaged")]
    Packaged = 5,

    [Description("Shipped")]
    Shipped = 6,

    [Description("Delivered")]
    Delivered = 7,

    [Description("Refunded")]
    Refunded = 8,

    /// <summary>
    /// PAID (9) and Paid (2) are distinct values whose descriptions differ only in case, so a
    /// lookup by description text must match case exactly.
    /// </summary>
    [Description("PAID")]
    PAID = 9,

    [Description("AdviseStock")]
    AdviseStock = 10,

    [Description("Collected")]
    Collected = 11,
}
