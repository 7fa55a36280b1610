/*
 * Cart summary: Amount is nullable, and ShopCartList has no initializer, so it starts null.
 */
using BELRIVEL.Utility;

namespace BELRIVEL.Entity;

public class ShopCartSearchViewModel
{
    public int ItemCount { get; set; }
    public decimal? Amount { get; set; }
    public List<ShopCartEx> ShopCartList { get; set; }
}
