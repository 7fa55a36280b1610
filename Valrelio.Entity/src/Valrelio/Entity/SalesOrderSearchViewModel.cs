/*
 * Holds a sales order search result: the orders and the pager that goes with them.
 */
namespace Valrelio.Entity
{
    public class SalesOrderSearchViewModel
    {
        public List<SalesOrderEx> OrderList { get; set; }
        public Pager Pager { get; set; }
        /// <summary>
        /// The constructor creates both members, so neither is null after construction.
        /// </summary>
        public SalesOrderSearchViewModel()
        {
            Pager = new Pager();
            OrderList = new();
        }

    }
}
