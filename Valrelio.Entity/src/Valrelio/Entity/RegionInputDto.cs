/*
 * Carries region fields as plain settable values. All but Group, IsEnabled and SerialNo are
 * strings, and those three are nullable, so an absent value stays null.
 */
namespace Valrelio.Entity
{
    public class RegionInputDto
    {
        public string RegionValue { get; set; }

        public string TwoCode { get; set; }

        public string NameCN { get; set; }

        public string NameEN { get; set; }

        public string PostCode { get; set; }

        public string TeleCode { get; set; }

        public int? Group { get; set; }

        public string Flag { get; set; }

        public string Continent { get; set; }

        public string Language { get; set; }

        public string Currency { get; set; }

        /// <summary>
        /// Nullable, so null stays distinct from an explicit false.
        /// </summary>
        public bool? IsEnabled { get; set; }

        /// <summary>
        /// 模板ID
        /// </summary>
        public string TemplateIDs { get; set; }

        public int? SerialNo { get; set; }

    }
}
