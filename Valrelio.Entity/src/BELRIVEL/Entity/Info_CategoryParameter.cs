/*
 * Request with a required int ParentID, which defaults to zero when absent, and an optional MFGID.
 */
namespace BELRIVEL.Entity;

public class Info_CategoryParameter
{
    public int ParentID { get; set; }
    public int? MFGID { get; set; }
}
