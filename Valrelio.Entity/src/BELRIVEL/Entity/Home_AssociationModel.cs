/*
 * One keyword string returned as an association result.
 */
namespace BELRIVEL.Entity;

public class Home_AssociationModel
{
    public string Keyword { get; set; }
}
