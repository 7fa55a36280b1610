/*
 * Cart line extended with its full product object.
 */
namespace BELRIVEL.Entity
{
    public class ShopCartEx : ShopCart
    {
        public ProductEx Product { get; set; }
    }
}
