/*
 * Home-page manufacturer entry with a nullable MfgID and a name.
 */
namespace BELRIVEL.Entity;

public class Home_Mfgs
{
    public int? MfgID { get; set; }
    public string MfgName { get; set; }
}
