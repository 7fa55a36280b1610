/*
 * NEST document for company search, keyed by CompanyID. CompanyName is analyzed text, while
 * CompanyID and Country are exact-match keywords.
 */
using Nest;
using System;

namespace Valrelio.Entity
{
    [ElasticsearchType(IdProperty = "CompanyID", Name = "CompanyBase")]
    public class CompanyBase
    {
        [Keyword]
        public Guid? CompanyID { get; set; }
        [Text(Index = true, Analyzer = "standard")]
        public string CompanyName { get; set; }
        [Keyword]
        public string Country { get; set; }
    }
}
