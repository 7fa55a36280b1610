/*
 * Request carrying one nullable category ID.
 */
namespace Valrelio.Entity
{
    public class CategoryParameter
    {

        /// <summary>
        /// 类别ID
        /// 使用 Int 数据类型
        /// </summary>
        public int? CategoryID { get; set; }
    }
}
