/*
 * Implements admin upkeep of promotions and the products attached to them, plus a storefront view
 * of the promotions running now. Promotion rows are keyed by PID and promotion-product rows by
 * DID, and each promotion-product row points to its promotion through PID. Both
 * GetPromotionProductList and GetPromotionSearchResult read PromotionProduct rows, fetch product
 * data for their ProductIDs through _productService, run its HandleData on that data, and copy
 * fields from it onto their results. Save and delete methods return a fixed message on success and
 * throw Warning when input is rejected.
 */
using System;
using System.Linq;
using TALVARIO.DB;
using TALVARIO.Util;
using Valrelio.Entity;
using System.Collections.Generic;
using TALVARIO.AutoMapper;
using System.Threading.Tasks;

namespace Valrelio.Domain
{
    public class PromotionService : AppServiceBase<Promotion>, IPromotionService
    {
        /// <summary>
        /// Product lookups go through this property, and no code here checks it for null, so it
        /// must be set before GetPromotionProductList or GetPromotionSearchResult runs.
        /// </summary>
        public ProductService _productService { get; set; }

        #region 促销活动


        /// <summary>
        /// 获取活动列表
        /// </summary>
        /// <returns></returns>
        public PageResult<Promotion> GetPromotionList(PromotionQuery query)
        {
            // The query is built step by step: each optional filter is added with Where before
            // ordering and paging run.
            var sql = DbContext.Query<Promotion>();

            #region 条件
            //活动名称
            if (!string.IsNullOrEmpty(query.ActivityName))
            {
                // A substring match, so a search for "Sale" also finds "Summer Sale 2".
                sql = sql.Where(s => s.ActivityName.Contains(query.ActivityName));
            }
            #endregion

            //创建时间倒排
            sql = sql.OrderByDesc(s => s.CreateTime);

            var result = sql.ToPageList(query);

            //组转-开始结束时间
            result.ResultList.ForEach(s => { s.StartEndTime = s.EffectiveTime + " 至 " + s.ExpirationTime; });

            var pageResult = new PageResult<Promotion>();

            // The paged result is mapped into a new PageResult<Promotion>, which is what callers
            // receive.
            result.MapTo(pageResult);

            return pageResult;
        }

        /// <summary>
        /// 获取详情
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public Promotion GetDetail(int? pId)
        {
            // Returns null when no promotion has this PID, including when pId is null.
            return DbContext.Query<Promotion>().FirstOrDefault(s => s.PID == pId);
        }

        /// <summary>
        /// 保存活动
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public string SavePromotion(Promotion param)
        {
            if (param == null)
                throw new Warning("没有保存的条目");

            if (!param.EffectiveTime.HasValue)
                throw new Warning("生效日期是必填项");

            if (!param.ExpirationTime.HasValue)
                throw new Warning("过期日期是必填项");

            // Equal dates would also fail the next check; testing them first gives that case its
            // own message.
            if (param.EffectiveTime == param.ExpirationTime)
                throw new Warning("生效日期与过期日期不可相同");

            // After the equality check, this rejects any effective time later than the expiration
            // time.
            if (param.EffectiveTime >= param.ExpirationTime)
                throw new Warning("生效时间不可小于过期时间");

            //创建
            if (param.PID <= 0)
            {
                param.CreateTime = DateTime.Now;

                this.DbContext.Insert(param);
            }
            //修改
            else
            {
                // Edits load the stored row, and an unknown PID is rejected instead of being
                // inserted.
                var dx = this.DbContext.Query<Promotion>().FirstOrDefault(s => s.PID == param.PID);

                if (dx == null)
                    throw new Warning("无法获取活动信息");

                // Tracking starts before the fields change, and Update then saves dx; PID and
                // CreateTime are not copied from param, so the original creation time stays.
                this.DbContext.TrackEntity(dx);
                dx.ActivityName = param.ActivityName;
                dx.ActivityTag = param.ActivityTag;
                dx.ActivityType = param.ActivityType;
                dx.EffectiveTime = param.EffectiveTime;
                dx.ExpirationTime = param.ExpirationTime;
                dx.MinCharge = param.MinCharge;
                dx.Deduction = param.Deduction;
                dx.IsEnabled = param.IsEnabled;
                dx.Description = param.Description;

                this.DbContext.Update(dx);
            }

            return "保存成功";
        }

        /// <summary>
        /// 删除活动
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public string DelPromotion(int? pId)
        {
            // Only a null id is rejected; an id with no matching promotion passes through and
            // deletes nothing.
            if (!pId.HasValue)
                throw new Warning("没有需删除的条目");

            this.DbContext.Delete<Promotion>(s => s.PID == pId);
            // Product rows linked to the promotion are deleted too, so no PromotionProduct keeps
            // pointing to a missing PID.
            this.DbContext.Delete<PromotionProduct>(s => s.PID == pId);
            return "删除成功";
        }

        /// <summary>
        /// 获取活动产品列表
        /// </summary>
        /// <returns></returns>
        public async Task<PageResult<PromotionProduct>> GetPromotionProductList(PromotionProductQuery query)
        {
            // Every early exit below returns this empty result, not a page of promotion rows.
            var pageResult = new PageResult<PromotionProduct>();

            // A null query, or a PID that converts to zero or less, is rejected before any query
            // runs.
            if (query == null || query.PID.ToInt32() <= 0)
                throw new Warning("未获取到活动ID");

            var sql = this.DbContext.Query<PromotionProduct>().Where(a => a.PID == query.PID);

            // The activity type is filtered only when it converts to a positive number, so 0 or
            // null means any type.
            if (query.ActivityType.ToInt32() > 0)
            {
                sql = sql.Where(a => a.ActivityType == query.ActivityType);
            }

            if (!string.IsNullOrEmpty(query.PartNo))
            {
                // Search text is trimmed before matching, so " A12 " matches part numbers that
                // contain "A12".
                sql = sql.Where(a => a.PartNo.Contains(query.PartNo.Trim()));
            }

            if (!string.IsNullOrEmpty(query.Category))
            {
                sql = sql.Where(a => a.Category.Contains(query.Category.Trim()));
            }

            if (!string.IsNullOrEmpty(query.MFG))
            {
                sql = sql.Where(a => a.MFG.Contains(query.MFG.Trim()));
            }

            sql = sql.OrderByDesc(a => a.CreateTime);

            var pageResult_Ac = await sql.ToPageListAsync(query);

            var promotionProductList = pageResult_Ac.ResultList;

            if (promotionProductList == null)
                return pageResult;

            // Only products on the current page are looked up, so the number of lookups never
            // exceeds the page size.
            var productIds = promotionProductList.Select(a => a.ProductID).ToList();

            var productExList = _productService.GetESProducts(productIds);

            // When no product data is found, the whole page is dropped and an empty result is
            // returned.
            if (productExList.IsListEmpty())
                return pageResult;

            _productService.HandleData(productExList);

            if (!promotionProductList.IsListEmpty())
            {
                foreach (var item in promotionProductList)
                {
                    // Rows with no matching product keep GradsList and PicUrl unset but are still
                    // returned.
                    var product = productExList.FirstOrDefault(s => s.ProductID == item.ProductID);

                    if (product != null)
                    {
                        item.GradsList = product.GradsList;
                        item.PicUrl = product.PicUrl;
                    }
                }
            }

            pageResult_Ac.MapTo(pageResult);

            return pageResult;
        }

        /// <summary>
        /// 获取活动商品详情
        /// </summary>
        /// <param name="dId"></param>
        /// <returns></returns>
        public PromotionProduct GetPromotionProduct(int? dId)
        {
            // Returns null when no promotion-product row has this DID.
            return this.DbContext.Query<PromotionProduct>().FirstOrDefault(s => s.DID == dId);
        }

        /// <summary>
        /// 添加活动产品
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public string AddPromotionProductList(PromotionProductListInputDto dto)
        {
            // An empty ProductList is rejected; ProductIDs already in the promotion are skipped
            // later without an error.
            if (dto.ProductList.Count == 0)
                throw new Warning("没有保存的项");

            var pId = dto.PID;

            //本次添加产品ID集合
            var productIds = dto.ProductList.Select(a => (int?)a.ProductID);

            //已存在的产品ID集合
            var oldProductIds = this.DbContext.Query<PromotionProduct>()
                                              .Where(a => a.PID == pId && productIds.Contains(a.ProductID))
                                              .ToList()
                                              .Select(a => a.ProductID)
                                              .ToList();

            //去除已存在的，获取新的ID集合
            var newIds = productIds.Except(oldProductIds)?.ToList();

            //添加新的产品
            if (!newIds.IsListEmpty())
            {
                // Example: the dto lists products 5, 7 and 9, and 7 is already in the promotion,
                // so newIds is {5, 9} and two rows are inserted.
                dto.ProductList.Where(a => newIds.Contains((int?)a.ProductID)).ToList().ForEach(a =>
                {
                    var model = new PromotionProduct();
                    // PID and CreateTime are set after mapping, so they override whatever the dto
                    // item carried.
                    a.MapTo(model);
                    model.CreateTime = DateTime.Now;
                    model.PID = pId;
                    this.DbContext.Insert(model);
                });
            }

            return "添加成功";
        }

        /// <summary>
        /// 修改活动商品
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public string UpdatePromotionProductList(PromotionProductListInputDto dto)
        {
            // DIDs with no stored row are ignored; when none match, nothing is updated and success
            // is still returned.
            var dbList = this.DbContext.Query<PromotionProduct>().Where(a => dto.DIDs.Contains(a.DID)).ToList();

            dbList.ForEach(a =>
            {
                this.DbContext.TrackEntity(a);
                // Every selected row gets the same ActivityType and Deduction from the dto; all
                // other fields stay as they are.
                a.ActivityType = dto.ActivityType;
                a.Deduction = dto.Deduction;

                this.DbContext.Update(a);
            });

            return "修改成功";
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="dIds"></param>
        public string DelPromotionProduct(int?[] dIds)
        {
            // Null or empty input is rejected; DIDs that do not exist are silently skipped by the
            // delete.
            if (dIds == null || dIds.Count() == 0)
                throw new Warning("没有删除的项");

            this.DbContext.Delete<PromotionProduct>(s => dIds.Contains(s.DID));

            return "删除成功";
        }

        #endregion

        #region 优惠活动前台

        /// <summary>
        /// 获取搜索结果页，优惠活动
        /// </summary>
        /// <returns></returns>
        public PromotionSearchViewModel GetPromotionSearchResult()
        {
            // Every early exit returns this model with PromotionList unset.
            var viewModel = new PromotionSearchViewModel();

            //获取有效的活动列表
            var promotionList = this.DbContext.Query<Promotion>()
                                              .Where(a => a.IsEnabled == true && a.EffectiveTime < DateTime.Now && a.ExpirationTime > DateTime.Now)
                                              .ToList();

            //List<Promotion> 转 List<PromotionEx>
            var promotionExList = new List<PromotionEx>();

            // A promotion counts as active only when it is enabled and the current time falls
            // strictly between its effective and expiration times.
            if (promotionList == null || !promotionList.Any())
                return viewModel;

            promotionList.MapTo(promotionExList);

            var pids = promotionExList.Select(a => a.PID).ToArray();

            //获取当前活动下的所有产品
            var promotionProductList = this.DbContext.Query<PromotionProduct>()
                                                     .Where(a => pids.Contains(a.PID)).ToList();

            // The products of all active promotions are loaded in one query, not one query per
            // promotion.
            if (promotionProductList == null)
                return viewModel;

            var productIds = promotionProductList.Select(a => a.ProductID).ToList();

            var productExList = _productService.GetESProducts(productIds);

            if (productExList.IsListEmpty())
                return viewModel;

            productExList.ForEach(a =>
            {
                // Discount comes from the first promotion-product row with this ProductID, so a
                // product listed in two promotions shows one Deduction in both.
                a.Discount = promotionProductList.FirstOrDefault(p => p.ProductID == a.ProductID)?.Deduction;
            });

            // HandleData runs once, after Discount is set and before the products are shared out
            // among the promotions.
            _productService.HandleData(productExList);

            promotionExList.ForEach(a =>
            {
                var childProductIds = promotionProductList.Where(p => p.PID == a.PID).Select(p => p.ProductID);

                if (childProductIds != null && childProductIds.Any())
                {
                    // The same product objects are shared across promotions; a promotion with no
                    // products keeps ProductList unset.
                    a.ProductList = productExList.Where(p => childProductIds.Contains(p.ProductID)).ToList();
                }
            });

            viewModel.PromotionList = promotionExList;

            return viewModel;
        }

        
        #endregion
    }
}
