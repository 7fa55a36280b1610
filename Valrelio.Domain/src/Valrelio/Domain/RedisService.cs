/*
 * Fills Redis cache keys from three sources: the business database, a remote info service called
 * through EBClient, and the "productindex" Elasticsearch index. Each Cache method writes one key,
 * except CacheLanguage, which writes one key per language. When isForce is false, a key is rebuilt
 * only if it is missing. Several methods read keys written by other methods, so the callers must
 * keep this order: Setting before EnabledTrace; AllCategorys before the count and the main and
 * child lists; those two lists before the featured and popular keys; AllBrands before the brand
 * subsets; and NavBrands before BrandCategoryMaps. CacheAllBrands also replaces the Manufacturer
 * table.
 */
using Chloe.Entity;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using Chloe;
using System.Linq;
using TALVARIO.Mapper;
using Chloe.Core;
using Nest;
using TALVARIO.HTTP;
using Newtonsoft.Json;
using TALVARIO.Log;
using System.Web;
using Newtonsoft.Json.Linq;
using System.Data.Common;
using Newtonsoft.Json.Serialization;

namespace Valrelio.Domain
{
	/// <summary>
	/// RedisService
	/// </summary>
	public class RedisService : CommonHandler
	{
		#region 属性和方法

		public PubContext _pubContext { get; set; }
		/// <summary>
		/// Database context for every query in these methods; it must be assigned before calling
		/// any method that reads the database.
		/// </summary>
		public BusContext _busContext { get; set; }
		public DataAccessor _companyAccessor { get; set; }
		/// <summary>
		/// Redis键名
		/// </summary>
		String redisKey = string.Empty;
		#endregion

		#region 构造函数

		public RedisService()
		{

		}
		#endregion

		#region 缓存设置

		/// <summary>
		/// 缓存Setting设置
		/// </summary>
		public void CacheSetting(bool isForce = true)
		{
			var key = "Setting";
			// With isForce true the key is always rewritten; with false it is written only when it
			// does not exist yet, so existing values are kept.
			if (isForce || (!isForce && !RedisHelper.Exists(key)))
			{
				// Only the first Setting row is cached; if the table is empty, the value written
				// is null.
				var obj = _busContext.Query<Setting>().FirstOrDefault();
				// Redis保存
				RedisHelper.Set("Setting", obj);
			}
		}
		/// <summary>
		/// 缓存会话黑名单
		/// </summary>
		public void CacheBlackSession(bool isForce = true)
		{
			var key = "BlackSession";
			if (isForce || (!isForce && !RedisHelper.Exists(key)))
			{
				// Only the session strings are cached, not the full rows.
				var obj = _busContext.Query<BlackSession>().Select(a => a.Session).ToList();
				// Redis保存
				RedisHelper.Set("BlackSession", obj);
			}
		}
		/// <summary>
		/// 缓存跟踪标志
		/// </summary>
		public void CacheTraceFlag(bool isForce = true)
		{
			var key = "EnabledTrace";
			if (isForce || (!isForce && !RedisHelper.Exists(key)))
			{
				// Reads the cached Setting rather than the database, so CacheSetting must have run
				// first; the flag is stored as 1 or 0.
				bool blTrace = RedisHelper.Get<Setting>("Setting").EnabledTrace.ToBooleanHasNull();
				var obj = blTrace ? 1 : 0;

				// Redis保存
				RedisHelper.Set(key, obj);
			}
		}
		/// <summary>
		/// 缓存所有配置
		/// </summary>
		public void CacheConfig(bool isForce = true)
		{

			var key = "Config";
			if (isForce || (!isForce && !RedisHelper.Exists(key)))
			{
				var obj = new List<ConfigOutputDto>();
				// Configs are loaded once so each map row can find its parent in memory instead of
				// running one query per row.
				var configList = _busContext.Query<Config>().ToList();
				var configIDs = configList.Select(a=>a.ConfigID).ToArray();
				// One DTO is produced per ConfigMap row, not per Config, so a config with three
				// maps gives three entries.
				_busContext.Query<ConfigMap>().Where(c=> configIDs.Contains(c.ConfigID)).ToList().ForEach(a => {
					ConfigOutputDto config = new ConfigOutputDto();

					a.MapTo(config);
					var configEntity = configList.FirstOrDefault(c => c.ConfigID == a.ConfigID);

					// The ID filter above makes a match expected; this check only guards the copy
					// of ConfigCode and DataType.
					if (configEntity != null)
					{
						config.ConfigCode = configEntity?.ConfigCode;
						config.DataType = configEntity.DataType.ToInt32();
					}
					obj.Add(config);
				});
				// Redis保存
				RedisHelper.Set(key, obj);
			}
		}
		/// <summary>
		/// 缓存语言
		/// </summary>
		public void CacheLanguage(bool isForce = true)
		{
			// Each language name is used directly as its own Redis key.
			var languages = Constant.LanguageList.Select(a => a.Language).ToArray();
			languages.ForEach(language =>
			{
				var key = language;
				if (isForce || (!isForce && !RedisHelper.Exists(key)))
				{
					var obj = LanguageExtensions.GetLanguageJson(language, _busContext);
					RedisHelper.Set(language, obj, true);
				}
			});
		}
		/// <summary>
		/// 缓存字典
		/// </summary>
		public void CacheDictionary(bool isForce = true)
		{

			var key = "Dictionary";
			if (isForce || (!isForce && !RedisHelper.Exists(key)))
			{
				var obj = _busContext.Query<DictLine>().ToList();
				// Redis保存
				RedisHelper.Set(key, obj);
			}
		}
		/// <summary>
		/// 缓存汇率
		/// </summary>
		public void CacheExchangeRate(bool isForce = true)
		{
			var key = "ExchangeRate";
			if (isForce || (!isForce && !RedisHelper.Exists(key)))
			{
				var obj = _busContext.Query<ExchangeRate>().ToList();
				// Redis保存
				RedisHelper.Set(key, obj);
			}
		}
		/// <summary>
		/// 缓存价格公式
		/// </summary>
		public void CachePriceFormula(bool isForce = true)
		{
			var key = "PriceFormula";
			if (isForce || (!isForce && !RedisHelper.Exists(key)))
			{
				// Stored sorted by EPValue and then ECOTag, so readers get the formulas in that
				// order.
				var obj = _busContext.Query<PriceFormula>().OrderBy(a => a.EPValue).ThenBy(a => a.ECOTag).ToList();
				// Redis保存
				RedisHelper.Set(key, obj);
			}
		}

		/// <summary>
		/// 缓存所有分类
		/// </summary>
		public void CacheAllCategorys(bool isForce = true)
		{
			var key = "AllCategorys";
			if (isForce || (!isForce && !RedisHelper.Exists(key)))
			{
				// The category tree comes from the remote "info/allcategory" endpoint, not from
				// the database.
				var obj = EBClient.Get<Info_AllCategoryModel>("info/allcategory");
				// Redis保存
				RedisHelper.Set(key, obj);
			}
		}

		/// <summary>
		/// 缓存分类数
		/// </summary>
		public void CacheCategoryCount(bool isForce = true)
		{
			var key = "CategoryCount";
			if (isForce || (!isForce && !RedisHelper.Exists(key)))
			{
				// Counts only child categories across all parents; for example, parents with 3 and
				// 5 children give 8.
				var parentList = RedisHelper.Get<Info_AllCategoryModel>("AllCategorys").Info_AllCategories;
				var count = 0;
				parentList.ForEach(a =>
				{
					count += a.Info_ChildCategories.Count;
				});
				// Redis保存
				RedisHelper.Set(key, count);
			}
		}

		/// <summary>
		/// 缓存主分类
		/// </summary>
		public void CacheMainCategorys(bool isForce = true)
		{
			var key = "MainCategorys";
			if (isForce || (!isForce && !RedisHelper.Exists(key)))
			{
				var resultList = RedisHelper.Get<Info_AllCategoryModel>("AllCategorys").Info_AllCategories;

				List<PCategoryOutputDto> mainList = new List<PCategoryOutputDto>();
				resultList.MapTo(mainList);

				// Redis保存
				RedisHelper.Set(key, mainList);
			}
		}
		/// <summary>
		/// 缓存子分类
		/// </summary>
		public void CacheChildCategorys(bool isForce = true)
		{
			var key = "ChildCategorys";
			if (isForce || (!isForce && !RedisHelper.Exists(key)))
			{
				List<Info_ChildCategory> childList = new List<Info_ChildCategory>();
				// Flattens the children of every parent into one list before mapping to DTOs.
				RedisHelper.Get<Info_AllCategoryModel>("AllCategorys").Info_AllCategories.ForEach(a => {
					childList.AddRange(a.Info_ChildCategories);
				});

				var resultList = new List<CategoryOutputDto>();
				childList.MapTo(resultList);

				// Redis保存
				RedisHelper.Set(key, resultList);
			}
		}
		/// <summary>
		/// 缓存主特色分类
		/// </summary>
		public void CacheMainFeaturedCategorys(bool isForce = true)
		{
			var key = "MainFeaturedCategorys";
			if (isForce || (!isForce && !RedisHelper.Exists(key)))
			{
				// Only categories marked InNavigation are kept; the main category DTOs take their
				// IconPath from the matching custom row.
				var customList = _busContext.Query<CustomCategory>().Where(a => a.InNavigation == true).ToList();
				var categoryIds = customList.Select(a => a.CategoryID).ToList();
				var list = RedisHelper.Get<List<PCategoryOutputDto>>("MainCategorys").Where(a => categoryIds.Contains(a.CategoryID)).ToList();
				list.ForEach(a =>
				{
					a.IconPath = customList.FirstOrDefault(c => c.CategoryID == a.CategoryID)?.IconPath;
				});
				// Redis保存
				RedisHelper.Set(key, list);
			}
		}
		/// <summary>
		/// 缓存子特色分类
		/// </summary>
		public void CacheFeaturedChildCategorys(bool isForce = true)
		{
			var key = "FeaturedChildCategorys";
			if (isForce || (!isForce && !RedisHelper.Exists(key)))
			{
				var categoryIds = _busContext.Query<CustomCategory>().Where(a => a.InNavigation == true).Select(a => a.CategoryID).ToList();
				// Filters on ParentID, so the result holds the children of the navigation parents,
				// not the parents themselves.
				var list = RedisHelper.Get<List<CategoryOutputDto>>("ChildCategorys").Where(a => categoryIds.Contains(a.ParentID)).ToList();
				// Redis保存
				RedisHelper.Set(key, list);
			}
		}
		/// <summary>
		/// 缓存热门分类
		/// </summary>
		public void CachePopularCategory(bool isForce = true)
		{
			var key = "PopularCategorys";
			if (isForce || (!isForce && !RedisHelper.Exists(key)))
			{
				var obj = new List<CustomCategoryEx>();
				var popularList = _busContext.Query<CustomCategory>().Where(a => a.InPopular == true).ToList();
				// When no category is flagged popular, the PopularCategorys key is written with an
				// empty list, so no old value stays.
				if (!popularList.IsListEmpty())
				{
					popularList.MapTo(obj);
					var categoryIds = obj.Select(a => a.CategoryID);
					// Depends on the MainCategorys and ChildCategorys keys already being cached.
					var parentList = RedisHelper.Get<List<PCategoryOutputDto>>("MainCategorys").ToList();
					var childList = RedisHelper.Get<List<CategoryOutputDto>>("ChildCategorys");
					//从数据库取数据
					var customProductList = _busContext.Query<CustomProduct>().Where(a => categoryIds.Contains(a.CategoryID)).ToList();
					var productIds = customProductList.Select(p => p.ProductID).ToList();
					//从Es中取数据
					var productList = CommonHandler.client.Search<Product>(p =>
				 p.Index("productindex").Query(a => a.Terms(
					 tms => tms.Field(fd => fd.ProductID).Terms(productIds))).Take(productIds.Count)
			  ).Documents.ToList();
					var productExList = new List<ProductEx>();
					if (!productList.IsListEmpty())
					{
						productList.MapTo(productExList);
						// Each product found in the index gets CategoryID and UpdateTime from its
						// CustomProduct row, which are then used for grouping and sorting.
						productExList.ForEach(a =>
						{
							var customProduct = customProductList.FirstOrDefault(p => p.ProductID == a.ProductID);
							a.CategoryID = customProduct.CategoryID;
							a.UpdateTime = customProduct.UpdateTime;
						});
					}
					obj.ForEach(a =>
					{
						// The category name and link come from the cached main category with the
						// same ID.
						var parent = parentList.FirstOrDefault(p => p.CategoryID == a.CategoryID);
						a.CategoryName = parent.CategoryName;
						a.LinkUrl = UrlHandler.GetUrl(parent, LinkLocation.SearchCategory);
						var childProductIds = customProductList.Where(p => p.CategoryID == a.CategoryID).Select(p => p.ProductID);
						// Keeps the newest 8 products of this category by UpdateTime; if there are
						// none, ProductList stays unset.
						var products = productExList.Where(p => childProductIds.Contains(p.ProductID)).OrderByDescending(g => g.UpdateTime).Take(8).ToList();//取出最新8款商品
						if (!products.IsListEmpty())
						{
							a.ProductList = products;
						}
					});
					// Categories are ordered by the UpdateTime copied from their custom category
					// row, newest first.
					obj = obj.OrderByDescending(a => a.UpdateTime).ToList();
				}
				// Redis保存
				RedisHelper.Set(key, obj);
			}
		}

		/// <summary>
		/// 缓存所有品牌
		/// </summary>
		public void CacheAllBrands(bool isForce = true)
		{
			var key = "AllBrands";
			if (isForce || (!isForce && !RedisHelper.Exists(key)))
			{
				try
				{
					var obj = EBClient.Get<List<Info_Mfgs>>("info/allmfgs");

					// Reads the local stock and hide flags so a refresh from the remote list does
					// not lose them.
					var originMfgList = _busContext.Query<Manufacturer>().Select(mfg => new UpdateManufacturerInStockDto(mfg.Id.Value, mfg.IsInStock, mfg.IsHide)).ToList();

					List<ManufacturerDto> list = new List<ManufacturerDto>();
					obj.MapTo(list);
					list.ForEach(a =>
					{
						a.CMFG = a.MfgName;
						var originMfg = originMfgList.FirstOrDefault(o => o.Id == a.MfgID);
						// Brands that have no local row default to in stock (1) and not hidden
						// (0).
						a.IsInStock = originMfg?.IsInStock ?? 1;
						a.IsHide = originMfg?.IsHide ?? 0;
						// Hidden brands are still listed, but shown under the name "Original" with
						// a generic image.
						if (a.IsHide == 1)
						{
							a.CMFG = "Original";
							a.Image = "img/mfg/original.jpg";
						}
					});

					// The whole Manufacturer table is deleted and re-inserted inside one
					// transaction, and Redis is written only after the commit, so a failure leaves
					// both the table and the key unchanged.
					_busContext.Session.BeginTransaction();
					List<Manufacturer> manufacturers = new List<Manufacturer>();
					list.MapTo(manufacturers);
					_busContext.Delete<Manufacturer>(manufacturer => true);
					_busContext.InsertRange(manufacturers);
					_busContext.Session.CommitTransaction();

					// Redis保存
					RedisHelper.Set(key, list);
				}
				catch (Exception)
				{
					// 回滚
					if (_busContext.Session.IsInTransaction)
					{
						_busContext.Session.RollbackTransaction();
					}
					// Any failure, from the remote call or the database, ends here and is rethrown
					// as a new exception with a fixed message.
					throw new Exception("缓存所有品牌失败！");
				}
			}
		}
		/// <summary>
		/// 缓存品牌数
		/// </summary>
		public void CacheBrandCount(bool isForce = true)
		{
			var key = "BrandCount";
			if (isForce || (!isForce && !RedisHelper.Exists(key)))
			{
				// The count is taken from the cached AllBrands list, so CacheAllBrands must run
				// first.
				var obj = RedisHelper.Get<List<ManufacturerDto>>("AllBrands").Count();
				// Redis保存
				RedisHelper.Set(key, obj);
			}
		}
		/// <summary>
		/// 所有自定义品牌
		/// </summary>
		public void CacheCustomBrands(bool isForce = true)
		{
			var key = "CustomBrands";
			if (isForce || (!isForce && !RedisHelper.Exists(key)))
			{
				var mfgIDs = _busContext.Query<CustomManufacturer>().Select(a => a.MfgID).ToList();
				var list = RedisHelper.Get<List<ManufacturerDto>>("AllBrands").Where(a => mfgIDs.Contains(a.MfgID)).ToList();
				// Makes sure an empty list, never a missing value, is written when no brand
				// matches.
				if (list.IsListEmpty())
					list = new List<ManufacturerDto>();

				// Redis保存
				RedisHelper.Set(key, list);
			}
		}
		/// <summary>
		/// 特色品牌
		/// </summary>
		public void CacheFeaturedBrands(bool isForce = true)
		{
			var key = "FeaturedBrands";
			if (isForce || (!isForce && !RedisHelper.Exists(key)))
			{
				var mfgIDs = _busContext.Query<CustomManufacturer>().Where(a => a.InFeatured == true).OrderBy(a => a.SerialNo).Select(a => a.MfgID).ToList();
				// Sorts by each brand's position in mfgIDs, which follows SerialNo; for example,
				// with mfgIDs [7, 3], brand 7 comes before brand 3.
				var list = RedisHelper.Get<List<ManufacturerDto>>("AllBrands").Where(a => mfgIDs.Contains(a.MfgID)).OrderBy(t => Array.IndexOf(mfgIDs.ToArray(), t.MfgID)).ToList();
				if (list.IsListEmpty())
					list = new List<ManufacturerDto>();

				// Redis保存
				RedisHelper.Set(key, list);
			}
		}
		/// <summary>
		/// 导航栏品牌
		/// </summary>
		public void CacheNavBrands(bool isForce = true)
		{
			var key = "NavBrands";
			if (isForce || (!isForce && !RedisHelper.Exists(key)))
			{
				var mfgIDs = _busContext.Query<CustomManufacturer>().Where(a => a.InNavigation == true).Select(a => a.MfgID).ToList();
				// Navigation brands are sorted by name.
				var list = RedisHelper.Get<List<ManufacturerDto>>("AllBrands").Where(a => mfgIDs.Contains(a.MfgID)).OrderBy(a => a.MfgName).ToList();
				if (list.IsListEmpty())
					list = new List<ManufacturerDto>();

				// Redis保存
				RedisHelper.Set(key, list);
			}
		}

		/// <summary>
		/// Reads the cached NavBrands, so CacheNavBrands must run first; the names are standardized
		/// with ToStandName before they are sent to the remote service.
		/// </summary>
		public void ChcheBrandCategoryMaps(bool isForce = true)
		{
			var key = "BrandCategoryMaps";
			if (isForce || (!isForce && !RedisHelper.Exists(key)))
			{
				List<ManufacturerEx> resultList = new List<ManufacturerEx>();
				var navBrands = RedisHelper.Get<List<ManufacturerDto>>("NavBrands").ToList();
				var mfgNames = navBrands.Select(a => a.MfgName.ToStandName()).ToList();
				//从服务器取数据
				var mfgParentCategoryList = EBClient.Post<List<string>, List<Info_MfgParentCategory>>("info/mfgparentcategorys", mfgNames);
				navBrands.MapTo(resultList);

				resultList.ForEach(a =>
				{
					var category = mfgParentCategoryList.FirstOrDefault(p => p.MfgID == a.MfgID);
					// Blank category names are dropped; a brand with no remaining names gets
					// neither a CategoryList nor an MfgUrl.
					var categoryNames = category?.ParentCategory.Where(p => p.IsNotEmpty()).ToList();
					if (!categoryNames.IsListEmpty())
					{
						var parentCategoryList = categoryNames.Select(n => new PCategoryOutputDto()
						{
							CategoryName = n,
							CustomName = n.ToStringHasNull().ToStandName()
						}).ToList();
						parentCategoryList.ForEach(c =>
						 {
							 // Each category link is narrowed to the brand through a query string,
							 // for example "?mfgid=12".
							 c.LinkUrl = UrlHandler.GetUrl(c, LinkLocation.SearchCategory) + "?mfgid=" + a.MfgID.ToString();
						 });
						a.CategoryList = parentCategoryList;
						a.MfgUrl = UrlHandler.GetUrl(a, LinkLocation.MFGDetail);
					}
				});

				// Redis保存
				RedisHelper.Set(key, resultList);
			}
		}
		#endregion
	}
}
