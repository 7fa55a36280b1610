/*
 * Category count rows plus a wrapper naming the parent; TotalCount is non-nullable, so when unset
 * it reads 0, not null.
 */
using System.Text.Json.Serialization;

namespace Valrelio.Entity;

public class Info_CategoryResp
{
    public string Category { get; set; }
    public long? Number { get; set; }
}

public class Info_CategoryRespModel
{
    public List<Info_CategoryResp> Info_CategoryResps { get; set; }
    public long TotalCount { get; set; }

    public string ParentCategory { get; set; }
}
