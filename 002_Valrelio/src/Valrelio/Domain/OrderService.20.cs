using Valrelio.Entity;

namespace Valrelio.Domain
{
	public partial class OrderService : AppServiceBase<SalesOrder>, IOrderService
	{
	}
}
