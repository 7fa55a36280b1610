/*
 * Defines site settings in two tables. A Config row names a setting by ConfigCode, with its order,
 * description and data type. ConfigMap rows hold the setting's value per Language and point back
 * through ConfigID, so one definition can have any number of language values. LanguageCN is not
 * stored and carries only a label that code sets.
 */
using Chloe.Annotations;
using System;

namespace BELRIVEL.Entity
{
    /// <summary>
    /// The table name is given positionally. SerialNo is a non-nullable int, so new settings sort
    /// at 0 unless it is set.
    /// </summary>
    [Table("Config")]
    public class Config
    {

        /// <summary>
        /// 配置Id
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid? ConfigID { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int SerialNo { get; set; }
        /// <summary>
        /// 配置代码
        /// </summary>
        public string ConfigCode { get; set; }

        /// <summary>
        /// 配置名称
        /// </summary>
        public string ConfigName { get; set; }

        /// <summary>
        /// 配置描述
        /// </summary>
        public string Desc { get; set; }

        /// <summary>
        /// 配置数据类型
        /// </summary>
        public int? DataType { get; set; }


        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime ?CreateTime { get; set; }


    }

    /// <summary>
    /// 配置
    /// </summary>
    [Table("ConfigMap")]
    public class ConfigMap
    {

        /// <summary>
        /// 配置语言内容Id
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid? MapID { get; set; }
        /// <summary>
        /// 配置Id
        /// </summary>
        public Guid? ConfigID { get; set; }
        /// <summary>
        /// 语言
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// 语言标签
        /// </summary>
        [NotMapped]
        public string LanguageCN { get; set; }

        /// <summary>
        /// 配置值
        /// </summary>
        public string ConfigValue { get; set; }

    }
}
