/*
 * Holds a shopping cart result: the item count, an optional amount and the list of cart entries.
 */
namespace Valrelio.Entity
{

    public class ShopCartSearchViewModel
    {
        public int ItemCount { get; set; }
        public decimal? Amount { get; set; }
        public List<ShopCartEx> ShopCartList { get; set; }

        /// <summary>
        /// The constructor is empty, so ShopCartList stays null and Amount stays null until set.
        /// </summary>
        public ShopCartSearchViewModel()
        {

        }
    }
}
