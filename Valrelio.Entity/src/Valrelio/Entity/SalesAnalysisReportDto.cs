using System;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// Type selects the report kind and Num sets how far back the report reaches.
    /// </summary>
    public class SalesAnalysisReportDto
    {
        /// <summary>
        /// 1 是每日分析  2 是每不分析
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// 查询范围
        /// </summary>
        public int Num { get; set; }
    }

    /// <summary>
    /// Report window bounds with rows sorted by time.
    /// </summary>
    public class SalesAnalysisData
    {
        /// <summary>
        /// 查询开始日期
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// 查询结束日期
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// 按时间排序
        /// </summary>
        public List<Valrelio.Entity.Dtos.SalesDataModel> DataList { get; set; }
    }
}
