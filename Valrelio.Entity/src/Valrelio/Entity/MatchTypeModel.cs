/*
 * Match result with three option lists: categories, MFG entries and attributes.
 */
using System.Text.Json.Serialization;
namespace Valrelio.Entity;

public class MatchTypeModel
{
    public List<SearchCategoryModel> Categorys { get; set; }
    public List<SearchMfgModel> Mfgs { get; set; }

    public List< SearchAttributesModel> Attributes { get; set; }

}
