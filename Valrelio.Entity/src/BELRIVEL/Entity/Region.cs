using Chloe.Annotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// 国家/地区
    /// </summary>
    [Table(Name = "Region")]
    public class Region
    {
        /// <summary>
        /// 地区ID
        /// </summary>
        [AutoIncrement]
        [Column(IsPrimaryKey = true)]
        public int RegionID { get; set; }
        /// <summary>
        /// 国家地区值
        /// </summary>
        public string RegionValue { get; set; }
        /// <summary>
        /// 二位代码
        /// </summary>
        public string TwoCode { get; set; }
        /// <summary>
        /// 中文名称
        /// </summary>
        public string NameCN { get; set; }
        /// <summary>
        /// 英文名称
        /// </summary>
        public string NameEN { get; set; }
        /// <summary>
        /// 邮政编码
        /// </summary>
        public string PostCode { get; set; }
        /// <summary>
        /// 电话区号
        /// </summary>
        public string TeleCode { get; set; }
        /// <summary>
        /// 分组
        /// </summary>
        public int? Group { get; set; }
        /// <summary>
        /// 国旗
        /// </summary>
        public string Flag { get; set; }
        /// <summary>
        /// 所属大洲
        /// </summary>
        public string Continent { get; set; }
        /// <summary>
        /// 多语言
        /// </summary>
        public string Language { get; set; }
        /// <summary>
        /// 货币
        /// </summary>
        public string Currency { get; set; }
        /// <summary>
        /// 已发布
        /// </summary>
        public bool? IsEnabled { get; set; }
        /// <summary>
        /// 模板IDS
        /// </summary>
        public string TemplateIDs { get; set; }
        public int? SerialNo { get; set; }
    }
    [Table(Name = "RegionProduct")]
    public class RegionProduct
    {
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string MFG { get; set; }
    }
}
