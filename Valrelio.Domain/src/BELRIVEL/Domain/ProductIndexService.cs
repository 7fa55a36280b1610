/*
 * Serves one page of products under an index key, showing only product IDs that pass a modulus
 * filter. The modulus is chosen at random and kept in Redis for seven days, so every request in
 * that period pages over the same subset.
 */
namespace BELRIVEL.Domain;

public class ProductIndexService : AppServiceBase, IProductIndexService
{
    public ProductIndexSearchViewModel GetProductIndexPageList(ProductIndexQuery query)
    {
        var viewModel = new ProductIndexSearchViewModel();
        // The page size is forced to 500. Pages past 350 redirect to page 1 without querying.
        query.Size = 500;
        if (query.Page > 350)
        {
            viewModel.RedirectUrl = "/product-index/" + HttpUtility.UrlEncode(query.Index) + "?page=1";
            return viewModel;
        }
        var indexSql = DbContext.Query<ProductIndex>().Where(a => a.Index == query.Index);
        var randomNo = GetProductIdRandomNo();
        // Only IDs whose remainder by n is 0, 1 or 2 are listed. With n = 7, ID 15 shows (15 % 7 =
        // 1) and ID 20 does not (20 % 7 = 6). When n is 1, 2 or 3, every ID passes.
        var pageList = indexSql.Where(w => w.ProductID % randomNo == 0 || w.ProductID % randomNo == 1 || w.ProductID % randomNo == 2 ).ToPageList(query, true);
        var pageDataList = pageList.ToList();
        pageDataList.ForEach(a =>
        {
            var productModel = new ProductEx { ProductID = a.ProductID, PartNo = a.PartNo, MFG = a.MFG };
            a.LinkUrl = UrlHandler.GetUrl(productModel, LinkLocation.ProductDetail);
        });
        viewModel.ProductIndexList = pageDataList;
        viewModel.Pager = new Pager();
        pageList.MapTo(viewModel.Pager);
        viewModel.Pager.LimitCount = pageList.RecordCount;
        viewModel.Index = query.Index;

        // A page past the last one still returns what the query gave, but it also sets a redirect
        // to page 1.
        if (query.Page > viewModel.Pager.PageCount)
        {
            viewModel.RedirectUrl = "/product-index/" + HttpUtility.UrlEncode(query.Index) + "?page=1";
        }

        return viewModel;
    }


    /// <summary>
    /// 随机生成一个查询的条件，取模数的随机结果
    /// </summary>
    /// <returns></returns>
    private int GetProductIdRandomNo()
    {
        var _random = new Random();
        try
        {
            var key = "productId_random_no";
            // A cached value above zero is reused. Otherwise Next(1, 8) picks a value from 1 to 7
            // and caches it for 7 days. Any cache error returns 1, which lets every ID through the
            // filter.
            var no = RedisCacheUtil.Get<int>(key);
            if (no > 0) return no;
            no = _random.Next(1,8);
            RedisCacheUtil.Set(key, no, TimeSpan.FromDays(7));
            return no;
        }
        catch (Exception)
        {
            return 1;
        }
    }
}
