/*
 * Holds a single attribute as a name and value string pair, with a sort order and a type given as
 * both TypeID and TypeName. The numeric fields are nullable, so a missing sort or type stays null.
 */
namespace Valrelio.Entity
{
    public class QueryAttributeModel
    {
        /// <summary>
        /// 参数名
        /// </summary>
        public string AttributeName { get; set; }
 
        /// <summary>
        /// 参数valual
        /// </summary>
        public string AttributeValue { get; set; }
      /// <summary>
      /// 参数排序
      /// </summary>
        public int? Sort { get; set; }
        /// <summary>
        /// 参数类型
        /// </summary>
        public int? TypeID { get; set; }
        /// <summary>
        /// 类型名称
        /// </summary>
        public string TypeName { get; set; }
    }
}
