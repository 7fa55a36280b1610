/*
 * Plain data types for API results, tree views and change logging, plus the attributes that drive
 * EntityChangeExt. A ChangeLog holds LogData groups, each naming an item and an operation and
 * holding LogItem rows of old and new text. EntityChangeTrackingAttribute names the entity, and
 * EntityChangeTrackingItemAttribute labels the properties to compare.
 */
namespace TALVARIO.Util;

public class HttpResult
{
    public int code { get; set; }
    public string message { get; set; }
    public string state { get; set; }
}

public enum ResultType
{
    success,
    error,
    Success
}

public class UploadResult
{
    public string state { get; set; }
    public string message { get; set; }
    public string url { get; set; }
    public string absolutePath { get; set; }
    public string fileSuffix { get; set; }
}

/// <summary>
/// 变更日志：一次操作的若干项
/// </summary>
public class ChangeLog
{
    /// <summary>
    /// Initialized so AddLogData can append without a null check.
    /// </summary>
    public List<LogData> Logs { get; set; } = new List<LogData>();
}

public class LogData
{
    public string ItemName { get; set; }
    public string OperatName { get; set; }
    public List<LogItem> Logs { get; set; } = new List<LogItem>();
}

public class LogItem
{
    public string ItemName { get; set; }
    public string OldValue { get; set; }
    public string NewValue { get; set; }
}

public class TreeModel
{
    public string id { get; set; }
    public string text { get; set; }
    public string icon { get; set; }
    public TreeState state { get; set; }
    public bool IsAction { get; set; }
    /// <summary>
    /// It has no initializer, so it stays null until a caller sets it.
    /// </summary>
    public List<TreeModel> children { get; set; }
}

public class TreeState
{
    public bool opened { get; set; }
    public bool selected { get; set; }
}

public enum SignInStatus
{
    Success,
    Failure
}

/// <summary>
/// 会话
/// </summary>
public interface ISession
{
}

public class RedisConfig
{
    public string ConnectionString { get; set; }
}

/// <summary>
/// 变更记录的子项处理方式
/// </summary>
public enum EnumSubItemSort
{
    /// <summary>
    /// Values start at 1, so the default 0 matches neither member.
    /// </summary>
    Modify = 1,
    Add = 2
}

/// <summary>
/// 可记录变更的实体；Identifies 为记录的标识文字
/// </summary>
public interface IEntityChange
{
    string Identifies { get; }
}

[AttributeUsage(AttributeTargets.Class)]
public class EntityChangeTrackingAttribute : Attribute
{
    public string Name { get; }
    public Type EntityType { get; }

    public EntityChangeTrackingAttribute(string name, Type entityType)
    {
        Name = name;
        EntityType = entityType;
    }
}

[AttributeUsage(AttributeTargets.Property)]
public class EntityChangeTrackingItemAttribute : Attribute
{
    public string Label { get; }
    /// <summary>
    /// Tracking stays on unless the two-argument constructor passes false.
    /// </summary>
    public bool IsTracking { get; } = true;
    public EnumSubItemSort SubItemSort { get; }
    public Type SubItemType { get; }

    /// <summary>
    /// A plain property compared as text under this label.
    /// </summary>
    public EntityChangeTrackingItemAttribute(string label)
    {
        Label = label;
    }

    public EntityChangeTrackingItemAttribute(string label, bool isTracking)
    {
        Label = label;
        IsTracking = isTracking;
    }

    /// <summary>
    /// A sub-item property: Modify compares one object of subItemType, any other sort, such as Add,
    /// treats the value as a list compared by position.
    /// </summary>
    public EntityChangeTrackingItemAttribute(string label, EnumSubItemSort subItemSort, Type subItemType)
    {
        Label = label;
        SubItemSort = subItemSort;
        SubItemType = subItemType;
    }
}
