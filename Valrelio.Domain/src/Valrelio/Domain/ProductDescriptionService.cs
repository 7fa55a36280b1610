/*
 * Keeps product descriptions, a queue of product IDs whose descriptions need updating, and a
 * keyword table whose entries are turned into links inside descriptions. Single saves, Excel
 * imports and UpdateDescriptionAndReplaceKeywords all pass each description through
 * ReplaceProductDescriptionKeyword before writing it. That method mutates the Description in
 * place: it splits off an FAQ tail, loads keywords from Redis or the database, and wraps the first
 * space-bounded match of each keyword in an anchor. Inserting a new single description, and every
 * row of an Excel import, also queues an uncommitted product-detail URL in GoogleIndexApiUrl,
 * after deleting stored rows with the same URL.
 */
using Chloe;
using Valrelio.Entity;
using Valrelio.Entity.Dtos.OutputDtos;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using static Valrelio.Util.ConstHelper;

namespace Valrelio.Domain
{
    public class ProductDescriptionService : AppServiceBase<ProductDescription>, IProductDescriptionService
    {
        /// <summary>
        /// Supplies the site domain that prefixes queued index URLs; it is a settable property, so
        /// save and import throw a null reference if it was never assigned.
        /// </summary>
        public CommonService commonService { get; set; }
        /// <summary>
        /// Filters by substring match on PartNo when one is given and orders newest first by
        /// CreateTime.
        /// </summary>
        public PageResult<ProductDescription> GetProductDescriptionPageList(ProductDescriptionQuery query)
        {
            var data = DbContext.Query<ProductDescription>();

            if (!String.IsNullOrEmpty(query.PartNo))
            {
                data = data.Where(a => a.PartNo.Contains(query.PartNo));
            }

            data = data.OrderByDesc(a => a.CreateTime);

            return data.ToPageList(query, false).MapTo<PageResult<ProductDescription>>();
        }
        /// <summary>
        /// Looks the record up by ProductID rather than by a separate key; a null id and a missing
        /// row both raise a Warning instead of returning null.
        /// </summary>
        public ProductDescription GetProductDescription(int? id)
        {
            if (!id.HasValue)
            {
                throw new Warning("未获取产品ID");
            }

            var result = DbContext.Query<ProductDescription>().FirstOrDefault(a => a.ProductID == id);

            if (result == null)
            {
                throw new Warning("未查询到记录");
            }

            return result;
        }

        public async Task<string> SaveProductDescription(ProductDescription model)
        {
            if (model == null)
            {
                throw new Warning("没有需要保存的对象");
            }

            // The stored row is fetched before keyword replacement, which only changes
            // model.Description, so the existence check is not affected by it.
            var orginal = DbContext.Query<ProductDescription>().FirstOrDefault(s => s.ProductID == model.ProductID);

            // Runs before both branches so that update and insert both store the linked text.
            await ReplaceProductDescriptionKeyword(model);

            if (orginal != null)
            {
                DbContext.TrackEntity(orginal);
                // Copies the incoming model onto the tracked stored row. This branch returns
                // early, so updates queue no index URL.
                model.MapTo(orginal);

                DbContext.Update(orginal);

                return "该产品已存在，更新成功";
            }

            model.CreateTime = DateTime.Now;

            DbContext.Insert(model);

            // A minimal Product built from MFG, ProductID and PartNo is enough input for
            // UrlHandler to derive the detail-page path.
            var product = new Product()
            {
                MFG = model.MFG,
                ProductID = model.ProductID,
                PartNo = model.PartNo,
            };

            // TrimEnd strips trailing slashes from the domain, so joining it with a path that
            // starts with '/' does not give a double slash.
            var googleIndexApiUrl = new GoogleIndexApiUrl()
            {
                CreatorID = _CurrentUser.UserID,
                IsCommited = false,
                Url = commonService.GetDomain().TrimEnd('/') + UrlHandler.GetUrl(product, LinkLocation.ProductDetail),
                CreateTime = DateTime.Now
            };
            // Deleting every row with the same URL before inserting leaves one fresh uncommitted
            // row for that URL.
            DbContext.Delete<GoogleIndexApiUrl>(g => g.Url == googleIndexApiUrl.Url);
            DbContext.Insert(googleIndexApiUrl);

            return "保存成功";
        }

        /// <summary>
        /// Deletes by ProductID and returns the success text even when no row matched.
        /// </summary>
        public string DeleteProductDescription(int? id)
        {
            if (!id.HasValue)
            {
                throw new Warning("未获取要删除的记录ID");
            }

            DbContext.Delete<ProductDescription>(a => a.ProductID == id);

            return "删除成功";
        }

        /// <summary>
        /// Reads only the first file of the current request form and parses its "Sheet1". With no
        /// file, nothing is written, yet the success text is still returned.
        /// </summary>
        public string BatchImportProductDescription()
        {
            var files = TALVARIO.Util.HttpContextBase.Current.Request.Form.Files;
            
            if (files.Count > 0 && files[0] != null)
            {
                var list = new List<ProductDescription>();
                using Stream stream  = files[0].OpenReadStream();
                var data = stream.ParseExcelToList<ProductDescription>("Sheet1");

                // The 500-row limit is checked before any database work, so an oversize sheet
                // changes nothing.
                if (data.Count > 500)
                {
                    throw new Warning("上传总数不能超过500条！");
                }


                var importListIds = data.Select(p => p.ProductID).ToList();

                // One query loads every stored row for the imported IDs, so the loop below matches
                // rows in memory instead of querying once per row.
                var oldList = DbContext.Query<ProductDescription>(s => importListIds.Contains(s.ProductID)).ToList();

                var newList = new List<ProductDescription>();

                var googleIndexApiUrls = new List<GoogleIndexApiUrl>();
                data.ForEach(a =>
                {
                    var original = oldList.FirstOrDefault(b => b.ProductID == a.ProductID);

                    // The List.ForEach lambda is synchronous and cannot await, so Task.WaitAll
                    // blocks until this row's Description has been relinked.
                    Task.WaitAll(new Task[] { ReplaceProductDescriptionKeyword(a) });

                    // A stored row gets the four sheet fields and a new CreateTime. A ProductID
                    // repeated in the sheet with no stored row is added to newList, and so
                    // inserted, once per occurrence.
                    if (original != null)
                    {
                        DbContext.TrackEntity(original);

                        original.ProductID = a.ProductID;

                        original.PartNo = a.PartNo;

                        original.MFG = a.MFG;

                        original.Description = a.Description;

                        original.CreateTime = DateTime.Now;

                        DbContext.Update(original);
                    }
                    else
                    {
                        a.CreateTime = DateTime.Now;
                        newList.Add(a);
                    }

                    
                    // Unlike the single save, every imported row, whether updated or new, queues
                    // an index URL.
                    var product = new Product()
                    {
                        MFG = a.MFG,
                        ProductID = a.ProductID,
                        PartNo = a.PartNo,
                    };
                    googleIndexApiUrls.Add(new GoogleIndexApiUrl()
                    {
                        CreatorID = _CurrentUser.UserID,
                        IsCommited = false,
                        Url = commonService.GetDomain().TrimEnd('/') + UrlHandler.GetUrl(product, LinkLocation.ProductDetail),
                        CreateTime = DateTime.Now
                    });

                });


                if (!newList.IsListEmpty())
                {
                    DbContext.InsertRange(newList);
                }

                if (!googleIndexApiUrls.IsListEmpty())
                {
                    // Stored rows for all queued URLs are removed in one delete, then the whole
                    // batch is inserted in one call.
                    var updateUrls = googleIndexApiUrls.Select(g => g.Url).ToList();
                    DbContext.Delete<GoogleIndexApiUrl>(g => updateUrls.Contains(g.Url));
                    DbContext.InsertRange(googleIndexApiUrls);
                }

            }

            return "导入成功";
        }


        public async Task<string> UpdateDescriptionAndReplaceKeywords(List<int> productIds)
        {
            // A null ProductID is compared as 0, so a 0 in productIds also selects rows with no
            // ProductID.
            var list = await DbContext.Query<ProductDescription>().Where(p => productIds.Contains(p.ProductID.GetValueOrDefault(0))).ToListAsync();

            // Every description is relinked before any write, so the update loop only persists
            // text that is already final.
            foreach (var item in list)
            {
                await ReplaceProductDescriptionKeyword(item);
            }

            foreach (var productDescription in list)
            {
                // CreateTime is reset on each update, which moves these rows to the top of the
                // newest-first page list.
                productDescription.CreateTime= DateTime.Now;
                await DbContext.UpdateAsync(productDescription);
            }

            return "更新成功";
        }

        public async Task<string> UploadNeedUpdateDescProductIds(IFormFile file)
        {
            if (file != null)
            {
                var importList = new List<ProductDescriptionNeedUpdateDto>();
                await using Stream fileStream = file.OpenReadStream();

                importList = fileStream.ParseExcelToList<ProductDescriptionNeedUpdateDto>("Sheet1");

                // Files with more than 10000 rows are rejected before any lookup or insert.
                if (importList.Count > 10000)
                {
                    throw new Warning("上传的数据不能超过一万条");
                }

                var productIds = importList.Select(x => x.ProductId).Distinct().ToList();

                var existProductIds = await DbContext.Query<ProductDescriptionNeedUpdate>().Where(p => productIds.Contains(p.ProductId)).Select(p => p.ProductId).Distinct().ToListAsync();

                // Drops IDs already queued and keeps the first row per ProductId, so one upload
                // adds each product to the queue at most once. For example, rows 5, 5, 7 with 7
                // already stored insert just 5.
                importList = importList.Where(p => !existProductIds.Contains(p.ProductId)).DistinctBy(p => p.ProductId).ToList();

                var newList = new List<ProductDescriptionNeedUpdate>();
                importList.ForEach(a =>
                {
                    // New queue entries start in the NotUpdate state with a fresh Guid key.
                    newList.Add(new ProductDescriptionNeedUpdate()
                    {
                        Id = Guid.NewGuid(),
                        ProductId = a.ProductId,
                        State = AIProductDescriptionEnum.NotUpdate.ToInt(),
                        CreateTime = DateTime.Now
                    });
                });

                if (!newList.IsListEmpty())
                {
                   await  DbContext.InsertRangeAsync(newList);
                }

                return "上传成功";
            }

            return "未接收到上传文件";


        }

        /// <summary>
        /// Each filter is applied only when its parameter has a value, and results are ordered
        /// newest first.
        /// </summary>
        public async Task<PageResult<ProductDescriptionNeedUpdateDto>> GetProductDescriptionNeedUpdatePage(ProductDescriptionNeedUpdateQueryParam param)
        {

            var result = (DbContext.Query<ProductDescriptionNeedUpdate>()
                .WhereIf(param.ProductId.HasValue, p => p.ProductId == param.ProductId)
                .WhereIf(param.State.HasValue, p => p.State == param.State)
                .OrderByDesc(p => p.CreateTime));

            return (await result.ToPageListAsync(param)).MapTo<PageResult<ProductDescriptionNeedUpdateDto>>();
        }

        /// <summary>
        /// Reports failure text when no row matched. The catch rethrows the original exception
        /// unchanged.
        /// </summary>
        public async Task<ActionResult<string>> DelProductDescriptionNeedUpdate(List<Guid> ids)
        {
            try
            {
                var result = await DbContext.DeleteAsync<ProductDescriptionNeedUpdate>(p => ids.Contains(p.Id));

                if (result>0)
                {
                    return "删除成功！";
                }
                return "删除失败！";

            }
            catch (Exception)
            {

                throw;
            }
        }


        private async Task ReplaceProductDescriptionKeyword(ProductDescription productDescriptions)
        {
            // HtmlDecode may return null, and ?? "" covers that. An empty description leaves the
            // model untouched.
            string description = System.Web.HttpUtility.HtmlDecode(productDescriptions.Description) ?? "";

            if (description.IsNullOrEmpty())
            {
                return;
            }

            var faq = string.Empty;
            // The Contains check is case-sensitive, so the ignore-case IndexOf is sure to find a
            // marker. Everything from that marker onward is set aside, kept out of linking and
            // appended back unchanged.
            if (description.Contains("<p><strong>FAQs"))
            {
                faq = description.Substring(description.IndexOf("<p><strong>FAQs", StringComparison.CurrentCultureIgnoreCase));
                description = description.Substring(0, description.IndexOf("<p><strong>FAQs", StringComparison.CurrentCultureIgnoreCase));
            }

            // The keyword list is cached for 10 minutes; a missing or empty cached list is
            // reloaded from the database and written back.
            var productDescriptionKeywords = await RedisHelper.GetAsync<List<ProductDescriptionKeyword>>("ProductDescriptionKeyword");
            if (productDescriptionKeywords.IsNullOrEmpty())
            {
                productDescriptionKeywords = await DbContext.Query<ProductDescriptionKeyword>().ToListAsync();
                await RedisHelper.SetAsync("ProductDescriptionKeyword", productDescriptionKeywords, expireSeconds: TimeSpan.FromMinutes(10));
            }

            // Keywords only match when surrounded by single spaces, so a keyword at the very start
            // or end of the text, or next to punctuation, is not linked.
            string pattern = " {0} ";
            // The anchor is padded with spaces to restore the two spaces the match consumes.
            string urlElement = $" <a href='{{0}}'>{{1}}</a> ";
            // Escapes regex metacharacters so keywords match literally; for example "C++" becomes
            // "C\+\+".
            Regex keywordRegex = new Regex(@"[\+\-\(\)\{\}\$\*\\\.\?\[\]\|\^]");

            // ToList runs this filter against the text as it was before any replacement, and only
            // then does ForEach start changing it.
            productDescriptionKeywords.Where(pdk =>
            {
                var keyword = keywordRegex.Replace(pdk.Keyword, match => "\\" + match.Value);
                return Regex.IsMatch(description, string.Format(pattern, keyword), RegexOptions.IgnoreCase);
            })
            .ToList()
            .ForEach(k =>
            {
                var keyword = keywordRegex.Replace(k.Keyword, match => "\\" + match.Value);

                Regex replaceReg = new Regex(string.Format(pattern, keyword), RegexOptions.IgnoreCase);
                var replaceElement = string.Format(urlElement, k.RelatedUrl, k.Keyword);
                // Skips a keyword whose exact anchor is already present, so rerunning does not add
                // a second link. Replacing with a count of 1 links only the first occurrence, and
                // the link text uses the keyword's stored casing.
                if (!description.Contains(replaceElement))
                {
                    description = replaceReg.Replace(description, m => replaceElement, 1);
                }
            });

            // The linked text plus the FAQ tail is stored in decoded form.
            productDescriptions.Description = description + faq;
        }


        public async Task<string> UploadProductDescriptionKeywords(IFormFile file)
        {
            if (file != null)
            {
                var importList = new List<AddProductDescriptionKeywordViewModel>();
                await using Stream fileStream = file.OpenReadStream();

                importList = fileStream.ParseExcelToList<AddProductDescriptionKeywordViewModel>("Sheet1");

                // Sheets over 1000 rows are rejected before anything is written.
                if (importList.Count > 1000)
                {
                    throw new Warning("上传的数据不能超过1000条");
                }

                // 上传的搜索关键词列表
                var keywordList = importList.Select(x => x.Keyword).Distinct().ToList();

                // 数据库中已经存在的相关关键词
                var existDescKeywords = await DbContext
                    .Query<ProductDescriptionKeyword>().Where(p => keywordList.Contains(p.Keyword)).Distinct().ToListAsync();

                // Each stored keyword takes RelatedUrl and Weight from the first sheet row with
                // that keyword. Nothing here clears the cached keyword list, so linking may use
                // the old values until the cache expires.
                foreach (var item in existDescKeywords)
                {
                    var viewModel = importList.FirstOrDefault(i => i.Keyword == item.Keyword);
                    item.RelatedUrl = viewModel?.RelatedUrl ?? "";
                    item.Weight = viewModel?.Weight ?? 0;
                    await DbContext.UpdateAsync(item.MapTo<ProductDescriptionKeyword>());

                }

                var existKeywords = existDescKeywords.Select(e => e.Keyword).ToList();

                // The remaining rows are inserted as new keywords; repeats of a new keyword within
                // the sheet are not merged, so each one becomes its own row.
                importList = importList.Where(p => !existKeywords.Contains(p.Keyword)).ToList();

                var newList = importList.Select(a => new ProductDescriptionKeyword()
                {
                    Id = Guid.NewGuid(),
                    Keyword = a.Keyword,
                    RelatedUrl = a.RelatedUrl,
                    Weight = a.Weight,
                    CreateTime = DateTime.Now
                }).ToList();


                if (!newList.IsListEmpty())
                {
                    await DbContext.InsertRangeAsync(newList);
                }

                return "上传成功";
            }

            return "未接收到上传文件";
        }

        /// <summary>
        /// Each filter applies only when its value is set. EndTime is exclusive, and results are
        /// ordered by Weight, highest first.
        /// </summary>
        public async Task<PageResult<ProductDescriptionKeywordPageListItemDto>> ProductDescriptionKeywordPage(ProductDescriptionKeywordQueryViewModel viewModel)
        {
            var result = (DbContext.Query<ProductDescriptionKeyword>()
                .WhereIfNotNull(viewModel.Keyword, p => p.Keyword.Contains(viewModel.Keyword))
                .WhereIfNotNull(viewModel.RelatedUrl, p => p.RelatedUrl.Contains(viewModel.RelatedUrl))
                .WhereIfNotNull(viewModel.Weight, p => p.Weight == viewModel.Weight)
                .WhereIfNotNull(viewModel.StartTime, p => p.CreateTime >= viewModel.StartTime).WhereIfNotNull(viewModel.EndTime, p => p.CreateTime < viewModel.EndTime)
                .OrderByDesc(p => p.Weight));

            return (await result.ToPageListAsync(viewModel)).MapTo<PageList<ProductDescriptionKeyword>, PageResult<ProductDescriptionKeywordPageListItemDto>>(new PageResult<ProductDescriptionKeywordPageListItemDto>());
        }


        /// <summary>
        /// Any failure during mapping or insert is caught and reported as failure text instead of
        /// being thrown.
        /// </summary>
        public async Task<string> AddProductDescriptionKeyword(AddProductDescriptionKeywordViewModel viewModel)
        {
            try
            {
                var keywordModel = viewModel.MapTo<ProductDescriptionKeyword>();

                keywordModel.Id = Guid.NewGuid();

                keywordModel.CreateTime = DateTime.Now;

                await DbContext.InsertAsync(keywordModel);

                return "添加成功";
            }
            catch (Exception)
            {
                return "添加失败";
            }
        }

        /// <summary>
        /// Returns the success text even when no id matched; only an exception gives the failure
        /// text.
        /// </summary>
        public async Task<string> DeleteProductDescriptionKeywords(List<Guid> ids)
        {
            try
            {

                await DbContext.DeleteAsync<ProductDescriptionKeyword>(p => ids.Contains(p.Id));

                return "删除成功";

            }
            catch (Exception)
            {
                return "删除失败";
            }
        }
    }


}
