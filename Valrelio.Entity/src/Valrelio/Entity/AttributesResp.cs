namespace Valrelio.Entity
{
    /// <summary>
    /// One attribute facet: its name, a nullable count of values, the values with their counts, and
    /// sort and type fields. Sort and TypeID are plain ints, so a response that omits them reads 0,
    /// unlike the nullable Sort and TypeID in AttributeList.
    /// </summary>
    public class AttributesResp
    {
        /// <summary>
        /// 属性名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 属性值的个数
        /// </summary>
        public long? Number { get; set; }

        /// <summary>
        /// 属性值数据
        /// </summary>
        public List<AttributesValuesModel> AttributesValues { get; set; }

        /// <summary>
        /// 排序值
        /// </summary>
        public int Sort { get; set; }

        /// <summary>
        /// 类型ID
        /// </summary>
        public int TypeID { get; set; }

        /// <summary>
        /// 类型名
        /// </summary>
        public string TypeName { get; set; }
    }
}
