/*
 * Maps the IPRequestRecord table and is marked Serializable. Each row records an IP, its user
 * agent, the requested URL and parameters, a port, a state, a request count and a creation time.
 */
using System;
using Chloe.Annotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// IP请求记录表
    /// </summary>
    [Table(Name = "IPRequestRecord"), Serializable]
    public class IPRequestRecord
    {
        [Column(IsPrimaryKey = true)]
        public int ID { get; set; }
        /// <summary>
        /// The string columns default to empty strings, so an insert writes "" rather than null
        /// when they are left unset.
        /// </summary>
        public string IP { get; set; } = "";
        public string UserAgent { get; set; } = "";
        public string RequestUrl { get; set; } = "";
        public string RequestParams { get; set; } = "";
        public int State { get; set; }
        public int Port { get; set; }
        public int RequestTimes { get; set; }
        /// <summary>
        /// Local construction time, not save time.
        /// </summary>
        public DateTime CreateAt { get; set; } = DateTime.Now;
    }
}
