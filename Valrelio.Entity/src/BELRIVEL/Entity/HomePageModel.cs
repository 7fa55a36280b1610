/*
 * Home-page payload listing categories, manufacturers and hot keywords.
 */
namespace BELRIVEL.Entity;

public class HomePageModel
{
    public List<Home_Categorys> Categorys { get; set; }
    public List<Home_Mfgs> Mfgs { get; set; }
    public List<Home_HotKeyword> HotKeywords { get; set; }
}
