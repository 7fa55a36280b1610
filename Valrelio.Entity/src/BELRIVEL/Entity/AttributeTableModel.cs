/*
 * One page of attribute-table rows with their column names, nullable page and result totals, and
 * the PrefixImg string.
 */
namespace BELRIVEL.Entity;

public class AttributeTableModel
{
    public List<AttributeTableDto> AttributeTables { get; set; }
    public List<string> AttributeNames { get; set; }
    public long? TotalPage { get; set; }
    public long? TotalResult { get; set; }
    public string PrefixImg { get; set; }
}
