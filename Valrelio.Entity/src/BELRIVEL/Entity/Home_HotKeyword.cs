/*
 * One hot keyword string, listed in HomePageModel.HotKeywords.
 */
namespace BELRIVEL.Entity;

public class Home_HotKeyword
{
    public string Keyword { get; set; }
}
