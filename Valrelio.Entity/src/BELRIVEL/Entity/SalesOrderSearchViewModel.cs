/*
 * One page of orders; the constructor creates both Pager and OrderList, so neither starts null.
 */
namespace BELRIVEL.Entity;

public class SalesOrderSearchViewModel
{
    public SalesOrderSearchViewModel()
    {
        Pager = new RESTful.Pager();
        OrderList = new List<SalesOrderEx>();
    }

    public List<SalesOrderEx> OrderList { get; set; }
    public RESTful.Pager Pager { get; set; }
}
