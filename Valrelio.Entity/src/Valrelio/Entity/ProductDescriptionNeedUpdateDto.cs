/*
 * Defines a product description update record and a BaseQuery filter. The filter's ProductId and
 * State are nullable, unlike the record's defaulted ints.
 */
using System;

namespace Valrelio.Entity
{
    public class ProductDescriptionNeedUpdateDto
    { 
        public Guid Id { get; set; }
        public int ProductId { get; set; } = 0;
        /// <summary>
        /// Takes local time at construction, not UTC.
        /// </summary>
        public DateTime CreateTime { get; set; } = DateTime.Now;
        public DateTime? UpdateTime { get; set; } = null;
        public int State { get; set; } = 0;
    }

    public class ProductDescriptionNeedUpdateQueryParam : BaseQuery
    {
        /// <summary>
        /// 产品ID
        /// </summary>
        public int? ProductId { get; set; }

        /// <summary>
        /// 更新状态
        /// </summary>
        public int? State { get; set; }
    }
}
