/*
 * Table row for one product a user has saved, keyed by an auto-incremented ID, keeping the
 * product's maker, part number, image and page links alongside the user and product IDs.
 */
using Chloe.Annotations;
using System;

namespace Valrelio.Entity.Models
{
    /// <summary>
    /// 用户收藏实体表
    /// </summary>
    [Table("UserFavorites")]
    public class UserFavorites
    {
        /// <summary>
        /// Chloe generates Id on insert, so new rows should leave it at zero.
        /// </summary>
        [AutoIncrement]
        [Column(IsPrimaryKey = true)]
        /// <summary>
        /// 主键自增id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 用户id
        /// </summary>
        public Guid UserId { get; set; }
        /// <summary>
        /// 产品ID
        /// </summary>
        public int ProductId { get; set; }
        /// <summary>
        /// 制造商
        /// </summary>
        public string Manufacturer { get; set; }
        /// <summary>
        /// 零件编号
        /// </summary>
        public string PartNo { get; set; }
        /// <summary>
        /// 图片地址
        /// </summary>
        public string ImageUrl { get; set; }
        /// <summary>
        /// 产品地址
        /// </summary>
        public string ProductUrl { get; set; }
    }
}
