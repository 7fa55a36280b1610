/*
 * Maps two single-column IP lists, the BlackIP and BlackIps tables.
 */
using Chloe.Annotations;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// 黑名单IP
    /// </summary>
    [Table(Name = "BlackIP")]
    public class BlackIP
    {
        /// <summary>
        /// IP string, this table's only column.
        /// </summary>
        public string IP { get; set; }
    }

    /// <summary>
    /// 白名单IP
    /// </summary>
    [Table(Name = "BlackIps")]
    public class BlackIps
    {
        /// <summary>
        /// IP string, likewise the only column.
        /// </summary>
        public string IP { get; set; }
    }
}
