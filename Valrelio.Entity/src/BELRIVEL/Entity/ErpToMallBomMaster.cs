/*
 * Groups quote detail lines under one nullable quote id; Items is not initialized, so it starts
 * null.
 */
using System;
using System.Collections.Generic;

namespace BELRIVEL.Entity
{
    public class ErpToMallBomMaster
    {
        /// <summary>
        /// 报价单Id
        /// </summary>
        public Guid? BMID { get; set; }
        /// <summary>
        /// 报价明细信息
        /// </summary>
        public List<ErpToMallBomDetail> Items { get; set; }
    }
}
