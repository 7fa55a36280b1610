/*
 * Carries one currency's exchange rate and start time with validation attributes. All three fields
 * are required, and the Range lower bound of double.Epsilon rejects a Rate of zero or below.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BELRIVEL.Entity
{
    public class ErpToMallExchangeRate : ValidationModel
    {
        /// <summary>
        /// 币别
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
        /// 启用时间
        /// </summary>
        [Required(ErrorMessage = "请选择启用时间")]
        public DateTime? ExcuteTime { get; set; }
    }
}
