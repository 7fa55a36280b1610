#nullable disable

using TALVARIO.DB;

namespace Valrelio.Entity
{
    /// <summary>
    /// 获取无效物料请求Dto
    /// </summary>
    public class GetRFQInvalidBomPageDto:PageParam
    {
        /// <summary>
        /// RFQ编号
        /// </summary>
        public string RFQNo { get; set; } = string.Empty;

        /// <summary>
        /// 清单料号
        /// </summary>
        public string PartNo { get; set; } = string.Empty;

        /// <summary>
        /// 厂牌
        /// </summary>
        public string MFG { get; set; } = string.Empty;
    }
}
