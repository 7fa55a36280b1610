/*
 * Saves sales orders: a request with no order ID is passed to the create path, and any other
 * request updates the existing order, its lines and its ship and billing addresses inside one
 * database transaction. The update reloads the stored order, copies the editable fields onto it,
 * recomputes line amounts and order totals, and then derives the order and payment status from the
 * paid and refund amounts. Addresses used on an order are also kept in the company's address book.
 * Field changes and exchange-rate changes are written as JSON change-log records, which
 * GetOperateLog pages back newest first.
 */
using Chloe;
using System;
using Valrelio.Entity;
using TALVARIO.DB;
using TALVARIO.Util;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using TALVARIO.AutoMapper;

namespace Valrelio.Domain
{
    public partial class OrderService : AppServiceBase<SalesOrder>, IOrderService
    {
        /// <summary>
        /// 检查并保存公司地址
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="orderAddress"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        private async Task CheckSaveCompanyAddress(Guid? companyId, OrderAddress orderAddress)
        {
            if (orderAddress == null)
            {
                return;
            }
            if (!companyId.HasValue)
            {
                throw new Warning("未获取到公司Id");
            }
            if (orderAddress == null)
            {
                throw new Warning("地址信息不能为空");
            }

            // Only addresses of the same type are loaded, so an identical ship address does not
            // count as a match for a billing address.
            List<CompanyAddress> companyAddresses = await DbContext.Query<CompanyAddress>().Where(x => x.CompanyID == companyId && x.AddressType == orderAddress.AddressType).ToListAsync();
            var address = companyAddresses.FirstOrDefault(x =>
              x.Address.EqualsIgnoreCase(orderAddress.Address) &&
              x.City.EqualsIgnoreCase(orderAddress.City) &&
              x.State.EqualsIgnoreCase(orderAddress.State) &&
              x.PostalCode.EqualsIgnoreCase(orderAddress.PostalCode) &&
              x.Country.EqualsIgnoreCase(orderAddress.Country) &&
              x.Contact.EqualsIgnoreCase(orderAddress.Contact) &&
              x.Email.EqualsIgnoreCase(orderAddress.Email) &&
              x.Telephone.EqualsIgnoreCase(orderAddress.Telephone)
            );
            if (address != null)
            {
                return;
            }

            CompanyAddress newOne = new CompanyAddress()
            {
                ID = Guid.NewGuid(),
                CompanyID = companyId,
                AddressType = orderAddress.AddressType,
                CompanyName = orderAddress.CompanyName,
                Contact = orderAddress.Contact.TrimSafe(),
                Country = orderAddress.Country.TrimSafe(),
                State = orderAddress.State.TrimSafe(),
                Email = orderAddress.Email.TrimSafe(),
                City = orderAddress.City.TrimSafe(),
                Address = orderAddress.Address.TrimSafe(),
                PostalCode = orderAddress.PostalCode.TrimSafe(),
                Telephone = orderAddress.Telephone.TrimSafe(),
                VATNo = orderAddress.VATNo.TrimSafe(),
            };
            await DbContext.InsertAsync(newOne);
        }

        /// <summary>
        /// All validation happens before the transaction begins, so these Warnings leave nothing to
        /// roll back, and the finally block still disposes the session.
        /// </summary>
        private async Task<Guid?> UpdateSalesOrder(SalesOrderEx model)
        {
            try
            {
                if (model.OrderID.ToGuid() == Guid.Empty)
                {
                    throw new Warning("未获取到订单ID");
                }
                if (model.OrderLineList == null || !model.OrderLineList.Any())
                {
                    throw new Warning("订单明细不能为空");
                }
                if (model.ShipAddress == null)
                {
                    throw new Warning("订单收货地址不能为空");
                }
                SalesOrderEx order = GetOrderDetail(model.OrderID, true);
                if (order == null)
                {
                    throw new Warning("当前订单未查询到");
                }
                // The change log is built from deep copies taken before any field is assigned, so
                // it reflects the stored values against the submitted ones.
                var oldOrder = order.DeepCopy();
                var newOrder = model.DeepCopy();
                var log = oldOrder.EntityChangeLogExtend<SalesOrderEx>(newOrder);
                // The status change is logged separately as enum descriptions rather than raw
                // integers, for example old "Valid" against new "PartPaid".
                if (order.OrderStatus.Value != model.OrderStatus.Value)
                {
                    LogData logData = new LogData
                    {
                        ItemName = "订单状态",
                        OperatName = "修改",
                    };
                    logData.Logs.Add(new LogItem { ItemName = "订单状态", OldValue = order.OrderStatus.Value.IntToEnum<OrderEnum>().Description(), NewValue = model.OrderStatus.Value.IntToEnum<OrderEnum>().Description() });
                    log.Logs.Add(logData);
                }
                var oldOrderEx = new SalesOrderEx();
                order.MapTo(oldOrderEx);

                DbContext.Session.BeginTransaction();
            
                // The loaded order is registered for change tracking before its properties are
                // overwritten, ahead of the Update further down.
                DbContext.TrackEntity(order);
                order.Freight = model.Freight;
                order.Remark = model.Remark;
                order.OrderStatus = model.OrderStatus;
                order.ExpressNo = model.ExpressNo;
                order.ShipmentMethod = model.ShipmentMethod;
                order.AcceptCreditCard = model.AcceptCreditCard;
                order.AcceptPayPal = model.AcceptPayPal;
                order.PaymentMethod = model.PaymentMethod;
                order.ExpressAccount = model.ExpressAccount;
                order.Belong = model.Belong;
                order.SourceOrderNo = model.SourceOrderNo;
                // DetailCount counts every submitted line, including new lines that are inserted
                // later.
                order.DetailCount = model.OrderLineList.Count;

                //是否赊销  从客户那边取
                var company = await DbContext.Query<Company>().FirstOrDefaultAsync(x => x.CompanyID == order.CompanyID);
                // The credit flag always comes from the customer's company record and never from
                // the submitted model.
                order.IsCredit = company.IsCredit;

                // Once an express number is present, the company's first completed order time is
                // stamped, but only the first time; later orders leave it unchanged.
                if (!order.ExpressNo.IsEmpty())
                {
                    //记录首次下单成功时间
                    if (!company.FirstCompletOrderTime.HasValue)
                    {
                        await DbContext.UpdateAsync<Company>(x => x.CompanyID == company.CompanyID, x => new Company { FirstCompletOrderTime = DateTime.Now });
                    }
                }


                decimal goodAmount = 0.0M;
                List<SalesOrderLine> orderLineList = new List<SalesOrderLine>();
                // Only stored lines whose IDs match a submitted line are compared. A changed line
                // is updated in memory and queued for its own update statement, while every stored
                // line's amount is added to the goods total.
                foreach (var orderLine in order.OrderLineList)
                {
                    var modifyItem = model.OrderLineList.FirstOrDefault(ol => ol.OrderLineID == orderLine.OrderLineID);
                    if (modifyItem != null)
                    {
                        if (orderLine.Qty != modifyItem.Qty || orderLine.UnitPrice != modifyItem.UnitPrice ||
                         orderLine.PartNo != modifyItem.PartNo || orderLine.MFG != modifyItem.MFG || orderLine.Package != modifyItem.Package || orderLine.DateCode != modifyItem.DateCode || orderLine.Remark != modifyItem.Remark)
                        {
                            orderLine.PartNo = modifyItem .PartNo;
                            orderLine.MFG = modifyItem.MFG;
                            orderLine.Package = modifyItem.Package;
                            orderLine.DateCode = modifyItem.DateCode;
                            orderLine.Remark = modifyItem.Remark;
                            orderLine.Qty = modifyItem.Qty;
                            // Unit price is rounded to 5 decimals and amount to 2, with midpoint
                            // values rounded away from zero. For example, a price of 1.234565
                            // becomes 1.23457, and a Qty of 3 gives 3.70371, which becomes 3.70.
                            orderLine.UnitPrice = decimal.Round(modifyItem.UnitPrice.ToDecimal(), 5, MidpointRounding.AwayFromZero);
                            orderLine.Amount = decimal.Round(orderLine.Qty.ToInt32() * orderLine.UnitPrice.ToDecimal(), 2, MidpointRounding.AwayFromZero);
                            orderLineList.Add(orderLine);
                        }
                    }
                    goodAmount += orderLine.Amount.ToDecimal();
                }
                order.GoodsAmount = goodAmount;
                order.Allowance = model.Allowance ?? 0;
                order.HandlingCharge = model.HandlingCharge;
                // The total includes the handling charge. For example, goods 100, allowance 5,
                // freight 10 and handling 2 give 107.
                order.TotalAmount = goodAmount - order.Allowance.ToDecimal() +
                                    order.Freight + order.HandlingCharge.ToDecimal();
                order.RefundAmount = model.RefundAmount;

           

                // The existing ship address row is matched by order, address type and address ID,
                // and its fields are overwritten in place. The submitted address is then offered
                // to the company address book.
                if (order.ShipAddress != null)
                {
                    DbContext.Update<OrderAddress>(a => a.OrderID == order.OrderID &&
                                                           a.AddressType == (int)OrderAddressTypeEnum.ShipAddress &&
                                                           a.AddressID == order.ShipAddressID, a =>
                        new OrderAddress
                        {
                            CompanyName = model.ShipAddress.CompanyName,

                            Address = model.ShipAddress.Address,
                            Telephone = model.ShipAddress.Telephone,
                            Contact = model.ShipAddress.Contact,
                            Email = model.ShipAddress.Email,
                            Country = model.ShipAddress.Country,
                            State = model.ShipAddress.State,
                            City = model.ShipAddress.City,
                            PostalCode = model.ShipAddress.PostalCode,
                            EINCode = model.ShipAddress.EINCode,
                            VATNo = model.ShipAddress.VATNo
                        });
                    await CheckSaveCompanyAddress(order.CompanyID, model.ShipAddress);
                }

                if (order.BillingAddress != null)
                {
                    DbContext.Update<OrderAddress>(a => a.OrderID == order.OrderID &&
                                                           a.AddressType ==
                                                           (int)OrderAddressTypeEnum.BillingAddress &&
                                                           a.AddressID == order.BillingAddressID, a =>
                        new OrderAddress
                        {
                            CompanyName = model.BillingAddress.CompanyName,
                            Address = model.BillingAddress.Address,
                            Telephone = model.BillingAddress.Telephone,
                            Contact = model.BillingAddress.Contact,
                            Email = model.BillingAddress.Email,
                            Country = model.BillingAddress.Country,
                            State = model.BillingAddress.State,
                            City = model.BillingAddress.City,
                            PostalCode = model.BillingAddress.PostalCode,
                            EINCode = model.ShipAddress.EINCode,
                            VATNo = model.ShipAddress.VATNo
                        });
                    await CheckSaveCompanyAddress(order.CompanyID, model.BillingAddress);
                }


                // This payable figure excludes the handling charge. With the numbers above it is
                // 100 - 5 + 10 = 105, and it drives the payment-status rules below.
                decimal? all = order.GoodsAmount - order.Allowance + order.Freight;
                //已付款
                if (order.PaidAmount > 0 && order.PaidAmount < all)
                {
                    if (order.OrderStatus == OrderEnum.PartPaid.ToInt() ||
                        order.OrderStatus == OrderEnum.WaitPayRetry.ToInt())
                    {
                        order.OrderStatus = OrderEnum.Valid.ToInt();
                        order.PaymentStatus = order.PaidAmount > 0
                            ? OrderPaymentStatusEnum.PartPaid.ToInt()
                            : OrderPaymentStatusEnum.Unpaid.ToInt();
                    }
                }

                if (order.PaidAmount >= all)
                {
                    // Full payment moves any status whose integer value is at or below
                    // WaitPayRetry to WaitPayRetry with FullPaid, so this check depends on the
                    // numeric order of OrderEnum.
                    if (order.OrderStatus <= OrderEnum.WaitPayRetry.ToInt())
                    {
                        order.OrderStatus = OrderEnum.WaitPayRetry.ToInt();
                        order.PaymentStatus = OrderPaymentStatusEnum.FullPaid.ToInt();
                    }
                }
                //全部退款
                if (order.RefundAmount >= order.PaidAmount)
                {
                    order.OrderStatus = OrderEnum.PartRefund.ToInt();
                    order.PaymentStatus = OrderPaymentStatusEnum.FullPaid.ToInt();
                }

                DbContext.Update<SalesOrderEx>(order);
                //修改时间可能会导致修改无效
                foreach (var orderLine in orderLineList)
                {
                    // Each changed line is written with a field-specific update keyed by its line
                    // ID, so columns that were not modified are left alone.
                    DbContext.Update<SalesOrderLine>(a => a.OrderLineID == orderLine.OrderLineID, a =>
                        new SalesOrderLine
                        {
                            Qty = orderLine.Qty,
                            UnitPrice = orderLine.UnitPrice,
                            Amount = orderLine.Amount,
                            PartNo = orderLine.PartNo,
                            MFG = orderLine.MFG,
                            Package = orderLine.Package,
                            DateCode = orderLine.DateCode,
                            Remark = orderLine.Remark,
                        }
                    );
                }

                // New lines are the submitted lines with empty IDs. The projection assigns IDs,
                // order, creator and time to the model's own objects, and ToList forces it to run
                // once before the insert.
                var newOrderLines = model.OrderLineList.Where(ol => ol.OrderLineID.IsGuidEmpty()).Select(ol =>
                {
                    ol.OrderLineID = Guid.NewGuid();
                    ol.OrderID = order.OrderID;
                    ol.CreatorID = _CurrentUser.UserID;
                    ol.CreateTime = DateTime.Now;
                    return ol.MapTo(new SalesOrderLine());
                }).ToList();


                if (!newOrderLines.IsListEmpty())
                {
                    await DbContext.InsertRangeAsync(newOrderLines);
                }

                // The change log is inserted after the commit, so a failure while writing it
                // leaves the order saved, and the exception still propagates.
                DbContext.Session.CommitTransaction();
                if (log.Logs.Count > 0)
                {
                    await AddLogAsync(order.OrderID.Value, log);
                }
                return order.OrderID;
            }
            catch (Exception)
            {
                // A rollback is attempted only when a transaction is open, which is not the case
                // for failures raised before BeginTransaction or after the commit.
                if (DbContext.Session.IsInTransaction)
                {
                    DbContext.Session.RollbackTransaction();
                }

                throw;
            }
            finally
            {
                DbContext.Session.Dispose();
            }
        }

        /// <summary>
        /// Stores a ChangeLog as JSON against the order ID, tagged with the current user as
        /// "NickName(UserName)". Both the order update and the exchange-rate change use it.
        /// </summary>
        private async Task AddLogAsync(Guid orderId, ChangeLog log)
        {

            var logEntry = new SalesOrderChangeLog
            {
                SourceID = orderId,
                Operator = $"{_CurrentUser.NickName}({_CurrentUser.UserName})",
                LogData = log.ToJsonString()
            };
            await DbContext.InsertAsync(logEntry);
        }

        //订单操作记录
        public PageResult<SalesOrderChangeLog> GetOperateLog(OperateLogDto dto)
        {
            // Entries for one source ID are sorted newest first and then paged with the dto's
            // paging settings. The page is mapped into a PageResult for the caller.
            var query = DbContext.Query<SalesOrderChangeLog>().Where(x => x.SourceID == dto.SourceID).OrderByDesc(a=>a.CreateTime).ToPageList(dto, false);

            PageResult<SalesOrderChangeLog> result = new PageResult<SalesOrderChangeLog>();
            query.MapTo(result);
            return result;
        }

        public async Task<Guid?> SaveOrder(SalesOrderEx model)
        {
            try
            {
                // An order ID that converts to Guid.Empty selects creation. Any other ID goes
                // through the update path, which fails with a Warning if the order cannot be
                // found.
                if (model.OrderID.ToGuid() == Guid.Empty)
                {
                    return await AddSalesOrder(model);
                }
                return await UpdateSalesOrder(model);
            }
            catch (Exception)
            {
                throw;
            }
        }

  

        public async Task<string> ChangExchangeRate(OrderExchangeRateDto dto)
        {
            // Zero and negative rates are rejected before the order is loaded.
            if (dto.ExchangeRate <= 0) { throw new Warning("汇率不合理"); };

            SalesOrder detail = await DbContext.Query<SalesOrder>().FirstOrDefaultAsync(x=>x.OrderID==dto.OrderId);
            if (detail == null)
            {
                throw new Warning("当前订单未查询到");
            }

            // The previous rate is captured before it is overwritten so that both old and new
            // values can appear in the log entry.
            decimal? old = detail.CNYExchangeRate;
            detail.CNYExchangeRate = dto.ExchangeRate;
            DbContext.Update(detail);
            ChangeLog log = new ChangeLog();
            log.Logs.Add(new LogData
            {
                ItemName = "汇率",
                OperatName = "修改",
                Logs = new List<LogItem>{
                    new LogItem{ OldValue=old.ToString(),NewValue=dto.ExchangeRate.ToString()}
                }
            });
            // Unlike the order update, this path opens no explicit transaction, so the entity
            // update and the log insert are issued as separate statements.
            await AddLogAsync(detail.OrderID.Value, log);
            return "修改成功";
        }

    }
}
