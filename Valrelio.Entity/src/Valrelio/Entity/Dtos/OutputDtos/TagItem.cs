#nullable disable

namespace Valrelio.Entity.Dtos.OutputDtos
{
    /// <summary>
    /// 标签信息
    /// </summary>
    public class TagItem
    {
        /// <summary>
        /// 标签Id
        /// </summary>
        public int? TagId { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        public string Tag { get; set; } = string.Empty;

    }
}
