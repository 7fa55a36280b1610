/*
 * Maps the IPUALib table of IP address and user agent pairs, keyed by a nullable Guid.
 */
using System;
using Chloe.Annotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// IPUA库表（白名单记录）
    /// </summary>
    [Table(Name = "IPUALib")]
    public class IPUALib
    {
        public Guid? ID { get; set; }
        public string IpAddress { get; set; }
        public string UserAgent { get; set; }
    }
}
