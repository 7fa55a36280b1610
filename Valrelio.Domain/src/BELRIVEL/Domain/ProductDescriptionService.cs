/*
 * Maintains product description records keyed by ProductID and queues product detail page URLs for
 * Google indexing. A single save upserts one description, and an Excel import upserts many. A
 * single save that inserts, and every imported row, also writes an uncommitted GoogleIndexApiUrl
 * row after deleting stored rows with the same URL. A second table, ProductDescriptionNeedUpdate,
 * lists product IDs awaiting a generated description. It is filled from an Excel upload that skips
 * IDs already listed, and can be paged and deleted by ID.
 */
namespace BELRIVEL.Domain;

public class ProductDescriptionService : AppServiceBase<ProductDescription>, IProductDescriptionService
{
    public CommonService commonService { get; set; }

    #region GetProductDescriptionPageList

    public PageResult<ProductDescription> GetProductDescriptionPageList(ProductDescriptionQuery query)
    {
        var sql = DbContext.Query<ProductDescription>();
        if (!string.IsNullOrEmpty(query.PartNo))
        {
            // Substring match on PartNo. An empty or null filter returns every row, newest first.
            sql = sql.Where(a => a.PartNo.Contains(query.PartNo));
        }
        sql = sql.OrderByDesc(a => a.CreateTime);
        return sql.ToPageList(query, false).MapTo<PageResult<ProductDescription>>();
    }

    #endregion

    #region GetProductDescription

    /// <summary>
    /// Throws a Warning both for a null id and for an id with no record, so this method never
    /// returns null.
    /// </summary>
    public ProductDescription GetProductDescription(int? id)
    {
        if (id is null)
            throw new Warning("未获取产品ID");
        var productDescription = DbContext.Query<ProductDescription>()
            .FirstOrDefault(a => a.ProductID == id);
        if (productDescription is null)
            throw new Warning("未查询到记录");
        return productDescription;
    }

    #endregion

    #region SaveProductDescription

    public string SaveProductDescription(ProductDescription model)
    {
        if (model is null)
            throw new Warning("没有需要保存的对象");
        // ProductID is the upsert key. A match is overwritten from the model and updated, and the
        // method returns early without queuing a URL. Otherwise the model is inserted with a fresh
        // CreateTime.
        var productDescription = DbContext.Query<ProductDescription>().FirstOrDefault(s => s.ProductID == model.ProductID);
        if (productDescription is not null)
        {
            // The loaded row is tracked first, then overwritten by mapping the incoming model onto
            // it, then saved with Update.
            DbContext.TrackEntity(productDescription);
            model.MapTo(productDescription);
            DbContext.Update(productDescription);
            
            
            return "该产品已存在，更新成功";
        }
        else
        {
            model.CreateTime = DateTime.Now;
            DbContext.Insert(model);
            
            
            #region 处理“产品详情页”的谷歌索引API推送URL

            // 单个产品更新，直接插入到"谷歌索引API推送URL"的表中
            var product = new Product { MFG = model.MFG, ProductID = model.ProductID, PartNo = model.PartNo };
            // The URL is the site domain with any trailing '/' removed, plus the product detail
            // path built from MFG, ProductID and PartNo. Stored rows with the identical URL are
            // deleted before this one is inserted, so the URL is left once in the table.
            var url = new GoogleIndexApiUrl()
            {
                CreatorID = this._CurrentUser.UserID,
                IsCommited = false,
                Url = commonService.GetDomain().TrimEnd('/') + UrlHandler.GetUrl(product, LinkLocation.ProductDetail),
                CreateTime = DateTime.Now,
            };
            
            // 手动删除表里同样的地址避免重复
            DbContext.Delete<GoogleIndexApiUrl>(g => g.Url == url.Url);
            
            // 入库新的数据
            DbContext.Insert(url);

            #endregion
            
            
            return "保存成功";
        }

    }

    #endregion

    #region DeleteProductDescription

    public string DeleteProductDescription(int?  id)
    {
        if (id is null)
            throw new Warning("未获取要删除的记录ID");
        DbContext.Delete<ProductDescription>(a => a.ProductID == id);
        return "删除成功";
    }

    #endregion
    
    #region BatchImportProductDescription

    public string BatchImportProductDescription()
    {
        // Only the first uploaded form file is read. When no file is sent, nothing is imported and
        // the same success text is still returned.
        var file = HttpContextBase.Current.Request.Form.Files.FirstOrDefault();
        if (file is not null)
        {
            #region dataFromExcel

            var listFromFile = new List<ProductDescription>();
            var sheetName = "Sheet1";
            // Rows come from the sheet named Sheet1. More than 2000 rows rejects the whole file
            // before anything is written.
            listFromFile = file.OpenReadStream().ParseExcelToList<ProductDescription>(sheetName);
            if (listFromFile.Count > 2000)
                throw new Warning("上传总数不能超过2000条！");

            #endregion
            
            // The whole description table is loaded once, and rows are matched in memory by
            // ProductID rather than by one query per row.
            var oldList = DbContext.Query<ProductDescription>().ToList();
            var newList = new List<ProductDescription>();
            var googleIndexApiUrls = new List<GoogleIndexApiUrl>();
            
            listFromFile.ForEach(a =>
            {
                // A matching row is overwritten field by field, has its CreateTime reset to now,
                // and is saved with its own Update. A row with no match is collected for a single
                // InsertRange at the end.
                var infoDb = oldList.FirstOrDefault(b => b.ProductID == a.ProductID);
                if (infoDb is not null)
                {
                    DbContext.TrackEntity(infoDb);
                    infoDb.ProductID = a.ProductID;
                    infoDb.PartNo = a.PartNo;
                    infoDb.MFG = a.MFG;
                    infoDb.Description = a.Description;
                    infoDb.CreateTime = DateTime.Now;
                    DbContext.Update(infoDb);
                }
                else
                {
                    a.CreateTime = DateTime.Now;
                    newList.Add(a);
                }
                
                #region 添加“商品详情页”谷歌url推送记录

                // A URL row is queued for every imported row, whether it was updated or new.
                var productModel = new Product { MFG = a.MFG, ProductID = a.ProductID, PartNo = a.PartNo };
                googleIndexApiUrls.Add(new GoogleIndexApiUrl()
                {
                    CreatorID = this._CurrentUser.UserID,
                    IsCommited = false,
                    Url = commonService.GetDomain().TrimEnd('/') + UrlHandler.GetUrl(productModel, LinkLocation.ProductDetail),
                    CreateTime = DateTime.Now,
                });

                #endregion

            });

            #region 批量入库

            if (!newList.IsListEmpty())
            {
                DbContext.InsertRange(newList);
            }

            if (!googleIndexApiUrls.IsListEmpty())
            {
                // Stored rows with any of the new URLs are deleted in one statement, and the new
                // set is inserted in one batch. This keeps re-imported products from adding
                // further copies beside earlier queued rows.
                var updateUrls = googleIndexApiUrls.Select(g => g.Url).ToList();
                DbContext.Delete<GoogleIndexApiUrl>(g => updateUrls.Contains(g.Url));
                DbContext.InsertRange(googleIndexApiUrls);
            }

            #endregion
            
            
        }
        return "导入成功";
    }

    #endregion

    #region UploadNeedUpdateDescProductIds

    /// <summary>
    /// A null file returns a message instead of throwing, and more than 10000 rows throws a
    /// Warning. Otherwise one row is inserted per distinct ProductId not already in the table, each
    /// in the HadNotGeneratedDescription state. Example: file IDs 5, 5, 7, with 7 already stored,
    /// insert a single row for 5.
    /// </summary>
    public async Task<String> UploadNeedUpdateDescProductIds(IFormFile file)
    {
        if (file == null)
        {
            return "未接收到上传文件";
        }

        List<ProductDescriptionNeedUpdateDto> importList = new(); //origin上传

        const string sheetName = "Sheet1";
        var stream = file.OpenReadStream();
        importList = stream.ParseExcelToList<ProductDescriptionNeedUpdateDto>(sheetName);
        if (importList.Count > 10000)
        {
            throw new Warning("上传的数据不能超过一万条");
        }

        var productIds = importList.Select(x => x.ProductId).Distinct().ToList();

        // One query finds which of the uploaded IDs are already listed, rather than checking them
        // one by one.
        var existProductIds = await DbContext.Query<ProductDescriptionNeedUpdate>() //过滤掉已经存在的
            .Where(p => productIds.Contains(p.ProductId))
            .Select(p => p.ProductId)
            .Distinct()
            .ToListAsync();

        importList = importList.Where(p => !existProductIds.Contains(p.ProductId)).DistinctBy(p => p.ProductId).ToList();

        List<ProductDescriptionNeedUpdate> newList = new();

        importList.ForEach(a =>
        {
            newList.Add(new ProductDescriptionNeedUpdate()
            {
                Id = Guid.NewGuid(),
                ProductId = a.ProductId,
                State = AIProductDescriptionEnum.HadNotGeneratedDescription.ToInt(),
                CreateTime = DateTime.Now,
            });
        });

        if (!newList.IsListEmpty())
        {
            await DbContext.InsertRangeAsync(newList);
        }

        return "上传成功";
    }

    #endregion

    #region GetProductDescriptionNeedUpdatePage

    public async Task<PageResult<ProductDescriptionNeedUpdateDto>> GetProductDescriptionNeedUpdatePage(
        ProductDescriptionNeedUpdateQueryParam param)
    {
        // Each filter applies only when its parameter has a value. Results are ordered newest
        // first.
        var dbSet = DbContext.Query<ProductDescriptionNeedUpdate>()
            .WhereIf(param.ProductId.HasValue, p => p.ProductId == param.ProductId)
            .WhereIf(param.State.HasValue, p => p.State == param.State)
            .OrderByDesc(p => p.CreateTime);

        return (await dbSet.ToPageListAsync(param))
            .MapTo<PageResult<ProductDescriptionNeedUpdateDto>>();
    }

    #endregion

    #region DelProductDescriptionNeedUpdate

    public async Task<ActionResult<String>> DelProductDescriptionNeedUpdate(List<Guid> ids)
    {
        try
        {
            var result = await DbContext.DeleteAsync<ProductDescriptionNeedUpdate>(p => ids.Contains(p.Id));
            // The message depends only on whether at least one row was deleted. A list where only
            // some IDs exist still reports success.
            return result > 0 ? "删除成功！" : "删除失败！";
        }
        catch (Exception)
        {
            throw;
        }
    }

    #endregion
}
