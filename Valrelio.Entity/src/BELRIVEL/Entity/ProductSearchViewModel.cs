/*
 * Result shapes for product search. ProductSearchViewModel carries one page of products together
 * with filter lists, category data, an SEO map and URLs. FilterResult and FilterAttributeResult
 * carry filter attribute and manufacturer lists and a record count.
 */
using BELRIVEL.RESTful;

namespace BELRIVEL.Entity;

public class ProductSearchViewModel
{
    /// <summary>
    /// The constructor makes Pager and ProductList non-null from the start. FilterAttributeList,
    /// FilterMfg, AttributeNames, Category, CategoryList and PopularMfgList stay null until they
    /// are set.
    /// </summary>
    public ProductSearchViewModel()
    {
        Pager = new Pager();
        ProductList = new List<ProductEx>();
    }
    public Pager Pager { get; set; }

    public List<ProductEx> ProductList { get; set; }

    public List<AttributeOutputDto> FilterAttributeList { get; set; }

    public List<FilterMfgOutputDto> FilterMfg { get; set; }

    /// <summary>
    /// this field is report
    /// </summary>
    public List<string> AttributeNames { get; set; }

    public CategoryOutputDto Category { get; set; }
    public List<CategoryOutputDto> CategoryList { get; set; }

    /// <summary>
    /// The initializer creates TDKMap, so it is non-null as well.
    /// </summary>
    public TDKMapOutputDto TDKMap { get; set; } = new TDKMapOutputDto();

    public string RedirectUrl { get; set; }

    public string SearchUrl { get; set; }

    public List<ManufacturerDto> PopularMfgList { get; set; }
}

/// <summary>
/// All three lists start null, and RecordCount starts at 0.
/// </summary>
public class FilterResult
{
    public List<FilterAttributeOutputDto> FilterAttributeList { get; set; }
    public List<AttributeOutputDto> AttributeList { get; set; }

    public List<ManufacturerOutputDto> ManufacturerList { get; set; }

    /// <summary>
    /// 记录总数
    /// </summary>
    public int RecordCount { get; set; }
}

public class FilterAttributeResult
{
    public List<AttributeOutputDto> AttributeList { get; set; }
}
