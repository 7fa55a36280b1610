/*
 * Holds a site settings record: mail server details, upload types, payment thresholds, bot and
 * visit limits, margin, brand and keyword filters, and sync and trace flags.
 */
using AutoMapper.Configuration.Annotations;
using System;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    public class SettingDto
    {
        /// <summary>
        /// Every field except the last is nullable. An unset value can then be told apart from
        /// false, 0 or an empty string.
        /// </summary>
        public string? SettingID { get; set; }
        public string? Version { get; set; }
        public string? UploadFileType { get; set; }
        public string? MailServerAddress { get; set; }
        public string? MailServerPort { get; set; }
        public string? MailAccount { get; set; }
        public string? MailPassword { get; set; }
        public bool? IsSSL { get; set; }
        public bool? UseTestAmount { get; set; }
        /// <summary>
        /// Both payment thresholds are whole numbers, while GrossMargin below is a decimal.
        /// </summary>
        public int? CreditCardThreshold { get; set; }
        public int? PayPalThreshold { get; set; }
        public bool? AutoAddCrawler { get; set; }
        public int? MaxVisitsPerIPDay { get; set; }
        public bool? VerifyBot { get; set; }
        public decimal? GrossMargin { get; set; }
        public string? FilteredBrands { get; set; }
        public bool? EnabledTrace { get; set; }
        public string? SalerIDs { get; set; }
        public string? ExcludedKeywords { get; set; }
        public int? AccessVerifyThreshold { get; set; }
        /// <summary>
        /// Non-nullable, so it defaults to false and can't be left unset.
        /// </summary>
        public bool IsSyncToSatanErp { get; set; }
    }
}
