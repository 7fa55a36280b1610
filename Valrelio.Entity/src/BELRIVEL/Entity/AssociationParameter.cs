/*
 * Request carrying a single keyword string, with no limit or paging.
 */
namespace BELRIVEL.Entity;

public class AssociationParameter
{
    public String Keyword { get; set; } 
}
