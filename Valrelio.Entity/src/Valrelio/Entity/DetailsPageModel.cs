/*
 * Detail page payload: distributor offers, product info, attributes, similar brands, related
 * products and an image prefix.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Valrelio.Entity
{
    public class DetailsPageModel
    {

        /// <summary>
        /// Nested lists: offers come grouped, one inner list per group.
        /// </summary>
        public List<List<DistributorList>> DistributorList { get; set; }
        public ProInfo ProductsInfo { get; set; }
        public List<AttributeList> Attributes { get; set; }
        public List<SimilarBrandsModel> SimilarBrandsModels { get; set; }
        public List<RelatedProductInfo> RelatedProductInfos { get; set; }

        public string PrefixImg { get; set; }

    }

}
