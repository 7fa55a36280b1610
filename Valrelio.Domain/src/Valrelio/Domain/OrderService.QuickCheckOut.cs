/*
 * Places a storefront order in one call. Anonymous callers are first limited by IP, then the
 * shipping method, addresses and company fields are checked, and the company, contact and user are
 * resolved or created. The order header, address copies and priced lines are then built inside one
 * database transaction. Totals come from server-side price breaks, an optional coupon, the
 * shipping method's base fee, a computed allowance and a payment-method handling charge, and the
 * converted total sets the credit card and PayPal flags. After commit, referrer recording, mails,
 * account activation and an ERP sync message run in their own try block, so a failure there is
 * only logged. A failure before commit rolls back, is recorded as a bad request and is rethrown.
 */
using Chloe;
using Chloe.Query;
using Chloe.Extension;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Log;
using TALVARIO.Mapper;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Valrelio.Entity;
using Newtonsoft.Json;
using TALVARIO.Util.Helpers;
using System.Net.Mail;
using System.Text.RegularExpressions;

namespace Valrelio.Domain
{
    /// <summary>
    /// 订单处理类
    /// </summary>
	public partial class OrderService : AppServiceBase<SalesOrder>, IOrderService
    {
        /// <summary>
        /// 快速下单
        /// </summary>
        /// <param name="model">参数模型</param>
        /// <returns></returns>
        public async Task<SalesOrderOutputDto> QuickCheckOut(CheckOutInputDto model)
        {
            // The outer try spans the whole method, so the catch can roll back and record the
            // request, and the finally disposes the session on success as well as on rethrow.
            try
            {
                // The caller gets back only OrderID and CompanyID, and CompanyID is filled only in
                // the anonymous branch.
                SalesOrderOutputDto result = new SalesOrderOutputDto();
                // The IP is read once and used twice: for the daily count below and as the
                // IPAddress stored on the new order, which later counts then match.
                string ip = IPHelper.GetTrueIP();

                #region 防攻击机制

                // Only callers with no current user are limited; logged-in users skip the count
                // entirely.
                if (_CurrentUser == null)
                {
                    //未登陆前先检查同一IP下单情况
                    var beginTime = DateTime.Now.Date;
                    // The window is the current local calendar day, from today 00:00 inclusive to
                    // tomorrow 00:00 exclusive.
                    var endtime = DateTime.Now.Date.AddDays(1);
                    // This count runs before the transaction starts and counts orders already
                    // stored for this IP today.
                    var ipNum = DbContext.Query<SalesOrder>().Where(a => a.IPAddress.Equals(ip) && a.CreateTime >= beginTime && a.CreateTime < endtime).Count();
                    // The new order is not yet saved, so counts 0, 1 and 2 pass and a third order
                    // in a day is allowed; with three earlier orders ipNum is 3 and the call is
                    // rejected.
                    if (ipNum > 2)
                    {
                        throw new Warning(_configData.txt47, _configData.WarningMsg);
                    }
                }

                #endregion

                //开启事务
                DbContext.Session.BeginTransaction();

                #region 必要参数检查

                // These running amounts start at zero and are filled in order: goods by the line
                // loop, allowance by the coupon and CalcAllowance, freight by the shipping step,
                // handling last.
                decimal goodsAmount = (decimal)0.0;//商品总额
                decimal allowance = (decimal)0.0;//预提折扣
                decimal freight = (decimal)0.0;//运费
                decimal handlingCharge = (decimal)0.0;//手续费
                // needActive and password are set through ref by CheckAndSaveUser and are read
                // only after commit, to decide on and fill the activation mail.
                bool needActive = false;//标记是否需要发送激活注册邮件


                User user;
                string password = "";
                // _company is the stored company entity used for IDs, saved addresses and mails,
                // while the local company further down is the incoming DTO.
                Company _company = null;

                // For a logged-in caller this stays a freshly constructed Contact, and it is still
                // passed into the ERP sync data.
                Contact contact = new Contact();

                //检查参数
                if (string.IsNullOrEmpty(model.ShipmentMethod))
                    throw new Warning(_configData.txt36, _configData.WarningMsg);
                // An ID that converts to Guid.Empty is rejected here, before any address lookup is
                // attempted.
                if (TALVARIO.Util.StringExt.ToGuid(model.ShipAddressID) == Guid.Empty)
                    throw new Warning(_configData.txt34, _configData.WarningMsg);
                if (TALVARIO.Util.StringExt.ToGuid(model.BillingAddressID) == Guid.Empty)
                    throw new Warning(_configData.txt35, _configData.WarningMsg);

                // Both addresses must be found; the fetched objects are copied later into the
                // order's own address rows and, when missing, into the company's saved addresses.
                AddressInfo shipAddress = _commonService.GetAddress(model.ShipAddressID);
                if (shipAddress == null)
                    throw new Warning(_configData.txt37, _configData.WarningMsg);

                AddressInfo billingAddress = _commonService.GetAddress(model.BillingAddressID);
                if (billingAddress == null)
                    throw new Warning(_configData.txt38, _configData.WarningMsg);
                // Company details are required even for logged-in callers, because the field
                // checks and the staff notification read them.
                if (model.Company == null)
                    throw new Warning(_configData.txt28, _configData.WarningMsg);

                #endregion

                #region 参数数据检测

                //订单业务相关数据检查
                var company = model.Company;
                // The checks run in a fixed order (name, contact, email present, email format,
                // country) and the first failure throws, so only one message is reported per call;
                // these use the Validate title instead of WarningMsg.
                if (string.IsNullOrEmpty(company.CompanyName))
                {
                    throw new Warning(_configData.txt14, _configData.Validate);
                }
                if (string.IsNullOrEmpty(company.Contact))
                {
                    throw new Warning(_configData.txt12, _configData.Validate);
                }
                if (string.IsNullOrEmpty(company.Email))
                {
                    throw new Warning(_configData.txt2, _configData.Validate);
                }
                if (!Regex.IsMatch(company.Email, @"^(\w-*\.*)+@(\w-?){1,30}(\.\w{2,})+$"))
                {
                    throw new Warning(_configData.txt3, _configData.Validate);
                }
                if (string.IsNullOrEmpty(company.Country))
                {
                    throw new Warning(_configData.txt16, _configData.Validate);
                }

                // Its return value is not used, and it runs before any company, contact or user
                // record is written.
                _commonService.CheckCompanyBlack(company.CompanyName);
                

                // An order with no lines is rejected before any pricing or lookups of shipping
                // options.
                if (model.OrderLineList == null || !model.OrderLineList.Any())//订单详情为空检查
                {
                    throw new Warning(_configData.txt54, _configData.WarningMsg);
                }
                // Shipping options come from the ship address's country, not company.Country, and
                // the requested method must equal one ExpressName exactly, a case-sensitive
                // comparison.
                var expressList = _commonService.GetExpressList(shipAddress.Country, true);
                if (expressList == null || expressList.Count == 0)
                {
                    //国家编码未命中
                    throw new Warning(_configData.txt39, _configData.WarningMsg);
                }
                else
                {

                    if (!expressList.Exists(a => a.ExpressName == model.ShipmentMethod))
                    {
                        throw new Warning(_configData.txt40, _configData.WarningMsg);
                    }
                }

                #endregion

                #region 处理分配员工

                //处理快速下单那里，下单之前先检查是不是新企业，是新企业分配员工，非新企业不分配，已经有员工
                var allotmentSaler = await _commonService.AllotmentSaler(company.CompanyName, company.Country, company.Email);//分配新企业员工

                // The allotment computed just above runs for every caller but is read only in the
                // anonymous branch; logged-in callers reuse their stored company and user.
                if (_CurrentUser != null)
                {
                    _company = _commonService.GetCompany(this._CurrentUser.CompanyID);
                    user = this.DbContext.Query<User>().FirstOrDefault(s => s.UserID == this._CurrentUser.UserID);
                }
                else
                {
                    // The anonymous path saves company, then contact, then user, each step needing
                    // the ID from the previous one; the company takes the allotment's
                    // CustomSalerID and the contact its ContactSalerID.
                    company.SalerID = allotmentSaler.CustomSalerID;
                    _company = _commonService.CheckAndSaveCompany(company);
                    result.CompanyID = _company.CompanyID;

                    //联系人
                    company.MapTo(contact);
                    // MapTo copies the DTO into contact first, so the CompanyID and SalerID set
                    // afterwards are the values that are saved.
                    contact.CompanyID = _company.CompanyID;
                    contact.SalerID = allotmentSaler.ContactSalerID;//企业分配的员工
                    // The returned contact replaces the local one, so its IsNew flag later tells
                    // the ERP sync whether it was created.
                    contact = _commonService.CheckAndSaveContact(contact);

                    //用户信息
                    user = _userService.CheckAndSaveUser(contact, ref needActive, ref password);

                }

                // A user still without a saler is handed to the admin user whose NickName is
                // "Sales5", on company, contact and user; the in-memory user is updated too so the
                // order header below carries that ID.
                if (user.SalerID.IsEmpty())
                {
                    AdminUser adminUser = DbContext.Query<AdminUser>().FirstOrDefault(a => a.NickName == "Sales5".ToString());
                    _commonService.AssignCompanyAndContactAndUserSaler(user.CompanyID, adminUser.UserID);
                    user.SalerID = adminUser.UserID;
                }

                #endregion

                #region 处理订单主信息

                // The header starts in 待审核 status with source 官网; ExpressAccount is kept only when
                // UseAccount converts to true, OrderDate holds the date alone while CreateTime
                // keeps the full time, and two rates are taken from the session currency, to USD
                // and to CNY.
                SalesOrder order = new SalesOrder
                {
                    OrderID = Guid.NewGuid(),
                    OrderNo = CommonHandler.GetNewCode("PO", busContext, false, true, false),
                    CompanyID = _company.CompanyID,
                    CompanyName = _company.CompanyName,
                    SalerID = user.SalerID,
                    ShipAddressID = model.ShipAddressID,
                    BillingAddressID = model.BillingAddressID,
                    PaymentMethod = model.PaymentMethod,
                    ShipmentMethod = model.ShipmentMethod,
                    UseAccount = model.UseAccount,
                    ExpressAccount = (TALVARIO.Util.StringExt.ToBooleanHasNull(model.UseAccount) ? model.ExpressAccount : null),
                    OrderStatus = (int)OrderEnum.待审核,
                    OrderDate = DateTime.Now.Date,
                    OrderSource = (int)OrderSourceEnum.官网,
                    CRemark = model.CRemark,
                    Currency = this._Currency,
                    ExchangeRate = _commonService.CalcExchangeRate(this._Currency, Currency.usd.ToString()),
                    CNYExchangeRate = _commonService.CalcExchangeRate(this._Currency, Currency.cny.ToString()),
                    CreateTime = DateTime.Now,
                    IPAddress = ip,
                    CreatorID = user.UserID,
                    CreateAccount = user.UserName,
                    RegSite = _REGSITE,

                };

                #endregion 处理订单主信息

                #region 处理订单物流和发票信息
               
                //保存物流信息
                if (shipAddress != null)
                {
                    // Each address is copied into an order-owned OrderAddress row, so later edits
                    // to the source address do not change the order; AddressType tells the
                    // shipping row from the billing row under the same OrderID.
                    OrderAddress orderShipAddress = new OrderAddress();
                    // The copy runs before OAID, OrderID and AddressType are set, so those
                    // assignments win over any copied values.
                    EntityHandler.CopyObjToObj(shipAddress, orderShipAddress);
                    orderShipAddress.OAID = Guid.NewGuid();
                    orderShipAddress.OrderID = order.OrderID;
                    orderShipAddress.AddressType = (int)OrderAddressTypeEnum.物流信息;
                    // This insert comes before the order header insert but sits in the same
                    // transaction, so both commit or roll back together.
                    this.DbContext.Insert(orderShipAddress);
                }

                //保存发票信息
                if (billingAddress != null)
                {
                    OrderAddress billingShipAddress = new OrderAddress();
                    EntityHandler.CopyObjToObj(billingAddress, billingShipAddress);
                    billingShipAddress.OAID = Guid.NewGuid();
                    billingShipAddress.OrderID = order.OrderID;
                    billingShipAddress.AddressType = (int)OrderAddressTypeEnum.发票信息;
                    this.DbContext.Insert(billingShipAddress);
                }

                #endregion 处理订单物流和发票信息

                #region 处理订单明细

                List<SalesOrderLine> saleOrderLineList = new List<SalesOrderLine>();
                // SerialNo numbers the lines from 1 in request order through the pre-increment
                // below.
                int serialNo = 0;

                // Unit prices come from each product's own price breaks for the ordered quantity,
                // not from the caller.
                var priceList = model.OrderLineList.Select(a => new ProductEx { ProductID = a.ProductID, OrderQty = a.Qty }).ToList();
                // The loop prices each line from the GradsJson of these entries, so this call must
                // run before it.
                productService.HandleData(priceList, false, false, true);

                model.OrderLineList.ForEach(orderline =>
                {
                    // The first priceList entry with a matching ProductID supplies the breaks, or
                    // null when none matches; duplicate ProductIDs share one entry's breaks but
                    // each line is priced with its own Qty.
                    decimal unitPrice = _commonService.GetNTaxPrice(orderline.Qty, priceList.FirstOrDefault(p => p.ProductID == orderline.ProductID)?.GradsJson);
                    // Amount is the integer Qty times unit price rounded to two places, e.g. 120
                    // at 0.0347 gives 4.164, stored as 4.16.
                    SalesOrderLine lineModel = new SalesOrderLine
                    {
                        /*可以发单的型号和厂家编辑权限*/
                        OrderLineID = Guid.NewGuid(),
                        OrderID = order.OrderID,
                        SerialNo = ++serialNo,
                        ProductID = orderline.ProductID,
                        PicUrl = orderline.PicUrl,
                        PartNo = orderline.PartNo,
                        MFG = orderline.MFG,
                        Package = orderline.Package,
                        DateCode = orderline.DateCode,
                        UnitPrice = unitPrice,
                        Qty = orderline.Qty.ToInt32(),
                        Amount = (orderline.Qty.ToInt32() * unitPrice).Round(2),
                        Remark = orderline.Remark,
                        CreatorID = order.CreatorID,
                        CreateTime = DateTime.Now,
                    };
                    saleOrderLineList.Add(lineModel);
                    // The lambda captures goodsAmount and serialNo, so the outer locals are
                    // updated; goodsAmount is the sum of the already rounded line amounts.
                    goodsAmount += lineModel.Amount.ToDecimal();//累加计算商品总额
                });


                #endregion

                #region 处理订单优惠券
                // Coupons apply only to logged-in callers; a code sent by an anonymous caller is
                // ignored without error.
                if (!model.CouponCode.IsEmpty() && _CurrentUser != null)
                {
                    // The coupon is checked against the goods total alone, before freight,
                    // allowance or handling are known.
                    var checkInfo = _couponService.CheckAndGetCoupon(model.CouponCode, goodsAmount, DateTime.Now, _CurrentUser.UserID, null, 0);
                    // The coupon value seeds allowance, and the CalcAllowance result is added to
                    // it below.
                    allowance = checkInfo.Allowance.ToDecimal();//优惠金额指的就是代金券价值
                    order.CouponCode = checkInfo.CouponCode;
                    //记录优惠券使用记录
                    _couponService.AddCouponRecord(model.CouponCode, this._CurrentUser.UserID);
                }
                #endregion

                #region 处理运费计算
                // Freight is charged only when the caller does not use its own express account,
                // and then it is the BaseFee of the chosen method, whose presence in expressList
                // was checked earlier.
                if (!order.UseAccount.ToBooleanHasNull())
                {
                    var _express = expressList.FirstOrDefault(a => a.ExpressName == model.ShipmentMethod);
                    freight = _express.BaseFee.ToDecimal();
                }
                #endregion

                #region 订单金额计算
                //【订单总金额】-优惠+运费+手续费

                //设置商品总额
                order.GoodsAmount = goodsAmount;
                //设置运费
                order.Freight = freight;
                //计算预提折扣
                allowance += _commonService.CalcAllowance(order.GoodsAmount.ToDecimal(), order.Freight.ToDecimal());
                // The stored allowance is the coupon value plus CalcAllowance on goods and
                // freight.
                order.Allowance = allowance;
                //计算手续费
                handlingCharge = _commonService.CalcHandlingcharge(order.PaymentMethod, order.Freight.ToDecimal() + order.GoodsAmount.ToDecimal() - order.Allowance.ToDecimal());
                // The handling charge is computed on goods plus freight minus allowance, the
                // amount before the charge itself: goods 100, freight 20, allowance 5 give a base
                // of 115.
                order.HandlingCharge = handlingCharge;

                //设置交易金额 订单总额-优惠+运费+手续费
                order.TotalAmount = goodsAmount - allowance + freight + handlingCharge;
                // With goods 100, allowance 5, freight 20 and handling 3 the TotalAmount set above
                // is 118.
                order.DetailCount = saleOrderLineList.Count();
                // The total times the USD rate is compared with the threshold converted to an
                // integer, and only a strictly greater value turns credit card off: with 5000, a
                // converted 5000.00 is still accepted and 5000.01 is not.
                if (order.TotalAmount * order.ExchangeRate > _Setting.CreditCardThreshold.ToInt32())
                {
                    //大于最大额度则不派单
                    order.AcceptCreditCard = false;
                }
                else
                {
                    order.AcceptCreditCard = true;
                }

                // PayPal uses the same rule against its own threshold, independently of the credit
                // card flag.
                if (order.TotalAmount * order.ExchangeRate > _Setting.PayPalThreshold.ToInt32())
                {
                    order.AcceptPayPal = false;
                }
                else
                {
                    order.AcceptPayPal = true;
                }

                #endregion

                #region 数据持久化处理

                //保存订单主信息
                this.DbContext.Insert(order);

                //保存订单详情
                this.DbContext.InsertRange(saleOrderLineList);

                //更新购物车详情中对应完单的项的状态
                //获取订单上所有购物车ID
                if (!model.DtlIDs.IsListEmpty())
                {
                    // Only the caller's listed cart rows still in 购物车中 are switched to 已下单; rows
                    // already ordered are left as they are, so a repeated request changes nothing
                    // there.
                    DbContext.Update<ShopCart>(a => model.DtlIDs.Contains(a.DtlID) && a.Status == ((int)ShopCartEnum.下单状态.购物车中), a => new ShopCart { Status = (int)ShopCartEnum.下单状态.已下单 });
                }

                //保存常用物流地址
                var orgShipAddress = this.DbContext.Query<CompanyAddress>().FirstOrDefault(a => a.CompanyID == _company.CompanyID && a.AddressType == (int)OrderAddressTypeEnum.物流信息);
                // A company's first shipping address is saved only when it has none, and later
                // orders never replace an existing one.
                if (orgShipAddress == null)
                {
                    // The saved address is mapped from the looked-up AddressInfo, then given a new
                    // ID, the company and the shipping type.
                    orgShipAddress = shipAddress.MapTo(new CompanyAddress());
                    orgShipAddress.ID = Guid.NewGuid();
                    orgShipAddress.CompanyID = _company.CompanyID;
                    orgShipAddress.AddressType = (int)OrderAddressTypeEnum.物流信息;
                    this.DbContext.Insert(orgShipAddress);
                }
                //保存常用发票地址
                var orgBillAddress = this.DbContext.Query<CompanyAddress>().FirstOrDefault(a => a.CompanyID == _company.CompanyID && a.AddressType == (int)OrderAddressTypeEnum.发票信息);
                // The billing address follows the same rule: stored once, never overwritten.
                if (orgBillAddress == null)
                {
                    orgBillAddress = billingAddress.MapTo(new CompanyAddress());
                    orgBillAddress.ID = Guid.NewGuid();
                    orgBillAddress.CompanyID = _company.CompanyID;
                    orgBillAddress.AddressType = (int)OrderAddressTypeEnum.发票信息;
                    this.DbContext.Insert(orgBillAddress);
                }


                // OrderID is set before commit and the result is returned whatever the
                // notification steps below do.
                result.OrderID = order.OrderID;
                // 提交事务（创建订单数据持久化）
                this.DbContext.Session.CommitTransaction();

                #endregion

                // Everything here runs after commit, and its exceptions are logged and swallowed
                // by the inner catch, so they never reach the outer rollback.
                try
                {
                    #region Refer接入

                    // The referrer record links the order ID and number to the caller's Location
                    // and Referrer values.
                    ReferrerRecordDto referRecordModel = new ReferrerRecordDto
                    {
                        /*
                        1注册
                        2折扣申请
                        3订阅
                        4下单
                        5工程师试用
                        6B端试用*/
                        Type = 4,
                        SourceBillID = result.OrderID,
                        Remark = order.OrderNo,
                        Country = _company.Country,
                        CompanyName = order.CompanyName,
                        Email = _company.Email,
                        Location = model.Location,
                        Referrer = model.Referrer
                    };
                    referrerRecordService.SaveReferrerRecord(referRecordModel);
                    #endregion

                    //计算订单金额和信息
                    var orderDetail = GetOrderDetail(order.OrderID);

                    #region 发送邮件

                    //获取订单专员email信息
                    var saler = _commonService.GetAdminUserByUserID(order.SalerID);
                    // The customer confirmation uses template code 1006 with the saler as sender
                    // and CC, and goes to the reloaded order's CreateAccount.
                    TemplateMessage template = new TemplateMessage
                    {
                        TemplateCode = "1006",
                        OrderNo = orderDetail.OrderNo,
                        Order=orderDetail,
                        Contact = user.NickName,
                        ToAccount = orderDetail.CreateAccount,
                        SalerName = saler.NickName,
                        Email = saler.Email,
                        Skype = saler.Skype,
                        FromAccount = saler.Email,
                        CCEmail = _commonService.GetCCEmail(orderDetail.RegSite, saler.Email),
                    };
                    // The confirmation is skipped when the order has no CreateAccount.
                    if (template.ToAccount != null)
                    {
                        _commonService.SendMessage(template);
                    }

                    //发送新消息提醒
                    TemplateMessage msgTemplate = new TemplateMessage
                    {
                        TemplateCode = "1013",
                        ToAccount = saler.Email ?? saler.NickName,
                        OrderNo = orderDetail.OrderNo,
                        Order = orderDetail,
                        CompanyName = model.Company.CompanyName,
                        Contact=model.Company.Contact,
                        Country=_commonService.GetCountryNameByCode(model.Company.Country, null),
                        Email=orderDetail.CreateAccount,
                        Telephone=model.Company.Telephone,
                        Remark=orderDetail.CRemark
                    };

                    //发送订单通知员工
                    if (msgTemplate.ToAccount != null)
                    {
                        // The staff notice goes to the saler's Email, or to the NickName when
                        // Email is null, and is skipped only when both are null.
                        _commonService.SendMessage(msgTemplate);
                    }

                    //系统自动创建新帐号，发送激活邮件
                    TemplateMessage templateUserActive = new TemplateMessage();
                    // The activation mail carries the password from CheckAndSaveUser and a new
                    // verify code of 32 hex characters ("N" format).
                    if (needActive)
                    {
                        templateUserActive = new TemplateMessage
                        {
                            TemplateCode = "1001",
                            ToAccount = user.UserName,
                            UserName = user.UserName,
                            Contact = user.NickName,
                            VerifyCode = Guid.NewGuid().ToString("N"),
                            CompanyCode = _company.CompanyCode,
                            Password = password
                        };
                        // The verify info is stored after sending, with a validity window of one
                        // day from now.
                        _commonService.SendMessage(templateUserActive);

                        //保存激活账号验证信息
                        _accountService.AddVerifyInfo(templateUserActive.UserName, templateUserActive.VerifyCode, DateTime.Now, DateTime.Now.AddDays(1));
                    }

                    //注册ERP的请求参数
                    OrderSyncDataModel dataModel = new OrderSyncDataModel();
                    // For a logged-in caller contact is the freshly constructed Contact, not a
                    // stored one, and it is sent as it stands.
                    dataModel.CustomerData.IsNewCompany = _company.IsNew;
                    dataModel.CustomerData.CompanyModel = _company;
                    dataModel.CustomerData.IsNewContact = contact.IsNew;
                    dataModel.CustomerData.ContactModel = contact;

                    dataModel.OrderModel = orderDetail;

                    // MsgLog is built here so the same object can go to the chat service when the
                    // queue push fails.
                    dataModel.MsgLog = new MsgLogDto
                    {
                        UserID = saler.UserID.ToString(),
                        UserName = saler.NickName,
                        SendFrom = "商城",
                        SendTo = saler.UserID.ToString(),
                        OrderNo = order.OrderNo,
                        OrderItems = saleOrderLineList.Select(x => new OrderItemModel { PartNo = x.PartNo, MFG = x.MFG }).ToList(),
                        Title = "快速订单",
                        Content = $"邮箱：{orderDetail.CreateAccount}\n联系人：{company.Contact}",
                        MsgType = 3
                    };

              

                    //推送正式订单通知ERP同步数据
                    var requestModel = new DataSyncModel
                    {
                        RequestType = (int)DataSyncEnum.订单同步,
                        RequestTypeName = DataSyncEnum.订单同步.GetName(),
                        TimeSpan = DateTime.Now.ToString(),
                        Data = dataModel.ToJsonString()
                    };
                    // The signature covers the key, the timestamp string and the JSON data in that
                    // property order, so changing any of them or their order changes what is
                    // signed; TimeSpan uses the current culture's date format.
                    String storeDataSyncKey = AppSettingsConfig.GetConfigValue("StoreDataSyncKey");
                    requestModel.Sign = RsaUtil.Sign(new { DataSyncKey = storeDataSyncKey, TimeSpan = requestModel.TimeSpan, Data = requestModel.Data }.ToJsonString());
                    // Producer returns a bool, and on false the message log goes through the chat
                    // service instead.
                    var res = RabbitMQHandler.Producer(RabbitMQConst.StoretSyncExchange, RabbitMQConst.StoretSyncRoute, RabbitMQConst.StoretSyncQueue, RabbitMQConst.StoretSyncType, requestModel);

                    //如果不是正常推送，则调用聊天服务端口
                    if (!res)
                    {
                        await _chatService.SendChatMessage(dataModel.MsgLog);
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    //订单已保存，通知类步骤失败不影响下单结果
                    ExLogger.Log(ex.Message, ex);
                }

                return result;
            }
            catch (Exception)
            {
              
                // Rollback runs only while a transaction is open: failures in the IP check come
                // before BeginTransaction, and post-commit failures are caught by the inner block.
                if (DbContext.Session.IsInTransaction)
                {
                    DbContext.Session.RollbackTransaction();
                }
                //接口报错需要记录
                var reqUrl = HttpContextBase.Current.Request.Path.ToString();
                // The whole input model is serialized for the bad-request record, and the company
                // fields use ?. because a null Company is itself one of the rejected inputs.
                var reqData = JsonConvert.SerializeObject(model);
                //通过RequestID 进行badRequest标记
                await this.AddBadRequest(HttpRouteEnum.下单, reqUrl, reqData, model.Company?.Country, model.Company?.CompanyName, model.Company?.Contact, model.Company?.Email);
                // The bare throw keeps the original exception and stack, so the caller still
                // receives the Warning message.
                throw;
            }
            finally
            {
                // Dispose runs on every path, after the return value is set or the exception is
                // rethrown.
                this.DbContext.Session.Dispose();
            }
        }

    }
}
