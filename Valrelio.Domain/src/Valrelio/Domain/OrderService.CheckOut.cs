/*
 * Turns a store shopping cart into a sales order awaiting audit. It checks the ship and billing
 * address ids, the chosen shipment method against the couriers for the ship-to country, and the
 * cart. Then, inside one transaction, it writes the order, copies of both addresses, the order
 * lines and any missing company addresses. Line amounts, coupon and computed allowance, freight
 * and handling charge are combined into the total. After commit, referrer recording, two template
 * messages and a signed data sync run in their own try block, so their failures are only logged.
 * Failures in the outer block roll back any open transaction, record the request as a bad request
 * and rethrow. The session is disposed on every path.
 */
using Valrelio.Entity;
using Valrelio.Entity.ViewModels;
using Newtonsoft.Json;
using TALVARIO.AutoMapper;
using TALVARIO.Util;
using TALVARIO.Util.Helpers;

namespace Valrelio.Domain
{
    public partial class OrderService : AppServiceBase<SalesOrder>, IOrderService
    {
        /// <summary>
        /// Returns a DTO whose only field set here is the new order id. Validation failures surface
        /// as Warning, and every other failure is rethrown unchanged after the bad-request record
        /// is written.
        /// </summary>
        public async Task<SalesOrderOutputDto> CheckOut(CheckOutInputDto model)
        {
            try
            {
                SalesOrderOutputDto result = new();

                // The transaction opens before validation, so a Warning thrown below still reaches
                // the outer catch with a transaction open and is rolled back there.
                DbContext.Session.BeginTransaction();

                int goodsCount = 0;
                decimal goodsAmount = 0.0m;
                decimal allowanceAmount = 0.0m;
                decimal freight = 0.0m;
                decimal feeAmount = 0.0m;

                // An id that converts to Guid.Empty is rejected before any lookup; the billing id
                // gets the same check below.
                if (StringExt.ToGuid(model.ShipAddressID) == Guid.Empty)
                {
                    throw new Warning(_configData.WarningMsg.txt34);
                }

                if (StringExt.ToGuid(model.BillingAddressID) == Guid.Empty)
                {
                    throw new Warning(_configData.WarningMsg.txt35);
                }

                if (string.IsNullOrEmpty(model.ShipmentMethod))
                {
                    throw new Warning(_configData.WarningMsg.txt36);
                }


               Company? compToCheck = _commonService.GetCompany(_CurrentUser.CompanyID);
                if (compToCheck == null)
                {
                    throw new Warning(_configData.WarningMsg.txt28);
                }

                AddressInfo? shipAddress = _commonService.GetAddress(model.ShipAddressID);
                if (shipAddress == null)
                {
                    throw new Warning(_configData.WarningMsg.txt37);
                }

                AddressInfo? billingAddress = _commonService.GetAddress(model.BillingAddressID);
                if (billingAddress == null)
                {
                    throw new Warning(_configData.WarningMsg.txt38);
                }

                // Couriers are fetched for the ship address country, and the chosen ShipmentMethod
                // must equal one ExpressName exactly. The freight lookup further down relies on
                // that match existing.
                List<ExpressEx> expressEx = _commonService.GetExpressList(shipAddress.Country!, true);
                if (expressEx == null || expressEx.Count == 0)
                {
                    throw new Warning(_configData.WarningMsg.txt39);
                }

                if (!expressEx.Exists(a => a.ExpressName == model.ShipmentMethod))
                {
                    throw new Warning(_configData.WarningMsg.txt40);
                }

                // The cart is looked up by the temporary cart and order ids. An empty or null
                // result raises a Warning whose message is the literal redirect instead of a
                // configured text.
                List<ShopCartEx> shopCartList = await _shopCartService.GetShopCartList(model.TempCartID, model.TempOrderID);
                if (shopCartList == null || shopCartList.Count == 0)
                {
                    throw new Warning("redirect");
                }

                #region 创建订单
                User userModel = DbContext.Query<User>().FirstOrDefault(s => s.UserID == _CurrentUser.UserID);


                // A saler allotment runs for the company before the user's SalerID is read.
                await _commonService.AllotmentSaler(compToCheck.CompanyName!, compToCheck.Country, compToCheck.Email);

                // When the user has no saler, a fixed admin user found by nickname is assigned to
                // the company, contact and user.
                if (StringExt.IsEmpty(userModel.SalerID))
                {
                    AdminUser? saler = DbContext.Query<AdminUser>().FirstOrDefault(a => a.NickName == "Sales5".ToString());
                    _commonService.AssignCompanyAndContactAndUserSaler(userModel.CompanyID, saler.UserID);
                    userModel.SalerID = saler.UserID;
                }

                // The saler used for the messages after commit comes from the company's SalerID,
                // not from the user record.
                AdminUser salerModel = _commonService.GetAdminUserByUserID(compToCheck.SalerID);

                // 销售订单表
                SalesOrderEx order = new()
                {
                    OrderID = Guid.NewGuid(),
                    OrderNo = CommonHandler.GetNewCode("PO", busContext, false),
                    CompanyID = compToCheck.CompanyID,
                    CompanyName = compToCheck.CompanyName,
                    SalerID = compToCheck.SalerID,
                    ShipAddressID = model.ShipAddressID,
                    BillingAddressID = model.BillingAddressID,
                    PaymentMethod = model.PaymentMethod,
                    ShipmentMethod = model.ShipmentMethod,
                    UseAccount = model.UseAccount,
                    ExpressAccount = StringExt.ToBooleanHasNull(model.UseAccount) ? model.ExpressAccount : null,
                    OrderStatus = OrderEnum.WaitAudit.ToInt() //等待审核
                };

                order.OrderDate = DateTime.Now.Date;
                order.OrderSource = 1; // 来源 商城

                order.CRemark = model.CRemark;

                // 币种
                order.Currency = _Currency;
                // Two rates are taken from the current currency, one to US dollars and one to
                // yuan. The dollar rate is what the payment thresholds below are compared against.
                order.ExchangeRate = _commonService.CalcExchangeRate(_Currency, Currency.美元.ToString());
                order.CNYExchangeRate = _commonService.CalcExchangeRate(_Currency, Currency.人民币.ToString());

                // 创建用户
                order.CreatorID = _CurrentUser.UserID;
                order.CreateAccount = _CurrentUser.UserName;
                order.CreateTime = DateTime.Now;

                // 注册站点 REGSITE
                order.RegSite = _REGSITE;


                // 订单地址---------------------------实际的发货地址为订单收货地址
                if (shipAddress != null)
                {
                    // The ship address is copied into a new order-owned row with its own key.
                    // AddressType 1 marks shipping and 2 marks billing, the same codes used for
                    // the company addresses further down.
                    OrderAddress shipAddressModel = new OrderAddress();
                    EntityHandler.CopyObjToObj(shipAddress, shipAddressModel);
                    shipAddressModel.OAID = Guid.NewGuid();
                    shipAddressModel.OrderID = order.OrderID;
                    shipAddressModel.AddressType = 1;

                    DbContext.Insert(shipAddressModel);
                }

                if (billingAddress != null)
                {
                    OrderAddress billingAddressModel = new OrderAddress();
                    EntityHandler.CopyObjToObj(billingAddress, billingAddressModel);
                    billingAddressModel.OAID = Guid.NewGuid();
                    billingAddressModel.OrderID = order.OrderID;
                    billingAddressModel.AddressType = 2;


                    DbContext.Insert(billingAddressModel);
                }

                // 订单详情
                List<SalesOrderLine> saleOrderLineList = new();
                int serialNo = 0;
                // Lines are numbered from 1 in cart order. Each amount is rounded to 2 places,
                // midpoint away from zero: qty 3 at 0.125 gives 0.375, stored as 0.38. The goods
                // amount is the sum of these rounded amounts.
                shopCartList.ForEach(p =>
                {
                    serialNo++;
                    ProductEx productExModel = p.Product; //商品详情


                    SalesOrderLine salesOrderLineModel = new()
                    {
                        OrderLineID = Guid.NewGuid(),
                        OrderID = order.OrderID,
                        SerialNo = serialNo,
                        ProductID = productExModel.ProductID,
                        PicUrl = productExModel.PicUrl,
                        PartNo = productExModel.PartNo,
                        MFG = productExModel.MFG,
                        Package = productExModel.Package,
                        DateCode = productExModel.DateCode,
                        UnitPrice = productExModel.OrderPrice.ToDecimal(),
                        Qty = productExModel.OrderQty.ToInt32(),
                        Amount = decimal.Round(productExModel.OrderQty.ToInt32() * productExModel.OrderPrice.ToDecimal(), 2, MidpointRounding.AwayFromZero),
                        Remark = p.Remark,
                        CreatorID = _CurrentUser.UserID,
                        CreateTime = DateTime.Now
                    };

                    saleOrderLineList.Add(salesOrderLineModel);
                    ++goodsCount;
                    goodsAmount += salesOrderLineModel.Amount.ToDecimal();
                });

                //优惠码
                if (!StringExt.IsEmpty(model.CouponCode))
                {
                    // The coupon is checked against the goods amount only, before freight. Its use
                    // is recorded right away, ahead of the order insert.
                    CouponOutputDto couponModel = _couponService.CheckAndGetCoupon(model.CouponCode, goodsAmount, DateTime.Now,
                                    _CurrentUser.UserID, null, 0m);

                    allowanceAmount = couponModel.Allowance.ToDecimal();

                    order.CouponCode = couponModel.CouponCode;
                    _couponService.AddCouponRecord(model.CouponCode, _CurrentUser.UserID);
                }

                // 计算运费
                if (!StringExt.ToBooleanHasNull(order.UseAccount))//选择第一个返回第一个数据，无数据返回null
                {
                    // Freight is charged only when the customer does not ship on their own express
                    // account. It is the base fee of the chosen courier; otherwise it stays 0.
                    ExpressEx expressModel = expressEx.FirstOrDefault(a => a.ExpressName == model.ShipmentMethod);
                    freight = expressModel.BaseFee.ToDecimal();
                }
                order.GoodsAmount = goodsAmount;
                order.Freight = freight;

                // 计算优惠金额
                allowanceAmount += _commonService.CalcAllowance(order.GoodsAmount.ToDecimal(), order.Freight.ToDecimal());
                order.Allowance = allowanceAmount;

                // 计算手续费
                feeAmount = _commonService.CalcHandlingcharge(order.PaymentMethod, order.Freight.ToDecimal() + order.GoodsAmount.ToDecimal() - order.Allowance.ToDecimal());
                order.HandlingCharge = feeAmount;

                // Example: goods 100, allowance 10, freight 20 and fee 3.30 give a total of
                // 113.30.
                order.TotalAmount = goodsAmount - allowanceAmount + freight + feeAmount;
                order.DetailCount = saleOrderLineList.Count();

                //订单是否能支持白条支付
                if (order.TotalAmount * order.ExchangeRate > _Setting.CreditCardThreshold.ToInt32())
                {
                    order.AcceptCreditCard = false;
                }
                else
                {
                    order.AcceptCreditCard = true;
                }
                //订单是否能支持paypal
                if (order.TotalAmount * order.ExchangeRate > _Setting.PayPalThreshold.ToInt32())
                {
                    order.AcceptPayPal = false;
                }
                else
                {
                    order.AcceptPayPal = true;
                }


                // The order and its lines are inserted only after every total has been set on the
                // order object.
                DbContext.Insert(order);
                DbContext.InsertRange(saleOrderLineList);


                // 修改购物车状态
                _shopCartService.UpdateShopCartStatus(_CurrentUser.UserID, model.TempOrderID);

                // A company address of each type is created from the order address only when the
                // company has none of that type. Existing company addresses are left as they are.
                CompanyAddress? cpShipModel = DbContext.Query<CompanyAddress>().FirstOrDefault(a => a.CompanyID == compToCheck.CompanyID && a.AddressType == 1);
                if (cpShipModel == null)
                {
                    cpShipModel = MapperExt.MapTo(shipAddress, new CompanyAddress());
                    cpShipModel.ID = Guid.NewGuid();
                    cpShipModel.CompanyID = compToCheck.CompanyID;
                    cpShipModel.AddressType = 1;
                    DbContext.Insert(cpShipModel);
                }

                CompanyAddress? cpBillModel = DbContext.Query<CompanyAddress>().FirstOrDefault(a => a.CompanyID == compToCheck.CompanyID && a.AddressType == 2);
                if (cpBillModel == null)
                {
                    cpBillModel = MapperExt.MapTo(billingAddress, new CompanyAddress());
                    cpBillModel.ID = Guid.NewGuid();
                    cpBillModel.CompanyID = compToCheck.CompanyID;
                    cpBillModel.AddressType = 2;
                    DbContext.Insert(cpBillModel);
                }
                #endregion

                result.OrderID = order.OrderID;

                // The order is committed before any notification. A failure after this point
                // cannot undo the order.
                DbContext.Session.CommitTransaction();

                try
                {
                    //保存来源
                    ReferrerRecordDto referrerDto = new ReferrerRecordDto()
                    {
                        Type = 3,
                        SourceBillID = result.OrderID,
                        Remark = order.OrderNo,
                        Country = compToCheck.Country,
                        CompanyName = compToCheck.CompanyName,
                        Email = compToCheck.Email,
                        Location = model.Location,
                        Referrer = model.Referrer
                    };
                    referrerRecordService.SaveReferrerRecord(referrerDto);



                    //站内信
                    OrderSyncDataModel syncOrderData = new OrderSyncDataModel();
                    // The detail is read back after commit and feeds both messages and the sync
                    // payload.
                    var orderEx = GetOrderDetail(order.OrderID);
                    syncOrderData.OrderModel = orderEx;
                    TemplateMessage postInfoModel = new TemplateMessage()
                    {
                        TemplateCode = "1006",
                        OrderNo = orderEx.OrderNo,
                        Order = orderEx,
                        Contact = _CurrentUser.NickName,
                        ToAccount = orderEx.CreateAccount,
                        SalerName = salerModel.NickName,
                        Email = salerModel.Email,
                        Skype = salerModel.Skype,
                        FromAccount = salerModel.Email,
                        CCEmail = _commonService.GetCCEmail(orderEx.RegSite, salerModel.Email),
                    };

                    // Each message is sent only when it has a recipient. The second one falls back
                    // to the saler's nickname when the saler has no email.
                    if (postInfoModel.ToAccount != null)
                        _commonService.SendMessage(postInfoModel);


                    //邮件提醒
                    TemplateMessage postInfoModel2 = new TemplateMessage()
                    {
                        TemplateCode = "1013",
                        ToAccount = salerModel.Email ?? salerModel.NickName,
                        OrderNo = orderEx.OrderNo,
                        Order = orderEx,
                        CompanyName = compToCheck.CompanyName,
                        Contact = compToCheck.Contact,
                        Country = _commonService.GetCountryNameByCode(compToCheck.Country, null, Language.EN),
                        Email = orderEx.CreateAccount,
                        Telephone = compToCheck.Telephone,
                        Remark = orderEx.CRemark
                    };

                    if (postInfoModel2.ToAccount != null)
                        _commonService.SendMessage(postInfoModel2);




                    //聊天
                    MsgLogDto msgLog = new MsgLogDto()
                    {
                        UserID = salerModel.UserID.ToString(),
                        UserName = salerModel.NickName,
                        SendFrom = "商城",
                        SendTo = salerModel.UserID.ToString(),
                        OrderNo = order.OrderNo,
                        Title = "普通订单",
                        OrderItems = saleOrderLineList.Select(x => new OrderItemModel()
                        {
                            PartNo = x.PartNo,
                            MFG = x.MFG                      
                        }).ToList(),
                        Content = "邮箱：" + orderEx.CreateAccount + "\n联系人：" + compToCheck.Contact,
                        MsgType = (int)MsgEnum.ChatMsg
                    };

                    //数据
                    syncOrderData.MsgLog = msgLog;
                    // The contact is always flagged as not new, while the company's new flag is
                    // passed through as stored.
                    syncOrderData.CustomerData.IsNewCompany = compToCheck.IsNew;
                    syncOrderData.CustomerData.CompanyModel = compToCheck;
                    syncOrderData.CustomerData.IsNewContact = false;

                    // The payload carries the serialized order, message and customer data, plus a
                    // timestamp string.
                    DataSyncModel dataModel = new DataSyncModel
                    {
                        RequestType = 2,
                        RequestTypeName = DataSyncEnum.StoreDataAddOrder.GetName(),
                        TimeSpan = DateTime.Now.ToString(),
                        Data = syncOrderData.ToJsonString()
                    };
                    // The sign covers the configured key together with the timestamp and data. The
                    // key itself is not sent in the model, so a receiver needs the same key to
                    // rebuild the signed text.
                    string key = AppSettingsConfig.GetConfigValue("StoreDataSyncKey");
                    dataModel.Sign = RsaUtil.Sign((new { key, dataModel.TimeSpan, dataModel.Data }).ToJsonString());

                    // The chat message is sent directly only when publishing to the queue reports
                    // failure.
                    if (!RabbitMQHandler.Producer(RabbitMQConst.StoretSyncExchange, RabbitMQConst.StoretSyncRoute, RabbitMQConst.StoretSyncQueue, RabbitMQConst.StoretSyncType, dataModel))
                        await _chatService.SendChatMessage(msgLog);
                }
                catch (Exception ex)
                {
                    // 订单已提交，通知与同步失败不影响下单结果
                    TALVARIO.Log.ExLogger.Log(ex.Message, ex);
                }
                return result;
            }
            catch (Exception)
            {
                // Rollback runs only if the transaction is still open, so a failure during commit
                // does not attempt a second close.
                if (DbContext.Session.IsInTransaction)
                {
                    DbContext.Session.RollbackTransaction();
                }

                // The request path and the serialized input are stored as a bad request. The
                // company fields come from the input model, not from the company looked up above.
                string url = HttpContextBase.Current.Request.Path.ToString();
                string jsonStr = JsonConvert.SerializeObject(model);
                await AddBadRequest(HttpRouteEnum.StoreApi, url, jsonStr, model.Company.Country, model.Company.CompanyName, model.Company.Contact, model.Company.Email);


                // The original exception is rethrown, so Warnings keep their type and message for
                // the caller.
                throw;
            }
            finally
            {
                // Disposal runs after commit, after rollback, and after a Warning thrown before
                // any database work.
                DbContext.Session.Dispose();
            }
        }
    }
}
