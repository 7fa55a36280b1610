/*
 * Paging request for hot items, in which both Page and Limit may be null.
 */
namespace BELRIVEL.Entity;

public class HotParameters
{
    public Int32? Page { get; set; }
    public Int32? Limit { get; set; }
}
