/*
 * Maintains per-country freight prices keyed by Code, and freight templates that regions point to
 * through a comma-separated TemplateIDs string. Pricing rows are listed joined to Region on Code =
 * RegionValue, saved as an upsert on Code, imported in bulk from the first uploaded Excel file,
 * and deleted by Code. Template saving writes the template and then rewrites the TemplateIDs of
 * affected regions. Deleting a template first strips its id from every region string, then deletes
 * the row.
 */
using Chloe;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valrelio.Domain
{
    public class FreightTemplateService : AppServiceBase<FreightTemplate>
    {

        /// <summary>
        /// 获取运费国家定价列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<FreightPricingEx> GetFreightPricingList(FreightPricingQuery query)
        {
            // The inner join drops pricing rows whose Code matches no Region.RegionValue, and
            // repeats a row once for each region that matches it.
            var exFPQ = DbContext.Query<FreightPricing>().InnerJoin<Region>((a, b) => a.Code == b.RegionValue);
            if (!string.IsNullOrEmpty(query.Country))
            {
                // The country text is matched as a substring of either the Chinese or the English
                // name.
                exFPQ = exFPQ.Where((a, b) => b.NameCN.Contains(query.Country) || b.NameEN.Contains(query.Country));
            }
            // Sorting by English name descending happens before paging, so page boundaries follow
            // that order.
            var pageList = exFPQ.Select((a, b) => new FreightPricingEx
            {
                Code = a.Code,
                DHL = a.DHL,
                Fedex = a.Fedex,
                SF = a.SF,
                TNT = a.TNT,
                UPS = a.UPS,
                TwoCode = b.TwoCode,
                NameCN = b.NameCN,
                NameEN = b.NameEN,
            }).OrderByDesc(s => s.NameEN).ToPageList(query);
            var result = new PageResult<FreightPricingEx>();
            pageList.MapTo(result);
            return result;
        }

        /// <summary>
        /// 获取运费国家定价明细
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public FreightPricing GetFreightPricingDetail(string code)
        {
            // Returns null when no row has this code.
            return DbContext.Query<FreightPricing>().FirstOrDefault(s => s.Code == code);
        }

        /// <summary>
        /// 保存运费国家定价
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public string SaveFreightPricing(FreightPricing model)
        {
            if (model == null)
            {
                throw new Warning("没有需要保存的对象");
            }
            // Code is the upsert key: an existing row gets the model's mapped values, otherwise
            // the model is inserted as given.
            var FreightPricing = DbContext.Query<FreightPricing>().FirstOrDefault(s => s.Code == model.Code);
            if (FreightPricing != null)
            {
                // The loaded row is tracked before the mapping, so the later Update works from the
                // values changed after this point.
                DbContext.TrackEntity(FreightPricing);
                model.MapTo(FreightPricing);
                DbContext.Update(FreightPricing);
            }
            else
            {
                DbContext.Insert(model);
            }
            return "保存成功";
        }


        /// <summary>
        /// 批量导入
        /// </summary>
        /// <returns></returns>
        public string BatchImportFreightPricing()
        {
            // Only the first uploaded file is read; with no file nothing is written and the
            // success message is still returned.
            var file = HttpContextBase.Current.Request.Form.Files.FirstOrDefault();
            if (file != null)
            {
                var IFPList = new List<FreightPricing>();
                // Rows come from the sheet named "Sheet1"; the empty list created above is
                // replaced.
                IFPList = ExcelService.ParseExcelToList<FreightPricing>(file.OpenReadStream(), "Sheet1");
                // All existing rows are loaded once, so each sheet row is matched in memory
                // instead of with its own query.
                var oldList = DbContext.Query<FreightPricing>().ToList();
                var newList = new List<FreightPricing>();
                IFPList.ForEach(IFP =>
                {
                    // If the sheet repeats an existing code, each row updates the same loaded
                    // object again, so the last row's prices are the ones saved.
                    var model = oldList.FirstOrDefault(s => s.Code == IFP.Code);
                    if (model != null)
                    {
                        DbContext.TrackEntity(model);
                        // Only the five carrier prices are copied; any other column of the
                        // existing row keeps its stored value.
                        model.DHL = IFP.DHL;
                        model.UPS = IFP.UPS;
                        model.Fedex = IFP.Fedex;
                        model.TNT = IFP.TNT;
                        model.SF = IFP.SF;
                        DbContext.Update(model);
                    }
                    else
                    {
                        // Rows with an unknown Code are collected and inserted in one batch.
                        // For duplicate new codes within the same sheet, the last row wins.
                        newList.RemoveAll(s => s.Code == IFP.Code);
                        newList.Add(IFP);
                    }
                });
                // New rows go in with one insert after the loop, so updates to existing rows are
                // issued first.
                if (!newList.IsListEmpty())
                {
                    DbContext.InsertRange(newList);
                }
            }
            return "导入成功";
        }

        /// <summary>
        /// 删除运费定价
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public string DelFreightPricing(string code)
        {
            // A code that matches no row deletes nothing and still returns success.
            if (code.IsEmpty())
            {
                throw new Warning("未获取到要删除的信息");
            }
            DbContext.Delete<FreightPricing>(s => s.Code == code);
            return "删除成功";
        }

        /// <summary>
        /// 获取运费模板设置档位
        /// </summary>
        /// <returns></returns>
        public List<decimal?> GetFreightTemplateGears()
        {
            // Grouping by BaseFee yields each distinct fee once; rows with a null fee form their
            // own group, so the list may hold a null. No order is applied.
            var gearslist = DbContext.Query<FreightTemplate>().GroupBy(a => a.BaseFee).Select(a => a.BaseFee).ToList();
            return gearslist;
        }

        /// <summary>
        /// 获取邮寄模板列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<FreightTemplate> GetFreightTemplateList(FreightTemplateQuery query)
        {
            var FTQ = DbContext.Query<FreightTemplate>();
            if (!string.IsNullOrEmpty(query.TemplateName))
            {
                FTQ = FTQ.Where(a => a.TemplateName.Contains(query.TemplateName));
            }
            if (!string.IsNullOrEmpty(query.Express))
            {
                FTQ = FTQ.Where(a => a.Express.Contains(query.Express));
            }
            // A BaseFee that converts to 0 or less adds no fee filter.
            if (query.BaseFee.ToDecimal() > 0)
            {
                FTQ = FTQ.Where(a => a.BaseFee == query.BaseFee);
            }
            // Highest TemplateID comes first in the paged result.
            FTQ = FTQ.OrderByDesc(s => s.TemplateID);
            var pageList = FTQ.ToPageList(query);
            var result = new PageResult<FreightTemplate>();
            pageList.MapTo(result);
            return result;
        }

        /// <summary>
        /// 获取运费模板明细
        /// </summary>
        /// <param name="id">模板Id</param>
        /// <returns></returns>
        public FreightTemplate GetFreightTemplateDetail(int id)
        {
            // The region lookup still runs when the template is missing; a null model is then
            // returned.
            var model = DbContext.Query<FreightTemplate>().FirstOrDefault(s => s.TemplateID == id);
            //关联国家
            var AccociatedCountryRegionList = DbContext.Query<Region>().ToList();
            // All regions are loaded and filtered in memory because the match splits TemplateIDs
            // on commas and compares whole tokens: for id 12, "3,12" matches, while for id 1 it
            // does not.
            AccociatedCountryRegionList = AccociatedCountryRegionList.Where(s => s.TemplateIDs.ToStringHasNull().Split(',').Contains(id.ToString())).ToList();
            // RegionIDs is only set when the template exists and at least one region references it.
            if (model != null && AccociatedCountryRegionList.Count > 0)
            {
                model.RegionIDs = AccociatedCountryRegionList.Select(s => s.RegionID).ToList();
            }
            return model;
        }

        /// <summary>
        /// 保存运费模板
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public string SaveFreightTemplate(FreightTemplate model)
        {
            if (model == null)
            {
                throw new Warning("没有需要保存的对象");
            }
            // A TemplateID above 0 means update an existing template; anything else inserts a new
            // one.
            if (model.TemplateID.ToInt32() > 0)
            {
                var entity = DbContext.Query<FreightTemplate>().FirstOrDefault(s => s.TemplateID == model.TemplateID);
                if (entity == null)
                {
                    throw new Warning("未查询到当前模板");
                }
                DbContext.TrackEntity(entity);
                // Only these five fields are copied onto the stored template; other columns keep
                // their values.
                entity.AddedFee = model.AddedFee;
                entity.BaseFee = model.BaseFee;
                entity.Desc = model.Desc;
                entity.Express = model.Express;
                entity.TemplateName = model.TemplateName;
                DbContext.Update(entity);
            }
            else
            {
                var template = DbContext.Insert(model);
                // The generated key is copied back so the region update below links the new id.
                model.TemplateID = template.TemplateID;
            }
            //更新国家关联模板
            if (model.RegionIDs != null && model.RegionIDs.Count > 0)
            {
                // When RegionIDs is null or empty, region links stay as they are.
                UpdateFreightTemplateAssociatedCountry(model.TemplateID, model.RegionIDs);
            }

            return "保存成功";
        }

        /// <summary>
        /// 删除运费模板
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public string DelFreightTemplate(int? id)
        {
            // A null id is rejected explicitly, because comparing null with <= gives false.
            if (id == null || id <= 0)
            {
                throw new Warning("没有删除的条目");
            }
            //关联国家置为空
            DelRegionFreightTemplateId(id);
            // Region strings are cleaned before the template row is deleted, so no region keeps a
            // token for the removed id.
            DbContext.Delete<FreightTemplate>(s => s.TemplateID == id);
            return "删除成功";
        }

        /// <summary>
        /// 删除国家关联模板
        /// </summary>
        /// <param name="id"></param>
        public void DelRegionFreightTemplateId(int? id)
        {
            var regionIdList = DbContext.Query<Region>().ToList();
            // Whole-token match, the same as in GetFreightTemplateDetail.
            regionIdList = regionIdList.Where(s => s.TemplateIDs.ToStringHasNull().Split(',').Contains(id.ToString())).ToList();
            if (regionIdList.Count > 0)
            {
                foreach (var item in regionIdList)
                {
                    var strlist = item.TemplateIDs.Split(',').ToList();
                    // Remove drops the first token equal to the id and keeps the rest in order,
                    // e.g. removing 7 from "3,7,9" gives "3,9".
                    strlist.Remove(id.ToString());
                    var templateIDs = string.Join(",", strlist);
                    DbContext.TrackEntity(item);
                    item.TemplateIDs = templateIDs;
                    DbContext.Update(item);
                }

            }
        }

        /// <summary>
        /// 更新运费模板关联国家列表
        /// </summary>
        /// <param name="id"></param>
        /// <param name="regionIds"></param>
        /// <exception cref="Warning"></exception>
        public void UpdateFreightTemplateAssociatedCountry(int? id, List<int> regionIds)
        {
            // An unknown template id throws before any region is touched.
            var model = DbContext.Query<FreightTemplate>().FirstOrDefault(s => s.TemplateID == id);
            if (model == null) { throw new Warning("未查询到当前模板"); }

            // Ids of every template sharing this template's Express value, this one included, as
            // strings for comparison with the region tokens.
            var modelTemplateIDlist = DbContext.Query<FreightTemplate>().Where(s => s.Express == model.Express).Select(s => s.TemplateID.ToString()).ToList();
            //获取所有包含当前ID的国家 和 新加的国家
            var regionlist = DbContext.Query<Region>().ToList();
            // Regions that currently reference the id are gathered so they can lose it when they
            // are no longer requested.
            regionlist = regionlist.Where(s => s.TemplateIDs.ToStringHasNull().Split(',').Contains(id.ToString())).ToList();
            // Requested regions are added so they can gain the id even if they never held it.
            regionlist.AddRange(DbContext.Query<Region>().Where(s => regionIds.Contains(s.RegionID)).ToList());

            foreach (var item in regionlist.Distinct())
            {
                // RemoveEmptyEntries turns a null or empty TemplateIDs into an empty list rather
                // than a list holding "".
                var strlist = item.TemplateIDs.ToStringHasNull().Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
                //清空相同物流方式下的id
                strlist.RemoveAll(s => modelTemplateIDlist.Contains(s));
                // Each region ends up with at most this template among the same-Express ones: with
                // ids 3 and 5 sharing Express and id 5 saved, a requested region holding "3,8"
                // becomes "5,8", while an unrequested region holding "5" becomes "".
                if (regionIds.Contains(item.RegionID))
                {
                    //判断首次需要加入的国家
                    strlist.Add(id.ToString());
                }

                // Tokens are ordered by the number in their first digit run, so "12" sorts after
                // "3"; a token with no digits makes int.Parse throw.
                strlist = strlist.OrderBy(s => int.Parse(System.Text.RegularExpressions.Regex.Match(s, @"\d+").Value)).ToList();
                var templateIDs = string.Join(",", strlist);
                DbContext.TrackEntity(item);
                item.TemplateIDs = templateIDs;
                DbContext.Update(item);
            }
        }

        //国家管理设置运费模板

        /// <summary>
        /// 运费模板批量更新国家id
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public string UpdateCountryAssociatedFreightTemplate(FreightTemplateInputDto dto)
        {
            if (dto.TemplateIds.IsListEmpty())
            {
                throw new Warning("请选择要关联的运费模板");
            }

            // Ids are sorted ascending before joining, e.g. [9,2,5] becomes "2,5,9", and the
            // string replaces the region's whole previous list.
            var strIds = string.Join(",", dto.TemplateIds.OrderBy(a => a));

            // The update runs by condition without loading the region; an unmatched RegionID
            // changes no row and still returns success.
            DbContext.Update<Region>(a => a.RegionID == dto.RegionID, a => new Region() { TemplateIDs = strIds });
            return "修改成功";
        }
    }
}
