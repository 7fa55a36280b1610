/*
 * Redirect target URL; Type is 302 when not set.
 */
namespace BELRIVEL.Entity
{
    public class Redirect
    {
        public string Url { get; set; }
        /// <summary>
        /// 重定向类型：301/302
        /// </summary>
        public int Type { get; set; } = 302;
    }
}
