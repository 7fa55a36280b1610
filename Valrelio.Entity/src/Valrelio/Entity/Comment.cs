/*
 * Chloe mappings for product reviews. Each Comment row has a nullable Guid key, a score and text,
 * and CommentRes rows tie picture URLs back to a comment through CommentID.
 */
using Chloe.Annotations;
using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    [Table(Name = "Comment")]
    public class Comment
    {
        [Column(IsPrimaryKey = true)]
        public Guid? CommentID { get; set; }
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string Reviewer { get; set; }
        public int Score { get; set; }
        public string Content { get; set; }
        public bool? IsPublished { get; set; }
        public DateTime? CreateTime { get; set; }
        /// <summary>
        /// ResList is NotMapped, so Chloe never reads or writes it; it stays null unless the caller
        /// fills it from CommentRes rows.
        /// </summary>
        [NotMapped]
        public List<CommentRes> ResList { get; set; }
    }
    [Table(Name = "CommentRes")]
    public class CommentRes
    {
        [Column(IsPrimaryKey = true)]
        public Guid? ID { get; set; }
        public Guid? CommentID { get; set; }
        public int? ProductID { get; set; }
        public string PicUrl { get; set; }
    }
}
