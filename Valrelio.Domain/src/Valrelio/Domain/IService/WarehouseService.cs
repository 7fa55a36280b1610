/*
 * Runs the warehouse side of sales orders: receipts from purchase lines or from reused spot stock
 * become WarehouseInbound rows, each with its own WarehouseStock lot tied to a sales-order line,
 * and shipments draw those lots down. Spot stock kept outside orders can be added singly or in
 * batches, optionally as after-sales returns, edited, moved into an order, or sent back to the
 * supplier. Quantity counters on lots, sales-order lines, purchase lines and after-sales records
 * change alongside, in one DbContext.Session transaction per multi-row write, rolled back and
 * rethrown on failure. List methods filter, load all matches, page in memory and fill names from
 * AdminUser.
 */
using Chloe;
using Valrelio.Common.Http;
using Valrelio.Common.Response;
using Valrelio.Entity;
using Valrelio.Entity.Enums;
using TALVARIO.DB;
using TALVARIO.Log;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Valrelio.Domain.IService
{
    /// <summary>
    /// Service for receipts, stock lots, shipments, spot stock and supplier returns; it reads and
    /// writes through DbContext and stamps creator fields from _CurrentUser.
    /// </summary>
    public class WarehouseService : AppServiceBase, IWarehouseService
    {
        /// <summary>
        /// Draws running numbers: RuKu feeds WarehouseInbound.No, KuCun feeds every LotNo, ChuKu
        /// feeds WarehouseOutbound.No and ReturnSupplier feeds ReturnSupplier.LotNo, each formatted
        /// with a date prefix through PrefixSerialNo. It is used by every method that creates a
        /// receipt, lot, shipment or supplier-return header.
        /// </summary>
        public SequenceService _sequenceService { get; set; }

        #region 入库管理

        /// <summary>
        /// 采购入库
        /// </summary>
        public async Task<string> InboundAsync(AddWarehouseInboundDto dto)
        {
            // Id names the PurchaseOrderBom line being received; a missing dto or Id stops here
            // before any query.
            if (dto is null || dto.Id == null)
                throw new Warning("参数错误, 采购待入库单Id为空");

            // Zero or negative receipts are rejected, so every receipt adds to stock.
            if (dto.InboundQty <= 0)
                throw new Warning("入库数量必须大于0");

            // The purchase line supplies part, supplier, prices and the sales-order links
            // (SalesOrderId, SalesOrderNo, SalesOrderBomId) that are copied into the receipt and
            // its lot.
            var purchaseOrderBom = await DbContext.Query<PurchaseOrderBom>().FirstOrDefaultAsync(x => x.Id == dto.Id.Value) ?? throw new Warning("备货单不存在");
            // Over-receipt guard against the purchase line's own running InboundQty. For example,
            // Qty 100 with 70 received allows 30 more: 70 + 30 = 100 passes, 70 + 40 = 110 is
            // rejected.
            if (purchaseOrderBom.InboundQty + dto.InboundQty > purchaseOrderBom.Qty)
                throw new Warning("入库数量不能大于采购数量");

            // Loads every receipt already recorded against the same sales-order line (BomId equals
            // SalesOrderBomId), whatever its type; their sum feeds the state and the running total
            // written at the end.
            var inboundData = await DbContext.Query<WarehouseInbound>().Where(x => x.BomId.Value == purchaseOrderBom.SalesOrderBomId).ToListAsync();
            int inboundQty = inboundData.Sum(x => x.InboundQty);

            // The receipt keeps Qty as the purchase line's full quantity and InboundQty as this
            // delivery; the sales-order fields tie it to the line that later shipments draw from.
            var model = new WarehouseInbound
            {
                Id = Guid.NewGuid(),
                SourceId = purchaseOrderBom.Id,
                SourceNo = purchaseOrderBom.PurchaseOrderNo,
                Type = dto.Type.ToInt(),
                PartNo = purchaseOrderBom.PartNo,
                MFG = purchaseOrderBom.MFG,
                DateCode = dto.DateCode,
                Package = dto.Package,
                Packing = dto.Packing,
                Qty = purchaseOrderBom.Qty,
                Quality = dto.Quality ?? string.Empty,
                SilkScreen = dto.SilkScreen ?? string.Empty,
                Origin = dto.Origin ?? string.Empty,
                SupplierName = purchaseOrderBom.SupplierName,
                UnitPrice = purchaseOrderBom.UnitPrice,
                Currency = purchaseOrderBom.Currency,
                Tax = purchaseOrderBom.Tax,
                TaxUnitPrice = purchaseOrderBom.TaxUnitPrice,
                InboundQty = dto.InboundQty,
                OrderId = purchaseOrderBom.SalesOrderId,
                OrderNo = purchaseOrderBom.SalesOrderNo,
                BomId = purchaseOrderBom.SalesOrderBomId,
                BuyerId = purchaseOrderBom.BuyerId,
                BuyerName = purchaseOrderBom.BuyerName,
                CreatorId = _CurrentUser.UserID,
                CreatorName = _CurrentUser.UserName
            };
            // The receipt number is the RuKu sequence value behind an RK prefix followed by
            // today's date as yyyyMMdd.
            var number = await _sequenceService.GetNextNumber(SequenceTypeEnum.RuKu);
            model.No = number.PrefixSerialNo($"RK{DateTime.Now:yyyyMMdd}");
            // TotalPrice uses the tax-inclusive unit price times the quantity received now, not
            // the line's full Qty; for example 11.3 × 20 gives 226.
            model.TotalPrice = model.TaxUnitPrice.Value * dto.InboundQty;
            // Each receipt creates its own stock lot; AvailableQty starts at the received amount
            // and is what OutboundAsync later lowers. InboundId links the lot back to the receipt,
            // and UpdateInboundAsync finds the lot through it.
            var stockModel = new WarehouseStock
            {
                Id = Guid.NewGuid(),
                PartNo = model.PartNo,
                MFG = model.MFG,
                DateCode = model.DateCode,
                Package = model.Package,
                Qty = model.Qty,
                Quality = model.Quality,
                SilkScreen = model.SilkScreen,
                Origin = model.Origin,
                SupplierName = model.SupplierName,
                UnitPrice = model.UnitPrice,
                Currency = model.Currency,
                Tax = model.Tax,
                TaxUnitPrice = model.TaxUnitPrice,
                TotalPrice = model.TotalPrice,
                Tariffs = model.Tariffs,
                Freight = model.Freight,
                ProcessCost = model.ProcessCost,
                OtherCost = model.OtherCost,
                InboundId = model.Id.Value,
                InboundNo = model.No,
                InboundQty = model.InboundQty,
                InboundType = model.Type,
                AvailableQty = model.InboundQty,
                OrderId = model.OrderId.Value,
                OrderNo = model.OrderNo,
                BomId = model.BomId.Value,
                BuyerId = model.BuyerId,
                BuyerName = model.BuyerName,
                CreatorId = model.CreatorId,
                CreatorName = model.CreatorName,
            };
            // Lot numbers come from the KuCun sequence with a bare yyyyMMdd prefix, the same
            // sequence the spot-stock methods use.
            var lotNumber = await _sequenceService.GetNextNumber(SequenceTypeEnum.KuCun);
            stockModel.LotNo = lotNumber.PrefixSerialNo($"{DateTime.Now:yyyyMMdd}");
            // Receipt, lot, sales-order line and purchase line change together; if any write
            // throws, the catch rolls all of them back.
            DbContext.Session.BeginTransaction();
            try
            {
                await DbContext.InsertAsync(model);
                await DbContext.InsertAsync(stockModel);
                // The sales-order line is matched by OrderLineID = SalesOrderBomId; both its
                // received and available counts grow by this delivery, so the line can be shipped
                // from right away.
                await DbContext.UpdateAsync<SalesOrderLine>(x => x.OrderLineID == purchaseOrderBom.SalesOrderBomId, x => new SalesOrderLine
                {
                    InboundQty = x.InboundQty + model.InboundQty,
                    AvailableQty = x.AvailableQty + model.InboundQty
                });

                // qty is the sum from inboundData plus this delivery. For example, earlier
                // receipts totalling 70 and a new 30 give 100; with the purchase line's Qty at 100
                // the state becomes Full, while a total of 60 would leave it Partial.
                int qty = dto.InboundQty + inboundQty;
                int state = qty >= purchaseOrderBom.Qty ? PurchaseOrderBomInboundStateEnum.Full.ToInt() : PurchaseOrderBomInboundStateEnum.Partial.ToInt();
                // The purchase line's InboundQty is overwritten with qty rather than incremented,
                // and the over-receipt check at the top of the next call reads this value.
                await DbContext.UpdateAsync<PurchaseOrderBom>(x => x.Id == dto.Id, x => new PurchaseOrderBom
                {
                    InboundState = state,
                    InboundQty = qty
                }) ;

                DbContext.Session.CommitTransaction();

                return "入库成功";
            }
            catch (Exception ex)
            {
                // Rollback undoes every write of this call; the original exception text is kept
                // inside the new message.
                DbContext.Session.RollbackTransaction();
                throw new Exception($"入库失败:\r\n{ex}");
            }
            finally
            {
                // The session is disposed on both paths, after commit or after rollback.
                DbContext.Session.Dispose();
            }
        }

        /// <summary>
        /// 修改入库
        /// </summary>
        public async Task<string> UpdateInboundAsync(UpdateInboundDto dto)
        {
            // Edits a receipt in place and mirrors the changes onto its stock lot; unlike
            // InboundAsync it takes part, supplier and prices from the dto rather than from a
            // purchase line.
            if (dto.PartNo.IsEmpty())
                throw new Warning("型号不能为空");

            if (dto.InboundQty <= 0)
                throw new Warning("入库数量必须大于0");

            // Only the receipt found by Id is edited; a missing one throws before anything is
            // written.
            var inbound = await DbContext.Query<WarehouseInbound>().FirstOrDefaultAsync(x => x.Id == dto.Id) ?? throw new Warning("入库单不存在");
            inbound.Type = dto.Type.ToInt();
            inbound.PartNo = dto.PartNo;
            inbound.MFG = dto.MFG;
            inbound.DateCode = dto.DateCode;
            inbound.Package = dto.Package;
            inbound.Packing = dto.Packing;
            // Qty and InboundQty both take the new amount here, whereas InboundAsync stores the
            // purchase line's full quantity in Qty.
            inbound.Qty = dto.InboundQty;
            inbound.Quality = dto.Quality ?? string.Empty;
            inbound.SilkScreen = dto.SilkScreen ?? string.Empty;
            inbound.Origin = dto.Origin ?? string.Empty;
            inbound.SupplierName = dto.SupplierName ?? string.Empty;
            inbound.UnitPrice = dto.UnitPrice;
            inbound.Currency = dto.Currency ?? string.Empty;
            inbound.Tax = dto.Tax;
            // Tax is a rate added on top: TaxUnitPrice = UnitPrice × (1 + Tax). For example
            // UnitPrice 10 and Tax 0.13 give 11.3. Tax and UnitPrice must both be set, since
            // .Value on an empty nullable throws before the transaction starts.
            inbound.TaxUnitPrice = dto.Tax.Value * dto.UnitPrice.Value + dto.UnitPrice;
            // The lot update below compares this new amount with the lot's stored InboundQty: a
            // lot received at 100 with 60 still available, edited to 120, ends with 60 + 120 − 100
            // = 80 available.
            inbound.InboundQty = dto.InboundQty;
            inbound.Tariffs = dto.Tariffs ?? 0;
            inbound.Freight = dto.Freight ?? 0;
            inbound.ProcessCost = dto.ProcessCost ?? 0;
            inbound.OtherCost = dto.OtherCost ?? 0;
            // Buyer and creator are both reset to the user making the edit.
            inbound.BuyerId = _CurrentUser.UserID;
            inbound.BuyerName = _CurrentUser.UserName;
            inbound.CreatorId = _CurrentUser.UserID;
            inbound.CreatorName = _CurrentUser.UserName;

            // The receipt and its stock lot are written in one transaction, so neither is
            // saved without the other.
            DbContext.Session.BeginTransaction();
            try
            {
                // Whole-row update of the receipt with every field assigned above; the lot is then
                // matched by InboundId, the link that InboundAsync and UseSpotStockAsync write.
                await DbContext.UpdateAsync(inbound);

                // The receipt's own lot takes the edited values; its available quantity moves by the
                // change in received quantity, so stock already shipped from it stays counted.
                await DbContext.UpdateAsync<WarehouseStock>(x => x.InboundId == inbound.Id, x => new WarehouseStock
                {
                    PartNo = inbound.PartNo,
                    MFG = inbound.MFG,
                    DateCode = inbound.DateCode,
                    Package = inbound.Package,
                    Qty = inbound.Qty,
                    Quality = inbound.Quality,
                    SilkScreen = inbound.SilkScreen,
                    Origin = inbound.Origin,
                    SupplierName = inbound.SupplierName,
                    UnitPrice = inbound.UnitPrice,
                    Currency = inbound.Currency,
                    Tax = inbound.Tax,
                    TaxUnitPrice = inbound.TaxUnitPrice,
                    TotalPrice = inbound.TotalPrice,
                    Tariffs = inbound.Tariffs,
                    Freight = inbound.Freight,
                    ProcessCost = inbound.ProcessCost,
                    OtherCost = inbound.OtherCost,
                    InboundQty = inbound.InboundQty,
                    InboundType = inbound.Type,
                    AvailableQty = x.AvailableQty + inbound.InboundQty - x.InboundQty,
                    UpdateTime = DateTime.Now
                });

                DbContext.Session.CommitTransaction();

                return "新增入库成功";
            }
            catch (Exception ex)
            {
                DbContext.Session.RollbackTransaction();
                throw new Exception($"新增入库失败:\r\n{ex}");
            }
            finally
            {
                DbContext.Session.Dispose();
            }
        }

        /// <summary>
        /// 获取入库单列表
        /// </summary>
        public async Task<PageResult<WarehouseInbound>> GetInboundPageListAsync(GetInboundPageListDto dto)
        {
            // Filters are optional and combine with AND; text fields match by substring, while
            // BomId and the id lists match by equality or membership.
            var query = DbContext.Query<WarehouseInbound>();
            if (!dto.No.IsEmpty())
                query = query.Where(x => x.No.Contains(dto.No));

            if (!dto.BomId.IsEmpty())
                query = query.Where(x => x.BomId == dto.BomId);

            if (!dto.PartNo.IsEmpty())
                query = query.Where(x => x.PartNo.Contains(dto.PartNo));

            if (!dto.MFG.IsEmpty())
                query = query.Where(x => x.MFG.Contains(dto.MFG));

            if (!dto.OrderNo.IsEmpty())
                query = query.Where(x => x.OrderNo.Contains(dto.OrderNo));

            if (dto.BuyerIds != null && dto.BuyerIds.Count > 0)
                query = query.Where(x => dto.BuyerIds.Contains(x.BuyerId.Value));

            if (dto.InboundUserIds != null && dto.InboundUserIds.Count > 0)
                query = query.Where(x => dto.InboundUserIds.Contains(x.CreatorId.Value));

            // Every matching row is loaded, newest first, and paged in memory. For example Page 3
            // with Size 20 skips 40 rows and returns up to 20; RecordCount is the full filtered
            // count.
            var sourceData = await query.OrderByDesc(x => x.CreateTime).ToListAsync();
            var pageData = sourceData.Skip((dto.Page - 1) * dto.Size).Take(dto.Size).ToList();

            // All admin users are loaded once per call; names are then resolved for the current
            // page only.
            var users = await DbContext.Query<AdminUser>().ToListAsync();
            pageData.ForEach(x =>
            {
                // The stored BuyerName and CreatorName are replaced on the returned objects with
                // the user's NickName, or an empty string when no user matches; nothing is written
                // back.
                x.BuyerName = users.FirstOrDefault(u => u.UserID == x.BuyerId)?.NickName ?? string.Empty;
                x.CreatorName = users.FirstOrDefault(u => u.UserID == x.CreatorId)?.NickName ?? string.Empty;
            });

            return new PageResult<WarehouseInbound>
            {
                PageIndex = dto.Page,
                PageSize = dto.Size,
                RecordCount = sourceData.Count,
                ResultList = pageData
            };
        }

        #endregion

        #region 出库管理

        /// <summary>
        /// 出库
        /// </summary>
        public async Task<string> OutboundAsync(AddWarehouseOutboundDto dto)
        {
            // One shipment header covers all requested lines; an empty list is rejected before any
            // query.
            if (dto is null || dto.Outbounds is null || dto.Outbounds.Count == 0)
                throw new Warning("参数错误, 出库信息不能为空");

            // Each line must name both its sales-order line (BomId) and the stock lot it ships
            // from.
            if (dto.Outbounds.FirstOrDefault(x => x.BomId.IsEmpty()) != null || dto.Outbounds.FirstOrDefault(x => x.WarehouseStockId.IsEmpty()) != null)
                throw new Warning("参数错误, 出库信息BomId或WarehouseStockId不能为空");

            // Zero or negative quantities are refused, so a shipment line can never raise stock.
            if (dto.Outbounds.FirstOrDefault(x => x.Qty <= 0) != null)
                throw new Warning("出库数量必须大于0");

            // All lots attached to the requested sales-order lines are loaded once and reused for
            // validation and for the writes.
            var bomIds = dto.Outbounds.Select(x => x.BomId).ToList();
            var warehouseStock = await DbContext.Query<WarehouseStock>().Where(x => bomIds.Contains(x.BomId)).ToListAsync() ?? throw new Warning("库存不存在");

            StringBuilder errorMessages = new();
            // Every line is checked before any write, and all problems are gathered into one
            // message.
            foreach (var item in dto.Outbounds)
            {
                var stock = warehouseStock.FirstOrDefault(x => x.BomId == item.BomId && x.Id == item.WarehouseStockId);
                if (stock is null)
                {
                    errorMessages.AppendLine($"库存不存在, BomId: {item.BomId}, WarehouseStockId: {item.WarehouseStockId}");
                    continue;
                }
                // Lines that name the same lot and sales-order line are added together before
                // comparing. For example, two lines of 30 against a lot with 50 available give 60
                // and are refused, though each alone would pass; the message then appears once per
                // such line.
                int requestQty = dto.Outbounds.Where(o => o.BomId == item.BomId && o.WarehouseStockId == item.WarehouseStockId).Sum(o => o.Qty);
                if (stock.AvailableQty - requestQty < 0)
                    errorMessages.AppendLine($"{stock.PartNo} 库存不足，可用数量: {stock.AvailableQty}，发货数量: {requestQty}");
            }
            // Any failure stops the call as a Warning, before the transaction starts.
            if (errorMessages.Length > 0)
                throw new Warning(errorMessages.ToString());

            warehouseStock = warehouseStock.Where(x => bomIds.Contains(x.BomId)).ToList();
            // The header takes its order, customer, currency, salesperson and buyer from the first
            // loaded lot, so all lines are attributed to that order.
            var tmpStock = warehouseStock.FirstOrDefault();
            var order = await DbContext.Query<SalesOrder>().FirstOrDefaultAsync(x => x.OrderID == tmpStock.OrderId) ?? throw new Warning("销售订单不存在");

            var users = await DbContext.Query<AdminUser>().ToListAsync();
            try
            {
                // Num counts request lines, including repeated ones; the amount fields are summed
                // in the loop below.
                var warehouseOutbound = new WarehouseOutbound
                {
                    Id = Guid.NewGuid(),
                    OrderId = tmpStock.OrderId,
                    OrderNo = order.OrderNo,
                    CustomerName = order.CompanyName,
                    Currency = order.Currency ?? string.Empty,
                    SalesId = order.SalerID.Value,
                    BuyerId = tmpStock.BuyerId.Value,
                    BuyerName = users.FirstOrDefault(o => o.UserID == tmpStock.BuyerId)?.NickName ?? string.Empty,
                    Num = dto.Outbounds.Count,
                    CreatorId = _CurrentUser.UserID.Value,
                    CreatorName = users.FirstOrDefault(o => o.UserID == _CurrentUser.UserID.Value)?.NickName ?? string.Empty
                };
                var number = await _sequenceService.GetNextNumber(SequenceTypeEnum.ChuKu);
                // Shipment numbers are ChuKu sequence values behind a CK prefix and today's date.
                warehouseOutbound.No = number.PrefixSerialNo($"CK{DateTime.Now:yyyyMMdd}");

                var orderLines = await DbContext.Query<SalesOrderLine>().Where(x => bomIds.Contains(x.OrderLineID)).ToListAsync();

                // Details, lot decrements, sales-order line counters and the header are written in
                // one transaction; a failure rolls back all of them.
                DbContext.Session.BeginTransaction();
                foreach (var item in dto.Outbounds)
                {
                    // This lookup finds a lot for every line, because the validation pass matched
                    // each pair against the same loaded lots.
                    var stock = warehouseStock.FirstOrDefault(o => o.BomId == item.BomId && o.Id == item.WarehouseStockId);

                    // Each detail keeps links to its receipt, its lot and the header, and prices
                    // the line at the lot's untaxed unit price; for example 10 units at 2 give
                    // TotalPrice 20.
                    var detailModel = new WarehouseOutboundDetail
                    {
                        Id = Guid.NewGuid(),
                        WarehouseInboundId = stock.InboundId,
                        WarehouseInboundNo = stock.InboundNo,
                        WarehouseOutboundId = warehouseOutbound.Id,
                        WarehouseOutboundNo = warehouseOutbound.No,
                        WarehouseStockId = stock.Id,
                        PartNo = stock.PartNo,
                        MFG = stock.MFG,
                        DateCode = stock.DateCode,
                        Package = stock.Package,
                        Qty = item.Qty,
                        Quality = stock.Quality ?? string.Empty,
                        SilkScreen = stock.SilkScreen ?? string.Empty,
                        Origin = stock.Origin ?? string.Empty,
                        SupplierName = stock.SupplierName ?? string.Empty,
                        UnitPrice = stock.UnitPrice,
                        Tax = stock.Tax ?? 0,
                        TotalPrice = stock.UnitPrice.Value * item.Qty,
                        OutboundQty = item.Qty,
                        OrderId = stock.OrderId,
                        OrderNo = stock.OrderNo,
                        BomId = stock.BomId,
                    };
                    // The untaxed amount adds up the line totals at the untaxed unit price. For
                    // example, lines of 10×2 and 5×4 give 40. The header total adds the tax on top.
                    warehouseOutbound.TotalAmount += detailModel.TotalPrice * (1 + detailModel.Tax.Value);
                    // With Tax 0.13, a line total of 20 adds 20 × 1.13 = 22.6 to TotalAmount and
                    // 20 to UntaxAmount.
                    warehouseOutbound.UntaxAmount += detailModel.TotalPrice;

                    // Details are inserted before the header, all inside the same transaction.
                    await DbContext.InsertAsync(detailModel);

                    // The available quantity is lowered relative to the stored value, so lines that
                    // share a lot add up.
                    await DbContext.UpdateAsync<WarehouseStock>(o => o.Id == stock.Id, o => new WarehouseStock
                    {
                        AvailableQty = o.AvailableQty - item.Qty
                    });

                    // The matching sales-order line records the shipment: OutboundQty rises and
                    // AvailableQty falls by the same amount, mirroring what InboundAsync added.
                    await DbContext.UpdateAsync<SalesOrderLine>(o => o.OrderLineID == stock.BomId, o => new SalesOrderLine
                    {
                        OutboundQty = o.OutboundQty + item.Qty,
                        AvailableQty = o.AvailableQty - item.Qty
                    });
                }
                // The header goes in last, once TotalAmount and UntaxAmount hold every line.
                await DbContext.InsertAsync(warehouseOutbound);

                DbContext.Session.CommitTransaction();
                return "出库成功";
            }
            catch (Exception ex)
            {
                DbContext.Session.RollbackTransaction();
                // Exceptions raised inside the try reach the caller wrapped in a plain Exception
                // carrying the full original text.
                throw new Exception("出库失败:\r\n" + ex.ToString());
            }
            finally
            {
                DbContext.Session.Dispose();
            }
        }

        /// <summary>
        /// 获取出库单列表
        /// </summary>
        public async Task<PageResult<WarehouseOutbound>> GetOutboundPageListAsync(GetOutboundPageListDto dto)
        {
            // Filters combine with AND; No, CustomerName and OrderNo match by substring on the
            // header.
            var query = DbContext.Query<WarehouseOutbound>();
            if (!dto.No.IsEmpty())
                query = query.Where(x => x.No.Contains(dto.No));

            if (!dto.CustomerName.IsEmpty())
                query = query.Where(x => x.CustomerName.Contains(dto.CustomerName));

            if (!dto.PartNo.IsEmpty())
            {
                // Part and maker filters look into shipment lines: the ids of headers with any
                // matching line are loaded first, then the header query keeps only those ids. With
                // both filters set, a header needs a line matching each.
                var Ids = await DbContext.Query<WarehouseOutboundDetail>().Where(x => x.PartNo.Contains(dto.PartNo)).Select(x => x.WarehouseOutboundId).ToListAsync();
                query = query.Where(x => Ids.Contains(x.Id));
            }

            if (!dto.MFG.IsEmpty())
            {
                var Ids = await DbContext.Query<WarehouseOutboundDetail>().Where(x => x.MFG.Contains(dto.MFG)).Select(x => x.WarehouseOutboundId).ToListAsync();
                query = query.Where(x => Ids.Contains(x.Id));
            }

            if (!dto.OrderNo.IsEmpty())
                query = query.Where(x => x.OrderNo.Contains(dto.OrderNo));

            if (dto.OutboundUserIds != null && dto.OutboundUserIds.Count > 0)
                query = query.Where(x => dto.OutboundUserIds.Contains(x.CreatorId));

            if (dto.SalesIds != null && dto.SalesIds.Count > 0)
                query = query.Where(x => dto.SalesIds.Contains(x.SalesId));


            // Paging is done in memory after loading all matches newest first, as in the receipt
            // list.
            var sourceData = await query.OrderByDesc(x => x.CreateTime).ToListAsync();
            var pageData = sourceData.Skip((dto.Page - 1) * dto.Size).Take(dto.Size).ToList();

            var users = await DbContext.Query<AdminUser>().ToListAsync();
            pageData.ForEach(x =>
            {
                // SalesName, BuyerName and CreatorName are filled from AdminUser nicknames for the
                // page only; an unknown id gives an empty string.
                x.SalesName = users.FirstOrDefault(u => u.UserID == x.SalesId)?.NickName ?? string.Empty;
                x.BuyerName = users.FirstOrDefault(u => u.UserID == x.BuyerId)?.NickName ?? string.Empty;
                x.CreatorName = users.FirstOrDefault(u => u.UserID == x.CreatorId)?.NickName ?? string.Empty;
            });

            return new PageResult<WarehouseOutbound>
            {
                PageIndex = dto.Page,
                PageSize = dto.Size,
                RecordCount = sourceData.Count,
                ResultList = pageData
            };
        }

        /// <summary>
        /// 根据出库单Id获取出库单详情
        /// </summary>
        public async Task<List<WarehouseOutboundDetail>> GetOutboundByIdAsync(Guid? id)
        {
            // Returns every line of one shipment, or an empty list when none match.
            var data = await DbContext.Query<WarehouseOutboundDetail>().Where(x=>x.WarehouseOutboundId == id).ToListAsync();

            return data;
        }

        /// <summary>
        /// 根据备货单Id获取出库单详情
        /// </summary>
        public async Task<List<WarehouseOutboundDetail>> GetOutboundByBomIdAsync(Guid? bomId)
        {
            // Returns shipment lines across all shipments for one sales-order line, since BomId
            // holds the sales-order line id throughout these records.
            var data = await DbContext.Query<WarehouseOutboundDetail>().Where(x => x.BomId == bomId).ToListAsync();

            return data;
        }

        #endregion

        #region 库存管理

        /// <summary>
        /// 获取库存列表
        /// </summary>
        public async Task<PageResult<WarehouseStock>> GetStockPageListAsync(GetStockPageListDto dto)
        {
            // Only lots with stock left, AvailableQty above zero, are listed; fully shipped lots
            // drop out.
            var query = DbContext.Query<WarehouseStock>().Where(x => x.AvailableQty > 0);

            if (!dto.LotNo.IsEmpty())
                query = query.Where(x => x.LotNo.Contains(dto.LotNo));

            if (!dto.BomId.IsEmpty())
                query = query.Where(x => x.BomId == dto.BomId);

            if (!dto.PartNo.IsEmpty())
                query = query.Where(x => x.PartNo.Contains(dto.PartNo));

            if (!dto.MFG.IsEmpty())
                query = query.Where(x => x.MFG.Contains(dto.MFG));

            if (!dto.OrderNo.IsEmpty())
                query = query.Where(x => x.OrderNo.Contains(dto.OrderNo));

            if (!dto.InboundNo.IsEmpty())
                query = query.Where(x => x.InboundNo.Contains(dto.InboundNo));

            if (dto.BuyerIds != null && dto.BuyerIds.Count > 0)
                query = query.Where(x => dto.BuyerIds.Contains(x.BuyerId.Value));

            if (dto.CreatorIds != null && dto.CreatorIds.Count > 0)
                query = query.Where(x => dto.CreatorIds.Contains(x.CreatorId.Value));

            // InboundType holds the receipt Type copied when the lot was made, so lots can be
            // filtered by how they were received.
            if (dto.InboundTypes != null && dto.InboundTypes.Count > 0)
                query = query.Where(x => dto.InboundTypes.Contains(x.InboundType));

            // Sorted newest first and paged in memory; RecordCount counts only lots with stock
            // left.
            var sourceData = await query.OrderByDesc(x => x.CreateTime).ToListAsync();
            var pageData = sourceData.Skip((dto.Page - 1) * dto.Size).Take(dto.Size).ToList();

            var users = await DbContext.Query<AdminUser>().ToListAsync();
            pageData.ForEach(x =>
            {
                x.BuyerName = users.FirstOrDefault(u => u.UserID == x.BuyerId)?.NickName ?? string.Empty;
                x.CreatorName = users.FirstOrDefault(u => u.UserID == x.CreatorId)?.NickName ?? string.Empty;
            });

            return new PageResult<WarehouseStock>
            {
                PageIndex = dto.Page,
                PageSize = dto.Size,
                RecordCount = sourceData.Count,
                ResultList = pageData
            };
        }

        /// <summary>
        /// 根据销售订单Id获取库存
        /// </summary>
        public async Task<List<SalesOrderLine>> GetStockByBomIdAsync(GetStockByBomIdDto dto)
        {
            // Returns the requested sales-order lines, each with the lots it can ship from
            // attached as WarehouseSpots.
            if (dto.BomIds is null || dto.BomIds.Count == 0)
                throw new Warning("参数错误, BomId不能为空");

            var salesOrderLine = await DbContext.Query<SalesOrderLine>().Where(x => dto.BomIds.Contains(x.OrderLineID)).ToListAsync() ?? new List<SalesOrderLine>();
            // Fails only when none of the ids match; ids with no line are absent from the result
            // without an error.
            if (salesOrderLine.Count == 0)
                throw new Warning("参数错误, BomId对应销售单明细为空");

            // Lots are loaded once for all ids, limited to those with stock left, then split per
            // line.
            var warehouseStocks = await DbContext.Query<WarehouseStock>().Where(x => dto.BomIds.Contains(x.BomId) && x.AvailableQty > 0).ToListAsync() ?? new List<WarehouseStock>();
            salesOrderLine.ForEach(x =>
            {
                // Enumerable.OrderBy is a stable sort, so the second call orders by CreateTime and
                // leaves the PartNo order to break ties between lots created at the same time.
                var warehouseSpot = warehouseStocks.Where(o => o.BomId == x.OrderLineID).OrderBy(o => o.PartNo).OrderBy(o => o.CreateTime).ToList();
                x.WarehouseSpots = warehouseSpot;
            });

            return salesOrderLine;
        }

        #endregion

        #region 现货库存管理

        /// <summary>
        /// 添加库存
        /// </summary>
        public async Task<string> AddSpotStockAsync(AddWarehouseSpotStockDto dto)
        {
            // Adds one spot lot outside any sales order, optionally as a customer return tied to
            // an after-sales line.
            if (dto.PartNo.IsEmpty())
                throw new Warning("型号不能为空");

            if (dto.Qty <= 0)
                throw new Warning("数量必须大于0");

            if (dto.UnitPrice is null || dto.UnitPrice <= 0)
                throw new Warning("单价必须大于0");

            // A SALES_RETURN must name the after-sales line; other types may still name one and
            // then take the same return path below.
            if (dto.Type == WarehouseInboundTypeEnum.SALES_RETURN && dto.AfterSalesDetailId.IsEmpty())
                throw new Warning("销售退货入库时，售后单Id不能为空");

            // Empty placeholders let the detail be built before the return records are loaded; for
            // a plain addition the detail keeps their default BomId and Id.
            var afterSales = new AfterSales();
            var afterSalesDetail = new AfterSalesDetail();
            // AvailableQty starts at Qty and is lowered later by UseSpotStockAsync and
            // AddReturnSupplierAsync. TaxUnitPrice is UnitPrice × (1 + Tax) with a missing Tax as
            // zero, while TotalPrice uses the untaxed price: Qty 100, UnitPrice 2 and Tax 0.13
            // give 2.26 and 200.
            var model = new WarehouseSpotStock
            {
                Id = Guid.NewGuid(),
                Type = dto.Type.ToInt(),
                PartNo = dto.PartNo,
                MFG = dto.MFG ?? string.Empty,
                DateCode = dto.DateCode??string.Empty,
                Package = dto.Package ?? string.Empty,
                Packing = dto.Packing ?? string.Empty,
                Qty = dto.Qty,
                Quality = dto.Quality ?? string.Empty,
                SilkScreen = dto.SilkScreen ?? string.Empty,
                Origin = dto.Origin ?? string.Empty,
                SupplierName = dto.SupplierName ?? string.Empty,
                UnitPrice = dto.UnitPrice,
                Currency = dto.Currency ?? string.Empty,
                Tax = dto.Tax ?? 0,
                TaxUnitPrice = dto.Tax.GetValueOrDefault() * dto.UnitPrice.GetValueOrDefault() + dto.UnitPrice.GetValueOrDefault(),
                TotalPrice = dto.Qty * dto.UnitPrice.GetValueOrDefault(),
                Tariffs = dto.Tariffs ?? 0,
                Freight = dto.Freight ?? 0,
                ProcessCost = dto.ProcessCost ?? 0,
                OtherCost = dto.OtherCost ?? 0,
                AvailableQty = dto.Qty,
                CreatorId = _CurrentUser.UserID,
                CreatorName = _CurrentUser.UserName,
            };

            // Spot lots draw from the same KuCun sequence as stock lots made by purchase receipts.
            var number = await _sequenceService.GetNextNumber(SequenceTypeEnum.KuCun);
            model.LotNo = number.PrefixSerialNo($"{DateTime.Now:yyyyMMdd}");
            // The detail shares its lot's Id, which is how GetSpotStockByIdAsync finds it.
            var detailModel = new WarehouseSpotStockDetail
            {
                Id = model.Id,
                Type = dto.Type.ToInt(),
                AfterSalesBomId = afterSalesDetail.BomId,
                AfterSalesDetailId = afterSalesDetail.Id,
                CreatorId = _CurrentUser.UserID,
                CreatorName = _CurrentUser.UserName,
            };

            // The lot, its detail and any after-sales counters are saved together, and the return
            // records are read inside the transaction.
            DbContext.Session.BeginTransaction();
            try
            {
                // Any non-empty AfterSalesDetailId takes this path, whatever the Type.
                if (!dto.AfterSalesDetailId.IsEmpty())
                {
                    afterSalesDetail = await DbContext.Query<AfterSalesDetail>().FirstOrDefaultAsync(x => x.Id == dto.AfterSalesDetailId);
                    detailModel.AfterSalesBomId = afterSalesDetail.BomId;
                    detailModel.AfterSalesDetailId = afterSalesDetail.Id;
                    afterSales = await DbContext.Query<AfterSales>().FirstOrDefaultAsync(x => x.Id == afterSalesDetail.AfterSalesId);
                    // Details already recorded for the same after-sales order are read before this
                    // one is inserted, so the sum below covers earlier returns only.
                    var warehouseSpotStockDetails = await DbContext.Query<WarehouseSpotStockDetail>().Where(x => x.AfterSalesId == afterSales.Id).ToListAsync();
                    model.AfterSalesId = afterSales.Id;
                    model.AfterSalesNo = afterSales.No;
                    // For a return, the lot's buyer fields take the after-sales order's
                    // salesperson.
                    model.BuyerId = afterSales.SalesId;
                    model.BuyerName = afterSales.SalesName;

                    detailModel.AfterSalesId = afterSales.Id;
                    detailModel.AfterSalesNo = afterSales.No;
                    detailModel.PartNo = model.PartNo;
                    detailModel.MFG = model.MFG;
                    detailModel.DateCode = model.DateCode;
                    detailModel.Package = model.Package;
                    detailModel.Packing = model.Packing;
                    detailModel.Qty = model.Qty;
                    detailModel.Quality = model.Quality;
                    detailModel.SilkScreen = model.SilkScreen;
                    detailModel.Origin = model.Origin;
                    detailModel.SupplierName = model.SupplierName;
                    detailModel.UnitPrice = model.UnitPrice;
                    detailModel.Currency = model.Currency;
                    detailModel.BuyerId = model.BuyerId;
                    detailModel.BuyerName = model.BuyerName;
                    // ReturnedQty grows by the amount put back into stock, relative to its stored
                    // value.
                    await DbContext.UpdateAsync<AfterSalesDetail>(o => o.Id == dto.AfterSalesDetailId, o => new AfterSalesDetail
                    {
                        ReturnedQty = o.ReturnedQty + dto.Qty,
                    });

                    // The after-sales order becomes Full once the returned total reaches its
                    // TotalCount. For example TotalCount 10 with 4 already returned: adding 3
                    // gives 7, still Partial; adding 6 gives 10, which is not below 10, so Full.
                    var inboundState = (dto.Qty + warehouseSpotStockDetails.Sum(x => x.Qty)) < afterSales.TotalCount ? AfterSalesInboundStateEnum.Partial.ToInt() : AfterSalesInboundStateEnum.Full.ToInt() ;
                    await DbContext.UpdateAsync<AfterSales>(o => o.Id == afterSales.Id, o => new AfterSales
                    {
                        InboundState = inboundState,
                    });
                }
                else
                {
                    // Without an after-sales link the detail copies the lot, and the buyer fields
                    // stay unset as on the lot.
                    detailModel.PartNo = model.PartNo;
                    detailModel.MFG = model.MFG;
                    detailModel.DateCode = model.DateCode;
                    detailModel.Package = model.Package;
                    detailModel.Packing = model.Packing;
                    detailModel.Qty = model.Qty;
                    detailModel.Quality = model.Quality;
                    detailModel.SilkScreen = model.SilkScreen;
                    detailModel.Origin =  model.Origin;
                    detailModel.SupplierName = model.SupplierName;
                    detailModel.UnitPrice = model.UnitPrice;
                    detailModel.Currency = model.Currency;
                    detailModel.BuyerId = model.BuyerId;
                    detailModel.BuyerName = model.BuyerName;
                }

                // Lot and detail are inserted after the return updates but in the same
                // transaction, so either all are saved or none.
                await DbContext.InsertAsync(model);
                await DbContext.InsertAsync(detailModel);

                DbContext.Session.CommitTransaction();
                return "添加成功";
            }
            catch (Exception ex)
            {
                DbContext.Session.RollbackTransaction();
                throw new Exception($"添加失败：{ex}");
            }
            finally
            {
                DbContext.Session.Dispose();
            }
        }

        /// <summary>
        /// 批量添加库存
        /// </summary>
        public async Task<string> AddSpotStockListAsync(AddWarehouseSpotStockListDto dto)
        {
            // Adds several spot lots that share one Type and, optionally, one after-sales line;
            // each item gets its own lot number and detail.
            if (dto.Type == WarehouseInboundTypeEnum.NONE)
                throw new Warning("入库类型不能为空");

            if (dto.Type == WarehouseInboundTypeEnum.SALES_RETURN && dto.AfterSalesDetailId.IsEmpty())
                throw new Warning("销售退货入库时，售后单Id不能为空");

            // Each item must have a positive quantity; one bad item rejects the whole batch before
            // the transaction opens.
            if (dto.SpotStocks.FirstOrDefault(x => x.Qty <= 0) != null)
                throw new Warning("数量必须大于0");

            var afterSales = new AfterSales();
            var afterSalesDetail = new AfterSalesDetail();
            // One transaction covers the whole batch, so a failure on any item drops every lot
            // written before it.
            DbContext.Session.BeginTransaction();
            try
            {
                foreach (var item in dto.SpotStocks)
                {
                    var model = new WarehouseSpotStock
                    {
                        Id = Guid.NewGuid(),
                        Type = dto.Type.ToInt(),
                        PartNo = item.PartNo,
                        MFG = item.MFG ?? string.Empty,
                        DateCode = item.DateCode ?? string.Empty,
                        Package = item.Package ?? string.Empty,
                        Packing = item.Packing ?? string.Empty,
                        Qty = item.Qty,
                        Quality = item.Quality ?? string.Empty,
                        SilkScreen = item.SilkScreen ?? string.Empty,
                        Origin = item.Origin ?? string.Empty,
                        SupplierName = item.SupplierName ?? string.Empty,
                        UnitPrice = item.UnitPrice,
                        Currency = item.Currency ?? string.Empty,
                        Tax = item.Tax ?? 0,
                        TaxUnitPrice = item.Tax.GetValueOrDefault() * item.UnitPrice.GetValueOrDefault() + item.UnitPrice.GetValueOrDefault(),
                        TotalPrice = item.Qty * item.UnitPrice.GetValueOrDefault(),
                        Tariffs = item.Tariffs ?? 0,
                        Freight = item.Freight ?? 0,
                        ProcessCost = item.ProcessCost ?? 0,
                        OtherCost = item.OtherCost ?? 0,
                        AvailableQty = item.Qty,
                        CreatorId = _CurrentUser.UserID,
                        CreatorName = _CurrentUser.UserName,
                    };

                    // A fresh KuCun number is drawn for each item, inside the transaction.
                    var number = await _sequenceService.GetNextNumber(SequenceTypeEnum.KuCun);
                    model.LotNo = number.PrefixSerialNo($"{DateTime.Now:yyyyMMdd}");
                    var detailModel = new WarehouseSpotStockDetail
                    {
                        Id = model.Id,
                        Type = dto.Type.ToInt(),
                        AfterSalesBomId = afterSalesDetail.BomId,
                        AfterSalesDetailId = afterSalesDetail.Id,
                        CreatorId = _CurrentUser.UserID,
                        CreatorName = _CurrentUser.UserName,
                    };

                    // The after-sales line and order are reloaded for every item, and ReturnedQty
                    // and InboundState are updated once per item.
                    if (!dto.AfterSalesDetailId.IsEmpty())
                    {
                        afterSalesDetail = await DbContext.Query<AfterSalesDetail>().FirstOrDefaultAsync(x => x.Id == dto.AfterSalesDetailId);
                        detailModel.AfterSalesBomId = afterSalesDetail.BomId;
                        detailModel.AfterSalesDetailId = afterSalesDetail.Id;
                        afterSales = await DbContext.Query<AfterSales>().FirstOrDefaultAsync(x => x.Id == afterSalesDetail.AfterSalesId);
                        var warehouseSpotStockDetails = await DbContext.Query<WarehouseSpotStockDetail>().Where(x => x.AfterSalesId == afterSales.Id).ToListAsync();
                        model.AfterSalesId = afterSales.Id;
                        model.AfterSalesNo = afterSales.No;
                        model.BuyerId = afterSales.SalesId;
                        model.BuyerName = afterSales.SalesName;

                        detailModel.AfterSalesId = afterSales.Id;
                        detailModel.AfterSalesNo = afterSales.No;
                        detailModel.PartNo = model.PartNo;
                        detailModel.MFG = model.MFG;
                        detailModel.DateCode = model.DateCode;
                        detailModel.Package = model.Package;
                        detailModel.Packing = model.Packing;
                        detailModel.Qty = model.Qty;
                        detailModel.Quality = model.Quality;
                        detailModel.SilkScreen = model.SilkScreen;
                        detailModel.Origin = model.Origin;
                        detailModel.SupplierName = model.SupplierName;
                        detailModel.UnitPrice = model.UnitPrice;
                        detailModel.Currency = model.Currency;
                        detailModel.BuyerId = model.BuyerId;
                        detailModel.BuyerName = model.BuyerName;
                        await DbContext.UpdateAsync<AfterSalesDetail>(o => o.Id == dto.AfterSalesDetailId, o => new AfterSalesDetail
                        {
                            ReturnedQty = o.ReturnedQty + item.Qty,
                        });

                        // Each item's state test adds its own quantity to the stored details' sum;
                        // for example TotalCount 10 with 4 stored and an item of 6 sets Full.
                        var inboundState = (item.Qty + warehouseSpotStockDetails.Sum(x => x.Qty)) < afterSales.TotalCount ? AfterSalesInboundStateEnum.Partial.ToInt() : AfterSalesInboundStateEnum.Full.ToInt();
                        await DbContext.UpdateAsync<AfterSales>(o => o.Id == afterSales.Id, o => new AfterSales
                        {
                            InboundState = inboundState,
                        });
                    }
                    else
                    {
                        detailModel.PartNo = model.PartNo;
                        detailModel.MFG = model.MFG;
                        detailModel.DateCode = model.DateCode;
                        detailModel.Package = model.Package;
                        detailModel.Packing = model.Packing;
                        detailModel.Qty = model.Qty;
                        detailModel.Quality = model.Quality;
                        detailModel.SilkScreen = model.SilkScreen;
                        detailModel.Origin = model.Origin;
                        detailModel.SupplierName = model.SupplierName;
                        detailModel.UnitPrice = model.UnitPrice;
                        detailModel.Currency = model.Currency;
                        detailModel.BuyerId = model.BuyerId;
                        detailModel.BuyerName = model.BuyerName;
                    }
                    // Each item's lot and detail are inserted before the next item is handled.
                    await DbContext.InsertAsync(model);
                    await DbContext.InsertAsync(detailModel);
                }
                DbContext.Session.CommitTransaction();
                return "添加成功";
            }
            catch (Exception ex)
            {
                DbContext.Session.RollbackTransaction();
                throw new Exception($"添加失败：{ex}");
            }
            finally
            {
                DbContext.Session.Dispose();
            }
        }

        /// <summary>
        /// 编辑库存
        /// </summary>
        public async Task<string> UpdateSpotStockAsync(UpdateWarehouseSpotStockDto dto)
        {
            // Edits a spot lot's description, quantity and prices in a single update without a
            // transaction.
            if (dto is null || dto.Id.IsEmpty())
                throw new Warning("参数错误, 现货库存Id不能为空");

            if (dto.PartNo.IsEmpty())
                throw new Warning("型号不能为空");

            if (dto.Qty <= 0)
                throw new Warning("数量必须大于0");

            if (dto.UnitPrice is null || dto.UnitPrice <= 0)
                throw new Warning("单价必须大于0");

            var data = await DbContext.Query<WarehouseSpotStock>().FirstOrDefaultAsync(x => x.Id == dto.Id) ?? throw new Warning("现货库存不存在");
            data.PartNo = dto.PartNo;
            data.MFG = dto.MFG ?? string.Empty;
            data.DateCode = dto.DateCode ?? string.Empty;
            data.Package = dto.Package ?? string.Empty;
            data.Packing = dto.Packing ?? string.Empty;
            // Qty takes the new value while AvailableQty keeps its stored value, so this edit does
            // not change what UseSpotStockAsync and AddReturnSupplierAsync can draw.
            data.Qty = dto.Qty;
            data.Quality = dto.Quality ?? string.Empty;
            data.SilkScreen = dto.SilkScreen ?? string.Empty;
            data.Origin = dto.Origin ?? string.Empty;
            data.SupplierName = dto.SupplierName ?? string.Empty;
            data.UnitPrice = dto.UnitPrice;
            data.Tax = dto.Tax ?? 0;
            // Same tax rule as when adding: UnitPrice 2 with Tax 0.13 gives 2.26, and a missing
            // Tax counts as zero.
            data.TaxUnitPrice = dto.Tax.GetValueOrDefault() * dto.UnitPrice.GetValueOrDefault() + dto.UnitPrice.GetValueOrDefault();
            // TotalPrice here multiplies Qty by the tax-inclusive price, e.g. 100 × 2.26 = 226.
            data.TotalPrice = dto.Qty * data.TaxUnitPrice.Value;
            data.Tariffs = dto.Tariffs ?? 0;
            data.Freight = dto.Freight ?? 0;
            data.ProcessCost = dto.ProcessCost ?? 0;
            data.OtherCost = dto.OtherCost ?? 0;

            // Currency, Type, buyer and after-sales links are not among the assignments above and
            // keep their loaded values.
            await DbContext.UpdateAsync(data);

            return "修改成功";
        }

        /// <summary>
        /// 获取现货库存列表
        /// </summary>
        public async Task<PageResult<WarehouseSpotStock>> GetSpotStockPageListAsync(GetSpotStockPageListDto dto)
        {
            // Lists every spot lot, including those with nothing left available; part and maker
            // filter by substring.
            var query = DbContext.Query<WarehouseSpotStock>();
            if (!dto.PartNo.IsEmpty())
                query = query.Where(x => x.PartNo.Contains(dto.PartNo));

            if (!dto.MFG.IsEmpty())
                query = query.Where(x => x.MFG.Contains(dto.MFG));

            // Paged in memory after sorting newest first; names come from AdminUser as in the
            // other lists.
            var sourceData = await query.OrderByDesc(x => x.CreateTime).ToListAsync();
            var pageData = sourceData.Skip((dto.Page - 1) * dto.Size).Take(dto.Size).ToList();

            var users = await DbContext.Query<AdminUser>().ToListAsync();
            pageData.ForEach(x =>
            {
                x.BuyerName = users.FirstOrDefault(u => u.UserID == x.BuyerId)?.NickName ?? string.Empty;
                x.CreatorName = users.FirstOrDefault(u => u.UserID == x.CreatorId)?.NickName ?? string.Empty;
            });

            return new PageResult<WarehouseSpotStock>
            {
                PageIndex = dto.Page,
                PageSize = dto.Size,
                RecordCount = sourceData.Count,
                ResultList = pageData
            };
        }

        /// <summary>
        /// 根据备货单使用现货库存（入库+出库）
        /// </summary>
        public async Task<string> UseSpotStockAsync(UseSpotStockDto dto)
        {
            // Moves spot stock into a sales order: for each chosen lot it creates a receipt and a
            // stock lot on the order's line, then lowers the spot lot and raises the pending
            // purchase and sales-order line counters.
            if (dto.PurchaseStockId.IsEmpty())
                throw new Warning("参数错误, 备货Id不能为空");

            if (dto.SpotStocks.FirstOrDefault(x => x.WarehouseSpotStockId.IsEmpty()) != null)
                throw new Warning("参数错误, 库存Id不能为空");

            if (dto.SpotStocks.FirstOrDefault(x => x.Qty <= 0) != null)
                throw new Warning("使用数量必须大于0");

            // The PurchasePending row supplies the sales order, order number and sales-order line
            // that the new receipts and lots attach to.
            var purchaseStock = await DbContext.Query<PurchasePending>().FirstOrDefaultAsync(x => x.Id == dto.PurchaseStockId) ?? throw new Warning("备货单不存在");
            var spotStockIds = dto.SpotStocks.Select(x => x.WarehouseSpotStockId).ToList();
            var spotStocks = await DbContext.Query<WarehouseSpotStock>().Where(x => spotStockIds.Contains(x.Id)).ToListAsync();
            // Fewer lots found than ids requested means an unknown id or the same lot listed
            // twice; for example two entries for one lot give 2 ids but 1 row, and the call stops.
            if (spotStocks.Count < spotStockIds.Count)
                throw new Warning("库存单不匹配");
            // All chosen lots must share one part number, and it must equal the pending purchase's
            // part number.
            if (spotStocks.Select(x => x.PartNo).Distinct().Count() != 1)
                throw new Warning("库存单型号不一致");
            if (purchaseStock.PartNo != spotStocks.First().PartNo)
                throw new Warning($"备货单型号: {purchaseStock.PartNo} 与库存型号: {spotStocks.First().PartNo} 不匹配");

            int qty = dto.SpotStocks.Sum(x => x.Qty);
            var availableQty = spotStocks.Sum(x => x.AvailableQty);
            // The requested total must fit the chosen lots' combined availability.
            if (availableQty < qty)
                throw new Warning($"库存数量不足, 可用总数量: {availableQty}, 使用总数量: {qty}");

            // Currency on the new receipts and lots is taken from this sales order, not from the
            // spot lot.
            var order = DbContext.Query<SalesOrder>().FirstOrDefault(x => x.OrderID == purchaseStock.SalesOrderId) ?? throw new Warning("销售订单不存在");
            DbContext.Session.BeginTransaction();
            try
            {
                foreach (var item in dto.SpotStocks)
                {
                    var spotStock = spotStocks.FirstOrDefault(x => x.Id == item.WarehouseSpotStockId);
                    // The per-lot check catches what the total misses: lots with 30 and 100
                    // available pass the total for requests of 50 and 10 (60 ≤ 130), but the first
                    // lot fails here. Thrown inside the try, it reaches the caller after rollback
                    // as an Exception carrying its message.
                    if (spotStock.AvailableQty < item.Qty)
                        throw new Warning($"批次号：{spotStock.LotNo}库存数量不足, 可用数量: {spotStock.AvailableQty}, 使用数量: {item.Qty}");

                    // Type marks the receipt as SPOT_REUSED and SourceId points at the spot lot;
                    // Qty is the spot lot's full quantity and InboundQty the amount used.
                    var model = new WarehouseInbound
                    {
                        Id = Guid.NewGuid(),
                        SourceId = spotStock.Id,
                        Type = WarehouseInboundTypeEnum.SPOT_REUSED.ToInt(),
                        PartNo = spotStock.PartNo,
                        MFG = spotStock.MFG,
                        DateCode = spotStock.DateCode,
                        Package = spotStock.Package,
                        Packing = spotStock.Packing,
                        Qty = spotStock.Qty,
                        Quality = spotStock.Quality ?? string.Empty,
                        SilkScreen = spotStock.SilkScreen ?? string.Empty,
                        Origin = spotStock.Origin ?? string.Empty,
                        SupplierName = spotStock.SupplierName ?? string.Empty,
                        UnitPrice = spotStock.UnitPrice,
                        Currency = order.Currency ?? string.Empty,
                        Tax = spotStock.Tax,
                        TaxUnitPrice = spotStock.TaxUnitPrice,
                        InboundQty = item.Qty,
                        Tariffs = spotStock.Tariffs,
                        Freight = spotStock.Freight,
                        ProcessCost = spotStock.ProcessCost,
                        OtherCost = spotStock.OtherCost,
                        OrderId = purchaseStock.SalesOrderId,
                        OrderNo = purchaseStock.SalesOrderNo,
                        BomId = purchaseStock.SalesOrderBomId,
                        BuyerId = _CurrentUser.UserID,
                        BuyerName = _CurrentUser.UserName,
                        CreatorId = _CurrentUser.UserID,
                        CreatorName = _CurrentUser.UserName
                    };
                    var number = await _sequenceService.GetNextNumber(SequenceTypeEnum.RuKu);
                    model.No = number.PrefixSerialNo($"RK{DateTime.Now:yyyyMMdd}");
                    // Priced at the spot lot's tax-inclusive unit price, e.g. 2.26 × 50 = 113.
                    model.TotalPrice = model.TaxUnitPrice.Value * item.Qty;
                    // The new stock lot starts with Qty and AvailableQty equal to the amount used,
                    // ready for OutboundAsync on the sales-order line.
                    var stockModel = new WarehouseStock
                    {
                        Id = Guid.NewGuid(),
                        PartNo = spotStock.PartNo,
                        MFG = spotStock.MFG,
                        DateCode = spotStock.DateCode,
                        Package = spotStock.Package,
                        Qty = item.Qty,
                        Quality = spotStock.Quality,
                        SilkScreen = spotStock.SilkScreen,
                        Origin = spotStock.Origin,
                        SupplierName = spotStock.SupplierName,
                        UnitPrice = spotStock.UnitPrice,
                        Currency = order.Currency,
                        Tax = spotStock.Tax,
                        TaxUnitPrice = spotStock.TaxUnitPrice,
                        TotalPrice = model.TotalPrice,
                        Tariffs = spotStock.Tariffs,
                        Freight = spotStock.Freight,
                        ProcessCost = spotStock.ProcessCost,
                        OtherCost = spotStock.OtherCost,
                        InboundId = model.Id.Value,
                        InboundNo = model.No,
                        InboundQty = model.InboundQty,
                        InboundType = model.Type,
                        AvailableQty = model.InboundQty,
                        OrderId = model.OrderId.Value,
                        OrderNo = model.OrderNo,
                        BomId = model.BomId.Value,
                        BuyerId = model.BuyerId,
                        BuyerName = model.BuyerName,
                        CreatorId = model.CreatorId,
                        CreatorName = model.CreatorName,
                    };
                    var lotNumber = await _sequenceService.GetNextNumber(SequenceTypeEnum.KuCun);
                    stockModel.LotNo = lotNumber.PrefixSerialNo($"{DateTime.Now:yyyyMMdd}");

                    await DbContext.InsertAsync(model);
                    await DbContext.InsertAsync(stockModel);

                    // The spot lot is lowered relative to its stored value, inside the same
                    // transaction as the new receipt and lot.
                    await DbContext.UpdateAsync<WarehouseSpotStock>(x => x.Id == spotStock.Id, x => new WarehouseSpotStock
                    {
                        AvailableQty = x.AvailableQty - item.Qty
                    });
                }

                // spotQty equals qty computed before the transaction; both are the total used
                // across all lots.
                int spotQty = dto.SpotStocks.Sum(x => x.Qty);

                // PurchaseQty on the pending purchase grows by that total.
                await DbContext.UpdateAsync<PurchasePending>(x => x.Id == dto.PurchaseStockId, x => new PurchasePending
                {
                    PurchaseQty = x.PurchaseQty + spotQty,
                });

                // The sales-order line gains the same amount as received and available, as after a
                // purchase receipt in InboundAsync.
                await DbContext.UpdateAsync<SalesOrderLine>(x => x.OrderLineID == purchaseStock.SalesOrderBomId, x => new SalesOrderLine
                {
                    InboundQty = x.InboundQty + qty,
                    AvailableQty = x.AvailableQty + qty,
                });

                DbContext.Session.CommitTransaction();
                return "操作成功";
            }
            catch (Exception ex)
            {
                DbContext.Session.RollbackTransaction();
                // The full exception is logged, but the thrown exception carries only its message.
                ExLogger.Log($"现货库存使用 错误：{ex}");
                throw new Exception($"操作失败:\r\n" + ex.Message);
            }
            finally
            {
                DbContext.Session.Dispose();
            }
        }

        /// <summary>
        /// 根据Id获取现货库存
        /// </summary>
        public async Task<WarehouseSpotStock> GetSpotStockByIdAsync(Guid? id)
        {
            if (id.IsEmpty())
                throw new Warning("现货库存不能为空");

            var warehouseSpotStock = await DbContext.Query<WarehouseSpotStock>().FirstOrDefaultAsync(x => x.Id == id) ?? throw new Warning("现货库存不存在");
            // The add methods write one detail per lot with the lot's own Id, so for lots added
            // there this list holds that detail.
            warehouseSpotStock.Details = await DbContext.Query<WarehouseSpotStockDetail>().Where(x => x.Id == warehouseSpotStock.Id).ToListAsync();
            return warehouseSpotStock;
        }

        #endregion

        #region 供应商退货

        /// <summary>
        /// 添加供应商退货
        /// </summary>
        public async Task<string> AddReturnSupplierAsync(AddReturnSupplierDto dto)
        {
            // Records a return to the supplier from a spot lot: one ReturnSupplier header per lot
            // gathers every return, each return adds a detail, and the lot's quantities fall.
            if(dto.WarehouseSpotStockId.IsEmpty())
            {
                throw new Warning("现货库存Id不能为空");
            }
            if(dto.ReturnQty <=0)
            {
                throw new Warning("退货数量应大于0");
            }

            var warehouseSpotStock = await DbContext.Query<WarehouseSpotStock>().FirstOrDefaultAsync(x => x.Id == dto.WarehouseSpotStockId) ?? throw new Warning("现货库存不存在");
            // A return cannot exceed the lot's available quantity. For example, a lot with 50
            // available allows returns of up to 50.
            if(dto.ReturnQty >  warehouseSpotStock.AvailableQty)
            {
                throw new Warning("退货数量不能大于现货库存数量");    
            }
            var isNew = false;
            // An existing header for this lot is reused, so repeated returns accumulate on it.
            var returnSupplier = await DbContext.Query<ReturnSupplier>().FirstOrDefaultAsync(x=>x.WarehouseSpotStockId == dto.WarehouseSpotStockId);
            if(returnSupplier is null)
            {
                isNew = true;
                // A new header snapshots the lot as it stands at the first return, including its
                // current Qty.
                returnSupplier = new ReturnSupplier
                {
                    Id = Guid.NewGuid(),
                    WarehouseSpotStockId = warehouseSpotStock.Id,
                    PartNo = warehouseSpotStock.PartNo,
                    MFG = warehouseSpotStock.MFG,
                    DateCode = warehouseSpotStock.DateCode,
                    Package = warehouseSpotStock.Package,
                    Packing = warehouseSpotStock.Packing,
                    Qty = warehouseSpotStock.Qty,
                    Quality = warehouseSpotStock.Quality,
                    SilkScreen = warehouseSpotStock.SilkScreen,
                    Origin = warehouseSpotStock.Origin,
                    SupplierName = warehouseSpotStock.SupplierName,
                    Remark = dto.Remark,
                    UnitPrice = warehouseSpotStock.UnitPrice.GetValueOrDefault(),
                    BuyerId = warehouseSpotStock.BuyerId,
                    BuyerName = warehouseSpotStock.BuyerName,
                    CreatorId = _CurrentUser.UserID,
                    CreatorName = _CurrentUser.NickName,
                };
                var number = await _sequenceService.GetNextNumber(SequenceTypeEnum.ReturnSupplier);
                // Header lot numbers come from the ReturnSupplier sequence behind today's date.
                returnSupplier.LotNo = number.PrefixSerialNo($"{DateTime.Now:yyyyMMdd}");
                var user = await DbContext.Query<AdminUser>().FirstOrDefaultAsync(x => x.UserID == warehouseSpotStock.BuyerId);
                // BuyerName prefers the buyer's AdminUser nickname and falls back to the name
                // stored on the lot.
                returnSupplier.BuyerName = user?.NickName ?? returnSupplier.BuyerName;
            }

            // Each detail records this return's quantity and the lot's Qty at the time of the
            // return.
            var returnSupplierDetail = new ReturnSupplierDetail
            {
                Id = Guid.NewGuid(),
                ReturnSupplierId = returnSupplier.Id,
                WarehouseSpotStockId = warehouseSpotStock.Id,
                PartNo = warehouseSpotStock.PartNo,
                MFG = warehouseSpotStock.MFG,
                DateCode = warehouseSpotStock.DateCode,
                Package = warehouseSpotStock.Package,
                Packing = warehouseSpotStock.Packing,
                Qty = warehouseSpotStock.Qty,
                Quality = warehouseSpotStock.Quality,
                SilkScreen = warehouseSpotStock.SilkScreen,
                Origin = warehouseSpotStock.Origin,
                SupplierName = warehouseSpotStock.SupplierName,
                ReturnQty = dto.ReturnQty,
                UnitPrice = warehouseSpotStock.UnitPrice.GetValueOrDefault(),
                BuyerId = warehouseSpotStock.BuyerId,
                BuyerName = warehouseSpotStock.BuyerName,
                CreatorId = _CurrentUser.UserID,
                CreatorName = _CurrentUser.NickName,
            };
            // The header's ReturnQty is a running total and Amount is recomputed from it. For
            // example UnitPrice 2 with 10 returned before and 5 now gives ReturnQty 15 and Amount
            // 30.
            returnSupplier.ReturnQty += returnSupplierDetail.ReturnQty;
            returnSupplier.Amount = returnSupplier.UnitPrice * returnSupplier.ReturnQty;

            DbContext.Session.BeginTransaction();
            try
            {
                // Insert or update depends on whether the header was found, all in one transaction
                // with the detail and the lot change.
                if(isNew)
                {
                    await DbContext.InsertAsync(returnSupplier);
                }
                else
                {
                    await DbContext.UpdateAsync(returnSupplier);
                }
                await DbContext.InsertAsync(returnSupplierDetail);
                // Both Qty and AvailableQty of the lot drop relative to their stored values; a lot
                // with Qty 100 and 50 available, returning 20, ends at 80 and 30.
                await DbContext.UpdateAsync<WarehouseSpotStock>(x => x.Id == dto.WarehouseSpotStockId, x => new WarehouseSpotStock
                {
                    Qty = x.Qty - dto.ReturnQty,
                    AvailableQty = x.AvailableQty - dto.ReturnQty
                });
                DbContext.Session.CommitTransaction();
                return "添加成功";
            }
            catch (Exception ex)
            {
                DbContext.Session.RollbackTransaction();
                throw new Exception($"添加失败:{ex}");
            }
            finally
            {
                DbContext.Session.Dispose();
            }
        }

        /// <summary>
        /// 编辑供应商退货
        /// </summary>
        public async Task<string> UpdateReturnSupplierAsync(UpdateReturnSupplierDto dto)
        {
            // Edits a supplier-return header only; its details and the spot lot keep their
            // quantities.
            if (dto.Id.IsEmpty())
                throw new Warning("Id不能为空");

            var returnSupplier = await DbContext.Query<ReturnSupplier>().FirstOrDefaultAsync(x => x.Id==dto.Id)?? throw new Warning("应商退货单不存在");
            // An empty supplier name leaves the stored one in place.
            if(!dto.SupplierName.IsEmpty())
            {
                returnSupplier.SupplierName = dto.SupplierName;
            }
            // ReturnQty is set to the given value, not added, and Amount follows; for example
            // UnitPrice 2 and ReturnQty 12 give Amount 24. A null ReturnQty leaves both unchanged.
            if(dto.ReturnQty != null )
            {
                returnSupplier.ReturnQty = dto.ReturnQty.Value;
                returnSupplier.Amount = returnSupplier.UnitPrice * dto.ReturnQty.Value;
            }
            await DbContext.UpdateAsync<ReturnSupplier>(returnSupplier);
            return "修改成功";
        }

        /// <summary>
        /// 供应商退货单明细
        /// </summary>
        public async Task<ReturnSupplier> GetReturnSupplierByIdAsync(Guid? id)
        {
            if (id.IsEmpty())
                throw new Warning("现货库存不能为空");

            var returnSupplier = await DbContext.Query<ReturnSupplier>().FirstOrDefaultAsync(x => x.Id == id) ?? throw new Warning("供应商退货单不存在");
            // Details are all returns recorded under this header, loaded by ReturnSupplierId.
            returnSupplier.Details = await DbContext.Query<ReturnSupplierDetail>().Where(x=>x.ReturnSupplierId== returnSupplier.Id).ToListAsync();
            return returnSupplier;
        }

        /// <summary>
        /// 供应商退货单列表
        /// </summary>
        public async Task<PageResult<ReturnSupplier>> GetReturnSupplierPageAsync(GetReturnSupplierPageDto dto)
        {
            var query = DbContext.Query<ReturnSupplier>();
            if (!dto.LotNo.IsEmpty())
            {
                // LotNo must match exactly here, unlike the substring filters elsewhere.
                query = query.Where(x => x.LotNo == dto.LotNo);
            }
            if (!dto.SupplierName.IsEmpty())
            {
                query =query.Where(x => x.SupplierName.Contains(dto.SupplierName));
            }

            // Paged in memory after sorting newest first; stored buyer and creator names are
            // returned as saved, without an AdminUser lookup.
            var sourceData = await query.OrderByDesc(x => x.CreateTime).ToListAsync();
            var pageData = sourceData.Skip((dto.Page - 1) * dto.Size).Take(dto.Size).ToList();
           
            return new PageResult<ReturnSupplier>
            {
                PageIndex = dto.Page,
                PageSize = dto.Size,
                RecordCount = sourceData.Count,
                ResultList = pageData
            };
        }

        #endregion
    }
}
