/*
 * Updates an existing purchase order and its material lines from a DTO, and pages the
 * purchase-order materials that are awaiting receipt. The update checks required fields, resolves
 * the supplier and contact, and copies header values onto the order. Then, inside one database
 * transaction, it rewrites fees, matching lines and their purchase-pending records, and saves the
 * order. The page query builds optional filters, loads every match newest first, and slices the
 * requested page in memory.
 */
using Valrelio.Entity;
using NPOI.XWPF.UserModel;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Warning = TALVARIO.Util.Warning;

namespace Valrelio.Domain.IService
{
    /// <summary>
    /// 采购相关接口
    /// </summary>
    public partial class ProcureService : AppServiceBase, IProcureService
    {

        public async Task<string> UpdatePurchaseOrderAsync(UpdatePurchaseOrderDto dto)
        {
            // Each check throws a Warning on the first missing field, before any database read, so
            // an invalid request changes nothing.
            if (dto.Id.IsEmpty()) throw new Warning("采购单Id不能为空");
            if (dto.Supplier == null || dto.Supplier.Name.IsEmpty()) throw new Warning("供应商信息不能为空");
            if (dto.SupplierContact == null || dto.SupplierContact.Name.IsEmpty()) throw new Warning("供应商联系人信息不能为空");
            if (dto.SettlementMethod == null) throw new Warning("结算方式不能为空");
            if (dto.FreightMethod == null) throw new Warning("运费结算方式不能为空");
            if (dto.DeliveryMethod == null) throw new Warning("配送方式不能为空");
            if (dto.Tax == null) throw new Warning("税率不能为空");
            if (dto.Currency.IsEmpty()) throw new Warning("币种不能为空");
            if (dto.ExchangeRate == null) throw new Warning("汇率不能为空");
            if (dto.PurchaseOrderBoms == null || dto.PurchaseOrderBoms.Count == 0) throw new Warning("采购单明细不能为空");

            // An unknown Id stops here with a Warning, before the supplier is resolved or anything
            // is written.
            var purchaseOrder = await DbContext.Query<PurchaseOrder>().FirstOrDefaultAsync(x => x.Id == dto.Id)
                ?? throw new Warning("采购单不存在");

            //判断供应商报价单中的供方是否存在，不存在则新增并返回id，存在则更新
            var (supplierId, supplierContactId) = await UpdateSupplierAndContactAsync(dto.Supplier, dto.SupplierContact);

            // Header values are only set in memory here; the order row is written once, at the end
            // of the transaction, after the line totals are adjusted.
            purchaseOrder.SupplierId = supplierId;
            purchaseOrder.SupplierName = dto.Supplier.Name;
            purchaseOrder.SupplierContactId = supplierContactId;
            purchaseOrder.SupplierContactName = dto.SupplierContact.Name;
            purchaseOrder.SettlementMethod = dto.SettlementMethod.GetValueOrDefault();
            purchaseOrder.FreightMethod = dto.FreightMethod.GetValueOrDefault();
            purchaseOrder.DeliveryMethod = dto.DeliveryMethod.GetValueOrDefault();
            purchaseOrder.Tax = dto.Tax.GetValueOrDefault();
            purchaseOrder.Currency = dto.Currency;
            purchaseOrder.ExchangeRate = dto.ExchangeRate.GetValueOrDefault();
            purchaseOrder.Freight = dto.Freight.GetValueOrDefault();
            purchaseOrder.Remark = dto.Remark ?? string.Empty;
            purchaseOrder.UpdateTime = DateTime.Now;

            // Existing lines are loaded by order Id; DTO lines whose Id matches none of them are
            // ignored, and stored lines absent from the DTO are left as they are.
            var purchaseOrderBoms = await DbContext.Query<PurchaseOrderBom>().Where(x => x.PurchaseOrderId == dto.Id).ToListAsync();

            // The session that began the transaction is disposed when the method exits, whether it
            // commits or fails.
            DbContext.Session.BeginTransaction();
            using var session = DbContext.Session;
            try
            {
                //处理费用
                await UpdatePurchaseOrderFees(purchaseOrder.Id.Value, dto.PurchaseOrderFees);

                // All linked pending records are fetched in one query and then matched per line in
                // memory.
                var purchasePendingIds = purchaseOrderBoms.Select(x => x.PurchasePendingId).ToList();
                var purchasePendings = await DbContext.Query<PurchasePending>().Where(x => purchasePendingIds.Contains(x.Id)).ToListAsync();
                foreach (var x in purchaseOrderBoms)
                {
                    var tmpBom = x;
                    var updateBom = dto.PurchaseOrderBoms.FirstOrDefault(o => o.Id == x.Id);
                    if (updateBom != null)
                    {
                        //更新采购单
                        purchaseOrder.GoodsAmount -= tmpBom.Qty * tmpBom.UnitPrice.Value;
                        purchaseOrder.TotalAmount -= tmpBom.Qty * tmpBom.UnitPrice.Value;

                        tmpBom.PartNo = updateBom.PartNo;
                        tmpBom.MFG = updateBom.MFG;
                        tmpBom.LeadTime = updateBom.LeadTime;
                        tmpBom.DateCode = updateBom.DateCode;
                        tmpBom.Package = updateBom.Package;
                        tmpBom.Packing = updateBom.Packing;
                        tmpBom.CostSharing = updateBom.CostSharing.GetValueOrDefault();
                        tmpBom.Origin = updateBom.Origin;
                        tmpBom.Quality = updateBom.Quality;
                        tmpBom.SilkScreen = x.SilkScreen;
                        // The DTO's Qty goes into PurchaseQty, while the amounts below multiply by
                        // the line's Qty.
                        tmpBom.PurchaseQty = updateBom.Qty;
                        // Tax, rate and currency are copied from the order header set above, so
                        // every updated line carries the header's values.
                        tmpBom.Tax = purchaseOrder.Tax;
                        tmpBom.ExchangeRate = purchaseOrder.ExchangeRate;
                        tmpBom.Currency = purchaseOrder.Currency;
                        tmpBom.UnitPrice = x.UnitPrice;
                        tmpBom.UntaxUnitPrice = x.UntaxUnitPrice.Value;
                        tmpBom.TaxUnitPrice = x.TaxUnitPrice.Value;
                        tmpBom.Remark = x.Remark ?? string.Empty;
                        tmpBom.UpdateTime = DateTime.Now;
                        //不含税总额，目前填写的是含税金额。。。
                        tmpBom.Amount = tmpBom.Qty * tmpBom.UnitPrice;

                        //含税总额
                        tmpBom.TaxAmount = tmpBom.Qty * tmpBom.TaxUnitPrice;
                        //不含税总额
                        tmpBom.UntaxAmount = tmpBom.Qty * tmpBom.UntaxUnitPrice;

                        // Each matched line is written as soon as it is edited, inside the open
                        // transaction.
                        await DbContext.UpdateAsync(tmpBom);

                        purchaseOrder.GoodsAmount += tmpBom.Qty * tmpBom.UnitPrice.Value;
                        purchaseOrder.TotalAmount += tmpBom.Qty * tmpBom.UnitPrice.Value;

                        //回写采购数量
                        var purchasePending = purchasePendings.FirstOrDefault(k => k.Id == tmpBom.PurchasePendingId);
                        if (purchasePending != null)
                        {
                            purchasePending.PurchaseQty = tmpBom.Qty;
                            purchasePending.State = tmpBom.Qty >= purchasePending.Qty ? PurchasePendingStateEnum.备料完成.ToInt() : PurchasePendingStateEnum.备料中.ToInt();
                            purchasePending.PurchaseQty = tmpBom.Qty;
                            await DbContext.UpdateAsync(purchasePending);
                        }
                    }
                }
                // The order is saved only after every line has adjusted its totals, and the commit
                // follows.
                await DbContext.UpdateAsync(purchaseOrder);
                DbContext.Session.CommitTransaction();
                return "更新成功";
            }
            catch (Exception ex)
            {
                // Any failure rolls back the line, pending and order writes and is rethrown as a
                // plain Exception carrying only the message.
                DbContext.Session.RollbackTransaction();
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 待收货采购物料列表
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<PageResult<PurchaseOrderBom>> GetPurchasePendingReceiptPageAsync(GetPurchasePendingReceiptPageDto dto)
        {
            // With no filters set, the query matches every purchase-order material.
            var predicate = DbContext.Query<PurchaseOrderBom>();

            // Purchase and sales order numbers must match exactly after trimming, while the part
            // number matches any substring without trimming.
            if (!dto.PurchaseOrderNo.IsEmpty())
                predicate = predicate.Where(x => x.PurchaseOrderNo == dto.PurchaseOrderNo.Trim());
            if (!dto.SalesOrderNo.IsEmpty())
                predicate = predicate.Where(x => x.SalesOrderNo == dto.SalesOrderNo.Trim());
            if (!dto.PartNo.IsEmpty())
                predicate = predicate.Where(x => x.PartNo.Contains(dto.PartNo));
            // An empty or null state or buyer list adds no condition.
            if (dto.InboundState != null && dto.InboundState.Count > 0)
                predicate = predicate.Where(x => dto.InboundState.Contains(x.InboundState));
            if (dto.BuyerIds != null && dto.BuyerIds.Count > 0)
                predicate = predicate.Where(x => dto.BuyerIds.Contains(x.BuyerId));

            // Every matching row is loaded, newest CreateTime first, so the count and the page
            // come from the same list.
            var count = await predicate.OrderByDesc(x => x.CreateTime).ToListAsync();

            // For Page 2 and Size 20, rows 21 to 40 are returned; a page past the end gives an
            // empty list.
            var data = count.Skip((dto.Page - 1) * dto.Size).Take(dto.Size).ToList();

            // RecordCount is the full match count, not the size of the returned page.
            return new PageResult<PurchaseOrderBom>
            {
                PageIndex = dto.Page,
                PageSize = dto.Size,
                RecordCount = count.Count,
                ResultList = data
            };
        }
    }
}
