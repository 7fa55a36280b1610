using BELRIVEL.RESTful;
using BELRIVEL.Util;

namespace BELRIVEL.Entity;

public class ProductIndexSearchViewModel
{
    /// <summary>
    /// 索引
    /// </summary>
    public string Index { get; set; }

    public List<ProductIndex> ProductIndexList { get; set; }

    /// <summary>
    /// 页码
    /// </summary>
    public Pager Pager { get; set; }

    /// <summary>
    /// 重定向地址
    /// </summary>
    public string RedirectUrl { get; set; }
}
