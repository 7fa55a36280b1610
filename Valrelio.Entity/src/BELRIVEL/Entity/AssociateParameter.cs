/*
 * Request holding PrePartNo text and an optional, nullable result Limit.
 */
namespace BELRIVEL.Entity;

public class AssociateParameter
{
    public string PrePartNo { get; set; }
    public Int32? Limit { get; set; }
}
