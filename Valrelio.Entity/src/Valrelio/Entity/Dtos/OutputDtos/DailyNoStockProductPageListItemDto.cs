/*
 * Holds one row of the daily out-of-stock product list: manufacturer, part number, product id,
 * handling state and timestamps.
 */
using Valrelio.ScheduledTaskSystem.Model.Enum;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    public class DailyNoStockProductPageListItemDto
    {
        public int Id { get; set; }
        public string Manufacturer { get; set; }
        public string PartNo { get; set; }
        /// <summary>
        /// A new item starts in the UnHandled state unless a value is assigned.
        /// </summary>
        public DailyNoStockProductState State { get; set; } = DailyNoStockProductState.UnHandled;
        public int ProductId { get; set; }
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// Nullable, so a row that has never been updated can carry no update time.
        /// </summary>
        public DateTime? UpdateTime { get; set; }
    }
}
