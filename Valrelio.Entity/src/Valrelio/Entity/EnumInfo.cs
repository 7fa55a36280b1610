/*
 * Holds one enum member's name, integer value and description.
 */
namespace Valrelio.Entity
{
    /// <summary>
    /// 枚举信息
    /// </summary>
    public class EnumInfo
    {
        public string Name { get; set; }

        public int Value { get; set; }

        public string Description { get; set; }
    }
}
