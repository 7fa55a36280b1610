/*
 * Update input with one Type string marked Required, so annotation validation rejects a null,
 * empty or blank value.
 */
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity
{
    public class TManufacturerUpdateIDto : ValidationModel
    {
        /// <summary>
        /// 是否可用 1.是 2.否
        /// </summary>
        [Required(ErrorMessage = "请选择所属站点")]
        public string Type { get; set; }
    }
}
