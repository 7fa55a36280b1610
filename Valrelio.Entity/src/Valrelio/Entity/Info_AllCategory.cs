/*
 * A top category with its child list, and a wrapper model holding many such categories.
 */
using System.Text.Json.Serialization;

namespace Valrelio.Entity;

public class Info_AllCategory
{


    public int? CategoryID { get; set; }
    public string StandCategory { get; set; }
    public string CategoryName { get; set; }
    public List<Info_ChildCategory> Info_ChildCategories { get; set; }

    /// <summary>
    /// 总记录数
    /// </summary>
    public long? TotalCount
    {
        get; set;
    }
}



public class Info_AllCategoryModel
{
    public List<Info_AllCategory> Info_AllCategories { get; set; }

    /// <summary>
    /// Separate from each item's TotalCount; nothing here keeps the two in step.
    /// </summary>
    public long? ResultCount { get; set; }
}
