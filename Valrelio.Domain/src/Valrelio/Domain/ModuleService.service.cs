/*
 * Manages modules, each a record with per-language text rows (ModuleMap) and product links
 * (ModuleProduct), all read and written through DbContext. The admin methods page, load, add,
 * update and delete modules and their product links; the maps and links are written after the
 * module row, because their ModuleID comes from it. The display methods read modules, copy the
 * current _Language text row onto each output dto, and fetch product details for the linked
 * ProductIDs. Product details are always filled by calling _productService.GetESProducts and then
 * HandleData with the same three flags.
 */
using Chloe.DbExpressions;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Log;
using TALVARIO.Util;
using System;
using System.Collections.Generic;

using System.Linq;
using System.Threading.Tasks;

namespace Valrelio.Domain
{
    public class ModuleService : AppServiceBase<Module>, IModuleService
    {

        public CommonService _commonService { get; set; }

        public ProductService _productService { get; set; }

        public PageResult<Module> GetModulePageList(ModuleQuery query)
        {
            // The query is composed step by step and runs only at ToPageList, so the title filter
            // and the ordering both apply before paging.
            var queryModuleList = DbContext.Query<Module>();

            if (query.Title.IsNotEmpty())
            {
                queryModuleList = queryModuleList.Where(a => a.Title.Contains(query.Title));
            }

            queryModuleList = queryModuleList.OrderByDesc(a => a.CreateTime);

            PageList<Module> pagedResult = queryModuleList.ToPageList(query, false);

            PageResult<Module> PageResult = new PageResult<Module>();

            // Copies the page rows and paging totals into the returned PageResult.
            pagedResult.MapTo(PageResult);

            return PageResult;
        }

        public ModuleEx GetModule(int ModuleID)
        {

            if (ModuleID <= 0)
            {
                throw new Warning("未获取到ID");
            }

            // An id that matches no module gets the same warning as a missing module in UpdateModule.
            var ModuleEx = DbContext.Query<Module>().FirstOrDefault(a => a.ModuleID == ModuleID)?.MapTo<ModuleEx>() ?? throw new Warning("未查询到对象");

            // Loads the module's map rows for every language, not just the current one; the list
            // is empty if the module has none.
            var mapList = DbContext.Query<ModuleMap>().Where(a => a.ModuleID == ModuleID).ToList();

            ModuleEx.MapList = mapList;

            return ModuleEx;

        }

        public int AddModule(ModuleInputDto model)
        {

            if (model == null)
            {
                throw new Warning("未获取到需要保存的对象");
            }

            if (model.MapList.IsListEmpty())
            {
                throw new Warning("未获取到多语言映射集合");
            }

            var entity = new Module();

            // Fields are copied from the input before CreateTime is set, so an incoming CreateTime
            // is always replaced by the server time.
            model.MapTo(entity);

            // 添加模块
            entity.CreateTime = DateTime.Now;

            // entity.ModuleID is read after this insert and used as each map's foreign key, so the
            // module must be inserted before its maps.
            DbContext.Insert<Module>(entity);

            // 添加翻译
            model.MapList.ForEach(a =>
            {


                var itemMaps = new ModuleMap();

                a.MapTo(itemMaps);

                // Assigned after the mapping so that every map points at the module just inserted,
                // whatever the input held.
                itemMaps.ModuleID = entity.ModuleID;

                DbContext.Insert<ModuleMap>(itemMaps);
            });

            return entity.ModuleID;
        }

        public int UpdateModule(int ModuleID, ModuleInputDto model)
        {

            if (ModuleID <= 0)
            {
                throw new Warning("未获取到ID");
            }

            if (model == null)
            {
                throw new Warning("未获取到需要保存的对象");
            }

            if (model.MapList.IsListEmpty())
            {
                throw new Warning("未获取到多语言映射集合");
            }

            // The module is loaded and the input is copied over it, so any field the input does
            // not map keeps its stored value.
            var entity = DbContext.QueryByKey<Module>(ModuleID, true);

            if (entity == null)
            {
                throw new Warning("未查询到对象");
            }

            model.MapTo(entity);

            DbContext.Update<Module>(entity);

            // 修改翻译
            var mapList = model.MapList;

            // Entries with a positive MapID are stored rows to update; the others are new. For
            // input {MapID 5, en} and {MapID null, zh}, existMapIDs is [5], the en row is updated
            // and a zh row is inserted.
            var existMapIDs = mapList.Where(a => a.MapID.ToInt32() > 0).Select(a => a.MapID).ToArray();
            // Left as a query without ToList, so each lookup inside the loop below runs its own
            // database query.
            var existMapList = DbContext.Query<ModuleMap>().Where(a => existMapIDs.Contains(a.MapID));//已经存在的翻译

            // Walks the fixed language list rather than the submitted list; a language with no
            // entry in the input keeps its stored row.
            Constant.LanguageList.ForEach(a =>
            {
                // If the input holds two entries for one language, only the first is used.
                ModuleMapInputDto mapDto = mapList.FirstOrDefault(m => m.Language == a.Language);
                if (mapDto == null) return;

                ModuleMap map = null;

                if (mapDto.MapID > 0)
                {
                    map = existMapList.FirstOrDefault(m => m.MapID == mapDto.MapID);

                }
                else
                {
                    map = new ModuleMap();
                }
                mapDto.MapTo<ModuleMapInputDto, ModuleMap>(map);

                map.ModuleID = entity.ModuleID;

                // The choice is made on the MapID after mapping, so a new map, whose MapID came
                // from the input as zero or empty, is inserted.
                if (map.MapID > 0)
                {
                    DbContext.Update<ModuleMap>(map);
                }
                else
                {
                    DbContext.Insert<ModuleMap>(map);
                }

            });

            return entity.ModuleID;
        }


        public void DeleteModule(int ModuleID)
        {

            if (ModuleID <= 0)
            {
                throw new Warning("未获取到ID");
            }

            // Removes the module, its language rows and its product links in three separate
            // deletes; an id that matches nothing raises no error.
            DbContext.Delete<Module>(a => a.ModuleID == ModuleID);

            DbContext.Delete<ModuleMap>(a => a.ModuleID == ModuleID);

            DbContext.Delete<ModuleProduct>(a => a.ModuleID == ModuleID);

        }

        public PageResult<ModuleProductEx> GetModuleProductPageList(ModuleProductQuery query)
        {
            if (query.ModuleID <= 0)
            {
                throw new Warning("未获取到ID");
            }

            // Only links of the requested module are paged; PartNo and MFG filters match
            // substrings and combine with AND.
            var queryProductList = DbContext.Query<ModuleProduct>().Where(a => a.ModuleID == query.ModuleID);

            if (query.PartNo.IsNotEmpty())
            {
                queryProductList = queryProductList.Where(a => a.PartNo.Contains(query.PartNo));
            }

            if (query.MFG.IsNotEmpty())
            {
                queryProductList = queryProductList.Where(a => a.MFG.Contains(query.MFG));
            }

            PageList<ModuleProduct> pagedResult = queryProductList.ToPageList(query, false);

            PageResult<ModuleProductEx> pagedResultDto = new PageResult<ModuleProductEx>();

            pagedResult.MapTo<PageList<ModuleProduct>, PageResult<ModuleProductEx>>(pagedResultDto);

            if (!pagedResultDto.ResultList.IsListEmpty())
            {
                ////补充其他信息
                List<int?> pctIdList = pagedResult.Select(p => p.ProductID).ToList();

                var productExList = _productService.GetESProducts(pctIdList);

                _productService.HandleData(productExList, true, true, true);

                // Rows are matched to products by ProductID; a row whose product is not returned
                // keeps its default grades, picture, currency and quantity.
                pagedResultDto.ResultList.ForEach(a =>
                {

                    var product = productExList.FirstOrDefault(p => p.ProductID == a.ProductID);

                    if (product != null)
                    {
                        a.GradsList = product.GradsList;

                        a.PicUrl = product.PicUrl;

                        a.Currency = product.Currency;

                        a.MallQty = product.MallQty;
                    }

                });

            }

            return pagedResultDto;
        }

        public void AddModuleProduct(ModuleProductInputDto dto)
        {

            dto.Validate();

            // Adds only products not yet linked to the module. With product 3 already linked and
            // input [3, 4], existIds is [3], newIds is [4] and one row is inserted.
            var productIds = dto.ProductList.Select(a => a.ProductID);

            // 已添加的产品id
            var existIds = DbContext.Query<ModuleProduct>().Where(a => a.ModuleID == dto.ModuleID && productIds.Contains(a.ProductID)).ToList().Select(a => a.ProductID).ToList();

            //新添加的产品id
            var newIds = productIds.Except(existIds);

            if (!newIds.IsListEmpty())
            {

                var list = dto.ProductList.Where(a => newIds.Contains(a.ProductID)).ToList().MapTo<List<ModuleProduct>>();

                list.ForEach(a =>
                {
                    a.ModuleID = dto.ModuleID;
                    // DateTime.Now is read for each row, so rows in one call can differ slightly
                    // in CreateTime.
                    a.CreateTime = DateTime.Now;
                });

                DbContext.InsertRange<ModuleProduct>(list);
            }


        }
        public void DelModuleProduct(ModuleProductInputDto dto)
        {

            dto.Validate();

            // Deletes by dto.ProductIds, while AddModuleProduct reads dto.ProductList.
            DbContext.Delete<ModuleProduct>(a => a.ModuleID == dto.ModuleID && dto.ProductIds.Contains(a.ProductID));
        }

        public ModuleListViewModel GetModuleListVO()
        {

            ModuleListViewModel ModuleListVO = new();

            var productList = new List<ProductEx>();

            //获取可用的模块
            var moduleList = DbContext.Query<Module>()
                .Where(a => a.IsEnabled == true).OrderByDesc(a => a.CreateTime).ToList();

            var ModuleIDs = moduleList.Select(a => a.ModuleID).ToArray();

            // Reads the text rows in the current language for all the listed modules in a single
            // query.
            var moduleMapList = DbContext
                .Query<ModuleMap>()
                .Where(a => ModuleIDs.Contains(a.ModuleID) && a.Language == _Language)
                .ToList();

            var Modules = moduleList.MapTo<List<ModuleOutputDto>>();

            //获取相关产品

            Modules.ForEach(module =>
            {

                // Overlays the current-language text onto the module dto built from the module
                // row.
                moduleMapList.FirstOrDefault(a => a.ModuleID == module.ModuleID).MapTo(module);

                // Reads at most ten product links per module, with one query per module inside the
                // loop.
                var PartNoList = DbContext.Query<ModuleProduct>()
                .Where(a => a.ModuleID == module.ModuleID).Take(10).Select(p => p.ProductID).ToList();

                var products = _productService.GetESProducts(PartNoList);

                if (!products.IsListEmpty())
                {
                    module.ProductList = products;

                    productList.AddRange(products);
                }

            });

            ModuleListVO.ModuleList = Modules;

            // HandleData runs once, after the loop, over the products collected from all modules.
            _productService.HandleData(productList, true, true, true);

            return ModuleListVO;
        }

        public async Task<ModuleDetailViewModel> GetModuleDetailVO(int ModuleID)
        {


            ModuleDetailViewModel moduleDetailVO = new();

            // Builds the detail from the module row, its current-language text row and the first
            // page of its products.
            ModuleOutputDto Module = DbContext.Query<Module>().FirstOrDefault(a => a.ModuleID == ModuleID).MapTo<ModuleOutputDto>();

            DbContext.Query<ModuleMap>().FirstOrDefault(a => a.ModuleID == ModuleID && a.Language == _Language).MapTo(Module);

            moduleDetailVO.Module = Module;

            //产品
            ModuleQuery query = new ModuleQuery();

            query.ModuleID = ModuleID;

            moduleDetailVO.ProductPageList = await GetModuleProductVO(query);

            return moduleDetailVO;
        }

        public async Task<ModuleProductViewModel> GetModuleProductVO(ModuleQuery query)
        {
            ModuleProductViewModel moduleProductVO = new();

            var queryModuleProductList = DbContext.Query<ModuleProduct>().Where(a => a.ModuleID == query.ModuleID);

            // The page size is fixed at 20, whatever the caller set.
            query.Size = 20;

            PageList<ModuleProduct> pagedResult = await queryModuleProductList.OrderByDesc(a => a.CreateTime).ToPageListAsync(query);


            List<int?> pctIdList = pagedResult.Select(p => p.ProductID).ToList();

            var productList = _productService.GetESProducts(pctIdList);

            _productService.HandleData(productList, true, true, true);

            moduleProductVO.ProductList = productList;

            // Copies the paging totals onto the existing Pager of the view model.
            pagedResult.MapTo<PageList<ModuleProduct>, Pager>(moduleProductVO.Pager);

            return moduleProductVO;
        }
    }
}
