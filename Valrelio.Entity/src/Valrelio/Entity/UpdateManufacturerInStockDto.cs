/*
 * A positional record: constructor arguments become init-only properties compared by value.
 */
namespace Valrelio.Entity
{
public record UpdateManufacturerInStockDto(int Id, int? IsInStock, int? IsHide);
}
