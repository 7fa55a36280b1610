/*
 * Records a receipt update for one payment and recalculates the owning sales order's totals and
 * statuses inside one transaction. The payment is checked and loaded first. The order's PaidAmount
 * or RefundAmount is then adjusted by taking out the payment's old ActualAmount and adding the new
 * one. Refunds are also capped against their after-sales record, whose refund state is updated.
 * Finally OrderStatus and PaymentStatus follow from net paid versus the order total, and the order
 * and payment are saved before commit.
 */
using Chloe;
using Valrelio.Entity;
using Valrelio.Entity.BTModel;
using Valrelio.Entity.Enums;
using TALVARIO.Util;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Valrelio.Domain
{
    public partial class OrderService : AppServiceBase<Entity.SalesOrder>, IOrderService
    {
        public async Task<string> SetPaymentOrder(Entity.Payments model)
        {
            if (model.PaymentID.ToGuid() == Guid.Empty)
                throw new Warning("未获取到ID");

            //获取实际金额
            if (model.PaymentReceiptStatus != PaymentReceiptStatusEnum.无需水单.ToInt())
            {
                if (model.ActualAmount == null || model.ActualAmount <= 0)
                {
                    throw new Warning("请输入大于0的金额");
                }
                if (model.ReceiptUrl.IsEmpty())
                {
                    throw new Warning("请上传水单图片");
                }
            }
            var payment = await DbContext.Query<Entity.Payments>().FirstOrDefaultAsync(x => x.PaymentID == model.PaymentID) ?? throw new Warning("支付信息不存在");
            // Loaded before this payment's amount changes, so it still holds this payment's old
            // ActualAmount. The refund cap below therefore leaves this payment out and adds
            // the new amount.
            var orders = DbContext.Query<Entity.Payments>().Where(x => x.SourceBillID == payment.SourceBillID && x.PaymentReceiptStatus != PaymentReceiptStatusEnum.无需水单.ToInt()).ToList();

            // ActualAmount is not copied here, because its old value must first be read as amount2
            // and backed out of the order totals.
            payment.ReceiptUrl = model.ReceiptUrl;
            payment.PaymentReceiptStatus = model.PaymentReceiptStatus;
            payment.Freight = model.Freight;
            payment.HandlingCharge = model.HandlingCharge;
            payment.Remark = model.Remark;

            DbContext.Session.BeginTransaction();
            try
            {
                // A missing order falls back to a new SalesOrder instead of stopping the save.
                var order = DbContext.Query<Entity.SalesOrder>().FirstOrDefault(x => x.OrderID == payment.SourceBillID) ?? new SalesOrder();
                // Total due is goods minus allowance plus freight, for example 100 - 10 + 5 = 95.
                var sum = order.GoodsAmount - order.Allowance;
                var total = sum + order.Freight;

                order.PaidAmount = (order.PaidAmount ?? 0);
                order.RefundAmount = (order.RefundAmount ?? 0);

                if (model.PaymentReceiptStatus != PaymentReceiptStatusEnum.无需水单.ToInt())
                {
                    var amount = model.ActualAmount ?? 0;
                    // amount2 is the payment's previous ActualAmount. Subtracting it before adding
                    // the new amount means re-saving a payment replaces its share instead of
                    // doubling it: PaidAmount 50, old 20, new 30 gives 60. The subtraction is
                    // skipped when the order total is not positive.
                    var amount2 = payment.ActualAmount ?? 0;
                    if (amount > 0)
                    {
                        if (payment.PaymentType == PaymentType.Payment.ToInt())
                        {
                            order.PaidAmount = order.PaidAmount ?? 0;
                            if (amount2 > 0)
                            {
                                if (order.PaidAmount > 0)
                                {
                                    order.PaidAmount = order.PaidAmount - amount2;
                                }
                            }
                            order.PaidAmount = order.PaidAmount + amount;
                        }
                        else //退款
                        {
                            var _after = new
                            {
                                afterSales = DbContext.Query<Entity.AfterSales>().FirstOrDefault(x => x.Id == payment.AfterSalesID) ?? new Entity.AfterSales()
                            };

                            order.RefundAmount = order.RefundAmount ?? 0;
                            if (amount2 > 0)
                            {
                                if (order.RefundAmount > 0)
                                {
                                    order.RefundAmount = order.RefundAmount - amount2;
                                }
                            }


                            order.RefundAmount = order.RefundAmount + amount;
                            var orders2 = orders.Where(x => x.PaymentType == PaymentType.退款.ToInt() && x.PaymentID != payment.PaymentID).ToList();
                            // This sums the other refund payments on the same bill plus the new
                            // amount. With TotalAmount 80 and others totalling 30, a new 50
                            // reaches 80 and sets Finish, 40 gives 70 and sets 部分退款, and 60
                            // throws.
                            if (orders2.Sum(x => x.ActualAmount) + amount > _after.afterSales.TotalAmount)
                            {
                                throw new Exception("金额超出合计退款");
                            }
                            _after.afterSales.RefundState = (orders2.Sum(x => x.ActualAmount) + amount) >= _after.afterSales.TotalAmount ? AfterSalesRefundStateEnum.Finish.ToInt() : AfterSalesRefundStateEnum.部分退款.ToInt();
                            await DbContext.UpdateAsync<AfterSales>(x => x.Id == _after.afterSales.Id, x => new AfterSales
                            {
                                RefundState = _after.afterSales.RefundState.ToInt()
                            });
                        }
                        // The new amount is stored only after the order totals have used the old
                        // one.
                        payment.ActualAmount = amount;
                    }
                }

                // Net paid is payments minus refunds. With a total of 95, a net of 60 gives
                // PartPaid and moves a 待付款 order to PartPaid; a net of 95 or more marks the order
                // 已完成 and FullPaid.
                var paid = (order.PaidAmount ?? 0) - (order.RefundAmount ?? 0);

                if (paid > 0)
                {
                    if (paid >= total)
                    {
                        order.OrderStatus = (int)OrderEnum.已完成;
                        order.PaymentStatus = (int)OrderPaymentStatusEnum.FullPaid;
                    }
                    else
                    {
                        if (order.OrderStatus == (int)OrderEnum.待付款)
                        {
                            order.OrderStatus = (int)OrderEnum.PartPaid; //订单状态保持，已部分付款
                        }
                        order.PaymentStatus = (int)OrderPaymentStatusEnum.PartPaid;
                    }
                }
                else
                {
                    // These checks run in order, so an order with no paid amount ends as 待付款 even
                    // when refunds exist. Either way PaymentStatus becomes Unpaid.
                    if (order.RefundAmount > 0)
                    {
                        order.OrderStatus = OrderEnum.已退款.ToInt();
                    }
                    if (order.PaidAmount == 0)
                    {
                        order.OrderStatus = OrderEnum.待付款.ToInt();
                    }
                    order.PaymentStatus = (int)OrderPaymentStatusEnum.Unpaid;
                }
                await DbContext.UpdateAsync(order);


                await DbContext.UpdateAsync(payment);




                // Commit happens only after both updates succeed.
                DbContext.Session.CommitTransaction();
                return "保存成功";
            }
            catch (Exception ex)
            {
                // Errors thrown inside the try, including the Warning types and the refund-cap
                // error, are rolled back and rethrown as a plain Exception with a prefixed
                // message. Errors from the earlier checks and lookup propagate unchanged.
                DbContext.Session.RollbackTransaction();
                throw new Exception("保存失败：" + ex.Message);
            }
            finally
            {
                // The session is disposed on success and failure alike.
                DbContext.Session.Dispose();
            }
        }
    }
}
