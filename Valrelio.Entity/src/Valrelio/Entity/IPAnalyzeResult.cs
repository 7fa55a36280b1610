/*
 * Maps the IPAnalyzeResult table, one row per analysed IP with its user agent, country, processing
 * state and creation time.
 */
using System;
using Chloe.Annotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// IP分析结果表（搜集disScount接口IP请求分析）
    /// </summary>
    [Table("IPAnalyzeResult")]
    public class IPAnalyzeResult
    {
        public int ID { get; set; }
        public string IP { get; set; }
        public string UserAgent { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// 状态  1 已处理  2 未处理
        /// </summary>
        public int State { get; set; }
        /// <summary>
        /// Set from the local clock when the object is constructed, not when it is saved.
        /// </summary>
        public DateTime CreateAt { get; set; } = DateTime.Now;
    }
}
