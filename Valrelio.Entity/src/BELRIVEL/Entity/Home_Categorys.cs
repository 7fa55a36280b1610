/*
 * Home-page category entry with a nullable ID, a name and an IconPath.
 */
using System.Text.Json.Serialization;
namespace BELRIVEL.Entity;

public class Home_Categorys
{
    public int? CategoryID { get; set; }
    public string CategoryName { get; set; }
    public string IconPath { get; set; }
}
