/*
 * Handles several sales-side jobs: copying an order with its lines and addresses, reading and
 * saving bank account records, refunding an order, switching an order between its two sources, and
 * building a sales analysis report from literal values. All reads and writes go through the shared
 * DbContext, and rejected input is reported by throwing Warning. Refund and source switch first
 * write the order change and then add a change-log entry through AddLogAsync, so the log always
 * follows a change that has already been issued. The private inbound helper writes stock rows and
 * also updates after-sales return progress. Its comment says it runs inside a transaction managed
 * by the caller.
 */
using Chloe;
using Elasticsearch.Net;
using Valrelio.Domain.IService;
using Valrelio.Entity;
using Valrelio.Entity.Attributes;
using Valrelio.Entity.Dtos;
using Valrelio.Entity.Enums;
using KellermanSoftware.CompareNetObjects;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Log;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Valrelio.Domain
{
    public partial class OrderService : AppServiceBase<SalesOrder>, IOrderService
    {
        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="orderID"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public async Task<string> CopyOrder(Guid? orderID)
        {
            // The source header is found by OrderID. Its OrderNo is checked below before anything
            // is written, so a refused copy inserts no rows.
            var oldData = DbContext.Query<SalesOrder>().FirstOrDefault(a => a.OrderID == orderID);
            // Every line of the order is read, so the copy gets all of them.
            var oldLine = DbContext.Query<SalesOrderLine>().Where(a => a.OrderID == orderID).ToList();
            var oldAddress = DbContext.Query<OrderAddress>().Where(a => a.OrderID == orderID).ToList();

            // This check runs after all three reads but before the first insert, so a rejected
            // copy leaves the database unchanged.
            if (oldData.OrderNo.IsEmpty()) { throw new Warning("没有订单编号的订单不允许复制"); }
            var copyOrder = new SalesOrder();
            // MapTo copies the source header's fields onto a new entity. The key, creation time
            // and order number are then replaced, so the copy is a separate order and not a second
            // row with the same identity.
            oldData.MapTo(copyOrder);
            copyOrder.OrderID = Guid.NewGuid();
            copyOrder.CreateTime = DateTime.Now;
            // The new order number comes from CommonHandler.GetNewCode with the "PO" prefix and
            // the current business context.
            copyOrder.OrderNo = CommonHandler.GetNewCode("PO", this.busContext, false, true, false); ;
            DbContext.Insert(copyOrder);

            // Every line and every address are re-keyed and pointed at the new OrderID so they
            // attach to the copy rather than the source order.
            var copyLine = new List<SalesOrderLine>();
            // MapTo fills the new list from the source lines. Keys are replaced in the loop below
            // before the insert, so no inserted row reuses a source OrderLineID.
            oldLine.MapTo(copyLine);
            copyLine.ForEach(a =>
            {
                a.OrderLineID = Guid.NewGuid(); a.OrderID = copyOrder.OrderID; a.CreateTime = DateTime.Now;
            });
            // When the source order has no lines, this list is empty.
            DbContext.InsertRange(copyLine);

            var copyAddress = new List<OrderAddress>();
            oldAddress.MapTo(copyAddress);
            copyAddress.ForEach(a =>
            {
                a.OAID = Guid.NewGuid(); a.OrderID = copyOrder.OrderID; a.CreateTime = DateTime.Now;
            });
            // The order, its lines and its addresses are inserted in separate calls, with no
            // transaction started in this method.
            DbContext.InsertRange(copyAddress);

            // Only a fixed success message is returned. The new OrderID is not passed back to the
            // caller.
            return "复制成功";
        }

        /// <summary>
        /// 开户信息列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<BankAccount> GetBankAccountList(BankAccountQuery query)
        {
            // The query starts from all bank accounts. Each filter that is filled in narrows it
            // with a substring match, and empty filters are skipped instead of matching empty
            // values.
            IQuery<BankAccount> user = DbContext.Query<BankAccount>();

            if (!string.IsNullOrEmpty(query.AccountName))
            {
                user = user.Where(a => a.AccountName.Contains(query.AccountName));
            }

            if (!string.IsNullOrEmpty(query.AccountNum))
            {
                user = user.Where(a => a.AccountNum.Contains(query.AccountNum));
            }

            // Rows are sorted by AccountName descending before paging, so page boundaries follow
            // that order. ToPageList takes its paging settings from the query object, and MapTo
            // shapes the page into PageResult.
            user = user.OrderByDesc(a => a.AccountName);

            var Data = user.ToPageList(query).MapTo<PageResult<BankAccount>>();
            return Data;
        }

        /// <summary>
        /// 获取账户信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public BankAccount GetBankAccount(Guid? id)
        {
            // An id that ToGuid turns into Guid.Empty is refused before the database is queried.
            if (id.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取记录ID");
            }
            var cn = DbContext.Query<BankAccount>().FirstOrDefault(a => a.ID == id);
            // A missing row throws Warning instead of returning null, so callers can use the
            // result directly.
            if (cn == null) { throw new Warning("未查询到记录"); }
            return cn;
        }

        /// <summary>
        /// 保存账户列表
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Guid? SaveBankAccount(BankAccount model)
        {
            // Required fields are checked one after another, so the first missing field decides
            // which Warning message is raised.
            if (model == null) { throw new Warning("没有需要保存的对象"); }
            if (string.IsNullOrEmpty(model.AccountName)) { throw new Warning("请填写账户名称"); }
            if (string.IsNullOrEmpty(model.AccountNum)) { throw new Warning("请填写账号"); }
            if (string.IsNullOrEmpty(model.Channel)) { throw new Warning("请填支付渠道"); }

            BankAccount save = null;

            SQLAction state = SQLAction.Insert;
            // A non-empty ID means update, and the row must already exist; an unknown ID is
            // refused rather than turned into an insert. An empty ID means insert.
            if (model.ID.ToGuid() != Guid.Empty)
            {
                save = DbContext.Query<BankAccount>().FirstOrDefault(p => p.ID == model.ID);
                if (save == null)
                    throw new Warning("未查询到当前记录");

                state = SQLAction.Update;
            }
            else
            {
                save = new BankAccount();
                save.ID = Guid.NewGuid();
            }
            // The model's values are copied onto the loaded or new entity. For an update, this
            // replaces the stored values with whatever the model carries.
            EntityHandler.CopyObjToObj(model, save);

            if (state == SQLAction.Insert)
            {
                // The ID is set again after the copy, so an insert always gets a newly generated
                // key, whatever the copy put into ID.
                save.ID = Guid.NewGuid();
                DbContext.Insert(save);
            }
            else
            {
                DbContext.Update(save);
            }

            // Returns the key of the row that was inserted or updated.
            return save.ID;
        }

        /// <summary>
        ///  删除开户信息
        /// </summary>
        /// <param name="id"></param>
        /// <exception cref="Warning"></exception>
        public string DeleteBankAccount(Guid? id)
        {
            if (id.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取记录ID");
            }
            // The delete uses a predicate with no lookup first, so an id that matches no row still
            // returns the success message.
            DbContext.Delete<BankAccount>(a => a.ID == id);
            return "删除成功";
        }

        #region 销售订单相关接口
        /// <summary>
        /// 入库
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        private async Task AddSpotStocksAsync(AddWarehouseSpotStockListDto dto)
        {
            // A Type equal to zero counts as not set.
            if (dto.Type == 0)
            {
                throw new Warning("入库类型不能为空");
            }

            // A sales-return inbound must name the after-sales detail it returns against. Other
            // types may leave it out, but if they supply one, the after-sales branch below still
            // runs.
            if (dto.Type == WarehouseInboundTypeEnum.NormalSalesReturn && dto.AfterSalesDetailId.IsEmpty())
            {
                throw new Warning("销售退货入库时，售后单Id不能为空");
            }
            // These start as empty objects so the detail initializer can read BomId and Id before
            // any after-sales record is loaded. When no AfterSalesDetailId is given, they keep
            // these default values.
            var afterSales = new AfterSales();
            var afterSalesDetail = new AfterSalesDetail();
            // Runs inside the caller's transaction, which commits or rolls back these writes.
            foreach (var item in dto.SpotStocks)
            {
                // Each input line gives one stock row. Missing text becomes an empty string and
                // missing cost fields become zero, while Qty is copied as given and also sets
                // AvailableQty. For example, Tax 0.13 and UnitPrice 10 give TaxUnitPrice
                // 0.13*10+10 = 11.3, and Qty 5 gives TotalPrice 50. Each line draws its own next
                // LotNo sequence number, passed through PrefixSerialNo with the current date
                // formatted as yyyyMMdd.
                var warehouseSpotStock = new WarehouseSpotStock()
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
                    //税后单价(PrTax)=税率(PrTax)*单价(Unit Price)+单价(Unit Price)
                    TaxUnitPrice = (item.Tax ?? 0) * (item.UnitPrice ?? 0) + (item.UnitPrice ?? 0),
                    TotalPrice = item.Qty * (item.UnitPrice ?? 0),
                    Tariffs = item.Tariffs ?? 0,
                    Freight = item.Freight ?? 0,
                    ProcessCost = item.ProcessCost ?? 0,
                    OtherCost = item.OtherCost ?? 0,
                    AvailableQty = item.Qty,
                    CreatorId = _CurrentUser.UserID,
                    CreatorName = _CurrentUser.UserName,
                    LotNo = (await _sequenceService.GetNextNumber(SequenceTypeEnum.LotNo)).PrefixSerialNo($"{DateTime.Now:yyyyMMdd}"),
                };

                // The detail is built before the branch below; AfterSalesBomId and
                // AfterSalesDetailId are set again there once the after-sales detail is loaded.
                // It shares its lot's Id, which is how GetSpotStockByIdAsync finds it.
                var warehouseSpotStockDetail = new WarehouseSpotStockDetail()
                {
                    Id = warehouseSpotStock.Id,
                    Type = dto.Type.ToInt(),
                    AfterSalesBomId = afterSalesDetail.BomId,
                    AfterSalesDetailId = afterSalesDetail.Id,
                    CreatorId = _CurrentUser.UserID,
                    CreatorName = _CurrentUser.UserName,
                };

                // With an after-sales detail id, the after-sales record and buyer data are copied
                // onto both the stock row and its detail, and ReturnedQty is raised by this line's
                // Qty. Without one, the detail takes its fields from the stock row.
                if (!dto.AfterSalesDetailId.IsEmpty())
                {
                    // The after-sales detail and its header are loaded again for every input line.
                    // The existing stock details for that after-sales record are read before this
                    // line's detail is inserted.
                    afterSalesDetail = await DbContext.Query<AfterSalesDetail>().FirstOrDefaultAsync(x => x.Id == dto.AfterSalesDetailId);
                    afterSales = await DbContext.Query<AfterSales>().FirstOrDefaultAsync(x => x.Id == afterSalesDetail.AfterSalesId);
                    var warehouseSpotStockDetails = await DbContext.Query<WarehouseSpotStockDetail>().Where(x => x.AfterSalesId == afterSales.Id).ToListAsync();
                    warehouseSpotStock.AfterSalesId = afterSales.Id;
                    warehouseSpotStock.AfterSalesNo = afterSales.No;
                    warehouseSpotStock.BuyerId = afterSales.SalesId;
                    warehouseSpotStock.BuyerName = afterSales.SalesName;
                    warehouseSpotStockDetail.AfterSalesId = afterSales.Id;
                    warehouseSpotStockDetail.AfterSalesNo = afterSales.No;
                    warehouseSpotStockDetail.AfterSalesBomId = afterSalesDetail.BomId;
                    warehouseSpotStockDetail.AfterSalesDetailId = afterSalesDetail.Id;
                    warehouseSpotStockDetail.PartNo = warehouseSpotStock.PartNo;
                    warehouseSpotStockDetail.MFG = warehouseSpotStock.MFG;
                    warehouseSpotStockDetail.DateCode = warehouseSpotStock.DateCode;
                    warehouseSpotStockDetail.Package = warehouseSpotStock.Package;
                    warehouseSpotStockDetail.Packing = warehouseSpotStock.Packing;
                    warehouseSpotStockDetail.Qty = warehouseSpotStock.Qty;
                    warehouseSpotStockDetail.Quality = warehouseSpotStock.Quality;
                    warehouseSpotStockDetail.SilkScreen = warehouseSpotStock.SilkScreen;
                    warehouseSpotStockDetail.Origin = warehouseSpotStock.Origin;
                    warehouseSpotStockDetail.SupplierName = warehouseSpotStock.SupplierName;
                    warehouseSpotStockDetail.UnitPrice = warehouseSpotStock.UnitPrice;
                    warehouseSpotStockDetail.Currency = warehouseSpotStock.Currency;
                    warehouseSpotStockDetail.BuyerId = warehouseSpotStock.BuyerId;
                    warehouseSpotStockDetail.BuyerName = warehouseSpotStock.BuyerName;

                    // ReturnedQty is raised inside the update expression, so the addition uses the
                    // stored value rather than a copy read earlier.
                    await DbContext.UpdateAsync<AfterSalesDetail>(o => o.Id == dto.AfterSalesDetailId, o => new AfterSalesDetail { ReturnedQty = o.ReturnedQty + item.Qty });
                    // This line's Qty plus the Qty already on stock details for the after-sales
                    // record is compared with TotalCount. With TotalCount 10 and 4 already
                    // recorded, a line of 3 gives 7 < 10, so Partial. A line of 6 gives 10, which
                    // is not below 10, so Full.
                    var inboundState = item.Qty + warehouseSpotStockDetails.Sum(x => x.Qty) < afterSales.TotalCount
                        ? AfterSalesInboundStateEnum.Partial.ToInt()
                        : AfterSalesInboundStateEnum.Full.ToInt();
                    await DbContext.UpdateAsync<AfterSales>(o => o.Id == afterSales.Id, o => new AfterSales { InboundState = inboundState });
                }
                else
                {
                    // With no after-sales data, the BuyerId and BuyerName copied here are whatever
                    // the stock row holds, and the initializer above does not set them.
                    warehouseSpotStockDetail.PartNo = warehouseSpotStock.PartNo;
                    warehouseSpotStockDetail.MFG = warehouseSpotStock.MFG;
                    warehouseSpotStockDetail.DateCode = warehouseSpotStock.DateCode;
                    warehouseSpotStockDetail.Package = warehouseSpotStock.Package;
                    warehouseSpotStockDetail.Packing = warehouseSpotStock.Packing;
                    warehouseSpotStockDetail.Qty = warehouseSpotStock.Qty;
                    warehouseSpotStockDetail.Quality = warehouseSpotStock.Quality;
                    warehouseSpotStockDetail.SilkScreen = warehouseSpotStock.SilkScreen;
                    warehouseSpotStockDetail.Origin = warehouseSpotStock.Origin;
                    warehouseSpotStockDetail.SupplierName = warehouseSpotStock.SupplierName;
                    warehouseSpotStockDetail.UnitPrice = warehouseSpotStock.UnitPrice;
                    warehouseSpotStockDetail.Currency = warehouseSpotStock.Currency;
                    warehouseSpotStockDetail.BuyerId = warehouseSpotStock.BuyerId;
                    warehouseSpotStockDetail.BuyerName = warehouseSpotStock.BuyerName;
                }

                // The stock row is inserted before its detail. Both rows carry the same Id.
                await DbContext.InsertAsync(warehouseSpotStock);
                await DbContext.InsertAsync(warehouseSpotStockDetail);

            }
        }
        #endregion

        /// <summary>
        /// 销售订单退款接口
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<string> OrderRefund(OrderRefundDto dto)
        {
            try
            {
                // The order id, refund reason and responsible person are checked first. Text made
                // only of whitespace is refused.
                if (dto.OrderId.ToGuid() == Guid.Empty)
                {
                    throw new Warning("请输入正确的订单Id");
                }

                if (string.IsNullOrWhiteSpace(dto.RefundReason))
                {
                    throw new Warning("请输入退款原因");
                }
                if (string.IsNullOrWhiteSpace(dto.Wilfulness))
                {
                    throw new Warning("请输入责任人");
                }
                // A refund needs a Payments row for this order with PaymentType 1. Without one, a
                // plain Exception is thrown instead of Warning.
                if (await DbContext.Query<Payments>().FirstOrDefaultAsync(f => f.SourceBillID == dto.OrderId.Value && f.PaymentType == 1) == null)
                {
                    throw new Exception("订单未付款");
                }
                // A filtered update on OrderID sets OrderStatus to 0 and stores the reason and the
                // responsible person. It does not check that any order row matched.
                await DbContext.UpdateAsync<SalesOrder>(a => a.OrderID == dto.OrderId, x => new SalesOrder
                {
                    OrderStatus = 0,
                    RefundReason = dto.RefundReason,
                    RefundWilfulness = dto.Wilfulness,
                });

                ChangeLog log = new ChangeLog();

                #region 写订单日志
                log.Logs.Add(new LogData()
                {
                    ItemName = $"订单",
                    OperatName = $"退款"
                });

                // The log is written after the status change, so if logging fails, the status
                // change has already been issued.
                await AddLogAsync(dto.OrderId.Value, log);
                #endregion

                return "退款成功";
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, which keeps its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// 销售订单 线下/线上 转换
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<string> Transfer(TransferDto dto)
        {
            try
            {
                if (dto.OrderId == Guid.Empty)
                {
                    throw new Warning("请输入正确的订单Id");
                }

                // Only sources 1 and 2 are accepted. tmpName holds the label for the requested
                // source and is used in both the message and the log entry.
                if (!(dto.Source == 1 || dto.Source == 2))
                {
                    throw new Warning("请输入正确的参数：线上/线下");
                }

                var model = DbContext.Query<SalesOrder>().FirstOrDefault(x => x.OrderID == dto.OrderId)
                    ?? throw new Warning("订单不存在");
                string tmpName = dto.Source == 1 ? "线上" : "线下";
                // Switching to the source the order already has is refused.
                if (dto.Source == model.OrderSource)
                {
                    throw new Warning($"已转为{tmpName}");
                }
                // Source 1 clears IsTransfer and source 2 sets it. So after a switch, IsTransfer
                // is true exactly when OrderSource is 2.
                if (dto.Source == 1)
                {
                    model.IsTransfer = false;
                    model.OrderSource = 1;
                }
                else
                {
                    model.IsTransfer = true;
                    model.OrderSource = 2;
                }

                // The whole loaded entity is written back, not just the two fields changed above.
                await DbContext.UpdateAsync(model);

                ChangeLog log = new ChangeLog();

                #region 写订单日志
                log.Logs.Add(new LogData()
                {
                    ItemName = $"订单",
                    OperatName = $"转{tmpName}"
                });

                await AddLogAsync(dto.OrderId.Value, log);
                #endregion

                return "转换成功";
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, which keeps its original stack trace.
                throw;
            }
        }



        /// <summary>
        /// 获取销售分析
        /// </summary>
        /// <returns></returns>
        public SalesAnalysisReport GetTmpData()
        {
            // The report is built only from literal values, with no database access: a fixed
            // seven-day range, Num 7 and Type 0.
            var ret = new SalesAnalysisReport()
            {
                StartDate = "2025-02-10".ToDateTime(),
                EndDate = "2025-02-16".ToDateTime(),
                Num = 7,
                Type = 0
            };
            // Each SalesDataModel carries two sets of figures, ErpSalesData and ValrelioSalesData,
            // with the same sub-models: RFQ counts, material in and out of stock, per-country
            // counts, new and old customers, follow-up states and order states.
            var salesData = new List<SalesDataModel>();
            var sales1 = new SalesDataModel()
            { Name = "Mira", Email = "sales2@shop.example" };
            // Some figures agree with each other: EffectiveNum 95 plus UselessNum 13 equals Count
            // 108, and InStockNum 680 plus OutStockNum 400 equals Count 1080. Nothing in the code
            // enforces these totals.
            sales1.ErpSalesData.RFQModel.Count = 108;
            sales1.ErpSalesData.RFQModel.EffectiveNum = 95;
            sales1.ErpSalesData.RFQModel.UselessNum = 13;
            sales1.ErpSalesData.RFQModel.StoreNum = 88;
            sales1.ErpSalesData.RFQModel.OfflineNum = 20;
            sales1.ErpSalesData.RFQModel.OrderCompletedNum = 45;
            sales1.ErpSalesData.MaterialModel.Count = 1080;
            sales1.ErpSalesData.MaterialModel.OutStockNum = 400;
            sales1.ErpSalesData.MaterialModel.InStockNum = 680;
            sales1.ErpSalesData.CountryModel.Add(new CountryModel()
            { Country = "美国", Num = 40 });
            sales1.ErpSalesData.CountryModel.Add(new CountryModel()
            { Country = "德国", Num = 30 });
            sales1.ErpSalesData.CountryModel.Add(new CountryModel()
            { Country = "印度", Num = 20 });
            sales1.ErpSalesData.CountryModel.Add(new CountryModel()
            { Country = "新加坡", Num = 10 });
            sales1.ErpSalesData.CountryModel.Add(new CountryModel()
            { Country = "印尼", Num = 8 });
            sales1.ErpSalesData.CustomerModel.NewCustomerNum = 64;
            sales1.ErpSalesData.CustomerModel.OldCustomerNum = 44;
            sales1.ErpSalesData.FollowModel.NoMoreFollowNum = 20;
            sales1.ErpSalesData.FollowModel.FollowingUpNum = 30;
            sales1.ErpSalesData.FollowModel.FollowReachNum = 80;
            sales1.ErpSalesData.FollowModel.NonComplianceNum = 28;
            sales1.ErpSalesData.OrderModel.Count = 80;
            sales1.ErpSalesData.OrderModel.UnpaidNum = 26;
            sales1.ErpSalesData.OrderModel.PaidNum = 30;
            sales1.ErpSalesData.OrderModel.CancelNum = 10;
            sales1.ErpSalesData.OrderModel.RefundNum = 14;

            sales1.ValrelioSalesData.RFQModel.Count = 20;
            sales1.ValrelioSalesData.RFQModel.EffectiveNum = 11;
            sales1.ValrelioSalesData.RFQModel.UselessNum = 9;
            sales1.ValrelioSalesData.RFQModel.StoreNum = 3;
            sales1.ValrelioSalesData.RFQModel.OfflineNum = 5;
            sales1.ValrelioSalesData.RFQModel.OrderCompletedNum = 5;
            sales1.ValrelioSalesData.MaterialModel.Count = 68;
            sales1.ValrelioSalesData.MaterialModel.OutStockNum = 30;
            sales1.ValrelioSalesData.MaterialModel.InStockNum = 38;
            sales1.ValrelioSalesData.CountryModel.Add(new CountryModel()
            { Country = "德国", Num = 10 });
            sales1.ValrelioSalesData.CountryModel.Add(new CountryModel()
            { Country = "菲律宾", Num = 5 });
            sales1.ValrelioSalesData.CountryModel.Add(new CountryModel()
            { Country = "新加坡", Num = 3 });
            sales1.ValrelioSalesData.CountryModel.Add(new CountryModel()
            { Country = "印尼", Num = 2 });
            sales1.ValrelioSalesData.CustomerModel.NewCustomerNum = 6;
            sales1.ValrelioSalesData.CustomerModel.OldCustomerNum = 14;
            sales1.ValrelioSalesData.FollowModel.NoMoreFollowNum = 7;
            sales1.ValrelioSalesData.FollowModel.FollowingUpNum = 13;
            sales1.ValrelioSalesData.FollowModel.FollowReachNum = 10;
            sales1.ValrelioSalesData.FollowModel.NonComplianceNum = 10;
            sales1.ValrelioSalesData.OrderModel.Count = 12;
            sales1.ValrelioSalesData.OrderModel.UnpaidNum = 3;
            sales1.ValrelioSalesData.OrderModel.PaidNum = 4;
            sales1.ValrelioSalesData.OrderModel.CancelNum = 2;
            sales1.ValrelioSalesData.OrderModel.RefundNum = 3;
            salesData.Add(sales1);

            // The second entry uses the same layout. Its Valrelio country list has three entries,
            // while the first entry's has four.
            var sales2 = new SalesDataModel()
            { Name = "Tessa", Email = "sales6@shop.example" };
            sales2.ErpSalesData.RFQModel.Count = 90;
            sales2.ErpSalesData.RFQModel.EffectiveNum = 75;
            sales2.ErpSalesData.RFQModel.UselessNum = 15;
            sales2.ErpSalesData.RFQModel.StoreNum = 56;
            sales2.ErpSalesData.RFQModel.OfflineNum = 34;
            sales2.ErpSalesData.RFQModel.OrderCompletedNum = 36;
            sales2.ErpSalesData.MaterialModel.Count = 640;
            sales2.ErpSalesData.MaterialModel.OutStockNum = 280;
            sales2.ErpSalesData.MaterialModel.InStockNum = 360;
            sales2.ErpSalesData.CountryModel.Add(new CountryModel()
            { Country = "加拿大", Num = 33 });
            sales2.ErpSalesData.CountryModel.Add(new CountryModel()
            { Country = "西班牙", Num = 28 });
            sales2.ErpSalesData.CountryModel.Add(new CountryModel()
            { Country = "塞浦路斯", Num = 7 });
            sales2.ErpSalesData.CountryModel.Add(new CountryModel()
            { Country = "捷克", Num = 12 });
            sales2.ErpSalesData.CountryModel.Add(new CountryModel()
            { Country = "土耳其", Num = 10 });
            sales2.ErpSalesData.CustomerModel.NewCustomerNum = 35;
            sales2.ErpSalesData.CustomerModel.OldCustomerNum = 55;
            sales2.ErpSalesData.FollowModel.NoMoreFollowNum = 20;
            sales2.ErpSalesData.FollowModel.FollowingUpNum = 70;
            sales2.ErpSalesData.FollowModel.FollowReachNum = 40;
            sales2.ErpSalesData.FollowModel.NonComplianceNum = 30;
            sales2.ErpSalesData.OrderModel.Count = 25;
            sales2.ErpSalesData.OrderModel.UnpaidNum = 13;
            sales2.ErpSalesData.OrderModel.PaidNum = 10;
            sales2.ErpSalesData.OrderModel.CancelNum = 1;
            sales2.ErpSalesData.OrderModel.RefundNum = 1;

            sales2.ValrelioSalesData.RFQModel.Count = 21;
            sales2.ValrelioSalesData.RFQModel.EffectiveNum = 16;
            sales2.ValrelioSalesData.RFQModel.UselessNum = 5;
            sales2.ValrelioSalesData.RFQModel.StoreNum = 4;
            sales2.ValrelioSalesData.RFQModel.OfflineNum = 17;
            sales2.ValrelioSalesData.RFQModel.OrderCompletedNum = 12;
            sales2.ValrelioSalesData.MaterialModel.Count = 118;
            sales2.ValrelioSalesData.MaterialModel.OutStockNum = 50;
            sales2.ValrelioSalesData.MaterialModel.InStockNum = 58;
            sales2.ValrelioSalesData.CountryModel.Add(new CountryModel()
            { Country = "新西兰", Num = 13 });
            sales2.ValrelioSalesData.CountryModel.Add(new CountryModel()
            { Country = "韩国", Num = 5 });
            sales2.ValrelioSalesData.CountryModel.Add(new CountryModel()
            { Country = "巴西", Num = 3 });
            sales2.ValrelioSalesData.CustomerModel.NewCustomerNum = 6;
            sales2.ValrelioSalesData.CustomerModel.OldCustomerNum = 15;
            sales2.ValrelioSalesData.FollowModel.NoMoreFollowNum = 7;
            sales2.ValrelioSalesData.FollowModel.FollowingUpNum = 10;
            sales2.ValrelioSalesData.FollowModel.FollowReachNum = 15;
            sales2.ValrelioSalesData.FollowModel.NonComplianceNum = 6;
            sales2.ValrelioSalesData.OrderModel.Count = 16;
            sales2.ValrelioSalesData.OrderModel.UnpaidNum = 7;
            sales2.ValrelioSalesData.OrderModel.PaidNum = 6;
            sales2.ValrelioSalesData.OrderModel.CancelNum = 1;
            sales2.ValrelioSalesData.OrderModel.RefundNum = 2;
            salesData.Add(sales2);

            // The list is serialized with ToJsonString into the string field SalesData, so whoever
            // reads the report must parse it back into objects.
            ret.SalesData = salesData.ToJsonString();

            return ret;
        }
    }
}
