namespace Valrelio.Domain
{
    /// <summary>
    /// Service interfaces of the order, purchase, warehouse, RFQ and PayPal services; nothing is called through them.
    /// </summary>
    public interface IOrderService { }

    public interface IProcureService { }

    public interface IWarehouseService { }

    public interface IRFQService { }

    public interface IPayPalService { }
}
