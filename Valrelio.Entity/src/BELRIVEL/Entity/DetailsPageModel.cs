/*
 * Detail-page payload with distributor offers, product info, attributes, similar brands, related
 * products and PrefixImg.
 */
namespace BELRIVEL.Entity;

public class DetailsPageModel
{
    /// <summary>
    /// Distributor rows come as a list of lists, so consumers must walk two levels to reach each
    /// DistributorList.
    /// </summary>
    public List<List<DistributorList>> DistributorList { get; set; }
    public ProInfo ProductsInfo { get; set; }
    public List<AttributeList> Attributes { get; set; }
    public List<SimilarBrandsModel> SimilarBrandsModels { get; set; }
    public List<RelatedProductInfo> RelatedProductInfos { get; set; }
    public string PrefixImg { get; set; }
}
