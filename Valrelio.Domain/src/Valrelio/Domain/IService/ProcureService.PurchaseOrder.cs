/*
 * Creates purchase orders, pages through them with filters, and loads one order with its related
 * records, all through the shared DbContext and the current user. Creation runs in a fixed order:
 * validate the request, create or reuse the supplier and contact, draw an order number, write fee
 * rows, build the lines, and adjust the matching pending records. Only then does it insert the
 * order header and its lines inside one transaction. The two read methods only query; paging is
 * applied in memory after all matching orders are loaded.
 */
using Valrelio.Entity;
using TALVARIO.Util;
using TALVARIO.DB;

using Chloe;
using Chloe.Extension;

using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Valrelio.Domain.IService
{
    /// <summary>
    /// 采购单管理
    /// </summary>
    public partial class ProcureService : AppServiceBase, IProcureService
    {
        #region 创建采购单

        /// <summary>
        /// 创建采购单
        /// </summary>
        /// <param name="dto">创建采购单信息实体</param>
        /// <returns>采购单Id</returns>
        /// <exception cref="Warning"></exception>
        /// <exception cref="Exception"></exception>
        public async Task<Guid?> AddPurchaseOrderAsync(AddPurchaseOrderDto dto)
        {
            // 参数验证
            if (dto.Supplier == null || dto.Supplier.Name.IsEmpty())
            {
                // The checks run before any database call, so the first missing field throws a
                // Warning and nothing has been written yet.
                throw new Warning("供应商信息不能为空");
            }
            if (dto.SupplierContact == null || dto.SupplierContact.Name.IsEmpty())
            {
                throw new Warning("供应商联系人信息不能为空");
            }
            if (dto.SettlementMethod == null)
            {
                throw new Warning("结算方式不能为空");
            }
            if (dto.FreightMethod == null)
            {
                throw new Warning("运费结算方式不能为空");
            }
            if (dto.DeliveryMethod == null)
            {
                throw new Warning("配送方式不能为空");
            }
            if (dto.Tax == null)
            {
                throw new Warning("税率不能为空");
            }
            // Currency is a string, so it is checked for emptiness; the other fields are nullable
            // values and are only checked for null.
            if (dto.Currency.IsEmpty())
            {
                throw new Warning("币种不能为空");
            }
            if (dto.ExchangeRate == null)
            {
                throw new Warning("汇率不能为空");
            }
            // At least one line is required; the loop below builds one order line per entry.
            if (dto.PurchaseOrderBoms == null || dto.PurchaseOrderBoms.Count == 0)
            {
                throw new Warning("采购单明细不能为空");
            }

            // 实例化采购订单
            PurchaseOrder purchaseOrder = new PurchaseOrder
            {
                Id = Guid.NewGuid(),
                SettlementMethod = (int)dto.SettlementMethod,
                FreightMethod = (int)dto.FreightMethod,
                DeliveryMethod = (int)dto.DeliveryMethod,
                Tax = (decimal)dto.Tax,
                Currency = dto.Currency,
                ExchangeRate = (decimal)dto.ExchangeRate,
                Freight = dto.Freight ?? 0,
                Remark = dto.Remark ?? string.Empty,
                BuyerId = _CurrentUser.UserID,
                BuyerName = _CurrentUser.NickName,
                CreatorId = _CurrentUser.UserID,
            };

            // 新增、修改供应商供应商
            var tuple = await UpdateSupplierAndContactAsync(dto.Supplier, dto.SupplierContact);
            // Item1 is the supplier id and Item2 the contact id; each is either the id sent in the
            // DTO or the id of a newly inserted record.
            var supplierId = tuple.Item1;
            var supplierContactId = tuple.Item2;

            // The supplier and contact names stored on the order come from the DTO, not from the
            // database record the ids point to.
            purchaseOrder.SupplierId = supplierId;
            purchaseOrder.SupplierName = dto.Supplier.Name;
            purchaseOrder.SupplierContactId = supplierContactId;
            purchaseOrder.SupplierContactName = dto.SupplierContact.Name;

            // 获取下一个采购单号
            var no = await _sequenceService.GetNextNumber(SequenceTypeEnum.采购单);

            // The sequence value from the line above is combined with a prefix of "PA" plus the
            // current date as eight digits; the fee rows written next are keyed by this order's
            // freshly generated Id.
            purchaseOrder.No = StringExtension.PrefixSerialNo(no, $"PA{DateTime.Now:yyyyMMdd}");

            // 新增、修改采购单费用明细
            await UpdatePurchaseOrderFees(purchaseOrder.Id.Value, dto.PurchaseOrderFees);

            // 获取采购备料ID集合
            var purchasePendingIds = dto.PurchaseOrderBoms.Select(x => x.PurchasePendingId).ToList();

            // 获取采购备料
            List<PurchasePending> purchasePendings = await DbContext.Query<PurchasePending>().Where(x => purchasePendingIds.Contains(x.Id)).ToListAsync();

            // 实例化采购单明细
            List<PurchaseOrderBom> purchaseOrderBoms = new List<PurchaseOrderBom>();
            // Every line copies supplier, tax, exchange rate and currency from the header, so all
            // lines of one order share those values.
            foreach (var x in dto.PurchaseOrderBoms)
            {
                // UntaxUnitPrice and TaxUnitPrice must be present on every line, because the casts
                // to decimal throw on null; PurchaseQty starts equal to Qty.
                PurchaseOrderBom purchaseOrderBom = new PurchaseOrderBom
                {
                    Id = Guid.NewGuid(),
                    PurchasePendingId = x.PurchasePendingId,
                    PurchaseOrderId = purchaseOrder.Id,
                    PurchaseOrderNo = purchaseOrder.No,
                    SupplierId = purchaseOrder.SupplierId,
                    SupplierName = purchaseOrder.SupplierName,
                    SalesOrderId = x.SalesOrderId,
                    SalesOrderNo = x.SalesOrderNo,
                    SalesOrderBomId = x.SalesOrderBomId,
                    PartNo = x.PartNo,
                    MFG = x.MFG,
                    LeadTime = x.LeadTime,
                    DateCode = x.DateCode,
                    Package = x.Package,
                    Packing = x.Packing,
                    CostSharing = x.CostSharing,
                    Origin = x.Origin,
                    Quality = x.Quality,
                    SilkScreen = x.SilkScreen,
                    Qty = x.Qty,
                    PurchaseQty = x.Qty,
                    Tax = purchaseOrder.Tax,
                    ExchangeRate = purchaseOrder.ExchangeRate,
                    Currency = purchaseOrder.Currency,
                    UnitPrice = x.UnitPrice,
                    UntaxUnitPrice = (decimal)x.UntaxUnitPrice,
                    TaxUnitPrice = (decimal)x.TaxUnitPrice,
                    Remark = x.Remark ?? string.Empty,
                    BuyerId = _CurrentUser.UserID.Value,
                    BuyerName = _CurrentUser.NickName,
                    CreatorId = _CurrentUser.UserID.Value,
                };

                // 计算明细的不含税金额
                purchaseOrderBom.UntaxAmount = purchaseOrderBom.Qty * purchaseOrderBom.UntaxUnitPrice;
                // 计算明细的含税金额
                purchaseOrderBom.TaxAmount = purchaseOrderBom.Qty * purchaseOrderBom.TaxUnitPrice;
                // 计算明细的金额
                purchaseOrderBom.Amount = purchaseOrderBom.Qty * purchaseOrderBom.UnitPrice;
                // 累加计算采购单货款
                purchaseOrder.GoodsAmount += purchaseOrderBom.Qty * purchaseOrderBom.UnitPrice.Value;

                // Each amount is Qty times the matching unit price; for example, Qty 100 at
                // UnitPrice 1.20 gives Amount 120 and adds 120 to GoodsAmount, and TotalAmount
                // later adds Freight, which defaults to 0.
                purchaseOrderBoms.Add(purchaseOrderBom);

                // 修改采购备料
                if (purchaseOrderBom.Qty > 0)
                {
                    // The pending record is looked up in the list loaded once before the loop. If
                    // two lines share a PurchasePendingId, both add to the same object and the
                    // later update carries the combined quantity.
                    var purchasePending = purchasePendings.FirstOrDefault(p => p.Id == x.PurchasePendingId);
                    purchasePending.PurchaseQty += purchaseOrderBom.Qty;
                    // Example: pending Qty 100 with PurchaseQty 60, plus a line Qty of 50, gives
                    // PurchaseQty 110. The difference of -10 is clamped to UnpurchaseQty 0, and
                    // the state becomes complete because 110 ≥ 100.
                    var unpurchaseQty = purchasePending.Qty - purchasePending.PurchaseQty;
                    purchasePending.UnpurchaseQty = unpurchaseQty > 0 ? unpurchaseQty : 0;
                    purchasePending.State = purchasePending.PurchaseQty >= purchasePending.Qty ? PurchasePendingStateEnum.备料完成.ToInt() : PurchasePendingStateEnum.备料中.ToInt();
                    purchasePending.UpdateTime = DateTime.Now;

                    // This update is sent immediately inside the loop, before the transaction
                    // below is begun; lines with Qty 0 or less leave their pending record
                    // untouched.
                    await DbContext.UpdateAsync(purchasePending);
                }
            }

            // 计算采购单价订单金额
            purchaseOrder.TotalAmount = purchaseOrder.GoodsAmount + purchaseOrder.Freight;

            // 启动事务
            DbContext.Session.BeginTransaction();

            // The transaction wraps only the two inserts of the header and its lines.
            try
            {
                // 新增采购单
                await DbContext.InsertAsync(purchaseOrder);

                // 新增采购单明细
                await DbContext.InsertRangeAsync(purchaseOrderBoms);

                DbContext.Session.CommitTransaction();

                // The id is returned after the commit; the finally block still runs and disposes
                // the session.
                return purchaseOrder.Id;
            }
            catch (Exception ex)
            {
                DbContext.Session.RollbackTransaction();

                // The caller receives a plain Exception carrying only the original message; the
                // original exception is not attached as its inner exception.
                throw new Exception(ex.Message);
            }
            finally
            {
                // This runs on success and on failure alike, so the session is disposed after
                // every call that reaches the try.
                DbContext.Session.Dispose();
            }

        }

        /// <summary>
        /// 新增、修改供应商、供应商联系人
        /// </summary>
        /// <param name="supplierDto">供应商实体</param>
        /// <param name="supplierContactDto">供应商联系人实体</param>
        /// <returns>供应商Id、供应商联系人Id</returns>
        private async Task<(Guid, Guid)> UpdateSupplierAndContactAsync(UpdateSupplierDto supplierDto, UpdateSupplierContactDto supplierContactDto)
        {
            Guid supplierId;
            Guid supplierContactId;
            // An id in the DTO is used as it stands, without a lookup; only a DTO without an id
            // leads to a new supplier.
            if (!supplierDto.Id.IsEmpty())
            {
                supplierId = supplierDto.Id.Value;
            }
            else
            {
                // The name is checked for uniqueness only when creating; an existing supplier with
                // the same name throws a Warning instead of being reused.
                var supplier = await DbContext.Query<Supplier>().FirstOrDefaultAsync(x => x.Name == supplierDto.Name);
                if (supplier != null)
                {
                    throw new Warning("供应商名已存在");
                }

                supplier = new Supplier
                {
                    Id = Guid.NewGuid(),
                    Name = supplierDto.Name,
                    Country = supplierDto.Country,
                    Address = supplierDto.Address,
                    CreatorId = _CurrentUser.UserID.Value,
                };

                var codeNo = await _sequenceService.GetNextNumber(SequenceTypeEnum.供应商);
                // The supplier code comes from its own sequence, prefixed with "SP" plus the
                // current eight-digit date.
                supplier.Code = StringExtension.PrefixSerialNo(codeNo, $"SP{DateTime.Now:yyyyMMdd}");

                // The supplier is inserted right away, before the caller's transaction starts, so
                // the contact below can reference its id.
                await DbContext.InsertAsync(supplier);

                supplierId = supplier.Id;
            }

            // The contact follows the same pattern: a DTO id is used directly, and a missing id
            // creates a new contact under the supplier id resolved above.
            if (!supplierContactDto.Id.IsEmpty())
            {
                supplierContactId = supplierContactDto.Id.Value;
            }
            else
            {
                // The duplicate check covers one supplier only, so the same contact name may exist
                // under different suppliers.
                var supplierContact = await DbContext.Query<SupplierContact>().FirstOrDefaultAsync(x => x.SupplierId == supplierId && x.Name == supplierContactDto.Name);
                if (supplierContact != null)
                {
                    throw new Warning("供应商联系人已存在");
                }

                supplierContact = new SupplierContact
                {
                    Id = Guid.NewGuid(),
                    SupplierId = supplierId,
                    Name = supplierContactDto.Name,
                    Telephone = supplierContactDto.Telephone,
                    Email = supplierContactDto.Email,
                    WeChat = supplierContactDto.WeChat,
                    CreatorId = _CurrentUser.UserID.Value,
                };

                await DbContext.InsertAsync(supplierContact);

                supplierContactId = supplierContact.Id;
            }

            // The tuple order (supplier, contact) is what the caller reads as Item1 and Item2.
            return (supplierId, supplierContactId);
        }

        /// <summary>
        /// 新增、修改采购单费用明细
        /// </summary>
        /// <param name="purchaseOrderId">采购单Id</param>
        /// <param name="dto">采购单费用明细实体集合</param>
        private async Task UpdatePurchaseOrderFees(Guid purchaseOrderId, List<UpdatePurchaseOrderFeesDto> dto)
        {
            // 获取采购单费用明细
            var purchaseOrderFeesList = DbContext.Query<PurchaseOrderFees>().Where(x => x.PurchaseOrderId == purchaseOrderId).ToList();

            // An entry with an empty Id is inserted as a new fee row; an entry with an Id must
            // match one of the rows already stored for this order.
            foreach (var x in dto)
            {
                if (x.Id.IsEmpty())
                {
                    // 实例化采购单费用明细
                    PurchaseOrderFees purchaseOrderFees = new PurchaseOrderFees
                    {
                        Id = Guid.NewGuid(),
                        Name = x.Name,
                        PurchaseOrderId = purchaseOrderId,
                        Type = x.Type,
                        Currency = x.Currency,
                        ExchangeRate = x.ExchangeRate,
                        Tax = x.Tax ?? 0,
                        Amount = x.Amount ?? 0,
                        TaxAmount = x.TaxAmount ?? 0,
                        UntaxAmount = x.UntaxAmount ?? 0,
                        Remark = x.Remark ?? string.Empty,
                        CreatorId = _CurrentUser.UserID.Value,
                    };

                    // 新增采购单费用明细
                    await DbContext.InsertAsync(purchaseOrderFees);
                }
                else
                {
                    // When called while creating an order, the order Id was just generated, so no
                    // stored rows match and any entry with an Id ends in this Warning.
                    var purchaseOrderFees = purchaseOrderFeesList.FirstOrDefault(o => o.Id == x.Id);
                    if (purchaseOrderFees == null)
                    {
                        throw new Warning("采购单费用明细不存在");
                    }

                    // An update overwrites every editable field; null numeric values become 0 and
                    // a null remark becomes an empty string.
                    purchaseOrderFees.Name = x.Name;
                    purchaseOrderFees.Type = x.Type;
                    purchaseOrderFees.Tax = x.Tax ?? 0;
                    purchaseOrderFees.Currency = x.Currency;
                    purchaseOrderFees.ExchangeRate = x.ExchangeRate;
                    purchaseOrderFees.Amount = x.Amount ?? 0;
                    purchaseOrderFees.TaxAmount = x.TaxAmount ?? 0;
                    purchaseOrderFees.UntaxAmount = x.UntaxAmount ?? 0;
                    purchaseOrderFees.Remark = x.Remark ?? string.Empty;
                    purchaseOrderFees.UpdaterId = _CurrentUser.UserID.Value;
                    purchaseOrderFees.UpdateTime = DateTime.Now;

                    await DbContext.UpdateAsync(purchaseOrderFees);
                }
            }
        }
        #endregion

        #region 获取采购单分页记录

        /// <summary>
        /// 获取采购单分页记录
        /// </summary>
        /// <param name="dto">采购单Dto实体</param>
        /// <returns>采购单分页集合</returns>
        public async Task<PageResult<PurchaseOrder>> GetPurchaseOrderPageAsync(GetPurchaseOrderPageDto dto)
        {
            // Each filter below narrows the same query, so all supplied conditions must hold
            // together.
            IQuery<PurchaseOrder> query = DbContext.Query<PurchaseOrder>();

            // Order number and supplier name match as substrings.
            if (!dto.PurchaseOrderNo.IsEmpty())
            {
                query = query.Where(x => x.No.Contains(dto.PurchaseOrderNo));
            }
            if (!dto.SalesOrderNo.IsEmpty())
            {
                // 获取符合条件采购订单明细数据
                var purchaseOrderIds = DbContext.Query<PurchaseOrderBom>().Where(x => x.SalesOrderNo == dto.SalesOrderNo.Trim()).Select(x => x.PurchaseOrderId).ToList();
                // The sales order number is trimmed and matched exactly against the lines. The
                // matching order ids are fetched first and then applied as a membership filter on
                // the orders.
                query = query.Where(x => purchaseOrderIds.Contains(x.Id));
            }
            if (!dto.SupplierName.IsEmpty())
            {
                query = query.Where(x => x.SupplierName.Contains(dto.SupplierName));
            }
            if (dto.SettlementMethod.HasValue)
            {
                query = query.Where(x => x.SettlementMethod == dto.SettlementMethod);
            }
            if (!dto.Currency.IsEmpty())
            {
                query = query.Where(x => x.Currency == dto.Currency);
            }
            if (!dto.PartNo.IsEmpty())
            {
                // 获取符合条件采购订单明细数据
                var purchaseOrderIds = DbContext.Query<PurchaseOrderBom>().Where(x => x.PartNo.Contains(dto.PartNo)).Select(x => x.PurchaseOrderId).ToList();
                // The part number is a substring match on the lines. If a sales order number is
                // also given, both id filters apply, so only orders found by both remain.
                query = query.Where(x => purchaseOrderIds.Contains(x.Id));
            }
            if (!dto.BuyerId.IsEmpty())
            {
                query = query.Where(x => x.BuyerId == dto.BuyerId);
            }

            // Every matching order is loaded, newest first, before paging, so paging cost grows
            // with the size of the full result.
            var list = await query.OrderByDesc(x => x.CreateTime).ToListAsync();
            // Page 3 with Size 20 skips 40 rows and takes the next 20. Page 0 gives a negative
            // skip, which LINQ treats as 0, so it returns the same rows as page 1.
            var result = list.Skip((dto.Page - 1) * dto.Size).Take(dto.Size).ToList();

            // RecordCount is the count of all matching orders before paging.
            return new PageResult<PurchaseOrder>
            {
                PageIndex = dto.Page,
                PageSize = dto.Size,
                RecordCount = list.Count,
                ResultList = result
            };
        }

        #endregion

        #region 获取采购单

        /// <summary>
        /// 获取采购单
        /// </summary>
        /// <param name="id">采购单Id</param>
        /// <returns>采购单实体</returns>
        /// <exception cref="Warning"></exception>
        public async Task<PurchaseOrder> GetPurchaseOrderByIdAsync(Guid? id)
        {
            // A request without an id fails here, before any query is run.
            if (id.IsEmpty())
            {
                throw new Warning("采购单Id不能为空");
            }

            // 获取采购单
            var purchaseOrder = await DbContext.Query<PurchaseOrder>().FirstOrDefaultAsync(x => x.Id == id.Value)
                ?? throw new Warning("采购单不存在");
            // 获取采购单明细
            purchaseOrder.PurchaseOrderBoms = await DbContext.Query<PurchaseOrderBom>().Where(x => x.PurchaseOrderId == purchaseOrder.Id).ToListAsync();
            // 获取供应商信息
            purchaseOrder.Supplier = await DbContext.Query<Supplier>().Where(x => x.Id == purchaseOrder.SupplierId.Value).FirstOrDefaultAsync() ?? new Supplier();
            // 获取供应商联系人信息
            purchaseOrder.SupplierContact = await DbContext.Query<SupplierContact>().Where(x => x.Id == purchaseOrder.SupplierContactId).FirstOrDefaultAsync() ?? new SupplierContact();

            // 获取采购备料
            var orderBomIds = purchaseOrder.PurchaseOrderBoms.Select(x => x.SalesOrderBomId).ToList();
            // Pending records are matched through the lines' SalesOrderBomId values, not their
            // PurchasePendingId. This returns every pending record for those sales lines, newest
            // first.
            purchaseOrder.PurchasePendingBoms = await DbContext.Query<PurchasePending>()
                .Where(x => orderBomIds.Contains(x.SalesOrderBomId))
                .OrderByDesc(x => x.CreateTime)
                .ToListAsync();

            // 获取采购单费用明细
            purchaseOrder.PurchaseOrderFees =await DbContext.Query<PurchaseOrderFees>().Where(x => x.PurchaseOrderId == purchaseOrder.Id).ToListAsync()??new List<PurchaseOrderFees>();

            // The supplier and contact are never null here, since a missing record is replaced
            // with an empty object; lines, pending records and fees are filled in as lists.
            return purchaseOrder;
        }

        #endregion
    }
}
