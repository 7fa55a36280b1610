/*
 * Records payments and refunds against sales orders and confirms them later. Pay checks the order
 * and, for a refund tied to an after-sales record, the running refund total, then inserts a record
 * awaiting confirmation inside one transaction, notifies the saler and writes a change log.
 * PaymentCorrect confirms a record: it adds the record's TargetAmount to the other counted records
 * of the same kind and sets the order's payment status from the total, allowing a 0.03 overshoot.
 * For a non-receipt record it may also open an after-sales case with its audit. PaymentSync
 * recomputes the receipt status from stored records without a transaction.
 */
using Chloe;
using Chloe.Extensions;
using Valrelio.Entity;
using Valrelio.Entity.Attribute;
using Valrelio.Entity.Customer.SelectInput;
using Valrelio.Entity.Distributor.Select;
using Valrelio.Entity.Orders;
using Valrelio.Entity.Orders.SelectInput;
using Valrelio.Entity.Purchase.SelectInput;
using Valrelio.Entity.ViewModel.MyOrder;
using TALVARIO.Util;
using static Valrelio.Entity.Enums;

namespace Valrelio.Domain
{
    public partial class OrderService : AppServiceBase<SalesOrder>, IOrderService
    {

        #region 支付


        public async Task<string> Pay(Payments model)
        {
            // An empty or unparsable source bill ID is rejected before any database work.
            if (model.SourceBillID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到订单ID");
            }
            //检查订单
            SalesOrder order = DbContext.Query<SalesOrder>().FirstOrDefault(a => a.OrderID == model.SourceBillID) ?? throw new Warning("当前订单未查询到");
            // The refund cap is checked only when the record is a refund and names an after-sales
            // record, and it runs before the transaction opens, so a rejection writes nothing.
            if (model.AfterSalesID != null && model.PaymentType == PaymentType.退款.ToInt())
            {
                //查出售后单 
                AfterSales afterSales = DbContext.Query<AfterSales>().FirstOrDefault(x => x.Id == model.AfterSalesID) ?? throw new Warning("当前售后单未查询到");
                //根据当前订单与售后单查询已退款的付款记录  
                var list = DbContext.Query<Payments>().Where(x => x.AfterSalesID == model.AfterSalesID && x.PaymentType == PaymentType.退款.ToInt() && x.PaymentReceiptStatus != PaymentReceiptStatusEnum.失败.ToInt()).ToList();
                //累计退款超出售后单退款 
                var returnAmmount = afterSales.TotalAmount;
                // Earlier refunds are summed by ActualAmount, skipping only failed ones, so
                // records still awaiting confirmation already count against the cap.
                var paid = list.Sum(x => x.ActualAmount).ToDecimal();
                // If Amount is null, willAdd is null and the lifted comparison below is false, so
                // no cap error is raised.
                decimal? willAdd = paid + model.Amount;
                decimal amount = returnAmmount;
                // Example: with an after-sales TotalAmount of 100 and 60 already refunded, a new
                // Amount of 50 gives 110 and throws, while 40 gives exactly 100 and passes.
                if (willAdd > amount)
                {
                    throw new Warning("[退款金额]累计超出[合计退款金额]");
                }
            }

            // The payment insert, the order status update and the change log commit or roll back
            // together.
            DbContext.Session.BeginTransaction();
            try
            {
                // 插入付款记录
                Payments payments = new Payments
                {
                    PaymentID = Guid.NewGuid(),
                    PaymentNo = null,
                    SourceBillID = order.OrderID,
                    SourceBillNo = order.OrderNo,
                    OrderSource = order.OrderSource,
                    AfterSalesID = model.AfterSalesID,
                    SourceBillSubNo = null,
                    SourceBillType = null,
                    BalanceType = null,
                    PaymentType = model.PaymentType,
                    PaymentMethod = model.PaymentMethod,
                    ReceiptUrl = model.ReceiptUrl,
                    TransactionID = null,
                    CardType = null,
                    CardNumber = null,
                    Currency = model.Currency,
                    CNYExchangeRate = model.CNYExchangeRate,
                    TargetExchangeRate = _commonService.CalcExchangeRate(model.Currency, order.Currency),
                    Amount = model.Amount,
                    Remark = model.Remark,
                    CreatorID = _CurrentUser.UserID,
                    CreateTime = model.CreateTime,
                    AccountNum = model.AccountNum,
                    PaymentReceiptStatus = PaymentReceiptStatusEnum.待确认.ToInt()
                };
                // The new record starts with the awaiting-confirmation receipt status, and
                // PaymentCorrect later switches it to confirmed.
                DbContext.Insert(payments);

                // Only a receipt against an order that is still awaiting payment moves it to paid.
                // Other combinations keep the loaded status.
                if (order.OrderStatus == OrderEnum.待付款.ToInt() && model.PaymentType == PaymentType.收款.ToInt())
                {
                    order.OrderStatus = OrderEnum.已付款.ToInt(); //付款完成自动同意审核
                }
                // This update runs in every case and writes back the unchanged status when the
                // condition above did not apply.
                await DbContext.UpdateAsync<SalesOrder>(x => x.OrderID == order.OrderID, x => new SalesOrder { OrderStatus = order.OrderStatus });


                //New:发送消息 根据订单支付方式区分站内(http)/第三方聊天(Java Web Socket|WSocket)
                if (model.PaymentType == 1)//收款
                {
                    // The saler is notified only for PaymentType 1. The send is inside the try
                    // block, so if it throws, the payment insert is rolled back.
                    await _chatService.SendChatMessage(new MsgLogDto
                    {
                        UserID = order.SalerID.ToString(),
                        SendFrom = "商城",
                        SendTo = order.SalerID.ToString(),
                        OrderNo = order.OrderNo,
                        Title = "订单支付",
                        Content = $"币种：{model.Currency}\n金额：{model.Amount}\n支付方式：{model.PaymentMethod}",
                        MsgType = MsgTypeEnum.订单支付.ToInt()
                    });
                }

                //添加日志
                ChangeLog changelog = new ChangeLog();
                LogData log = new LogData { ItemName = "付款记录", OperatName = "新增" };
                log.Logs.Add(new LogItem { ItemName = "支付方式", NewValue = model.PaymentMethod });
                // Any PaymentType other than 1 is logged with the payment label.
                log.Logs.Add(new LogItem { ItemName = "收款类型", NewValue = model.PaymentType.Value == 1 ? "收款" : "付款" });
                log.Logs.Add(new LogItem { ItemName = "币种", NewValue = model.Currency });
                log.Logs.Add(new LogItem { ItemName = "汇率", NewValue = model.CNYExchangeRate.ToString() });
                log.Logs.Add(new LogItem { ItemName = "金额", NewValue = model.Amount.ToString() });
                log.Logs.Add(new LogItem { ItemName = "备注", NewValue = model.Remark ?? string.Empty });
                changelog.Logs.Add(log);
                // The log is attached to the source bill ID from the request, which matched the
                // loaded order's ID at lookup.
                await AddLogAsync(model.SourceBillID.Value, changelog);


                DbContext.Session.CommitTransaction();

                return "添加成功";
            }
            catch (Exception ex)
            {
                // Any failure, including the Warning exceptions raised inside the block, undoes
                // the transaction, is logged and then rethrown to the caller.
                DbContext.Session.RollbackTransaction();
                ExLogger.Log($"支付保存错误：\r\n{ex.Message}", ex);
                throw;
            }
            finally
            {
                // The session is disposed whether the transaction committed or rolled back.
                DbContext.Session.Dispose();
            }
        }




        /// <summary>
        /// 确认付款状态
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<string> PaymentCorrect(Guid? id)
        {
            // An unknown payment ID raises a Warning before the transaction opens. The record is
            // then loaded by a second query.
            if (!DbContext.Query<Payments>().Where(x => x.PaymentID == id).Any())
            {
                throw new Warning("不存在此付款ID");
            }
            Payments payments = DbContext.Query<Payments>().Where(x => x.PaymentID == id).FirstOrDefault();

            DbContext.Session.BeginTransaction();
            try
            {
                //查询订单
                SalesOrder order = DbContext.Query<SalesOrder>().Where(x => x.OrderID == payments.SourceBillID).FirstOrDefault();
                // A receipt is handled in the first branch, and every other payment type is
                // treated as a refund.
                if (payments.PaymentType == PaymentType.收款.ToInt())
                {
                    //收款
                    decimal paid = await DbContext.Query<Payments>().Where(x => x.SourceBillID == order.OrderID && x.PaymentType != (int)PaymentType.退款 && (x.PaymentReceiptStatus == 1 || x.PaymentReceiptStatus == null) && x.PaymentID != payments.PaymentID).Select(x => x.TargetAmount).SumAsync();

                    // The sum covers the order's non-refund records with receipt status 1 or null
                    // and excludes this record, so confirming the same record twice does not count
                    // it twice.
                    decimal willAdd = paid + payments.TargetAmount;
                    decimal amount = order.TotalAmount;
                    // Example: with TotalAmount 100 and 60 counted, a TargetAmount of 40.02 gives
                    // 100.02. The difference of 0.02 rounds to within 0.03, so the order is marked
                    // fully paid, while 40.05 exceeds the tolerance and throws.
                    if (willAdd >= amount)
                    {
                        decimal diff = amount - willAdd;
                        //获取差额并四舍五人
                        if (willAdd > amount && Math.Abs(Math.Round(diff, 2)) > 0.03M)
                        {
                            throw new Warning("支付记录超出应付金额");
                        }
                        else
                        {
                            await DbContext.UpdateAsync<SalesOrder>(x => x.OrderID == order.OrderID, x => new SalesOrder
                            {
                                PaymentStatus = OrderPaymentStatusEnum.全付.ToInt()
                            });
                        }

                    }
                    else if (willAdd > 0)
                    {
                        // A total between zero and the order amount marks a partial payment. A
                        // total of zero leaves the payment status untouched.
                        await DbContext.UpdateAsync<SalesOrder>(x => x.OrderID == order.OrderID, x => new SalesOrder
                        {
                            PaymentStatus = OrderPaymentStatusEnum.部分支付.ToInt()
                        });
                    }
                }
                else
                {
                    //退款
                    decimal paid = await DbContext.Query<Payments>().Where(x => x.SourceBillID == order.OrderID && x.PaymentType == (int)PaymentType.退款 && (x.PaymentReceiptStatus == 1 || x.PaymentReceiptStatus == null) && x.PaymentID != payments.PaymentID).Select(x => x.TargetAmount).SumAsync();
                    // Refunds are summed the same way, but only refund records count, and the
                    // total is compared with the order's TotalAmount.
                    decimal willAdd = paid + payments.TargetAmount;
                    decimal amount = order.TotalAmount;
                    if (willAdd >= amount)
                    {
                        decimal diff = amount - willAdd;
                        //获取差额并四舍五人
                        if (willAdd > amount && Math.Abs(Math.Round(diff, 2)) > 0.03M)
                        {
                            throw new Warning("退款记录超出订单金额");
                        }
                        else
                        {
                            // A full refund changes both the payment status and the order status
                            // to refunded.
                            await DbContext.UpdateAsync<SalesOrder>(x => x.OrderID == order.OrderID, x => new SalesOrder
                            {
                                PaymentStatus = OrderPaymentStatusEnum.已退款.ToInt(),
                                OrderStatus = OrderEnum.已退款.ToInt()
                            });
                        }
                    }
                    else if (willAdd > 0)
                    {
                        // A refund total between zero and the order amount marks a partial refund.
                        // Zero changes nothing.
                        await DbContext.UpdateAsync<SalesOrder>(x => x.OrderID == order.OrderID, x => new SalesOrder
                        {
                            PaymentStatus = OrderPaymentStatusEnum.部分退款.ToInt()
                        });
                    }
                }
                //发送消息 根据订单支付方式区分站内(http)/第三方聊天(Java Web Socket|WSocket)
                if (payments.PaymentType == 1)//收款
                {
                    await _chatService.SendChatMessage(new MsgLogDto
                    {
                        UserID = order.SalerID.ToString(),
                        SendFrom = "商城",
                        SendTo = order.SalerID.ToString(),
                        OrderNo = order.OrderNo,
                        Title = "订单支付",
                        Content = $"币种：{payments.Currency}\n金额：{payments.Amount}\n支付方式：{payments.PaymentMethod}",
                        MsgType = MsgTypeEnum.订单支付.ToInt()
                    });
                }
                else//付款
                {
                    //判断该订单有没有被创建过售后单
                    var afterSales = DbContext.Query<AfterSales>().Where(x => x.SalesOrderID == order.OrderID).FirstOrDefault();
                    //获取生效的审批配置
                    var config = DbContext.Query<AfterSaleConfig>().Where(x => x.State == EntityStatusEnum.已启用.ToInt() && x.Type == AfterSaleConfigEnum.已发货.ToInt()).FirstOrDefault();
                    // An after-sales case is created only when an enabled configuration of the
                    // shipped type exists and the order has no after-sales record yet.
                    if (!config.IsNullOrEmpty() && afterSales == null)
                    {
                        //计算多级审批
                        string ReturnApprovers = await AfterSalesApprovalProcessService2023.CalculateReturnApproversAndCarbonCopyUsers();
                        string ReturnCarbonCopyUsers = await AfterSalesApprovalProcessService2023.CalculateReturnApprovers();
                        //创建售后单
                        AfterSales model = new AfterSales
                        {
                            Id = Guid.NewGuid(),
                            AsNo = await NoServiceV2.CreateNo(CodeType.QTSSD.ToString()),
                            SalesOrderID = order.OrderID,
                            CustomerID = order.CustomerID,
                            SalerID = order.SalerID,
                            SourceChannel = SourceChannelEnum.销售.ToInt(),
                            Status = AfterSaleSStatusEnum.申请售后.ToInt(),
                            SalesOrderNo = order.OrderNo,
                            SaleAbnormalType = SaleAbnormalTypeEnum.其他.ToInt(),
                            StockDisposition = StockDispositionEnum.补发新品.ToInt(),
                            AppealReason = "其他售后问题",
                            WarehouseID = order.WarehouseID,
                            WarehouseName = DbContext.Query<Warehouses>().Where(x => x.WarehouseID == order.WarehouseID).Select(x => x.Name).FirstOrDefault(),
                            ExchangeRate = FxRateHelper.GetFxRate("CNY", order.Currency),
                            CreatorID = _CurrentUser.UserID,
                            CreateTime = DateTime.Now,
                            RefundAmount = 0,
                            ChargebackAmount = 0,
                            TotalProductAmount = 0,
                            TotalTaxAmount = 0,
                            TotalFreightAmount = 0,
                            TotalAmount = 0,
                            Currency = order.Currency,
                            ReturnApprovers = ReturnApprovers,
                            ReturnCarbonCopyUsers = ReturnCarbonCopyUsers
                        };
                        //创建一个审批流
                        Audit audit = CommonService2023.CreateCommonAudit(EntityStatus.AfterSales.ToInt(), EntityStatus.AfterSaleApply.ToInt(), model.Id);//创建一个新审核记录
                        // The audit is typed as a return examination and starts from the common
                        // audit created for the new after-sales ID.
                        audit.Type = AuditType.ReturnExamine.ToInt();//类型（退货）
                        // For orders whose PaymentType is not 1, IsPresentedAgain is set to 0.
                        if (order.PaymentType != 1)//线下订单
                        {
                            audit.IsPresentedAgain = 0;
                        }
                        audit.SubmitTime = DateTime.Now;
                        //审核人
                        audit.ApproverIDs = ReturnApprovers;

                        // The saler's role is looked up. When no role is found, the creator role
                        // fields on the audit stay unset.
                        string CreatorRole = await _adminUserService.GetUserAnyRole((Guid)model.SalerID, RoleTypeEnums.Saler.ToInt());
                        if (CreatorRole != null)
                        {
                            var findRole = await DbContext.Query<RoleMembersConfig>().Where(x => x.RoleID == CreatorRole.ToGuid()).FirstOrDefaultAsync();
                            audit.CreatorRoleId = CreatorRole.ToGuid();
                            audit.CreatorRoleName = findRole?.RoleName;
                        }
                        //查询用户名称
                        var user = await DbContext.Query<AdminUser>().Where(x => x.UserID == (Guid)model.SalerID).FirstOrDefaultAsync();
                        // The audit creator is taken from the saler's user record, not from the
                        // current user.
                        audit.Creator = user?.UserName;
                        audit.CreatorIds = user!.UserID.ToString();
                        // The audit deadline is seven days from now.
                        audit.ExpectedCompletionTime = DateTime.Now.AddDays(7);//截止时间
                        // Status was set to the apply value just above, so this insert path runs
                        // whenever this block is reached.
                        if (model.Status == AfterSaleSStatusEnum.申请售后.ToInt())
                        {
                            afterSales = model;
                            // The after-sales record is inserted before the approval sheet is
                            // generated, and the audit is linked to that sheet's ID and submitter
                            // before it is inserted last.
                            await DbContext.InsertAsync(afterSales);//生成数据
                            //NEW: 生成售后审批单
                            var approval = await AfterSalesApprovalProcessService2023.GenerateApprovalSheets(model);
                            audit.SubmitterID = approval.SubmitterID;
                            audit.ProcessSheetId = approval.ID;
                            await DbContext.InsertAsync(audit);//生成数据
                        }
                    }

                }

                //添加日志
                ChangeLog changelog = new ChangeLog();
                // The change log is attributed explicitly to the current user.
                LogData log = new LogData { ItemName = "付款记录-修改确认状态", OperatName = "确认确认状态" };
                log.Logs.Add(new LogItem { ItemName = "付款记录-修改确认状态", NewValue = "待确认改为已确认" });
                changelog.Logs.Add(log);
                await AddLogAsync(payments.SourceBillID.Value, changelog, _CurrentUser.UserID);

                // The record is marked confirmed only after every status change has succeeded, all
                // within the same transaction.
                await DbContext.UpdateAsync<Payments>(x => x.PaymentID == id, x => new Payments
                {
                    PaymentReceiptStatus = PaymentReceiptStatusEnum.已确认.ToInt()
                });

                DbContext.Session.CommitTransaction();
                return "确认成功";
            }
            catch (Exception ex)
            {
                // A failure rolls back the status updates, any after-sales and audit inserts, and
                // the confirmation, and then rethrows.
                DbContext.Session.RollbackTransaction();
                ExLogger.Log($"支付确认状态错误：\r\n{ex.Message}", ex);
                throw;
            }
        }


        public async Task<bool> PaymentSync(Guid id)
        {
            // The order is loaded by ID and passed through CheckNotNull with a not-found message.
            SalesOrder order = (await DbContext.GetByIdAsync<SalesOrder>(id)).CheckNotNull("订单ID不存在，请重试");
            // An order already marked fully paid is left alone, so this method never downgrades
            // it.
            if (order.PaymentStatus != OrderPaymentStatusEnum.全付.ToInt())
            {
                // The same non-refund records with receipt status 1 or null are summed as in
                // PaymentCorrect, but no record is excluded and no tolerance is applied.
                decimal paid = await DbContext.Query<Payments>().Where(x => x.SourceBillID == order.OrderID && x.PaymentType != (int)PaymentType.退款 && (x.PaymentReceiptStatus == 1 || x.PaymentReceiptStatus == null)).Select(x => x.TargetAmount).SumAsync();

                // Example: with TotalAmount 100, a sum of 100 or more marks the order fully paid,
                // 30 marks it partly paid, and 0 leaves its status unchanged.
                if (paid >= order.TotalAmount)
                {
                    await DbContext.UpdateAsync<SalesOrder>(x => x.OrderID == order.OrderID, x => new SalesOrder
                    {
                        PaymentStatus = OrderPaymentStatusEnum.全付.ToInt()
                    });
                }
                else if (paid > 0)
                {
                    await DbContext.UpdateAsync<SalesOrder>(x => x.OrderID == order.OrderID, x => new SalesOrder
                    {
                        PaymentStatus = OrderPaymentStatusEnum.部分支付.ToInt()
                    });
                }
            }
            // The result is true whenever the order exists, whether or not its status changed.
            return true;
        }

        #endregion
    }
}
