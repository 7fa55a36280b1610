/*
 * Handles TDK configurations and the TDKMap rows under them through a Chloe DbContext: paged
 * lookup, detail, save, delete, and four Excel upload paths. Each upload method reads the first
 * posted form file and checks its extension. It then turns the sheet into a DataTable through
 * ExcelService, maps the rows to TDKMap and stamps each one with the TDKID it was given. A paired
 * BatchAdd method then decides for each row whether to update or insert. Errors reach the caller
 * as Warning exceptions. Deleting a configuration removes its TDKMap rows before the configuration
 * itself.
 */
using Chloe;
using Chloe.Extension;
using Valrelio.Entity;
using Microsoft.AspNetCore.Http;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Valrelio.Domain
{
    /// <summary>
    /// The entity type argument on AppServiceBase is TDKConfig, but the methods here query both
    /// TDKConfig and TDKMap directly through DbContext.
    /// </summary>
    public class TDKService : AppServiceBase<TDKConfig>, ITDKService
    {

        #region TDK配置管理

        #region 获取TDKConfig列表
        /// <summary>
        /// Both filters are exact matches and are applied only when the query value is non-empty,
        /// so an empty query pages over every configuration. No ordering is applied before paging.
        /// </summary>
        public PageResult<TDKConfig> GetTDKConfigList(TDKConfigQuery query)
        {
            var data = DbContext.Query<TDKConfig>();
            if (!string.IsNullOrEmpty(query.TDKName))
                data = data.Where(a => a.TDKName == query.TDKName);
            if (!string.IsNullOrEmpty(query.TDKCode))
                data = data.Where(a => a.TDKCode == query.TDKCode);
            var result = new PageResult<TDKConfig>();
            // ToPageList applies the paging carried by the query, and MapTo copies that page into
            // the PageResult that is returned.
            data.ToPageList(query).MapTo(result);
            return result;
        }
        #endregion

        #region 获取TDKConfig详情
        public TDKConfig GetTDKDetail(Guid? TDKID)
        {
            // A null id is treated like Guid.Empty, so both are refused before any database call.
            if (TDKID.ToGuid() == Guid.Empty)
                throw new Warning("未获取到记录ID");
            var tdkModel = DbContext.Query<TDKConfig>().FirstOrDefault(a => a.TDKID == TDKID);
            if (tdkModel == null)
                throw new Warning("未查询到记录");
            return tdkModel;
        }
        #endregion

        #region 保存TDKConfig信息
        /// <summary>
        /// Returns a fixed success message; every failure is raised as a Warning instead of being
        /// returned.
        /// </summary>
        public string SaveTDKConfig(TDKConfigEx model)
        {
            if (model == null)
                throw new Warning("没有需要保存的对象");
            if (string.IsNullOrEmpty(model.TDKCode))
                throw new Warning("未获取到TDK编码");
            if (string.IsNullOrEmpty(model.TDKName))
                throw new Warning("未获取到TDK名称");
            TDKConfig tdkModel = null;
            SQLAction action = SQLAction.Insert;
            // A non-empty TDKID means the record must already exist and will be updated; an empty
            // or null id means insert.
            if (model.TDKID.ToGuid() != Guid.Empty)
            {
                tdkModel = DbContext.Query<TDKConfig>().FirstOrDefault(p => p.TDKID == model.TDKID);
                if (tdkModel == null)
                    throw new Warning("未查询到当前记录");
                action = SQLAction.Update;
            }
            else
            {

                // Code uniqueness is checked only on insert; an update can change TDKCode without
                // this check.
                var haveTDKCodeModel = DbContext.Query<TDKConfig>().FirstOrDefault(a => a.TDKCode == model.TDKCode);
                if (haveTDKCodeModel != null)
                    throw new Warning("TDK编码不能重复");
                tdkModel = new TDKConfig()
                {
                    TDKID = Guid.NewGuid(),
                    CreateTime = DateTime.Now,
                };
            }
            // The incoming fields are copied over the loaded or new entity. On add, the key is set
            // again after the copy, and CreateTime stands only if the copy leaves it untouched.
            EntityHandler.CopyObjToObj(model, tdkModel);
            if (action == SQLAction.Insert)
            {
                // The key is regenerated because the copy above can overwrite the TDKID set when
                // the entity was built with the incoming empty value.
                tdkModel.TDKID = Guid.NewGuid();
                DbContext.Insert(tdkModel);
            }
            else
                DbContext.Update(tdkModel);
            return "保存成功";

        }
        #endregion

        #region 删除 
        /// <summary>
        /// Deletes the child TDKMap rows first, then the configuration, so no map is left pointing
        /// at a missing config. The two deletes are separate statements with no transaction shown
        /// around them.
        /// </summary>
        public string DeleteTDKConfing(Guid? TDKID)
        {
            if (TDKID.ToGuid() == Guid.Empty)
                throw new Warning("未获取要删除的记录ID");
            DbContext.Delete<TDKMap>(a => a.TDKID == TDKID);
            DbContext.Delete<TDKConfig>(a => a.TDKID == TDKID);
            return "删除成功";
        }
        #endregion

        #endregion

        #region TDK标签管理

        #region 获取TDKMap列表
        /// <summary>
        /// Each text filter is a substring match and is applied only when non-empty. The TDKID
        /// filter is skipped for null or empty ids.
        /// </summary>
        public PageResult<TDKMap> GetTDKMapPageList(TDKMapQuery query)
        {
            var data = DbContext.Query<TDKMap>();
            if (query.TDKID.ToGuid() != Guid.Empty)
                data = data.Where(a => a.TDKID == query.TDKID);
            if (!string.IsNullOrEmpty(query.ParentName))
                data = data.Where(a => a.ParentName.Contains(query.ParentName));
            if (!string.IsNullOrEmpty(query.CategoryName))
                data = data.Where(a => a.CategoryName.Contains(query.CategoryName));
            if (!string.IsNullOrEmpty(query.CustomName))
                data = data.Where(a => a.CustomName.Contains(query.CustomName));
            if (!string.IsNullOrEmpty(query.Params))
                data = data.Where(a => a.Params.Contains(query.Params));
            if (!string.IsNullOrEmpty(query.URL))
                data = data.Where(a => a.URL.Contains(query.URL));
            if (!string.IsNullOrEmpty(query.MFG))
                data = data.Where(a => a.MFG.Contains(query.MFG));
            if (!string.IsNullOrEmpty(query.Description))
                data = data.Where(a => a.Description.Contains(query.Description));
            // Both time bounds are inclusive and each applies only when set. For example,
            // StartTime alone keeps rows created at or after it with no upper limit.
            data = data
                .WhereIfNotNull(query.StartTime, s => s.CreateTime >= query.StartTime)
                .WhereIfNotNull(query.EndTime, s => s.CreateTime <= query.EndTime);
            var result = new PageResult<TDKMap>();
            // Newest rows come first, and paging is applied after the ordering so that pages stay
            // consistent.
            data.OrderByDesc(a => a.CreateTime).ToPageList(query).MapTo(result);
            return result;
        }

        #endregion

        #region 获取TDKMap详情
        public TDKMap GetTDKMapDetail(Guid? MapID)
        {
            if (MapID.ToGuid() == Guid.Empty)
                throw new Warning("未获取到记录ID");
            var tdkMap = DbContext.Query<TDKMap>().FirstOrDefault(a => a.MapID == MapID);
            if (tdkMap == null)
                throw new Warning("未查询到记录");
            return tdkMap;
        }

        /// <summary>
        /// Throws when no configuration has the code. When the configuration exists but has no map
        /// for the category, it returns an unsaved TDKMap holding only the config's TDKID, giving
        /// the caller a blank record to fill in.
        /// </summary>
        public async Task<TDKMap> GetMainCategoryTDKMapDetail(string tdkCode, string mainCategoryName)
        {
            var tdkConfig = await DbContext.Query<TDKConfig>().FirstOrDefaultAsync(t => t.TDKCode == tdkCode);
            if (tdkConfig == null)
                throw new Warning("未查询到记录");
            var tdkMap = await DbContext.Query<TDKMap>().Where(t => t.TDKID == tdkConfig.TDKID && t.ParentName == mainCategoryName).FirstOrDefaultAsync();
            if (tdkMap == null)
                return new TDKMap { TDKID = tdkConfig.TDKID };
            return tdkMap;
        }

        #endregion

        #region 保存TDKMap
        /// <summary>
        /// Same insert-or-update flow as SaveTDKConfig, with MapID as the key. No field is required
        /// and no uniqueness check is made.
        /// </summary>
        public string SaveTDKMap(TDKMap model)
        {
            if (model == null)
                throw new Warning("没有需要保存的对象");
            TDKMap tdkMapModel = null;
            SQLAction action = SQLAction.Insert;
            if (model.MapID.ToGuid() != Guid.Empty)
            {
                tdkMapModel = DbContext.Query<TDKMap>().FirstOrDefault(p => p.MapID == model.MapID);
                if (tdkMapModel == null)
                    throw new Warning("未查询到当前记录");
                action = SQLAction.Update;
            }
            else
            {
                tdkMapModel = new TDKMap()
                {
                    MapID = Guid.NewGuid(),
                    CreateTime = DateTime.Now,
                };
            }
            EntityHandler.CopyObjToObj(model, tdkMapModel);
            if (action == SQLAction.Insert)
            {
                // As in SaveTDKConfig, the key is set again after the copy so that an empty
                // incoming MapID cannot reach the insert.
                tdkMapModel.MapID = Guid.NewGuid();
                DbContext.Insert(tdkMapModel);
            }
            else
                DbContext.Update(tdkMapModel);
            return "保存成功";

        }
        #endregion

        #region 删除
        public string DeleteTDKMap(Guid? MapID)
        {
            if (MapID.ToGuid() == Guid.Empty)
                throw new Warning("未获取要删除的记录ID");
            DbContext.Delete<TDKMap>(a => a.MapID == MapID);
            return "删除成功";
        }
        #endregion

        #region 批量上传
        /// <summary>
        /// Exceptions raised inside, including the extension Warning, are caught and raised again
        /// as a Warning with the same message. Any rows BatchAddTDKmap saved before a failure stay
        /// saved.
        /// </summary>
        public string BatchUploadTDKMaps(Guid? TDKID)
        {
            var list = new List<TDKMap>();
            try
            {
                if (HttpContextBase.Current.Request.Form.Files[0] is IFormFile file)
                {
                    var excelWorkbookName = file.FileName;
                    var extension = Path.GetExtension(excelWorkbookName);
                    // The extension must be exactly ".xls" or ".xlsx"; a name with no extension yields
                    // "", which is refused.
                    if (extension != ".xls" && extension != ".xlsx")
                        throw new Warning("请上传.xls.xlsx格式的文件");
                    var excelWorkbookStream = file.OpenReadStream();
                    DataTable excelTable = ExcelService.ExcelToDataTable(excelWorkbookName, excelWorkbookStream, true, 0);
                    foreach (DataColumn column in excelTable.Columns)
                    {
                        switch (column.ColumnName)
                        {
                            case "ParentName": column.ColumnName = "ParentName"; break;
                            case "CategoryName": column.ColumnName = "CategoryName"; break;
                            case "CustomName": column.ColumnName = "CustomName"; break;
                            case "Params": column.ColumnName = "Params"; break;
                            case "Title": column.ColumnName = "Title"; break;
                            case "MetaDesc": column.ColumnName = "MetaDesc"; break;
                            case "H1": column.ColumnName = "H1"; break;
                            case "Description": column.ColumnName = "Description"; break;
                        }
                    }
                    // Column-to-property mapping is done by DataTableToEntityForUpdate, so
                    // spreadsheet headers need to match TDKMap property names.
                    list = excelTable.DataTableToEntityForUpdate<TDKMap>();
                    foreach (var item in list)
                    {
                        // Every uploaded row is bound to the TDKID passed in, whatever the sheet
                        // holds.
                        item.TDKID = TDKID;
                    }
                    BatchAddTDKmap(list);
                }
            }
            catch (Exception e)
            {
                throw new Warning(e.Message);
            }
            return "上传成功";
        }

        /// <summary>
        /// Works row by row with no transaction. If row 3 fails validation, rows 1 and 2 are
        /// already written.
        /// </summary>
        public void BatchAddTDKmap(List<TDKMap> uploadList)
        {
            foreach (var item in uploadList)
            {
                if (string.IsNullOrEmpty(item.ParentName))
                    throw new Warning("未获取到一级分类名");
                if (string.IsNullOrEmpty(item.CategoryName))
                    throw new Warning("未获取到二级分类名");
                //判断是否存在同样的二级名称
                var thisData = DbContext.Query<TDKMap>().FirstOrDefault(s => s.ParentName == item.ParentName && s.CategoryName == item.CategoryName);
                if (thisData != null)
                {
                    // The existing key and CreateTime are kept, and the uploaded item then
                    // overwrites the rest of that row.
                    item.MapID = thisData.MapID;
                    item.CreateTime = thisData.CreateTime;
                    DbContext.Update(item);
                }
                else
                {
                    item.MapID = Guid.NewGuid();
                    item.CreateTime = DateTime.Now;
                    DbContext.Insert(item);

                }
            }
        }

        /// <summary>
        /// Follows the same upload flow as BatchUploadTDKMaps, but hands the rows to
        /// BatchAddArticleDetailTDKmap, which matches on Params instead of category names.
        /// </summary>
        public string BatchUploadArticleDetailTDKMaps([Required] Guid? TDKID)
        {
            var list = new List<TDKMap>();
            try
            {
                if (HttpContextBase.Current.Request.Form.Files[0] is IFormFile file)
                {
                    var excelWorkbookName = file.FileName;
                    var extension = Path.GetExtension(excelWorkbookName);
                    if (extension != ".xls" && extension != ".xlsx")
                        throw new Warning("请上传.xls.xlsx格式的文件");
                    var excelWorkbookStream = file.OpenReadStream();
                    DataTable excelTable = ExcelService.ExcelToDataTable(excelWorkbookName, excelWorkbookStream, true, 0);
                    foreach (DataColumn column in excelTable.Columns)
                    {
                        switch (column.ColumnName)
                        {
                            case "Params": column.ColumnName = "Params"; break;
                            case "URL": column.ColumnName = "URL"; break;
                        }
                    }
                    list = excelTable.DataTableToEntityForUpdate<TDKMap>();
                    foreach (var item in list)
                    {
                        item.TDKID = TDKID;
                    }
                    BatchAddArticleDetailTDKmap(list);
                }
            }
            catch (Exception e)
            {
                throw new Warning(e.Message);
            }
            return "上传成功";
        }

        /// <summary>
        /// Splits the upload by Params. Rows whose Params already exist under the same TDKID only
        /// get their CreateTime refreshed, and the other rows are inserted. Both steps run inside
        /// one transaction.
        /// </summary>
        public void BatchAddArticleDetailTDKmap(List<TDKMap> uploadList)
        {
            try
            {
                // The TDKID is taken from the first item. Every item carries the same value
                // because the caller stamped them all.
                var tdkId = uploadList.FirstOrDefault()?.TDKID;
                var oldData = DbContext.Query<TDKMap>().Where(s => s.TDKID == tdkId).ToList();
                var paramsList = uploadList.Select(u => u.Params).ToList();
                // Narrows the stored rows to those whose Params appear in the upload; these are
                // the rows treated as already present.
                oldData = oldData.Where(t => paramsList.Contains(t.Params)).ToList();
                var existParamsList = oldData.Select(t => t.Params).ToList();
                // The Select sets MapID and CreateTime on the uploaded objects themselves. Two
                // uploaded rows with the same new Params are both inserted.
                var insertData = uploadList.Where(u => !existParamsList.Contains(u.Params)).Select(t =>
                {
                    t.MapID = Guid.NewGuid();
                    t.CreateTime = DateTime.Now;
                    return t;
                }).ToList();
                DbContext.Session.BeginTransaction();
                var uploadOldDataIds = oldData.Select(t => t.MapID);
                const int pageSize = 1000;
                var pageIndex = 0;
                // Updates existing rows in chunks of 1000 ids, which keeps each IN list bounded.
                // With 2500 ids the pages take 1000, 1000 and 500, and the loop stops when
                // pageIndex reaches 3. With no ids the body still runs once with an empty list.
                do
                {
                    List<Guid?> guids = uploadOldDataIds.Skip(pageIndex * pageSize).Take(pageSize).ToList();
                    // Only CreateTime is written for matched rows; their other columns keep the
                    // stored values, not the uploaded ones.
                    DbContext.Update<TDKMap>(t => guids.Contains(t.MapID), t => new TDKMap() { CreateTime = DateTime.Now });
                    pageIndex++;
                } while (pageIndex * pageSize < uploadOldDataIds.Count());
                DbContext.InsertRange(insertData);
                DbContext.Session.CommitTransaction();
            }
            catch (Exception)
            {
                // Rolls back only if a transaction was started. The exception is not raised again,
                // so the calling upload method goes on to return its success message.
                if (DbContext.Session.IsInTransaction)
                {
                    DbContext.Session.RollbackTransaction();
                }
            }
            finally
            {
                // The session is disposed on both success and failure.
                DbContext.Session.Dispose();
            }
        }

        /// <summary>
        /// Follows the same upload flow as BatchUploadTDKMaps, but hands the rows to
        /// BatchAddChildCategoryDetailTDKmap.
        /// </summary>
        public string BatchUploadChildCategoryDetailTDKMaps(Guid? TDKID)
        {
            var list = new List<TDKMap>();
            try
            {
                if (HttpContextBase.Current.Request.Form.Files[0] is IFormFile file)
                {
                    var excelWorkbookName = file.FileName;
                    var extension = Path.GetExtension(excelWorkbookName);
                    if (extension != ".xls" && extension != ".xlsx")
                        throw new Warning("请上传.xls.xlsx格式的文件");
                    var excelWorkbookStream = file.OpenReadStream();
                    DataTable excelTable = ExcelService.ExcelToDataTable(excelWorkbookName, excelWorkbookStream, true, 0);
                    foreach (DataColumn column in excelTable.Columns)
                    {
                        switch (column.ColumnName)
                        {
                            case "ParentName": column.ColumnName = "ParentName"; break;
                            case "CategoryName": column.ColumnName = "CategoryName"; break;
                            case "Description": column.ColumnName = "Description"; break;
                        }
                    }
                    list = excelTable.DataTableToEntityForUpdate<TDKMap>();
                    foreach (var item in list)
                    {
                        item.TDKID = TDKID;
                    }
                    BatchAddChildCategoryDetailTDKmap(list);
                }
            }
            catch (Exception e)
            {
                throw new Warning(e.Message);
            }
            return "上传成功";
        }

        public void BatchAddChildCategoryDetailTDKmap(List<TDKMap> uploadList)
        {
            foreach (var item in uploadList)
            {
                // The configuration is looked up by a fixed code on every iteration. Matching
                // below uses its TDKID, not the TDKID passed to the upload method.
                var tdkConfig = DbContext.Query<TDKConfig>().FirstOrDefault(s => s.TDKCode == "ChildCategoryDetail"); ;
                //判断是否存在同样的二级名称
                var thisData = DbContext.Query<TDKMap>().FirstOrDefault(s => s.CategoryName == item.CategoryName && s.ParentName == item.ParentName && s.TDKID == tdkConfig.TDKID);
                if (thisData != null)
                {
                    item.MapID = thisData.MapID;
                    item.CreateTime = thisData.CreateTime;
                    DbContext.Update(item);
                }
                else
                {
                    item.MapID = Guid.NewGuid();
                    item.CreateTime = DateTime.Now;
                    DbContext.Insert(item);

                }
            }
        }

        /// <summary>
        /// Follows the same upload flow as BatchUploadTDKMaps, but hands the rows to
        /// BatchAddMFGDetailTDKmap.
        /// </summary>
        public string BatchUploadMFGDetailTDKMaps(Guid? TDKID)
        {
            var list = new List<TDKMap>();
            try
            {
                if (HttpContextBase.Current.Request.Form.Files[0] is IFormFile file)
                {
                    var excelWorkbookName = file.FileName;
                    var extension = Path.GetExtension(excelWorkbookName);
                    if (extension != ".xls" && extension != ".xlsx")
                        throw new Warning("请上传.xls.xlsx格式的文件");
                    var excelWorkbookStream = file.OpenReadStream();
                    DataTable excelTable = ExcelService.ExcelToDataTable(excelWorkbookName, excelWorkbookStream, true, 0);
                    foreach (DataColumn column in excelTable.Columns)
                    {
                        switch (column.ColumnName)
                        {
                            case "MFG": column.ColumnName = "MFG"; break;
                            case "CustomName": column.ColumnName = "CustomName"; break;
                            case "Description": column.ColumnName = "Description"; break;
                        }
                    }
                    list = excelTable.DataTableToEntityForUpdate<TDKMap>();
                    foreach (var item in list)
                    {
                        item.TDKID = TDKID;
                    }
                    BatchAddMFGDetailTDKmap(list);
                }
            }
            catch (Exception e)
            {
                throw new Warning(e.Message);
            }
            return "上传成功";
        }

        public void BatchAddMFGDetailTDKmap(List<TDKMap> uploadList)
        {
            foreach (var item in uploadList)
            {
                // The configuration is found by the fixed code "MFDDetail" on every row, and its
                // TDKID scopes the match below.
                var tdkConfig = DbContext.Query<TDKConfig>().FirstOrDefault(s => s.TDKCode == "MFDDetail");
                // The natural key here is MFG plus CustomName within that configuration. As in the
                // other batch methods, a match keeps its MapID and CreateTime and is overwritten
                // by the uploaded row.
                var thisData = DbContext.Query<TDKMap>().FirstOrDefault(s => s.MFG == item.MFG && s.CustomName == item.CustomName && s.TDKID == tdkConfig.TDKID);
                if (thisData != null)
                {
                    item.MapID = thisData.MapID;
                    item.CreateTime = thisData.CreateTime;
                    DbContext.Update(item);
                }
                else
                {
                    item.MapID = Guid.NewGuid();
                    item.CreateTime = DateTime.Now;
                    DbContext.Insert(item);

                }
            }
        }
        #endregion

        #region 批量删除
        /// <summary>
        /// The whole array is refused when IsListEmpty reports it empty. Otherwise every matching
        /// MapID is removed in one delete, and ids with no row are simply skipped.
        /// </summary>
        public string BatchDeleteTDKMap(Guid?[] ids)
        {
            if (ids.IsListEmpty())
                throw new Warning("未获取要删除的记录ID");
            DbContext.Delete<TDKMap>(a => ids.Contains(a.MapID));
            return "删除成功";
        }
        #endregion

        #endregion
    }
}
