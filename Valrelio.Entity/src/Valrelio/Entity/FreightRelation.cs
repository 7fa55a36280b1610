using Chloe.Annotations;
using System;

namespace Valrelio.Entity
{
    /// <summary>
    /// 运费模板与区域关系表
    /// </summary>
    [Table(Name = "FreightRelation")]
    public class FreightRelation
    {
        /// <summary>
        /// RelationID must be set by the caller before insert.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public Guid RelationID { get; set; }
        /// <summary>
        /// FreightTemplate.TemplateID of the template this region belongs to.
        /// </summary>
        public int? TemplateID { get; set; }
        public int RegionID { get; set; }
        public string RegionName { get; set; }
        public string Desc { get; set; }
    }
}
