/*
 * Input describing an article author: short and full names, email, biography, photo URL and update
 * time.
 */
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// UpdateTime is nullable, so an omitted time stays null rather than becoming a default date.
    /// </summary>
    public class ArticleAuthoreInputDto
    {
        /// <summary>
        /// 名字
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 全名
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// 作者邮箱
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// 作者简介
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 作者照片URL
        /// </summary>
        public string PicUrl { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? UpdateTime { get; set; }

        public string SameAs { get; set; }
    }
}
