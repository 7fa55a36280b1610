namespace Valrelio.Entity
{
    /// <summary>
    /// 业务响应模型
    /// </summary>
    public class BusinessResponse
    {
        /// <summary>
        /// 状态码
        /// </summary>
        public int? Code { get; set; }

        /// <summary>
        /// 返回信息
        /// </summary>
        public string Message { get; set; }
    }
}
