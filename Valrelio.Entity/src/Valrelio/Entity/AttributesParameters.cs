/*
 * Attribute search request: a keyword, the attribute names asked for, nullable category and
 * manufacturer IDs, and the chosen attributes as a name-to-value dictionary. The dictionary holds
 * at most one value per name, unlike the value lists in AttributeRequestModel.
 */
namespace Valrelio.Entity
{
    public class AttributesParameters
    {
        /// <summary>
        /// 搜索关键字
        /// </summary>
        public string KeyWord { get; set; }

        /// <summary>
        /// 属性名称
        /// </summary>
        public List<string> AttributesNames { get;set; }

        /// <summary>
        /// 类型ID
        /// </summary>
        public int? CategoryID { get; set; }

        /// <summary>
        /// 制造商ID
        /// </summary>
        public int? MFGID { get; set; }

        /// <summary>
        /// 属性
        /// </summary>
        public Dictionary<string, string> Attributes { get; set; }
    }
}
