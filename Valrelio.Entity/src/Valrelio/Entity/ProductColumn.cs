/*
 * Maps ProductColumn rows, each a titled content entry tied to a product by ProductID; ID is
 * AutoIncrement, so the database assigns it on insert.
 */
using Chloe.Annotations;

namespace Valrelio.Entity
{
    [Table(Name = "ProductColumn")]
    public class ProductColumn
    {


        [AutoIncrement, Column(IsPrimaryKey = true)]
        public int ID{ get; set; }

        public int? ProductID { get; set; }

        public int? SerialNo { get; set; }

        public string Column { get; set; }

        public string Title { get; set; }

        public string Content { get; set; }

        /// <summary>
        /// 是否特殊
        /// </summary>
        public bool? IsSpecial { get; set; }
    }
}
