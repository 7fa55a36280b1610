/*
 * Holds release-log entries keyed by a Guid VersionID. There is no Table attribute here, so Chloe
 * maps it by its class name.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    public class ReleaseLog
    {
        [Column(IsPrimaryKey = true)]
        public Guid? VersionID { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 修改说明
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 发布人
        /// </summary>
        public string Author { get; set; }
        /// <summary>
        /// IsEnabled is a non-nullable bool, so a new entry starts disabled.
        /// </summary>
        public bool IsEnabled { get; set; }
        public DateTime? UpdateTime { get; set; }
        public DateTime? CreateTime { get; set; }
    }
}
