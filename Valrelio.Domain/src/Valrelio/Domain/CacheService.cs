/*
 * Lists, reads and clears Redis cache entries and reloads them through RedisService. The cache
 * list comes from App_Data/CacheConfig.xml, and each configured entry is marked by whether its key
 * currently exists in Redis. Clearing takes one of two routes. DelCacheByKeys removes the chosen
 * keys and then calls DemandCache. RemoveAllCache removes a fixed set of keys plus one key per
 * language and then calls ForceCache. The two loaders call the same RedisService methods in the
 * same order, ForceCache passing true and DemandCache passing false.
 */
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Valrelio.Entity;
using TALVARIO.Redis;
using TALVARIO.DB;
using TALVARIO.Mapper;
using TALVARIO.AutoMapper;

namespace Valrelio.Domain
{
	/// <summary>
	/// 缓存业务类
	/// </summary>
	public class CacheService : AppServiceBase, ICacheService
	{
		#region redis
		public RedisService redisService { get; set; }
		#endregion

		/// <summary>
		/// 获取缓存列表信息
		/// </summary>
		/// <returns>缓存列表</returns>
		public List<CacheOutputDto> GetCacheList()
		{
			var cacheLogicList = new List<CacheOutputDto>();
			// The path is relative to the application base directory, so the XML file must be
			// deployed alongside the binaries.
			var cacheRoot= XmlHelper.ReadXmlDeserializeToEntity<CacheRoot>(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data/CacheConfig.xml"));
			cacheRoot.CacheList.ForEach(a => {
				var model = new CacheOutputDto();
				a.MapTo(model);

				// HasCache is a live existence check on the configured key at the moment the list
				// is built.
				model.HasCache = RedisHelper.Exists(model.Key);
				cacheLogicList.Add(model);

			});
			return cacheLogicList;
		}		

		/// <summary>
		/// 根据Key获取缓存列表信息
		/// </summary>
		/// <returns>缓存列表</returns>
		public CacheOutputDto GetCacheByKey(string key)
		{
			return new CacheOutputDto() { Key = key, Value = RedisHelper.Get(key).ToString() };
		}

		/// <summary>
		/// 根据Key清除缓存信息
		/// </summary>
		public string DelCacheByKeys(string[] keys)
		{
			var result = RedisHelper.Remove(keys);
			// Remove returns a count that is compared with zero; when no key was removed, no
			// reload happens and the failure text is returned.
			if (result > 0)
			{
				DemandCache();
				return "清除成功!";
			}			
			return "清除失败";
		}

		/// <summary>
		/// 清除缓存信息
		/// </summary>
		public string RemoveAllCache()
		{
			RedisHelper.Remove("Setting");
			RedisHelper.Remove("EnabledTrace");
			RedisHelper.Remove("Dictionary");
			RedisHelper.Remove("ExchangeRate");
			RedisHelper.Remove("PriceFormula"); 
			RedisHelper.Remove("Config");
			RedisHelper.Remove("BlackSession");
			// One cache key per configured language, named by its Language value, so adding a
			// language needs no change here.
			Constant.LanguageList.Select(a => a.Language).ToArray().ForEach(language=> { RedisHelper.Remove(language); });

			#region 商品
			RedisHelper.Remove("AllCategorys");
			RedisHelper.Remove("CategoryCount");
			RedisHelper.Remove("MainCategorys");
			RedisHelper.Remove("ChildCategorys");
			RedisHelper.Remove("MainFeaturedCategorys");
			RedisHelper.Remove("FeaturedChildCategorys");
			RedisHelper.Remove("PopularCategorys");
			RedisHelper.Remove("AllBrands");
			RedisHelper.Remove("BrandCount");
			RedisHelper.Remove("CustomBrands");
			RedisHelper.Remove("FeaturedBrands");
			RedisHelper.Remove("NavBrands");
			RedisHelper.Remove("BrandCategoryMaps");
			#endregion

			// The fixed key list above and the loader lists in ForceCache and DemandCache follow
			// the same order; adding a cached item means extending all three.
			ForceCache();
			return "清除成功";
		}

		/// <summary>
		/// 强制加载缓存信息
		/// </summary>
		/// <returns></returns>
		public string ForceCache()
		{
			// Passing true to every loader is the only difference from DemandCache.
			redisService.CacheSetting(true);
			redisService.CacheTraceFlag(true);
			redisService.CacheDictionary(true);
			redisService.CacheExchangeRate(true);
			redisService.CachePriceFormula(true);
			redisService.CacheConfig(true);
			redisService.CacheBlackSession(true);
			redisService.CacheLanguage(true);
			redisService.CacheAllCategorys(true);
			redisService.CacheCategoryCount(true);
			redisService.CacheMainCategorys(true);
			redisService.CacheChildCategorys(true);
			redisService.CacheMainFeaturedCategorys(true);
			redisService.CacheFeaturedChildCategorys(true);
			redisService.CachePopularCategory(true);
			redisService.CacheAllBrands(true);
			redisService.CacheBrandCount(true);
			redisService.CacheCustomBrands(true);
			redisService.CacheFeaturedBrands(true);
			redisService.CacheNavBrands(true);
			redisService.ChcheBrandCategoryMaps(true);
			return "缓存成功";
		}

		/// <summary>
		/// 有需要时加载缓存
		/// </summary>
		/// <returns></returns>
		public string DemandCache()
		{
			// Passes false to every loader; DelCacheByKeys calls this after a removal that deleted
			// at least one key.
			redisService.CacheSetting(false);
			redisService.CacheTraceFlag(false);
			redisService.CacheDictionary(false);
			redisService.CacheExchangeRate(false);
			redisService.CachePriceFormula(false);
			redisService.CacheConfig(false);
			redisService.CacheBlackSession(false);
			redisService.CacheLanguage(false);
			redisService.CacheAllCategorys(false);
			redisService.CacheCategoryCount(false);
			redisService.CacheMainCategorys(false);
			redisService.CacheChildCategorys(false);
			redisService.CacheMainFeaturedCategorys(false);
			redisService.CacheFeaturedChildCategorys(false);
			redisService.CachePopularCategory(false);
			redisService.CacheAllBrands(false);
			redisService.CacheBrandCount(false);
			redisService.CacheCustomBrands(false);
			redisService.CacheFeaturedBrands(false);
			redisService.CacheNavBrands(false);
			redisService.ChcheBrandCategoryMaps(false);
			return "缓存成功";
		}
	}

}
