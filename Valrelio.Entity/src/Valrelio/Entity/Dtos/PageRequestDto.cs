namespace Valrelio.Entity.Dtos
{
    /// <summary>
    /// 用于记录具体的页面关键事件
    /// </summary>
    public class PageRequestDto
    {
        /// <summary>
        /// 请求路由
        /// </summary>
        public string Url { get; set; } = string.Empty;
    }
}
