/*
 * Stock progress values 0 to 6, with Pending as the 0 default.
 */
namespace Valrelio.Entity;

public enum StockStatus
{
    Pending = 0,

    NotifiedPart = 1,

    Notified = 2,

    PurchasedPart = 3,

    Purchased = 4,

    StockedPart = 5,

    Stocked = 6
}
