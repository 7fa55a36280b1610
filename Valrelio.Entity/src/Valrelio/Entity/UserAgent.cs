using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// UserAgent
    /// </summary>
    [Chloe.Annotations.Table(Name = "UserAgent")]
    public class UserAgent
    {
        /// <summary>
        /// UserID
        /// </summary>
        public Guid? ID { get; set; }
        /// <summary>
        /// UserName
        /// </summary>
        public string Name { get; set; }
    }
}
