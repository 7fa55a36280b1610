#nullable disable

using Valrelio.Entity;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    /// <summary>
    /// 修改客户联系人标签请求Dto
    /// </summary>
    public class UpdateCompanyContactTagDto
    {
        /// <summary>
        /// 客户联系人标签Id
        /// </summary>
        public int? Id { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        public string Tag { get; set; } = string.Empty;

        /// <summary>
        /// 状态
        /// </summary>
        public int? State { get; set; }
    }
}
