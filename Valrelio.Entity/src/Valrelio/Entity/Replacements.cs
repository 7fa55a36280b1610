/*
 * Holds a list of ReplaceProducts, a nullable ProductCount, one PrefixImg shared by the list, and
 * a list of AttributeDetails sent alongside the products.
 */
using System.Collections.Generic;

namespace Valrelio.Entity
{
 public   class Replacements
    {
        public List<ReplaceProducts> ReplaceProducts { get; set; }

        /// <summary>
        /// ProductCount
        /// </summary>
        public int? ProductCount { get; set; }
        /// <summary>
        /// PrefixImg
        /// </summary>
        public string PrefixImg { get; set; }
        /// <summary>
        /// AttributeDetails
        /// </summary>
        public List<AttributeDetails> Attributes { get; set; }
    }
}
