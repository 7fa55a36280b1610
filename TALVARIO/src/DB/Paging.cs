/*
 * Paging types. PageParam carries a 1-based page number and a page size, PageList is the list a
 * paged query returns together with its paging numbers, and PageResult is a plain result object
 * that MapperExt can fill from a PageList.
 */
namespace TALVARIO.DB;

/// <summary>
/// 分页参数
/// </summary>
public class PageParam
{
    /// <summary>
    /// 页码，从1开始
    /// </summary>
    public int Page { get; set; } = 1;

    /// <summary>
    /// 每页条数
    /// </summary>
    public int Size { get; set; } = 10;
}

/// <summary>
/// 分页结果
/// </summary>
public class PageResult<T>
{
    public int PageIndex { get; set; }
    public int PageSize { get; set; }
    public int RecordCount { get; set; }
    public int LimitCount { get; set; }
    public List<T> ResultList { get; set; } = new List<T>();
}

/// <summary>
/// 分页查询得到的当前页数据
/// </summary>
public class PageList<T> : List<T>
{
    public PageList() { }

    public PageList(IEnumerable<T> items, int pageIndex, int pageSize, int recordCount) : base(items)
    {
        PageIndex = pageIndex;
        PageSize = pageSize;
        RecordCount = recordCount;
    }

    public int PageIndex { get; set; }
    public int PageSize { get; set; }
    public int RecordCount { get; set; }
    /// <summary>
    /// Returns the list itself, so ResultList and the PageList are the same object.
    /// </summary>
    public List<T> ResultList => this;
}
