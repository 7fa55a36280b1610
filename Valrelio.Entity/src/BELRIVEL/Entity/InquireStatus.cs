/*
 * Three-level status stored as 0, 1 and 2, with 0 as the default.
 */
namespace BELRIVEL.Entity;

public enum InquireStatus
{
    未查价 = 0,

    部分查价 = 1,

    已查价 = 2
}
