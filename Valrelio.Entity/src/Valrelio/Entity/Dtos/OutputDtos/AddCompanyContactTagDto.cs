#nullable disable

using Valrelio.Entity;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    /// <summary>
    /// 添加客户联系人标签请求Dto
    /// </summary>
    public class AddCompanyContactTagDto
    {
        /// <summary>
        /// 标签
        /// </summary>
        public string Tag { get; set; } = string.Empty;
    }
}
