/*
 * Holds one attribute entry: a Name, a nullable long Number, a nullable Sort, and a type given as
 * both TypeID and TypeName. It mirrors QueryAttributeModel but carries a Number where that class
 * carries a value.
 */
namespace Valrelio.Entity
{
    public class SearchAttributesModel
    {
        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Number
        /// </summary>
        public long? Number { get; set; }
        /// <summary>
        /// Sort
        /// </summary>
        public int? Sort { get; set; }
        /// <summary>
        /// TypeID
        /// </summary>
        public int? TypeID { get; set; }
        /// <summary>
        /// TypeName
        /// </summary>
        public string TypeName { get; set; }
    }
}
