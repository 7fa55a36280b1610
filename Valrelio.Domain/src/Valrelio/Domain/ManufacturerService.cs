/*
 * Serves brand data for navigation, the A–Z brand list, admin paging and brand detail pages. All
 * list-style reads come from Redis: the brand list under "AllBrands" and the navigation tree under
 * "BrandCategoryMaps". The detail lookup first checks the redirect table and stops there on a
 * match. Otherwise it calls the remote info/mfgdetails endpoint, following at most one redirect
 * brand. It then adds a description from the TDK tables and the hide flag from the cached brand
 * list, and builds category trees with search links. Flag updates are written to the database and
 * the brand cache is then rebuilt through redisService.
 */
using Chloe;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Valrelio.Domain
{
    /// <summary>
    /// 厂商接口实现
    /// </summary>
    public class ManufacturerService : AppServiceBase<ManufacturerDto>, IManufacturerService
    {
        /// <summary>
        /// In this class it is used only by UpdateManufacturer, to rebuild the brand cache after a
        /// database write.
        /// </summary>
        public RedisService redisService { get; set; }

        /// <summary>
        /// 获取左侧品牌品类导航
        /// </summary>
        /// <returns></returns>
        public List<ManufacturerEx> GetNavigation()
        {
            // An empty list is returned when the navigation key is absent from Redis.
            List<ManufacturerEx> model = new List<ManufacturerEx>();
            //先从缓存中获取
            if (RedisHelper.Exists("BrandCategoryMaps"))
            {
                model = RedisHelper.Get<List<ManufacturerEx>>("BrandCategoryMaps");
            }
            return model;
        }
        /// <summary>
        /// 获取品牌列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public List<ManufacturerEx> GetManufacturerList(ManufacturerQuery query)
        {
            List<ManufacturerEx> model = new List<ManufacturerEx>();
            // Every brand from the cached "AllBrands" list is mapped into the output, so the query
            // argument does not affect the result.
            RedisHelper.Get<List<ManufacturerDto>>("AllBrands").MapTo(model);
            model.ForEach(a =>
                {
                    // The index comes from SubStr of the brand name: a value starting with a digit
                    // files the brand under "#", anything else under its upper-cased value; for
                    // example "3" gives "#" and "a" gives "A".
                    var index = StringExt.SubStr(a.MfgName, 1);
                    if (Regex.IsMatch(index, @"^\d+"))
                    {
                        a.Index = "#";
                    }
                    else
                    {
                        a.Index = index.ToUpper();
                    }
                    // Each brand also gets its detail-page URL here, so callers receive ready-made
                    // links.
                    a.MfgUrl = UrlHandler.GetUrl(a, LinkLocation.MFGDetail,"","");
                }
            );
            return model;
        }
        /// <summary>
        /// 获取所有品牌
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public List<ManufacturerGroup> GetAllManufacturerGroupByIndex(ManufacturerQuery query)
        {
            try
            {
                // Groups rely on the Index set in GetManufacturerList; LINQ GroupBy keeps groups
                // in the order their key first appears, and MfgCount is simply the size of each
                // group.
                List<ManufacturerGroup> list = GetManufacturerList(query).GroupBy(m => m.Index)
                    .Select(
                    group =>
                    {
                        var mlist = group.ToList();
                        return new ManufacturerGroup()
                        {
                            Index = group.Key,
                            MfgList = mlist,
                            MfgCount = mlist.Count
                        };
                    }).ToList();
                return list;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 获取指定MFG
        /// </summary>
        /// <param name="mfgid"></param>
        /// <returns></returns>
        public ManufacturerEx GetManufacturer_Old(int mfgid)
        {
            // An ID of 0 yields HTTP 400 and an unknown old ID yields 404; a match returns only
            // the standard name, placed in CustomName.
            if (mfgid == 0)
            {
                throw new HttpException(400, "无效请求");
            }
            var s = pubContext.Query<ManufacturerRelation>().FirstOrDefault(a => a.OldID == mfgid);
            if (s == null)
            {
                throw new HttpException(404, "找不到数据");
            }
            return new ManufacturerEx() { CustomName = s.StandName };
        }

        /// <summary>
        /// 获取品牌对应的customname
        /// </summary>
        /// <param name="customName"></param>
        /// <returns></returns>
        public ManufacturerEx GetManufacturer_Old2(string customName)
        {
            ManufacturerEx manufacturer = new ManufacturerEx();
            //先到301表中查询
            var model = DbContext.Query<Entity.RedirectUrl>().FirstOrDefault(a => a.CustomName == customName && a.Type == 2);
            // Only rows of Type 2 are consulted; a match becomes a 301 to "/manufacturer/" plus
            // the target name, while null tells GetManufacturer to continue with a normal lookup.
            if (model != null)
            {
                manufacturer.Redirect.Url = "/manufacturer/" + model.RedirectCustomName;
                manufacturer.Redirect.Type = 301;
                return manufacturer;
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// 获取指定MFG
        /// </summary>
        /// <param name="customName"></param>
        /// <returns></returns>
        public async Task<ManufacturerEx> GetManufacturer(string customName)
        {
            //先到301表中查询
            if (string.IsNullOrEmpty(customName))
            {
                // An empty name is answered with 404 before any lookup.
                throw new HttpException(404, "无效请求");
            }
            // A redirect-table hit is returned as is, without calling the remote service.
            var manufacturer = GetManufacturer_Old2(customName);
            if (manufacturer != null)
            {
                return manufacturer;
            }
            else
            {
                manufacturer = new ManufacturerEx();
            }

            var model = await EBClient.PostAsync<MfgDetailsParameter, Info_MfgDetails>("info/mfgdetails", new MfgDetailsParameter()
            {
                StandMfg = customName
            });
            // If the response names a redirect brand, the service is queried once more with its
            // EnName, and that second response replaces the first; a further redirect is not
            // followed.
            if (model != null && model.RedirectMfgModel != null)
            {
                model = await EBClient.PostAsync<MfgDetailsParameter, Info_MfgDetails>("info/mfgdetails", new MfgDetailsParameter()
                {
                    StandMfg = model.RedirectMfgModel.EnName
                });
            }

            // No response or a zero MFGID sends the caller to the brand listing page instead of a
            // detail page.
            if (model==null||model.MFGID.ToInt32()==0)
            {
                manufacturer.Redirect.Url = "/manufacturer";
                return manufacturer;
            }
            // After the general mapping, the image, website and display name are copied explicitly
            // from fields that carry different names in the response.
            model.MapTo(manufacturer);
            manufacturer.CustomName = customName;
            manufacturer.Image = model.MfgIconPath;
            manufacturer.WebSite = model.MfgUrl;
            manufacturer.CMFG = model.MfgName;
            // The description comes from the TDK map row matching the "MFDDetail" config, the
            // brand name and the custom name; without such a row, Description keeps its mapped
            // value.
            var config = DbContext.Query<TDKConfig>().FirstOrDefault(s => s.TDKCode == "MFDDetail");
            var tdk = DbContext.Query<TDKMap>().FirstOrDefault(s => s.MFG == manufacturer.CMFG && s.CustomName == manufacturer.CustomName && s.TDKID == config.TDKID);
            if (tdk != null)
            {
                manufacturer.Description = tdk.Description;
            }
            //隐藏品牌统一显示为Original

            ManufacturerDto m = RedisHelper.Get<List<ManufacturerDto>>("AllBrands").FirstOrDefault(m => m.MfgName == manufacturer.MfgName);

            // A brand missing from the cached list counts as not hidden (0).
            manufacturer.IsHide = m?.IsHide ?? 0;

            // Hidden brands are shown as "Original", with a generic image and a blank website and
            // description.
            if (manufacturer.IsHide == 1)
            {
                manufacturer.CMFG = "Original";
                manufacturer.Image = "img/mfg/original.jpg";
                manufacturer.WebSite = "";
                manufacturer.Description = "";
            }
            var pcategorys = new List<PCategoryOutputDto>();
            // Parent category links use the "mfgid" query parameter while child links use
            // "mfgids"; for MfgID 12, a parent link ends with "?mfgid=12".
            foreach (var p in model.ProductCategories)
            {
                PCategoryOutputDto pcategory = new PCategoryOutputDto();
                pcategory.CategoryName = p.ParentName;
                pcategory.GoodsCount = p.Number.ToInt32();
                pcategory.CustomName = p.ParentName.ToStandName();
                pcategory.LinkUrl = UrlHandler.GetUrl(pcategory, LinkLocation.SearchCategory)+"?mfgid="+ manufacturer.MfgID.ToString();
                pcategorys.Add(pcategory);
                foreach (var a in p.Info_MfgCategorys)
                {
                    CategoryOutputDto categoryOutputDto = new CategoryOutputDto();
                    a.MapTo(categoryOutputDto);
                    categoryOutputDto.GoodsCount = a.Number.ToInt32();
                    categoryOutputDto.CustomName = a.CategoryName.ToStandName();
                    categoryOutputDto.ParentCustomName = a.ParentName.ToStandName();
                    categoryOutputDto.LinkUrl = UrlHandler.GetUrl(categoryOutputDto, LinkLocation.SearchCategory) + "?mfgids=" + manufacturer.MfgID.ToString(); ;
                    // ChildList is created on demand, so a parent category with no children keeps
                    // a null ChildList.
                    if (pcategory.ChildList == null)
                    {
                        pcategory.ChildList = new List<CategoryOutputDto>();
                    }
                    pcategory.ChildList.Add(categoryOutputDto);
                }
            }
            manufacturer.CategoryList = pcategorys;
            manufacturer.MfgUrl = UrlHandler.GetUrl(manufacturer, LinkLocation.MFGDetail,"","");
            return manufacturer;
        }

        /// <summary>
        /// 从redis中读取品牌数据
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<ManufacturerDto> GetPageList(ManufacturerQuery query)
        {
            //从redis中读取数据
            List<ManufacturerDto> models = RedisHelper.Get<List<ManufacturerDto>>("AllBrands");

            // This total is replaced after filtering, so RecordCount reports the filtered count,
            // not the cache size.
            var recordCount = models.Count;
            List<ManufacturerDto> result = models;
            if (!string.IsNullOrEmpty(query.MfgName))
            {
                // Matching is a case-insensitive substring test, because both sides are
                // lower-cased.
                result = result.Where(a => a.MfgName.ToLower().Contains(query.MfgName.ToLower())).ToList();
            }

            if (!string.IsNullOrEmpty(query.CustomName))
            {
                result = result.Where(a => a.CustomName.ToLower().Contains(query.CustomName.ToLower())).ToList();
            }
            // A null flag means no filtering on that field.
            if (query.IsInStock != null)
            {
                result = result.Where(a => a.IsInStock == query.IsInStock).ToList();
            }
            if (query.IsHide != null)
            {
                result = result.Where(a => a.IsHide == query.IsHide).ToList();
            }
            recordCount = result.Count;
            //分页
            result = result.Skip((query.Page - 1) * query.Size).Take(query.Size).ToList();
            // Page is 1-based: Page 3 with Size 20 skips 40 items and returns the next 20.
            return new PageResult<ManufacturerDto>()
            {
                PageIndex = query.Page,
                PageSize = query.Size,
                ResultList = result,
                RecordCount = recordCount
            };
        }

        /// <summary>
        /// 获取mfg列表
        /// </summary>
        /// <returns></returns>
        public List<ManufacturerOutputDto> GetMfgList()
        {
            List<ManufacturerOutputDto> list = new List<ManufacturerOutputDto>();
            // The DTO list is mapped straight from the cache, with no filtering.
            RedisHelper.Get<List<ManufacturerDto>>("AllBrands").MapTo(list);
            return list;
        }


        /// <summary>
        /// 更新品牌是否置顶
        /// </summary>
        /// <param name="manufacturerDto"></param>
        /// <returns></returns>
        public string UpdateManufacturer(UpdateManufacturerInStockDto manufacturerDto)
        {
            try
            {
                // Only the row with the given Id changes, and a null flag in the DTO falls back to
                // the current column value, so just the supplied flags are changed.
                DbContext.Update<Entity.Manufacturer>(m => m.Id == manufacturerDto.Id, m => new Entity.Manufacturer
                {
                    IsInStock = manufacturerDto.IsInStock ?? m.IsInStock,
                    IsHide = manufacturerDto.IsHide ?? m.IsHide
                });

                //同步缓存  如果没有指定updatecache参数，还是需要更新
                redisService.CacheAllBrands(true);
            }
            catch (Exception)
            {
                throw;
            }
            // The message is returned only after both the database update and the cache rebuild
            // succeed; any exception reaches the caller unchanged.
            return "修改成功！";
        }


    }
}
