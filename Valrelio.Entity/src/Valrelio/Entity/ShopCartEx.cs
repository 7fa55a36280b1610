namespace Valrelio.Entity
{
    public class ShopCartEx : ShopCart
    {
        public ProductEx Product { get; set; }
    }
}
