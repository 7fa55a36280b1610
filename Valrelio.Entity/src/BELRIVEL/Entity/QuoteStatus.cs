/*
 * Three-level status stored as 0, 1 and 2, with 0 as the default.
 */
namespace BELRIVEL.Entity;

public enum QuoteStatus
{
    未报价 = 0,

    部分报价 = 1,

    已报价 = 2
}
