/*
 * One category with its name, ID, nullable item count and parent. CategoryID and ParentID are
 * plain ints, so an omitted value reads 0 rather than null.
 */
namespace Valrelio.Entity
{
    public class CategoryResp
    {
        /// <summary>
        /// Category 字段类型为 String
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// CategoryID 字段类型为 int
        /// </summary>
        public int CategoryID { get; set; }

        /// <summary>
        /// CategoryNumber 字段类型为 long
        /// </summary>
        public long? CategoryNumber { get; set; }

        /// <summary>
        /// ParentID 字段类型为 int
        /// </summary>
        public int ParentID { get; set; }

        /// <summary>
        /// ParentCategory 字段类型为 String
        /// </summary>
        public string ParentCategory { get; set; }
    }
}
