/*
 * Records shipments against a source document and a sales order, and keeps an outbound record's
 * freight total in step with the freight of its outbound-type shipments. Adding a shipment adds
 * its freight to that total, updating it swaps the old freight for the new, and deleting it
 * subtracts it. Each of these three writes opens a transaction on DbContext.Session, rolls back
 * and rethrows a generic Warning on any exception, and disposes the session in finally. The
 * listing filters, sorts newest first, pages in memory and fills in sales and creator names from
 * the admin user table.
 */
using Valrelio.Entity;
using TALVARIO.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using TALVARIO.Util;
using Valrelio.Domain.IService;

namespace Valrelio.Domain.IService
{
    public class ExpressService : AppServiceBase, IExpressService
    {
        /// <summary>
        /// Used by the add and update methods to upload attached files under /res/express, so it
        /// must be set before either receives files.
        /// </summary>
        public ResourceService _resourceService { get; set; }

        /// <summary>
        /// 添加快递
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<string> AddExpressAsync(AddExpressDto dto)
        {
            // All checks run before any upload or database work, so a rejected request leaves
            // nothing behind; Currency is the only shipment field allowed to be null.
            if (dto == null) throw new Warning("参数不能为空");
            if (dto.Type == null) throw new Warning("参数错误, 快递类型不能为空");
            if (dto.SourceId == null || dto.OrderId == null) throw new Warning("参数错误, 源单Id或订单Id不能为空");
            if (dto.SourceNo.IsEmpty()) throw new Warning("参数错误, 出库单号不能为空");
            if (dto.ExpressNo.IsEmpty() || dto.Freight == null || dto.ExpressCompany.IsEmpty() || dto.FreightSettlement == null) throw new Warning("参数错误, 快递信息不能为空");
            // The .Value unwraps are covered by the checks above, and null strings fall back to
            // empty.
            Express model = new Express
            {
                Id = Guid.NewGuid(),
                Type = dto.Type.Value,
                SourceId = dto.SourceId.Value,
                SourceNo = dto.SourceNo ?? string.Empty,
                OrderId = dto.OrderId.Value,
                ExpressNo = dto.ExpressNo ?? string.Empty,
                ExpressCompany = dto.ExpressCompany ?? string.Empty,
                Freight = dto.Freight.Value,
                Currency = dto.Currency ?? string.Empty,
                FreightSettlement = dto.FreightSettlement.Value.ToInt(),
                CreatorId = _CurrentUser.UserID,
                CreatorName = _CurrentUser.UserName,
            };
            if (dto.FormFiles != null && dto.FormFiles.Count > 0)
            {
                var urls = await _resourceService.UploadFiles(dto.FormFiles, "/res/express");
                if (urls?.Count > 0)
                {
                    // Duplicate URLs are collapsed before joining, e.g. [a, b, a] is stored as
                    // "a,b".
                    model.FileUrls = string.Join(",",urls.Distinct());
                }
            }
            // OrderNo and SalesId are copied from the matching order; if none matches they keep
            // their defaults.
            var order = await DbContext.Query<SalesOrder>().FirstOrDefaultAsync(x => x.OrderID == dto.OrderId);
            if (order != null)
            {
                model.OrderNo = order.OrderNo;
                model.SalesId = order.SalerID!.Value;
            }
            // The insert and the outbound freight increment commit or roll back together.
            DbContext.Session.BeginTransaction();
            try
            {
                await DbContext.InsertAsync(model);
                // Only outbound shipments with positive freight touch the outbound record, and the
                // addition runs against the stored value, e.g. 30 + 12.5 becomes 42.5.
                if (dto.Freight > 0 && dto.Type == ExpressTypeEnum.Outbound)
                {
                    await DbContext.UpdateAsync<WarehouseOutbound>(x => x.Id == dto.SourceId, x => new WarehouseOutbound
                    {
                        Freight = x.Freight + dto.Freight.Value,
                    });
                }
                DbContext.Session.CommitTransaction();
                return "添加成功";
            }
            catch (Exception)
            {
                DbContext.Session.RollbackTransaction();
                throw new Warning("添加失败");
            }
            finally { DbContext.Session.Dispose(); }
        }


        /// <summary>
        /// 修改快递
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<string> UpdateExpressAsync(UpdateExpressDto dto)
        {
            if (dto == null || dto.ExpressNo.IsEmpty() || dto.Freight == null || dto.ExpressCompany.IsEmpty() || dto.FreightSettlement == null ) throw new Warning("参数错误, 快递不能为空");
            try
            {
                // Because this throw is inside the try, the catch below replaces it with the
                // generic update-failed warning.
                var model = await DbContext.Query<Express>().FirstOrDefaultAsync(x => x.Id == dto.Id)
                    ?? throw new Warning("快递信息不存在");
                model.ExpressNo = dto.ExpressNo ?? string.Empty;
                model.ExpressCompany = dto.ExpressCompany ?? string.Empty;
                model.FreightSettlement = dto.FreightSettlement.Value.ToInt();
                model.Currency = dto.Currency ?? string.Empty;
                // The stored list is replaced by the client's list, so the client must send the
                // URLs it keeps; new uploads are then appended and deduplicated, e.g. "a,b" plus
                // [b, c] becomes "a,b,c".
                model.FileUrls = dto.FileUrls ?? string.Empty;
                if (dto.FormFiles != null && dto.FormFiles.Count > 0)
                {
                    var urls = await _resourceService.UploadFiles(dto.FormFiles, "/res/express");
                    if (urls?.Count > 0)
                    {
                        var models = model.FileUrls.IsEmpty() ? new List<string>() : model.FileUrls.Split(",", StringSplitOptions.RemoveEmptyEntries).ToList();
                        models.AddRange(urls);
                        model.FileUrls = string.Join(",",models.Distinct());
                    }
                }
                DbContext.Session.BeginTransaction();

                // The old freight contribution is swapped for the new one, e.g. stored 50, old 20,
                // new 35 gives 65. This needs model.Freight still holding the old value, so it
                // must run before that field is overwritten below.
                if (model.Type == ExpressTypeEnum.Outbound)
                {
                    var out1 = await DbContext.Query<WarehouseOutbound>().FirstOrDefaultAsync(x => x.Id == model.SourceId) 
                        ?? throw new Warning("快递信息不存在");
                    decimal? newFreight = out1.Freight - model.Freight;
                    newFreight += dto.Freight ;
                    await DbContext.UpdateAsync<WarehouseOutbound>(x => x.Id == model.SourceId, x => new WarehouseOutbound
                    {
                        Freight = newFreight.Value,
                    });
                }
                model.Freight = dto.Freight.Value;
                await DbContext.UpdateAsync(model);
                DbContext.Session.CommitTransaction();
                return "修改成功";
            }
            catch (Exception)
            {
                DbContext.Session.RollbackTransaction();
                throw new Warning("修改失败");
            }
            finally
            {
                DbContext.Session.Dispose();
            }
        }


        /// <summary>
        /// 删除快递
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<string> DelExpressAsync(Guid id)
        {
            // Loaded before the transaction so the freight to subtract is known. If no record is
            // found, the outbound is left alone and the delete still runs.
            var model = await DbContext.Query<Express>().FirstOrDefaultAsync(x => x.Id == id);
            DbContext.Session.BeginTransaction();
            try
            {
                // Mirrors the add rule: only outbound shipments with positive freight had been
                // added to the outbound total, so only those are subtracted.
                if (model != null && model.Type == ExpressTypeEnum.Outbound && model.Freight > 0)
                {
                    await DbContext.UpdateAsync<WarehouseOutbound>(x => x.Id == model.SourceId, x => new WarehouseOutbound
                    {
                        Freight = x.Freight - model.Freight,
                    });
                }
                await DbContext.DeleteAsync<Express>(x => x.Id == id);
                DbContext.Session.CommitTransaction();
            }
            catch (Exception)
            {
                DbContext.Session.RollbackTransaction();
                throw new Warning("删除失败");
            }
            finally { DbContext.Session.Dispose(); }
            // Reached only after a commit, since the catch always rethrows.
            return "删除成功";
        }


        /// <summary>
        /// 获取快递分页列表
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<PageResult<Express>> GetExpressPageListAsync(GetExpressPageListDto dto) 
        {
            var query = DbContext.Query<Express>();
            // Employees who are not flagged as admin see only the shipments they created.
            if (!_CurrentUser.IsAdmin.ToBooleanHasNull() && _CurrentUser.UserType == UserType.Employee)
            {
                query = query.Where(x => x.CreatorId == _CurrentUser.UserID);
            }
            if (dto.TypeList != null && dto.TypeList.Count > 0)
            {
                // Types are compared as integers against the requested list.
                query = query.Where(x => dto.TypeList.Contains(x.Type.ToInt()));
            }
            if (dto.SourceId != null)
            {
                query = query.Where(x => x.SourceId == dto.SourceId);
            }
            // Checked only for null, so an empty string still filters here, whereas the order and
            // express number filters below are skipped when empty.
            if (dto.SourceNo != null)
            {
                query = query.Where(x => x.SourceNo == dto.SourceNo);
            }
            if (!dto.OrderNo.IsEmpty())
            {
                query = query.Where(x => x.OrderNo == dto.OrderNo);
            }
            if (!dto.ExpressNo.IsEmpty())
            {
                query = query.Where(x => x.ExpressNo == dto.ExpressNo);
            }
            // The whole filtered set is loaded, and its count becomes RecordCount.
            var enxpress = await query.OrderByDesc(x => x.CreateTime).ToListAsync();
            // Page is 1-based, e.g. Page 3 with Size 20 skips 40 rows and takes the next 20.
            var listEnxpress = enxpress.Skip((dto.Page - 1) * dto.Size).Take(dto.Size).ToList();
            // All admin users are fetched once and matched in memory. Only the current page gets
            // names, and an unmatched id gets an empty name.
            var user = await DbContext.Query<AdminUser>().ToListAsync();
            listEnxpress.ForEach(x =>
            {
                x.SalesName = user.FirstOrDefault(u => u.UserID == x.SalesId)?.NickName ?? string.Empty;
                x.CreatorName = user.FirstOrDefault(u => u.UserID == x.CreatorId)?.NickName ?? string.Empty;
            });
            return new PageResult<Express>
            {
                PageIndex = dto.Page,
                PageSize = dto.Size,
                RecordCount = enxpress.Count,
                ResultList = listEnxpress
            };
        }


    }
}
