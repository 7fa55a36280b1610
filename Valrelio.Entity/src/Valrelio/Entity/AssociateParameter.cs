/*
 * Part-number suggestion request with a prefix keyword and a nullable result limit.
 */
namespace Valrelio.Entity
{
    public class AssociateParameter
    {
        /// <summary>
        /// 搜索关键字
        /// </summary>
        public string PrePartNo { get; set; }
        /// <summary>
        /// 搜索数据数量
        /// </summary>
        public int? Limit { get; set; }
    }
}
