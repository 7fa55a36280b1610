using System;
using System.ComponentModel.DataAnnotations;
using TALVARIO.Util;

namespace Valrelio.Entity
{
    /// <summary>
    /// 下发汇率
    /// </summary>
    public class ErpToMallExchangeRate:ValidationModel
    {
        /// <summary>
        /// 币种
        /// </summary>
        [Required(ErrorMessage = "请指定币种")]
        public string Currency { get; set; }
        /// <summary>
        /// 汇率
        /// </summary>
        [Required(ErrorMessage = "请填写汇率")]
        [Range(double.Epsilon, double.MaxValue, ErrorMessage = "请填写汇率")]
        public decimal Rate { get; set; }
        /// <summary>
        /// 汇率启用时间
        /// </summary>
        [Required(ErrorMessage = "请选择启用时间")]
        public DateTime? ExcuteTime { get; set; }

    }
}
