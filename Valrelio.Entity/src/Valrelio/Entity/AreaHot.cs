/*
 * One area ranking entry holding a rank, a product name and a heat value; rank and heat are
 * nullable.
 */
namespace Valrelio.Entity
{
    public class AreaHot
    {
        /// <summary>
        /// 排名
        /// </summary>
        public int? rank { get; set; }

        /// <summary>
        /// 产品名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 热度
        /// </summary>
        public int? hot { get; set; }
    }
}
