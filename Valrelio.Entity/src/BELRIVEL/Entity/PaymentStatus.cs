/*
 * Payment states stored as 0 to 4, with Pending as the 0 default.
 */
namespace Valrelio.Entity;

public enum PaymentStatus
{
    Pending = 0,

    PaidPart = 1,

    Paid = 2,

    Monthly = 3,

    Receipt = 4
}
