/*
 * Holds the ComparisonPro entries to compare, plus one shared image prefix.
 */
using System.Collections.Generic;
namespace Valrelio.Entity
{
    public class ComparisonModel
    {
        public List<ComparisonPro> ComparisonPros {get;set;}
        public string PrefixImg {get;set;}
    }
}
