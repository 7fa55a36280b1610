/*
 * Maps the NewArrival table. Each row lists a product by ID, part number and manufacturer, with a
 * picture, name and description.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    [Table(Name = "NewArrival")]
    public class NewArrival
    {
        [Column(IsPrimaryKey = true)]
        public Guid? ID { get; set; }
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
        public string PicUrl { get; set; }
        public string ProductName { get; set; }
        public string Description { get; set; }
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// Kept apart from CreateTime, so a row can be created before it is published.
        /// </summary>
        public DateTime? PublishTime { get; set; }
        /// <summary>
        /// Nullable, so a row can be enabled, disabled or left unset.
        /// </summary>
        public bool? IsEnabled { get; set; }
    }
}
