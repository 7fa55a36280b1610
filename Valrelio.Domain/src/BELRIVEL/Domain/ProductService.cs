/*
 * Builds product page data from the remote product API reached through EBClient, the local
 * database, and an Elasticsearch index. GetDataSheet assembles a product with related and
 * associated products, linked articles and resource file groups. Compare lines up attributes for
 * several products and adds other and switchable candidates. AutoPart completes part numbers.
 * Products from the API are mapped to ProductEx and passed through HandleData before being
 * returned.
 */
using Chloe;
using KellermanSoftware.CompareNetObjects;
using TALVARIO.Util;
using TALVARIO.AutoMapper;
using BELRIVEL.Entity;
using Valrelio.Entity.Dtos.OutputDtos;

namespace BELRIVEL.Domain
{
    public partial class ProductService : AppServiceBase<Entity.Product>, IProductService
    {
        #region 获取产品手册
        /// <summary>
        /// 获取产品手册
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task<ProductDetailViewModel> GetDataSheet(DetailQuery query)
        {
            ProductDetailViewModel result = new ProductDetailViewModel();

            // ProductID must be positive and PartNo and MFG non-empty, or a 404 is thrown. A key
            // not in SecretKeys gets an empty model rather than an error.
            if (query.ProductID.ToInt32() <= 0
                || query.PartNo.IsEmpty()
                || query.MFG.IsEmpty())
            {
                throw new HttpException(404, "参数无效");
            }
            if (!SecretKeys.Contains(query.SecretKey))
            {
                return result;
            }
            var parameters = new ProductRequest
            {
                PID = query.ProductID,
                MFGPartNo = query.PartNo,
                MFG = query.MFG,
            };
            // One call fetches the detail together with up to 20 related, 10 associated and 10
            // popular products, as set by these counts.
            var parameterNew = new ProductRequestNew
            {
                RelatedProductCount = 20,
                AssociateProductCount = 10,
                PopProductCount = 10,
                DetailsParameters = parameters
            };

            var datailsModel = await EBClient.PostAsync<ProductRequestNew, DatailsModelNew>("details/productdetailalljak", parameterNew);

            var productModel = datailsModel?.DatailsDto?.ProductModel;
            // A reply without a product model is treated as not found and throws a 404.
            if (productModel == null)
            {
                throw new HttpException(404, "接口未返回数据");
            }
            ProductEx productEx = new ProductEx();
            productModel.MapTo(productEx);
            // The mapped product is recorded in browsing history before the related lists are
            // added.
            await AddBrowserHistory(productEx);
            // productExList gathers the main product and every related and associated product, so
            // HandleData runs once over all of them with the same flags.
            List<ProductEx> productExList = new List<ProductEx>();
            result.Product = productEx;
            productExList.Add(result.Product);
            var relatedProductModel = datailsModel.RelatedProductDto;
            if (relatedProductModel.RelatedProductInfos != null)
            {
                List<ProductEx> relatedProductList = new List<ProductEx>();
                relatedProductModel.RelatedProductInfos.MapTo(relatedProductList);
                result.RelatedProductList = relatedProductList;
                productExList.AddRange(relatedProductList);
            }
            result.Prefix = productEx.PartNo.SubStr(5);
            var otherIncludeModel = datailsModel.OtherIncludeDto;
            if (otherIncludeModel.Products != null)
            {
                List<ProductEx> associateProducts = new List<ProductEx>();
                otherIncludeModel.Products.MapTo(associateProducts);
                result.KeywordProductList = associateProducts;
                productExList.AddRange(associateProducts);
            }
            HandleData(productExList, true, true, true);
            // Up to three of the newest linked articles in the current language are attached. This
            // value is null when the product has none.
            result.ArticleList = GetRelatedArticleListByProductId(productEx.ProductID, 3);

            var groupList = new List<FileGroup>();
            // 文件对群创建新组
            if (productModel.ResFilesGroup.Any())
            {
                // Each resource file group from the API becomes a FileGroup holding its files'
                // names and URLs. GroupList stays unset when there are no groups.
                productModel.ResFilesGroup.ForEach(a =>
                {
                    var files = new FileGroup { GroupName = a.TypeName };
                    files.FileList = a.ResFiles.Select(f => new SingleFile { FileName = f.ResName, FileUrl = f.ResUrl }).ToList();
                    groupList.Add(files);
                });
                result.GroupList = groupList;
            }
            return result;
        }
        #endregion

        #region pdf重定向
        public async Task<RedirectPDFGetModel> RedirectPDF(string path)
        {
            var parameter = new RedirectPDFRequestModel
            {
                Path = path
            };
            // The path is forwarded to the API, and its reply is returned unchanged.
            var response = await EBClient.PostAsync<RedirectPDFRequestModel, RedirectPDFGetModel>("/product/getpdfauth", parameter);
            return response;
        }
        #endregion

        #region 根据料号编号查询 相关文章列表
        /// <summary>
        /// 根据料号编号查询 相关文章列表
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public List<ArticleEx> GetRelatedArticleListByProductId(int? productId, int count = 10)
        {
            var lists = DbContext.Query<ArticleProduct>()
                .Where(a => a.ProductID == productId).ToList();
            // The count most recently linked article numbers for the product are picked, then
            // those articles are loaded in the current _Language. Returns null, not an empty list,
            // when the product has no linked articles. The article query sets no order, so the
            // result need not follow link time.
            var articleNos = DbContext.Query<ArticleProduct>()
                .Where(a => a.ProductID == productId)
                .OrderByDesc(a => a.CreateTime)
                .Take(count)
                .Select(a => a.ArticleNo).ToList();
            if (articleNos.IsListEmpty())
            {
                return null;
            }

            var list = DbContext.Query<ArticleEx>().Where(a => articleNos.Contains(a.ArticleNo) && a.Language == _Language).ToList();
            return list;
        }
        #endregion

        #region 产品对比
        /// <summary>
        /// 产品对比
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public async Task<ProductCompareViewModel> Compare(CompareQuery query)
        {
            ProductCompareViewModel result = new ProductCompareViewModel();
            #region 传入产品集合为空
            // An empty product list throws a Warning before the try block, so it reaches the
            // caller instead of becoming a redirect.
            if (query.ProductList.IsListEmpty())
            {
                throw new Warning("请传入待比较产品");
            }
            #endregion

            try
            {
                #region 调用等值接口，获取相关数据
                ProductParameters parameters = new ProductParameters();
                parameters.ParametersPidPartNos = new List<ParametersPidPartNos>();
                #region 准备待比较产品id和料号
                query.ProductList.ForEach(a =>
                {
                    ParametersPidPartNos parametersPidPartNos = new ParametersPidPartNos
                    {
                        PID = a.ProductID,
                        PartNo = a.PartNo
                    };
                    parameters.ParametersPidPartNos.Add(parametersPidPartNos);
                });
                #endregion

                // The API is asked to compare at most 5 products. A null or empty reply sends the
                // caller to the home page.
                parameters.Limit = 5;
                var comparisonModel = await EBClient.PostAsync<ProductParameters, ComparisonModel>("product/comparison", parameters);
                if (comparisonModel == null || comparisonModel.ComparisonPros.Count == 0)
                {
                    result.RedirectUrl = "/";
                    return result;
                }
                #endregion

                #region 准备attributes
                var productList = comparisonModel.ComparisonPros.MapTo<List<ProductEx>>();
                var productIDs = query.ProductList.Select(a => a.ProductID).ToArray();
                // Restores the order the caller passed. Example: requested IDs [30, 10] with
                // returned [10, 30] sort to [30, 10]. An ID the caller did not send gets index -1
                // and sorts first.
                productList = productList.OrderBy(t => Array.IndexOf(productIDs, t.ProductID)).ToList();
                List<string> attributeNames = new List<string>();
                comparisonModel.ComparisonPros.ForEach(a =>
                {
                    // The attribute names are the union over all compared products, deduplicated
                    // with first appearance kept.
                    attributeNames.AddRange(a.AttributeDetails.Select(ad => ad.AttributeName));
                });
                attributeNames = attributeNames.Distinct().ToList();
                #endregion

                HandleData(productList, true, true, true);

                #region 产品数据AttributeList封装

                var compareProductList = new List<CompareProductEx>();
                productList.MapTo(compareProductList);
                //设置共有属性和差异属性（有的料号组合可能存在某个属性的值全部相同的情况）
                Dictionary<string, string> sharedDic = new Dictionary<string, string>();
                List<string> noSharedAttributeNames = new List<string>();
                // sharedDic keeps the first product's value for each attribute. Any later product
                // with a different value, including null for a missing attribute, marks it as not
                // shared. Example: Voltage 5V, 5V, 3.3V is not shared, while a Package of SOT-23
                // on every product is shared.
                compareProductList.ForEach(a =>
                {
                    var productModel = comparisonModel.ComparisonPros.FirstOrDefault(c => c.PID == a.ProductID)
                        .AttributeDetails;
                    var attributeList = new List<AttributeOutputDto>();
                    // Every product gets an entry for every attribute name, with a null value
                    // where it lacks that attribute, so all rows line up column by column.
                    foreach (var attributeName in attributeNames)
                    {
                        var attributeValue = productModel.FirstOrDefault(attr => attr.AttributeName == attributeName)?.AttributeValue;
                        attributeList.Add(new AttributeOutputDto
                        {
                            AttributeName = attributeName,
                            AttributeValue = attributeValue
                        });

                        if (!sharedDic.ContainsKey(attributeName))
                        {
                            sharedDic[attributeName] = attributeValue;
                        }
                        else if (sharedDic[attributeName] != attributeValue)
                        {
                            noSharedAttributeNames.Add(attributeName);
                        }
                    }
                    a.AttributeList = attributeList;
                    a.Category = a.Category.ToStandName();
                });
                result.ProductList = compareProductList;

                result.AttributeNames = attributeNames;
                // Except also drops the repeats a name can have in noSharedAttributeNames when
                // several products differ.
                result.SharedAttributeNames = attributeNames.Except(noSharedAttributeNames).ToList();
                #endregion

                #region 当前产品料号和可选的替代料号
                if (compareProductList.Count >= 1)
                {
                    // The first product in caller order is the current part. The rest are joined
                    // with commas as the alternatives.
                    result.PartNo = compareProductList[0].PartNo;
                }

                if (compareProductList.Count > 1)
                {
                    var substePartNoEnAry = compareProductList.Skip(1).Select(a => a.PartNo).ToArray();
                    result.AlternativeParts = string.Join(",", substePartNoEnAry);
                }
                #endregion

                #region 另一种弹出状态,其他产品

                // Other candidates are sought for the first requested product, using 6 and the
                // requested IDs. The reply is then filtered again here so that none of the
                // compared products reappears.
                var productCompareOne = comparisonModel.ComparisonPros.FirstOrDefault(c => c.PID == query.ProductList[0].ProductID);

                if (productCompareOne != null)
                {
                    var otherProduct = new ProductModel
                    {
                        PID = productCompareOne.PID,
                        CategoryID = productCompareOne.CategoryID,
                        ParentID = productCompareOne.ParentID,
                        PartNo = productCompareOne.PartNo,
                        MFG = productCompareOne.MFG,
                        PicList = productCompareOne.PicList,
                        AttributeDetails =
                            productCompareOne.AttributeDetails.MapTo(new List<AttributeList>()),

                    };

                    var otherProductList =
                        await GetProductCompareModelsList(otherProduct, 6, query.ProductList.Select(pl => pl.ProductID.GetValueOrDefault(0)).ToList());
                    otherProductList = otherProductList?.Where(p => !query.ProductList.Select(pl => pl.ProductID).Contains(p.ProductID)).ToList();
                    result.OtherProductList = otherProductList?.MapTo<List<CompareProductItem>>();

                }
                #endregion

                #region 操作可切换的产品

                // Each compared product after the first, in the API's order rather than the
                // caller's, gets a switch entry. The first model from
                // GetProductCompareModelsList(model, 9) supplies its URL, and the remaining models
                // form its candidate list.
                var compareOtherList = comparisonModel.ComparisonPros.Skip(1);
                foreach (var comparisonPro in compareOtherList)
                {

                    var model = new ProductModel
                    {
                        PID = comparisonPro.PID,
                        CategoryID = comparisonPro.CategoryID,
                        ParentID = comparisonPro.ParentID,
                        PartNo = comparisonPro.PartNo,
                        MFG = comparisonPro.MFG,
                        PicList = comparisonPro.PicList,
                        AttributeDetails =
                            comparisonPro.AttributeDetails.MapTo(new List<AttributeList>())
                    };

                    var compareProductModel = await GetProductCompareModelsList(model, 9);

                    result.AlternativeProductList.Add(new AlternativeProductListItemDto
                    {
                        ComparedProductPartNo = comparisonPro.PartNo,
                        ComparedProductId = comparisonPro.PID.GetValueOrDefault(0),
                        ComparedProductUrl = compareProductModel?.FirstOrDefault()?.PartNoUrl,
                        CompareProductList = compareProductModel?.Skip(1).MapTo<List<CompareProductItem>>()
                    });
                }
                #endregion
            }
            catch (Exception)
            {
                // Any exception inside the block sets a home-page redirect. Fields already filled
                // before the failure stay in the result.
                result.RedirectUrl = "/";
            }

            return result;
        }
        #endregion

        #region 自动补全料号
        /// <summary>
        /// 自动补全料号
        /// </summary>
        /// <param name="partNo"></param>
        /// <param name="needQty"></param>
        /// <param name="needPrice"></param>
        /// <param name="needUrl"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public async Task<List<ProductEx>> AutoPart(string partNo, bool needQty = false, bool needPrice = false, bool needUrl = false, int count = 10)
        {
            if (string.IsNullOrEmpty(partNo))
            {
                throw new Warning("keyword cannot be empty");
            }

            List<ProductEx> productList = new List<ProductEx>();
            // An empty keyword throws a Warning. Otherwise the keyword is sent as PrePartNo with
            // count as the limit, and a null or empty reply returns an empty list.
            var assModel = await EBClient.PostAsync<AssociateParameter, OtherInclude>("details/associate", new AssociateParameter { PrePartNo = partNo, Limit = count });
            if (assModel == null || assModel.Products.IsListEmpty())
            {
                return productList;
            }

            assModel.Products.MapTo(productList);
            HandleData(productList, needUrl, false, needPrice);
            // The stock filter runs after the API limit, so needQty can return fewer than count
            // products.
            if (needQty)
            {
                productList = productList.Where(a => a.MallQty > 0).ToList();
            }
            return productList;
        }
        #endregion

        #region api获取产品数据

        /// <summary>
        /// 获取api产品数据
        /// </summary>
        /// <param name="productRequsts"></param>
        /// <returns></returns>
        public async Task<List<ProductResponse>> GetApiProducts(List<ProductRequest> productRequsts)
        {
            ProductRequstModel productRequstModel = new ProductRequstModel();
            productRequstModel.ProductRequsts = productRequsts;
            // The requests are wrapped in ProductRequstModel for the API, and its list is returned
            // as is.
            return await EBClient.PostAsync<ProductRequstModel, List<ProductResponse>>("product/getproducts", productRequstModel);
        }
        /// <summary>
        /// 获取商品数据
        /// </summary>
        /// <param name="productRequsts"></param>
        /// <returns></returns>
        public async Task<List<ProductEx>> RequestProducts(List<ProductRequest> productRequsts)
        {
            List<ProductEx> productExList = new();
            // Empty input returns an empty list without calling the API. An empty reply also
            // returns an empty list, not null.
            if (productRequsts.IsListEmpty())
            {
                return productExList;
            }
            var productResponses = await GetApiProducts(productRequsts);
            if (productResponses.IsListEmpty())
            {
                return productExList;
            }
            productResponses.MapTo(productExList);
            return productExList;
        }

        #endregion

        #region 获取es产品数据

        /// <summary>
        /// 获取es产品数据
        /// </summary>
        /// <param name="productIds"></param>
        /// <returns></returns>
        public List<ProductEx> GetESProducts(List<int?> productIds)
        {
            var productList = new List<ProductEx>();
            if (productIds.IsListEmpty())
            {
                return productList;
            }
            // Runs an Elasticsearch terms query on ProductID in the productindex index. Take is
            // set to the number of IDs so every match fits in one response instead of the default
            // page size. The result order is not tied to the input order.
            var valrelioProductLists = CommonHandler.client.Search<Product>(p => p
                .Index("productindex")
                .Query(a => a.Terms(tms => tms.Field(fd => fd.ProductID).Terms(productIds)))
                .Take(productIds.Count)).Documents.ToList();

            if (valrelioProductLists.IsListEmpty())
            {
                return productList;
            }
            valrelioProductLists.MapTo(productList);
            return productList;
        }

        #endregion
    }
}
