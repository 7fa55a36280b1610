/*
 * Holds paging values; when a caller omits them they default to page 1 with 100 rows.
 */
namespace BELRIVEL.Entity
{
    public class PageParamModel
    {
        public int PageIndex { get; set; } = 1;
        public int PageSize { get; set; } = 100;
    }
}
