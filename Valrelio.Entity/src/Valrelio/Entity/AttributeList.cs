/*
 * One attribute row with a name, a value, a sort order and a type given both as TypeID and
 * TypeName. All the numbers are nullable, so an unsorted row has Sort null rather than 0.
 */
namespace Valrelio.Entity
{
    public class AttributeList
    {
        /// <summary>
        /// 属性名称
        /// </summary>
        public string AttributeName { get; set; }

        /// <summary>
        /// 属性值
        /// </summary>
        public string AttributeValue { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? Sort { get; set; }
        /// <summary>
        /// 类型名称
        /// typeID和TypeName这两个属性用于表示不同类型的属性。
        /// TypeID表示属性的类型ID，而TypeName表示属性的类型名称。
        /// </summary>
        public string TypeName { get; set; }
        /// <summary>
        /// 类型ID
        /// typeID和TypeName这两个属性用于表示不同类型的属性。
        /// TypeID表示属性的类型ID，而TypeName表示属性的类型名称。
        /// </summary>
        public int? TypeID { get; set; }
    }
}
