/*
 * Plain data shapes with no mapping attributes. FileGroup collects SingleFile entries under one
 * GroupName. RfqStatisObj wraps a list of dataobj items, each holding only a location.
 * RfqStatistic keeps its payload as raw text in JSONobj, alongside a period type and a creation
 * time.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// 下载图片或文档，按品牌，型号分组
    /// </summary>
    public class FileGroup
    {
        public int? GroupType { get; set; }
        public string GroupName { get; set; }
        public List<SingleFile> FileList { get; set; }
    }

    public class SingleFile
    {
        public int? ProductID { get; set; }
        public string PartNo { get; set; }
        public string Mfg { get; set; }
        public string FileName { get; set; }
        public string FileUrl { get; set; }
    }

    /// <summary>
    /// 统计询价图片使用次数
    /// </summary>
    public class RfqStatisObj
    {
        /// <summary>
        /// The member names are lowercase (data, location), unlike the PascalCase used elsewhere in
        /// this namespace.
        /// </summary>
        public List<dataobj> data { get; set; }
    }

    public class dataobj
    {
        public string location { get; set; }
    }

    /// <summary>
    /// 统计询价图片使用次数
    /// </summary>
    public class RfqStatistic
    {
        public string JSONobj { get; set; }

        public int StatisticPeriodType { get; set; }
        public DateTime? CreateTime { get; set; }
    }
}
