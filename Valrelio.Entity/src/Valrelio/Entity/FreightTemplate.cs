/*
 * Maps the FreightTemplate table: an int-keyed template with a name, an express string, a base fee
 * and an added fee. It also carries a list of region IDs that is not stored in the table.
 */
using Chloe.Annotations;
using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// 运费模板区域表
    /// </summary>
    [Table(Name = "FreightTemplate")]
    public class FreightTemplate
    {
        [Column(IsPrimaryKey = true)]
        public int TemplateID { get; set; }
        public string TemplateName { get; set; }
        public string Express { get; set; }
        public decimal? BaseFee { get; set; }
        public decimal? AddedFee { get; set; }
        public string Desc { get; set; }
        /// <summary>
        /// Not persisted; after a load this stays null unless code fills it.
        /// </summary>
        [NotMapped]
        public List<int> RegionIDs { get; set; }
    }
}
