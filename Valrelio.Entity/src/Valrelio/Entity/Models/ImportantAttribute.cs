/*
 * Table row holding one attribute name under an auto-incremented key, so inserts leave Id unset.
 */
using Chloe.Annotations;

namespace Valrelio.Entity.Models
{
    /// <summary>
    /// 重要属性 ： ImportantAttribute
    /// </summary>
    public class ImportantAttribute
    {
        [AutoIncrement]
        [Column(IsPrimaryKey = true)]
        public int Id { get; set; }
        public string AttributeName { get; set; }
    }
}
