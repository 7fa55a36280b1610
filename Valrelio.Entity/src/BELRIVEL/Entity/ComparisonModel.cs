/*
 * A list of ComparisonPro entries plus one shared PrefixImg string.
 */
namespace BELRIVEL.Entity;

public class ComparisonModel
{
    public List<ComparisonPro> ComparisonPros { get; set; }
    public string PrefixImg { get; set; }
}
