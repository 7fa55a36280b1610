/*
 * Custom-product query by part number, manufacturer, category and three nullable flags.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 自定义产品查询参数
    /// </summary>
    public class CustomProductQuery : BaseQuery
    {
        public string PartNo { get; set; }

        public string MFG { get; set; }

        /// <summary>
        /// Non-nullable, so an unset CategoryID reads as 0.
        /// </summary>
        public int CategoryID { get; set; }

        public bool? IsFeatured { get; set; }

        public bool? IsHot { get; set; }

        public bool? IsNew { get; set; }
    }
}
