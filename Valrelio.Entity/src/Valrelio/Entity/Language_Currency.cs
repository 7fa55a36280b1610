/*
 * Regional setting shapes. RegionModel lists the language and currency codes for one country, and
 * LanguageModel and CurrencyModel each describe a single entry with display text. RegionalSettings
 * groups lists of both.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
    public class RegionModel
    {
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        public List<string> LanguageList { get; set; }
        public List<string> CurrencyList { get; set; }
    }


    public class LanguageModel
    {
        public string Language { get; set; }
        public string LanguageCN { get; set; }
        public string Text { get; set; }
    }

    public class CurrencyModel
    {
        public string Currency { get; set; }
        public string CurrencyCN { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// Only currencies carry a symbol; languages have no matching member.
        /// </summary>
        public string Symbol { get; set; }
    }

    public class RegionalSettings
    {
        public List<LanguageModel> LanguageList { get; set; }
        public List<CurrencyModel> CurrencyList { get; set; }
    }

}
