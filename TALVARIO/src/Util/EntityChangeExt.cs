/*
 * Builds a change log between two versions of an entity from attributes on its properties.
 * EntityChangeLogExtend first compares the entity's own tracked plain properties, then walks
 * properties marked with a sub-item type; CompareItems does the field-by-field comparison for
 * each, and AddLogData keeps only groups that actually differ. Only one level of sub-items is
 * walked.
 */
using System.Collections;
using System.Reflection;
using Newtonsoft.Json;

namespace TALVARIO.Util;

/// <summary>
/// 实体复制与变更对比（按 EntityChangeTrackingItem 标注的属性生成变更日志）
/// </summary>
public static class EntityChangeExt
{
    /// <summary>
    /// 深拷贝（JSON 往返）
    /// </summary>
    public static T DeepCopy<T>(this T obj)
    {
        // Only what Json.NET serializes survives the copy; a null input comes back as default.
        return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(obj));
    }

    /// <summary>
    /// 对比新旧实体：本身的跟踪项记为一组“修改”；Modify 子项对比其跟踪项；Add 子项（列表）按位置对比，多出的记“新增”，少了的记“删除”
    /// </summary>
    public static ChangeLog EntityChangeLogExtend<T>(this T oldEntity, T newEntity)
    {
        var log = new ChangeLog();
        // The group name comes from the class attribute, else the name of the static type T rather
        // than the runtime type.
        var name = typeof(T).GetCustomAttribute<EntityChangeTrackingAttribute>()?.Name ?? typeof(T).Name;
        AddLogData(log, name, "修改", CompareItems(typeof(T), oldEntity, newEntity));
        foreach (var p in typeof(T).GetProperties())
        {
            var attr = p.GetCustomAttribute<EntityChangeTrackingItemAttribute>();
            if (attr == null || attr.SubItemType == null)
                continue;
            var oldValue = oldEntity == null ? null : p.GetValue(oldEntity);
            var newValue = newEntity == null ? null : p.GetValue(newEntity);
            if (attr.SubItemSort == EnumSubItemSort.Modify)
            {
                AddLogData(log, attr.Label, "修改", CompareItems(attr.SubItemType, oldValue, newValue));
                continue;
            }
            // A null or non-enumerable value counts as an empty list.
            var oldList = (oldValue as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
            var newList = (newValue as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
            // Items pair up by index: two old and three new give two "修改" groups and one "新增"; a
            // null element also reads as added or removed.
            for (int i = 0; i < Math.Max(oldList.Count, newList.Count); i++)
            {
                var oldItem = i < oldList.Count ? oldList[i] : null;
                var newItem = i < newList.Count ? newList[i] : null;
                AddLogData(log, attr.Label, oldItem == null ? "新增" : newItem == null ? "删除" : "修改", CompareItems(attr.SubItemType, oldItem, newItem));
            }
        }
        return log;
    }

    private static void AddLogData(ChangeLog log, string itemName, string operatName, List<LogItem> items)
    {
        if (items.Count > 0)
            log.Logs.Add(new LogData { ItemName = itemName, OperatName = operatName, Logs = items });
    }

    private static List<LogItem> CompareItems(Type type, object oldObj, object newObj)
    {
        var items = new List<LogItem>();
        foreach (var p in type.GetProperties())
        {
            var attr = p.GetCustomAttribute<EntityChangeTrackingItemAttribute>();
            if (attr == null || !attr.IsTracking || attr.SubItemType != null)
                continue;
            // Values compare as ToString text, so null equals an empty string, and types without
            // their own ToString compare only by type name.
            var oldText = oldObj == null ? string.Empty : p.GetValue(oldObj)?.ToString() ?? string.Empty;
            var newText = newObj == null ? string.Empty : p.GetValue(newObj)?.ToString() ?? string.Empty;
            if (oldText != newText)
                items.Add(new LogItem { ItemName = attr.Label, OldValue = oldText, NewValue = newText });
        }
        return items;
    }
}
