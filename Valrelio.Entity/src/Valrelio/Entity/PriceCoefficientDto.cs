namespace Valrelio.Entity
{
    /// <summary>
    /// ProfitMargin is passed as text, not as a number.
    /// </summary>
    public class PriceCoefficientDto
    {
        /// <summary>
        /// 渠道
        /// </summary>
        public string Channel { get; set; }

        /// <summary>
        /// 百分比
        /// </summary>
        public string ProfitMargin { get; set; }
    }
}
