/*
 * Writes ERP changes onto stored sales orders, turns mall orders into ERP parameters, merges
 * orders, adds order lines and sends order and delivery notices, all through the shared DbContext
 * session. An ERP push maps the payload onto the order, its lines and its two addresses inside one
 * transaction. MergeOrder and AddOrderLine both change lines first, then reload every line of the
 * target order to recompute goods amount, line count, handling charge and total before commit. The
 * notice methods load the order detail, the saler and the member user, fill a TemplateMessage and
 * pass it to the common service; the sending ones then write a change log. Methods that open a
 * transaction roll back on failure and dispose the session in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Valrelio.Entity;
using Valrelio.Entity.Dtos;
using KellermanSoftware.CompareNetObjects;
using Newtonsoft.Json;

using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Log;
using TALVARIO.Util;

namespace Valrelio.Domain
{
    public partial class OrderService : AppServiceBase<SalesOrder>, IOrderService
    {
        /// <summary>
        /// 向商城推送订单
        /// </summary>
        /// <returns></returns>
        public string PushErpOrderToMall(ErpToMallSalesOrder result)
        {
            // Validation runs inside this try as well, so a Warning from it is caught below,
            // logged and turned into the failure text instead of reaching the caller.
            try
            {
                // The transaction opens before validation; the catch checks IsInTransaction, so a
                // thrown Warning still rolls it back.
                DbContext.Session.BeginTransaction();
                //验证推送对象（为保证数据完整，暂时不允许缺少销售订单明细ID改为所有明细都必须要有销售订单明细ID）
                if (result == null || result.Items.IsListEmpty())
                {
                    throw new Warning("待推送对象不能为空");
                }
                if (result.OrderID.ToGuid() == Guid.Empty)
                {
                    throw new Warning("销售订单ID必填");
                }
                // Items are matched to stored lines by OrderLineID below, so every pushed item
                // must carry one.
                if (result.Items.Exists(x => x.OrderLineID.ToGuid() == Guid.Empty))
                {
                    throw new Warning("销售订单明细ID必填");
                }
                if (result.ShipAddress == null)
                {
                    throw new Warning("订单收货地址不能为空");
                }
                if (result.BillingAddress == null)
                {
                    throw new Warning("订单账单地址不能为空");
                }

                var salesOrder = DbContext.Query<SalesOrder>().FirstOrDefault(x => x.OrderID == result.OrderID);
                // All stored lines of the order are loaded, not only the pushed ones, so
                // goodsAmount covers the whole order.
                var salesOrderLineList = DbContext.Query<SalesOrderLine>().Where(x => x.OrderID == result.OrderID).ToList();
                decimal goodsAmount = 0.0m;
                if (!salesOrderLineList.IsListEmpty())
                {
                    salesOrderLineList.ForEach(orderLine => {
                        // Stored lines missing from the payload stay unchanged but still count
                        // toward goodsAmount; payload items that match no stored line are ignored.
                        var item = result.Items.FirstOrDefault(i => i.OrderLineID == orderLine.OrderLineID);
                        if (item != null)
                        {
                            // Tracking before MapTo lets Update write the fields the mapping
                            // changed.
                            DbContext.TrackEntity(orderLine);
                            item.MapTo(orderLine);
                            // Amount is recomputed from Qty and UnitPrice after mapping, replacing
                            // any amount in the payload; 3 × 1.005 = 3.015 rounds to 3.02 with
                            // AwayFromZero.
                            orderLine.Amount = Decimal.Round((orderLine.Qty.ToInt32() * orderLine.UnitPrice.ToDecimal()), 2, MidpointRounding.AwayFromZero);
                            DbContext.Update(orderLine);
                        }
                        goodsAmount += orderLine.Amount.ToDecimal();
                    });
                }
                DbContext.TrackEntity(salesOrder);
                result.MapTo(salesOrder);
                // Uses the allowance, freight and handling charge as they stand after mapping the
                // payload; goods 200, allowance 10, freight 15 and handling 5 give 210.
                salesOrder.TotalAmount = goodsAmount - salesOrder.Allowance.ToDecimal() + salesOrder.Freight + salesOrder.HandlingCharge.ToDecimal();
                DbContext.Update(salesOrder);

                // Address rows are found by order and address type; when no row of a type exists,
                // nothing is inserted for it.
                var shipAddress = DbContext.Query<OrderAddress>().FirstOrDefault(x => x.OrderID == result.OrderID && x.AddressType == (int)EnumOrderAddressType.Shipping);
                if (shipAddress != null)
                {
                    DbContext.TrackEntity(shipAddress);
                    result.ShipAddress.MapTo(shipAddress);
                    DbContext.Update(shipAddress);
                }

                var billAddress = DbContext.Query<OrderAddress>().FirstOrDefault(x => x.OrderID == result.OrderID && x.AddressType == (int)EnumOrderAddressType.Billing);
                if (billAddress != null)
                {
                    DbContext.TrackEntity(billAddress);
                    result.BillingAddress.MapTo(billAddress);
                    DbContext.Update(billAddress);
                }
                // Commit comes before the cache cleanup, so a cleanup failure cannot undo the
                // saved order.
                DbContext.Session.CommitTransaction();
                try
                {
                    // Waits for cached pages of the order's saler to be cleared; with no current
                    // user the access token is an empty string.
                    Task.WaitAll(_chatService.CleanBrowserCache(new CleanBrowserCacheDto(_CurrentUser?.AccessToken ?? "", new List<string> { salesOrder.SalerID.ToString() })));
                }
                catch (Exception cacheEx)
                {
                    // A cleanup failure is only logged, and the push still returns the success
                    // text.
                    ExLogger.Log("清除浏览器缓存失败:" + cacheEx.Message, cacheEx);
                }
                return "推送成功";
            }
            catch (Exception ex)
            {
                // After a commit IsInTransaction is false, so rollback runs only for failures
                // before it.
                if (DbContext.Session.IsInTransaction)
                {
                    DbContext.Session.RollbackTransaction();
                }
                ExLogger.Log("推送销售订单失败:" + ex.Message, ex);
                return "推送失败";
            }
            finally
            {
                // The session is disposed whether the push succeeded or failed.
                DbContext.Session.Dispose();
            }
        }

        /// <summary>
        /// 由商城订单对象生成待同步到ERP系统中的对象。
        /// </summary>
        /// <param name="order">商城订单对象。</param>
        /// <returns></returns>
        public MallPushErpOrderParamter CopyMallOrder(SalesOrderEx order)
        {
            var orderToBeSync = new MallPushErpOrderParamter();
            // The ERP side knows the order by its ErpID, not by the mall OrderID.
            orderToBeSync.OrderId = order.ErpID;

            //获取用户对应的联系人
            var user = _commonService.GetMemberUserByUserID(order.CreatorID);
            // The contact is matched by the order's company and an email equal to the creator's
            // user name; with no match, contact name and number stay null.
            var contact = this.DbContext.Query<Contact>()
                .FirstOrDefault(a => a.CompanyID == order.CompanyID
                    && a.Email == user.UserName);
            orderToBeSync.Contact = contact?.ContactName;
            orderToBeSync.ContactType = (int)EnumContactType.COEntered3rdPartyAccountNumber;
            orderToBeSync.ContactNumber = contact?.Email;

            // The tax rate is always sent as zero.
            orderToBeSync.Taxrate = 0;
            orderToBeSync.FreightCompany = order.ShipmentMethod;
            orderToBeSync.FreightSettleAccount = order.ExpressAccount;
            // When UseAccount converts to true, freight is settled as OtherPayment; in every other
            // case it is CashPayment.
            if (order.UseAccount.ToBooleanHasNull())
            {
                orderToBeSync.FreightSettleMethod = (int)EnumSettlementMethod.OtherPayment;
            }
            else
            {
                orderToBeSync.FreightSettleMethod = (int)EnumSettlementMethod.CashPayment;
            }
            orderToBeSync.ServiceFee = order.HandlingCharge;
            orderToBeSync.FreightFee = order.Freight;
            orderToBeSync.Remark = order.Remark;

            ContactAddress shipAddress = new ContactAddress();
            // Addresses are copied into new ContactAddress objects, so the parameter does not
            // share address objects with the order.
            order.ShipAddress.MapTo(shipAddress);
            orderToBeSync.ShipAddress = shipAddress;

            ContactAddress billAddress = new ContactAddress();
            order.BillingAddress.MapTo(billAddress);
            orderToBeSync.BillAddress = billAddress;
            return orderToBeSync;
        }

        /// <summary>
        /// 校验订单变更之前与之后是否存在差异
        /// </summary>
        /// <param name="expected"></param>
        /// <param name="actual"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public bool CheckIfNeedSync<T>(T expected, T actual)
        {
            var comparator = EntityHandler.CreateComparator(true);
            ComparisonResult result = comparator.Compare(expected, actual);
            // Any reported difference makes the method return true, meaning the two versions
            // differ and should be synced.
            if (!result.AreEqual)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 当商城订单进行更改时，将修改后的值同步到ERP中
        /// 发送到特定channel中 下游接收并进行订单数据的修改
        /// </summary>
        /// <param name="mallOrderParameter"></param>
        public async Task PushMallOrderToErp(MallPushErpOrderParamter mallOrderParameter)
        {
            try
            {
                // A failed post is only logged, so the returned task completes normally either
                // way.
                await this.LarkClient.PostAsync($"/api/notice/updatemallorder", mallOrderParameter);
            }
            catch (Exception ex)
            {
                ExLogger.Log("同步:" + ex.Message, ex);
            }
        }

        /// <summary>
        /// 订单合并
        /// </summary>
        /// <returns></returns>
        public string MergeOrder(MergeOrderInputDto dto)
        {
            // The ids must be set and different, and both orders must exist and share a company;
            // these checks throw before any transaction opens.
            if (dto.FromOrderID.ToGuid() == Guid.Empty || dto.ToOrderID.ToGuid() == Guid.Empty)
            {
                throw new Warning("请选择要合并的订单");
            }
            if (dto.FromOrderID == dto.ToOrderID)
            {
                throw new Warning("不能将订单合并到自身");
            }
            var fromOrder = this.DbContext.Query<SalesOrder>().FirstOrDefault(a => a.OrderID == dto.FromOrderID);
            var order = this.DbContext.Query<SalesOrder>().FirstOrDefault(a => a.OrderID == dto.ToOrderID);
            if (fromOrder == null || order == null)
            {
                throw new Warning("未获取到订单信息");
            }
            if (fromOrder.CompanyID != order.CompanyID)
            {
                throw new Warning("非同一客户待合并订单，不允许合并");
            }
            try
            {
                DbContext.Session.BeginTransaction();
                int maxSeq = DbContext.Query<SalesOrderLine>()//目标单的明细最大行号
                    .Where(a => a.OrderID == dto.ToOrderID)
                    .Max(a => a.SerialNo).ToInt32();

                /*  合并订单：
                    将源单的明细受影响数据全部改为目标单明细的数据
                    将源单受影响的数据全部改为目标单的数据。
                    重新计算金额。
                    写跟进记录并删除源单。
                 */
                //修改订单明细
                this.DbContext.Update<SalesOrderLine>(a => a.OrderID == fromOrder.OrderID, d => new SalesOrderLine()
                {
                    OrderID = order.OrderID,
                    SerialNo = d.SerialNo + maxSeq
                });
                //修改收款的对应关系
                this.DbContext.Update<Payments>(a => a.SourceBillID == fromOrder.OrderID, p => new Payments()
                {
                    SourceBillID = order.OrderID,
                    SourceBillNo = order.OrderNo
                });
                // The order is tracked after the bulk updates, so Update below writes its
                // recomputed totals.
                this.DbContext.TrackEntity(order);
                decimal goodsAmount = 0.0m;
                // Reloading after the line move means the list now holds the source's lines under
                // the target order.
                var orderLines = this.DbContext.Query<SalesOrderLine>().Where(a => a.OrderID == order.OrderID)
                    .ToList();
                foreach (var item in orderLines)//计算目标单宅总金额
                {
                    goodsAmount += item.Amount.ToDecimal();
                }
                order.GoodsAmount = goodsAmount;
                order.DetailCount = orderLines.Count;//重新计算订单明细数
                // The handling charge is computed on freight plus goods minus allowance and then
                // added to the total; goods 300, freight 20 and allowance 0 give a base of 320.
                order.HandlingCharge = _commonService.CalcHandlingcharge(order.PaymentMethod, order.Freight.ToDecimal() + order.GoodsAmount.ToDecimal() - order.Allowance.ToDecimal(), order.Currency, 0, 1);
                order.TotalAmount = goodsAmount - order.Allowance.ToDecimal() + order.Freight + order.HandlingCharge.ToDecimal();
                // The paid amounts are added because the source's payments were repointed to the
                // target above.
                order.PaidAmount = fromOrder.PaidAmount.ToDecimal() + order.PaidAmount.ToDecimal();
                DbContext.Update(order);
                //修改跟进记录
                this.DbContext.Update<FollowRecord>(a => a.SourceBillID == fromOrder.OrderID, d => new FollowRecord()
                {
                    SourceBillID = order.OrderID
                });
                //新增合并的跟进记录
                FollowRecord followRecord = new FollowRecord()
                {
                    SourceBillID = order.OrderID,
                    Type = (int)FollowRecordType.FollowUp,
                    Remark = "订单" + fromOrder.OrderNo + "被合并到当前订单",
                    CreateTime = DateTime.Now
                };
                // The merge note records the source order number, since the source order itself is
                // deleted next.
                this.DbContext.Insert(followRecord);
                //删除订单
                this.DbContext.Delete<SalesOrder>(a => a.OrderID == fromOrder.OrderID);
                // Only the source order and its addresses are deleted; its lines, payments and
                // follow records were moved to the target first, so they are kept.
                this.DbContext.Delete<OrderAddress>(a => a.OrderID == fromOrder.OrderID);

                DbContext.Session.CommitTransaction();
            }
            catch (Exception)
            {
                if (DbContext.Session.IsInTransaction)
                {
                    DbContext.Session.RollbackTransaction();
                }
                // Unlike the ERP push, a failure here is rethrown to the caller after rollback.
                throw;
            }
            finally
            {
                DbContext.Session.Dispose();
            }

            // The success text is returned only after finally has disposed the session.
            return "合并成功!";
        }

        /// <summary>
        /// 新增明细
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<string> AddOrderLine(AddOrderLineInputDto dto)
        {
            try
            {
                var order = this.DbContext.Query<SalesOrder>().FirstOrDefault(a => a.OrderID == dto.OrderID);
                if (order == null)
                {
                    throw new Warning("未获取到订单信息");
                }
                // Duplicates are checked only when a product id is given, so lines without a
                // product can repeat.
                if (dto.ProductID.ToGuid() != Guid.Empty)
                {
                    var orderLine = this.DbContext.Query<SalesOrderLine>().FirstOrDefault(a => a.OrderID == dto.OrderID && a.ProductID == dto.ProductID);
                    if (orderLine != null)
                    {
                        throw new Warning("当前产品在订单中已存在");
                    }
                }
                // The transaction opens after the checks, so their Warnings have nothing to roll
                // back.
                DbContext.Session.BeginTransaction();
                int maxSeq = DbContext.Query<SalesOrderLine>()//订单的最大行号
                    .Where(a => a.OrderID == dto.OrderID)
                    .Max(a => a.SerialNo).ToInt32();
                // The new line is numbered one past the highest serial number, so 5 gives 6;
                // Amount uses the same rounding as the ERP push.
                SalesOrderLine salesOrderLine = new SalesOrderLine()
                {
                    OrderLineID = Guid.NewGuid(),
                    OrderID = dto.OrderID,
                    SerialNo = maxSeq + 1,
                    ProductID = dto.ProductID,
                    PicUrl = dto.PicUrl,
                    PartNo = dto.PartNo,
                    MFG = dto.MFG,
                    Package = dto.Package,
                    DateCode = dto.DateCode,
                    UnitPrice = dto.UnitPrice.ToDecimal(),
                    Qty = dto.Qty.ToInt32(),
                    Amount = Decimal.Round((dto.Qty.ToInt32() * dto.UnitPrice.ToDecimal()), 2, MidpointRounding.AwayFromZero),
                    Remark = null,
                    CreatorID = this._CurrentUser.UserID,
                    CreateTime = DateTime.Now,
                };
                DbContext.Insert(salesOrderLine);
                this.DbContext.TrackEntity(order);
                decimal goodsAmount = 0.0m;
                // All lines, including the new one, are reloaded to recompute goods amount, line
                // count, handling charge and total, as in MergeOrder.
                var orderLines = this.DbContext.Query<SalesOrderLine>().Where(a => a.OrderID == order.OrderID)
                    .ToList();
                foreach (var item in orderLines)
                {
                    goodsAmount += item.Amount.ToDecimal();
                }
                order.GoodsAmount = goodsAmount;
                order.DetailCount = orderLines.Count;//重新计算订单明细数
                order.HandlingCharge = _commonService.CalcHandlingcharge(order.PaymentMethod, order.Freight.ToDecimal() + order.GoodsAmount.ToDecimal() - order.Allowance.ToDecimal(), order.Currency, 0, 1);
                order.TotalAmount = goodsAmount - order.Allowance.ToDecimal() + order.Freight + order.HandlingCharge.ToDecimal();
                this.DbContext.Update(order);
                // The change log is written after commit, so a log failure is rethrown but cannot
                // undo the added line.
                DbContext.Session.CommitTransaction();
                ChangeLog changeLog = new ChangeLog();
                TALVARIO.Util.LogData logData = new TALVARIO.Util.LogData() { ItemName = "产品明细", OperatName = "新增" };
                // Text fields are logged only when not empty; quantity and unit price are always
                // logged.
                if (!string.IsNullOrEmpty(dto.PartNo))
                {
                    logData.Logs.Add(new TALVARIO.Util.LogItem() { ItemName = "型号", NewValue = dto.PartNo });
                }
                if (!string.IsNullOrEmpty(dto.MFG))
                {
                    logData.Logs.Add(new TALVARIO.Util.LogItem() { ItemName = "厂商", NewValue = dto.MFG });
                }
                if (!string.IsNullOrEmpty(dto.Package))
                {
                    logData.Logs.Add(new TALVARIO.Util.LogItem() { ItemName = "包装", NewValue = dto.Package });
                }
                if (!string.IsNullOrEmpty(dto.DateCode))
                {
                    logData.Logs.Add(new TALVARIO.Util.LogItem() { ItemName = "年份", NewValue = dto.DateCode });
                }
                logData.Logs.Add(new TALVARIO.Util.LogItem() { ItemName = "数量", NewValue = dto.Qty.ToString() });
                logData.Logs.Add(new TALVARIO.Util.LogItem() { ItemName = "单价", NewValue = dto.UnitPrice.ToString() });
                changeLog.Logs.Add(logData);
                await AddLogAsync(dto.OrderID.Value, changeLog);
            }
            catch (Exception)
            {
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
            return "添加成功!";
        }

        /// <summary>
        /// 预览发货模板内容
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public TemplateMessage PreviewDelivery(Guid? orderId)
        {
            var order = this.GetOrderDetail(orderId);
            var salerInfo = _commonService.GetAdminUserByUserID(order.SalerID);
            // The contact name comes from the member user's nickname; when that is empty, a
            // contact matched by company, creator account and saler is used, and none found throws
            // a Warning.
            var user = this._commonService.GetMemberUserByUserID(order.CreatorID)?.NickName;
            if (user.IsEmpty())
            {
                var contactList = DbContext.Query<Contact>()
                    .FirstOrDefault(x => x.CompanyID == order.CompanyID
                    && x.Email == order.CreateAccount && x.SalerID == order.SalerID) ?? throw new Warning("未查询到客户联系人信息");
                user = contactList.ContactName;
            }
            List<string> fileList = null;
            if (order.DeliveryAttachUrl.IsNotEmpty())
            {
                // Attachment URLs are stored joined by '|'; here they are split as they are,
                // without the path mapping that NotifyDelivery applies.
                fileList = order.DeliveryAttachUrl.Split('|').ToList();
            }
            TemplateMessage messageInfo = new TemplateMessage
            {
                TemplateCode = "1010",
                OrderNo = order.OrderNo,
                Order = order,
                Contact = user,
                ToAccount = order.CreateAccount,
                UserName = order.CreateAccount,
                SalerName = salerInfo.NickName,
                Email = salerInfo.Email,
                Skype = salerInfo.Skype,
                FromAccount = salerInfo.Email,
                FileList = fileList,
                CCEmail = _commonService.GetCCEmail(order.RegSite,""),
            };
            // SendMessage is called with its default arguments and only when the order has a
            // creating account; the message is returned for preview either way.
            if (messageInfo.ToAccount != null)
            {
                _commonService.SendMessage(messageInfo);
            }
            return messageInfo;
        }

        /// <summary>
        /// 更新订单发货附件
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public bool UpdateDeliveryAttachment(UpdateDeliveryAttachInputDto dto)
        {
            // Returns true when at least one row was updated, so an unknown order id gives false.
            return DbContext.Update<SalesOrder>(x => x.OrderID == dto.OrderID, x => new SalesOrder() { DeliveryAttachUrl = dto.DeliveryAttachUrl }) >= 1;
        }

        /// <summary>
        /// 发送发货通知
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<string> NotifyDelivery(ConfirmDeliveryInputDto dto)
        {
            var content = dto.Content;
            var orderId = dto.OrderId;//订单ID
            var order = this.GetOrderDetail(orderId);//订单信息

            var salerInfo = _commonService.GetAdminUserByUserID(order.SalerID);//获取业务员邮箱
            var user = this._commonService.GetMemberUserByUserID(order.CreatorID);
            // Uses the same template code as PreviewDelivery, but the CC address comes from the
            // request rather than from GetCCEmail.
            TemplateMessage messageInfo = new TemplateMessage
            {
                TemplateCode = "1010",
                OrderNo = order.OrderNo,
                Contact = user.NickName,
                ToAccount = order.CreateAccount,
                SalerName = salerInfo.NickName,
                Email = salerInfo.Email,
                Skype = salerInfo.Skype,
                FromAccount = salerInfo.Email,
                CCEmail = dto.CCEmail,
            };

            if (order.DeliveryAttachUrl.IsNotEmpty())
            {
                List<string> paths = null;
                try
                {
                    if (order.DeliveryAttachUrl.IsNotEmpty())
                    {
                        paths = order.DeliveryAttachUrl.Split('|').ToList();
                    }
                    // Each stored path is mapped to a server path; any failure in splitting or
                    // mapping is logged and reported to the caller as a Warning.
                    paths = paths.Select(a => HttpContextBase.MapPath(a)).ToList();
                }
                catch (Exception ex)
                {
                    ExLogger.Log("发货附件路径解析失败:" + ex.Message, ex);
                    throw new Warning("发货附件路径解析失败");
                }
                // FileList is set only when the mapped list has entries.
                if (!paths.IsListEmpty())
                {
                    messageInfo.FileList = paths;
                }
            }

            // Unlike the previews, the message is sent with the request's content and isSend set
            // to true.
            _commonService.SendMessage(messageInfo, content: content, isSend: true);

            ChangeLog changeLog = new ChangeLog();
            changeLog.Logs.Add(new TALVARIO.Util.LogData() { ItemName = "订单发货", OperatName = "通知" });
            // The change log is written only after the message call returns.
            await AddLogAsync(order.OrderID.Value, changeLog);
            return "发送成功";
        }

        /// <summary>
        /// 重发订单通知
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<string> ResendOrder(ConfirmDeliveryInputDto dto)
        {
            var content = dto.Content;
            var orderId = dto.OrderId;//订单ID
            var order = this.GetOrderDetail(orderId);//订单信息
            // Unlike the preview and delivery methods, a missing order here is reported as a
            // Warning.
            if (order == null)
            {
                throw new Warning("未查询到订单信息");
            }
            var salerInfo = _commonService.GetAdminUserByUserID(order.SalerID);//获取业务员邮箱
            var user = this._commonService.GetMemberUserByUserID(order.CreatorID);
            // Shares its template code with PreviewOrder; the CC address is derived from the
            // registration site and the saler's email.
            TemplateMessage messageInfo = new TemplateMessage
            {
                TemplateCode = "1006",
                OrderNo = order.OrderNo,
                Order = order,
                Contact = user.NickName,
                ToAccount = order.CreateAccount,
                SalerName = salerInfo.NickName,
                Email = salerInfo.Email,
                Skype = salerInfo.Skype,
                FromAccount = salerInfo.Email,
                RegSite = order.RegSite,
                CCEmail = _commonService.GetCCEmail(order.RegSite, salerInfo.Email)
            };
            _commonService.SendMessage(messageInfo, content: content, isSend: true);
            ChangeLog changeLog = new ChangeLog();
            changeLog.Logs.Add(new TALVARIO.Util.LogData() { ItemName = "下单成功邮件", OperatName = "重发" });
            // The log is keyed by the request's order id, which is the id the order was loaded
            // with.
            await AddLogAsync(dto.OrderId.Value, changeLog);
            return "发送成功";
        }

        /// <summary>
        /// 预览订单成功邮件
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public TemplateMessage PreviewOrder(Guid? orderId)
        {
            var order = this.GetOrderDetail(orderId);
            var salerInfo = _commonService.GetAdminUserByUserID(order.SalerID);
            var user = this._commonService.GetMemberUserByUserID(order.CreatorID);
            // Same template as ResendOrder but with no CC address; UserName is set to the creating
            // account, which ResendOrder leaves unset.
            TemplateMessage messageInfo = new TemplateMessage
            {
                TemplateCode = "1006",
                OrderNo = order.OrderNo,
                Order = order,
                Contact = user.NickName,
                ToAccount = order.CreateAccount,
                SalerName = salerInfo.NickName,
                Email = salerInfo.Email,
                Skype = salerInfo.Skype,
                FromAccount = salerInfo.Email,
                UserName = order.CreateAccount,
                RegSite = order.RegSite,
            };
            // As in PreviewDelivery, SendMessage uses its defaults and runs only when the creating
            // account is set.
            if (messageInfo.ToAccount != null)
            {
                _commonService.SendMessage(messageInfo);
            }
            return messageInfo;
        }
    }
}
