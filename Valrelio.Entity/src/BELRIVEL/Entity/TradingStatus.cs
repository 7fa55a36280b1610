/*
 * Two-state flag stored as 0 and 1, with 0 as the default.
 */
namespace BELRIVEL.Entity;

public enum TradingStatus
{
    未成交 = 0,

    已成交 = 1
}
