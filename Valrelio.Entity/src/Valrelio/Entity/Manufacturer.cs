/*
 * Maps the Manufacturer table. Each row has an int key, a name, an image, a website link, a
 * product count, alternate names, and in-stock and hide flags stored as ints. It also carries an
 * unstored field for an earlier ID.
 */
using Chloe.Annotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// 厂牌表
    /// </summary>
    [Table("Manufacturer")]
    public class Manufacturer
    {
        /// <summary>
        /// The key is nullable, so an unsaved instance can have no Id.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int? Id { get; set; }
        public string Name { get; set; }
        public string ImagePath { get; set; }
        public string WebSiteLink { get; set; }
        /// <summary>
        /// A stored column; the class itself never derives it from product rows.
        /// </summary>
        public int ProductCount { get; set; }
        /// <summary>
        /// 自定义名称（网站显示名称）
        /// </summary>
        public string CustomName { get; set; }
        /// <summary>
        ///  别称，用于后台Mfg检索
        /// </summary>
        public string AliasName { get; set; }
        /// <summary>
        /// 查询include用的真实名称
        /// </summary>
        public string StandardName { get; set; }
        /// <summary>
        /// 是否指定Mfg并且库存>0，默认调用库存数量
        /// </summary>
        public int IsInStock { get; set; }
        /// <summary>
        /// Like IsInStock, this flag is an int rather than a bool.
        /// </summary>
        public int IsHide { get; set; }

        /// <summary>
        /// 旧mfgID，用于产品转移计算使用
        /// </summary>
        [NotMapped]
        public int OldMfgId { get; set; }
    }
}
