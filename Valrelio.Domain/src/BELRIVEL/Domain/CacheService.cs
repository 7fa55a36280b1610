/*
 * Lists, reads, deletes and refills Redis cache entries. GetCacheList reads the set of cache
 * entries from an XML file and flags which keys exist in Redis, while GetCacheByKey returns one
 * stored value as a string. DelCacheByKeys deletes the given keys and then calls DemandCache, and
 * RemoveAllCache deletes a fixed set of keys and then calls ForceCache. Both refill methods call
 * the same redisService methods in the same order, passing false or true. redisService must be set
 * before any deleting or refilling method runs.
 */
using BELRIVEL.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BELRIVEL.Domain
{
    /// <summary>
    ///  缓存服务
    /// </summary>
    public class CacheService : AppServiceBase, ICacheService
    {
        /// <summary>
        /// Property-injected dependency, not set by this class; DelCacheByKeys, RemoveAllCache,
        /// ForceCache and DemandCache all call through it.
        /// </summary>
        public RedisService redisService { get; set; }

        /// <summary>
        /// 获取缓存列表
        /// </summary>
        /// <returns></returns>
        public List<CacheOutputDto> GetCacheList()
        {
            List<CacheOutputDto> cacheLogicList = new List<CacheOutputDto>();
            // The XML is read and deserialized again on every call, so edits to CacheConfig.xml
            // under the application base directory appear without a restart.
            var cacheRoot = XmlHelper.ReadXmlDeserializeToEntity<CacheRoot>(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data/CacheConfig.xml"));
            cacheRoot.CacheList.ForEach(a =>
            {
                CacheOutputDto cacheOutput = new CacheOutputDto();
                // Copies the configured entry's fields, including Key, into the DTO before Key is
                // used to query Redis below.
                a.MapTo(cacheOutput);
                // HasCache is a live existence check against Redis made at call time, one round
                // trip per configured entry.
                cacheOutput.HasCache = RedisCacheUtil.Exists(cacheOutput.Key);
                cacheLogicList.Add(cacheOutput);
            });
            return cacheLogicList;
        }
        /// <summary>
        /// 获取缓存值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public CacheOutputDto GetCacheByKey(string key)
        {
            // Value is fetched as a string whatever type was stored; no existence check is made
            // before the read.
            CacheOutputDto dto = new CacheOutputDto()
            {
                Key = key,
                Value = RedisCacheUtil.Get<string>(key)
            };
            return dto;
        }

        /// <summary>
        /// 通过key清除缓存
        /// </summary>
        public string DelCacheByKeys(string[] keys)
        {
            // A null array throws here before anything is deleted; an empty array deletes nothing,
            // but DemandCache below still runs.
            foreach (string key in keys)
            {
                RedisCacheUtil.Delete(key);
            }
            // Refills the caches through DemandCache, the false variant, after the deletions.
            DemandCache();//重新设置入缓存实例
            return "清除成功!";
        }
        /// <summary>
        /// 清除所有缓存
        /// </summary>
        /// <returns></returns>
        public string RemoveAllCache()
        {
            // These literal key names must match the keys the redisService methods write, or a
            // delete here misses its entry.
            RedisCacheUtil.Delete("Setting");
            RedisCacheUtil.Delete("EnabledTrace");
            RedisCacheUtil.Delete("Dictionary");
            RedisCacheUtil.Delete("ExchangeRate");
            RedisCacheUtil.Delete("PriceFormula");
            RedisCacheUtil.Delete("Config");
            RedisCacheUtil.Delete("BlackSession");
            // Each language code in Constant.LanguageList is itself a cache key, so one entry per
            // language is removed.
            Constant.LanguageList.Select(a => a.Language).ToArray().ForEach(language =>
            {
                RedisCacheUtil.Delete(language);
            });
            RedisCacheUtil.Delete("AllCategorys");
            RedisCacheUtil.Delete("CategoryCount");
            RedisCacheUtil.Delete("MainCategorys");
            RedisCacheUtil.Delete("ChildCategorys");
            RedisCacheUtil.Delete("MainFeaturedCategorys");
            RedisCacheUtil.Delete("FeaturedChildCategorys");
            RedisCacheUtil.Delete("PopularCategorys");
            RedisCacheUtil.Delete("AllBrands");
            RedisCacheUtil.Delete("BrandCount");
            RedisCacheUtil.Delete("CustomBrands");
            RedisCacheUtil.Delete("FeaturedBrands");
            RedisCacheUtil.Delete("NavBrands");
            RedisCacheUtil.Delete("BrandCategoryMaps");
            // Refills through ForceCache, the true variant, unlike DelCacheByKeys, which uses
            // DemandCache.
            ForceCache(); //重新设置入缓存实例
            return "清除成功";
        }

        /// <summary>
        /// 强制缓存
        /// </summary>
        /// <returns></returns>
        public string ForceCache()
        {
           // Each call passes true; the call order matches DemandCache one for one.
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
        /// 需求缓存
        /// </summary>
        /// <returns></returns>
        public string DemandCache()
        {
           // Same sequence as ForceCache, but each call passes false.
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
