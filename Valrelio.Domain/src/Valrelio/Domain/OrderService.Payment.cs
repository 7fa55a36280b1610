/*
 * Handles the payment side of a sales order: cancelling an early-stage order, filling address
 * defaults, preparing a payment request, and recording and auditing payment records. New payment
 * records are inserted as 待审核, and UpdatePayments keeps whatever status is stored. Only
 * AuditPayments changes that status. Approving a record calls
 * UpdateSalesOrderPaidAmountAndPaymentStatus, which re-sums the approved receipts into the order's
 * PaidAmount and status. All reads and writes go through the shared DbContext, and user messages
 * come from _configData.
 */
using Chloe.Extension;
using Valrelio.Common;
using Valrelio.Entity;
using Valrelio.Entity.Dtos;
using Valrelio.Entity.Dtos.InputDtos;
using Valrelio.Entity.Dtos.OutputDtos;
using Valrelio.Entity.Enums;
using Valrelio.Entity.Response;
using Valrelio.IDomain;
using Newtonsoft.Json;
using TALVARIO.DB;
using TALVARIO.Log;
using TALVARIO.Util;
using System;
using System.Linq;
using System.Threading.Tasks;
using static Valrelio.Entity.AmazonMWSPara;

namespace Valrelio.Domain
{
    public partial class OrderService : AppServiceBase<SalesOrder>, IOrderService
    {
        public string CancelOrder(Guid? orderId)
        {
            var orders = DbContext.Query<SalesOrder>()
                              .FirstOrDefault(a => a.OrderID == orderId);

            if (orders == null) throw new Warning(_configData.WarningMsg.txt48);

            // Only orders with a status below 2 can be cancelled. Any status at or above 2 raises
            // a warning.
            if (orders.OrderStatus.Value >= 2)
                throw new Warning(_configData.WarningMsg.txt49);

            DbContext.TrackEntity(orders);

            orders.OrderStatus = (int)OrderEnum.Cancel;
            DbContext.Update(orders);

            return _configData.WarningMsg.txt50;
        }

        public AddressInfo AssembleAddress(SalesOrderEx model)
        {
            var addrList = _commonService.GetAddressList();
            AddressInfo defaultAddr = null;
            if (StringExt.IsListEmpty(addrList) == false)
            {
                model.ShipAddressList = addrList;
                // The address flagged as the default shipping address wins, and otherwise the
                // first in the list is used. Billing starts on the same address.
                defaultAddr = addrList.FirstOrDefault(a => StringExt.ToBooleanHasNull(a.IsDefShipAddr)) ?? addrList.FirstOrDefault();
                model.ShipAddressID = defaultAddr.AddressID;
                model.CountryCode = defaultAddr.Country;
                model.BillingAddressList = addrList;

                model.BillingAddressID = model.ShipAddressID;
            }
            else
            {
                // With no saved addresses, the country falls back to the current user's company
                // country, or to "USA" when no user is set. The returned address is then null.
                if (_CurrentUser != null)
                {
                    var comp = _commonService.GetCompany(_CurrentUser.CompanyID);
                    model.CountryCode = comp.Country;
                }
                else
                    model.CountryCode = "USA";
            }

            return defaultAddr;
        }

        public SalesOrderEx Payment(Guid? orderId)
        {

            var order = GetOrderDetail(orderId, false);
            if (order == null)
                throw new Warning(_configData.WarningMsg.txt48);


            // Only an order still in 待审核 gets payment details. Any other status only sets
            // RedirectUrl to the order's detail page and returns.
            if (((SalesOrder)order).OrderStatus.ToInt32() != (int)OrderEnum.待审核)
            {
                order.RedirectUrl = $"/order/detail?orderid={orderId.ToString()}&tag=1";
                return order;
            }

            // The invoice ID is the order number, a dash and a RandomHandler.RandomCode(3) suffix,
            // so repeated calls can give different IDs.
            order.InvoiceID = $"{((SalesOrder)order).OrderNo.ToStringHasNull()}-{RandomHandler.RandomCode(3)}";
            // The amount due is TotalAmount less PaidAmount, for example 120.50 − 20.00 = 100.50,
            // then passed through OutPutPA(2). With UseTestAmount on, it is fixed at 0.01.
            order.PaymentAmount = (_Setting.UseTestAmount.ToBooleanHasNull()
                ? 0.01m
                : ((SalesOrder)order).TotalAmount.ToDecimal() - ((SalesOrder)order).PaidAmount.ToDecimal())
                .OutPutPA(2);

            return order;
        }

        public void UpdateSalesOrderPaidAmountAndPaymentStatus(Guid? orderId)
        {
            var order = DbContext.Query<SalesOrder>()
                         .FirstOrDefault(a => a.OrderID == orderId);

            var totalAmount = order?.TotalAmount;

            // An order whose total is not positive is left untouched.
            if (totalAmount.ToDecimal() <= 0) return;

            var paymentsLst = DbContext.Query<Payments>()
                              .Where(a => a.SourceBillID == orderId
                              && a.PaymentType == (int)PaymentType.Receipt
                              && a.PaymentReceiptStatus == (int)PaymentReceiptStatusEnum.已审核.ToInt()).ToList();

            decimal paidAmount = 0;

            // Only approved receipts count, each converted by its TargetExchangeRate, and T/T or
            // BankTransfer payments are skipped. For example, approved receipts of 100 at rate 7
            // and of 50 by T/T give 700.
            foreach (var payments in paymentsLst)
            {
                if (payments.PaymentMethod != "T/T" && payments.PaymentMethod != "BankTransfer")
                    paidAmount = paidAmount + payments.Amount.ToDecimal() * payments.TargetExchangeRate.ToDecimal();
            }

            paidAmount= paidAmount.ToRound();

            DbContext.TrackEntity(order);
            order.PaidAmount = paidAmount;

            // For 已提货, only PaidAmount is saved. For 待审核 or Audited, the status becomes Paid once
            // PaidAmount reaches TotalAmount, and PartPaid otherwise. Other statuses keep their
            // value.
            if (((OrderEnum)order.OrderStatus).ToInt() == OrderEnum.已提货.ToInt())
            {
                DbContext.Update(order);
                return;
            }
            else if (((OrderEnum)order.OrderStatus).ToInt() == OrderEnum.待审核.ToInt()
                || (((OrderEnum)order.OrderStatus).ToInt() == OrderEnum.Audited.ToInt()))
            {

                if (paidAmount >= totalAmount.ToDecimal())
                {
                    order.OrderStatus = OrderEnum.Paid.ToInt();
                }
                else if (paidAmount < totalAmount.ToDecimal())
                {
                    order.OrderStatus = OrderEnum.PartPaid.ToInt();
                }
            }


            DbContext.Update(order);
        }
        /// <summary>
        /// 新增收付款
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<string> AddPayments(Payments model)
        {
            // Whatever the caller sends, a new record starts as 待审核, so it counts toward
            // PaidAmount only after AuditPayments approves it.
            model.PaymentReceiptStatus = PaymentReceiptStatusEnum.待审核.ToInt();

            await DbContext.InsertAsync(model);
            return _configData.SuccessMsg.txt51;
        }

        /// <summary>
        /// 添加付款记录（更新）
        /// </summary>
        public async Task<string> UpdatePayments(Payments model)
        {
            var stored = await DbContext.Query<Payments>()
                                  .FirstOrDefaultAsync(p => p.PaymentID == model.PaymentID);

            // The stored audit status is copied over the incoming one, so an edit cannot change
            // PaymentReceiptStatus.
            if (stored != null)
                model.PaymentReceiptStatus = stored.PaymentReceiptStatus;

            await DbContext.UpdateAsync(model);
            return _configData.SuccessMsg.txt9;
        }

        public async Task<string> SavePaymentActualAmount(ActualAmountDto dto)
        {
            if (dto.PaymentID == null || dto.PaymentID == Guid.Empty)
                throw new Warning("未获取到订单ID");

            var payment = DbContext.Query<Payments>()
                          .FirstOrDefault(a => a.PaymentID == dto.PaymentID) ?? throw new Warning("未获取到订单ID");

            // Only ActualAmount is changed. A missing or empty PaymentID and an unknown record
            // give the same warning.
            payment.ActualAmount = dto.ActualAmount;

            await DbContext.UpdateAsync(payment);
            return "保存成功";
        }

        /// <summary>
        /// 审核订单付款单
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task<string> AuditPayments(AuditPaymentsViewModel viewModel)
        {
            try
            {
                var payments = await DbContext.Query<Payments>()
                                        .FirstOrDefaultAsync(p => p.PaymentID == viewModel.PaymentId);

                if (payments == null) { throw new Warning("收付款单据不存在！"); }

                // A record can be audited only once, and only from 待审核.
                if (payments.PaymentReceiptStatus != PaymentReceiptStatusEnum.待审核.ToInt()) { throw new Warning("当前单据已审核！"); }

                payments.PaymentReceiptStatus = viewModel.PaymentReceiptStatus.ToInt();

                // The new status is saved before the order totals are recomputed, because the
                // recompute reads the approved receipts from the database.
                await DbContext.UpdateAsync(payments);

                //审核付款金额
                if (viewModel.PaymentReceiptStatus == PaymentReceiptStatusEnum.已审核)
                    UpdateSalesOrderPaidAmountAndPaymentStatus(payments.SourceBillID);

                return "操作成功";
            }
            catch (Warning)
            {
                // Warnings pass through unchanged. Any other failure is logged and replaced by a
                // general error message.
                throw;
            }
            catch (Exception ex)
            {
                ExLogger.Log(ex.Message, ex);

                throw new Exception("系统错误，请联系IT处理！");
            }
        }
    }
}
