#nullable disable

using Valrelio.Entity;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    /// <summary>
    /// 添加客户标签请求Dto
    /// </summary>
    public class AddCompanyTagDto
    {
        /// <summary>
        /// 标签
        /// </summary>
        public string Tag { get; set; } = string.Empty;
    }
}
