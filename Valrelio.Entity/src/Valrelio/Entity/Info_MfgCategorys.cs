/*
 * Data shapes for MFG pages: a category row with its parent and count, a redirect target, an MFG
 * with its parent category names, and an MFG list row with an icon and a count.
 */
using System.Text.Json.Serialization;
namespace Valrelio.Entity;


public class Info_MfgCategorys
{
    public int? CategoryID { get; set; }
    public int? ParentID { get; set; }
    public string StandCategoryName { get; set; }
    public string? CategoryName { get; set; }

    public string? ParentName { get; set; }
    public int? Number { get; set; }
}

/// <summary>
/// 以下还是对应老json接口的属性分类
/// </summary>
public class RedirectMfgModel
{
    public int? MFGID { get; set; }
    public string MfgName { get; set; }
    public string? EnName { get; set; }
}


public class Info_MfgParentCategory
{
    public int? MfgID { get; set; }
    public string MfgName { get; set; }
    public string MfgIconPath { get; set; }
    public string MfgUrl { get; set; }



    /// <summary>
    /// Parent categories as plain names only, without IDs or counts.
    /// </summary>
    public List<string> ParentCategory { get; set; }

}


public class Info_Mfgs
{
    public int? MfgID { get; set; }
    public string MfgName { get; set; }
    public string? MfgIconPath { get; set; }
    public string PrefixImg { get; set; }
    public long? Number { get; set; }
    public string? EnName { get; set; }
    /// <summary>
    /// Non-nullable int, so a row with no old ID reads 0 rather than null.
    /// </summary>
    public int OldMFGID { get; set; }
}
