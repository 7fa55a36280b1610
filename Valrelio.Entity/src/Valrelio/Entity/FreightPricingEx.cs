/*
 * FreightPricing joined with the country's two-character code and its Chinese and English names.
 */
namespace Valrelio.Entity
{
    public class FreightPricingEx : FreightPricing
    {
        /// <summary>
        /// 二字码
        /// </summary>
        public string TwoCode { get; set; }

        /// <summary>
        /// 国家中文
        /// </summary>
        public string NameCN { get; set; }

        /// <summary>
        /// 国家英文
        /// </summary>
        public string NameEN { get; set; }


    }
}
