/*
 * Maps the ManufacturerRelation table, pairing an old ID with a new ID together with the standard,
 * custom and manufacturer names.
 */
using Chloe.Annotations;

namespace Valrelio.Entity
{
    /// <summary>
    /// 厂牌转储表（一切产品迁移后，以便于产品首页精确查询过程中，自定义Mfg与STDMfg通过ManufacturerID获取新Mfg的方案，暂时作废，后续会用到）
    /// </summary>
    [Table(Name = "ManufacturerRelation")]
    public class ManufacturerRelation
    {
        public int NewID { get; set; }
        public int OldID { get; set; }
        public string StandName { get; set; }
        public string CustomName { get; set; }
        public string MfgName { get; set; }
    }
}
