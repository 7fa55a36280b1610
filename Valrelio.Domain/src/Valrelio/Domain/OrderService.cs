/*
 * Builds sales-order views for display and checkout. GetOrderDetail loads an order with its lines,
 * addresses, payments, saler, company data and dictionary texts into a SalesOrderEx, and uses
 * GetSalesOrderStatusBar and GetSalesOrderStatus for its status fields. InitOrder builds an
 * unsaved checkout order from temporary cart items, the default express and a WorldFirst handling
 * charge. The collaborating services are public settable properties and are dereferenced directly,
 * so the ones a method uses must be assigned before it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Valrelio.Domain.IService;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.Util;

namespace Valrelio.Domain
{
    public partial class OrderService : AppServiceBase<SalesOrder>, IOrderService
    {

        /// <summary>
        /// Settable service references, used without null checks: GetOrderDetail needs
        /// _dictService, _commonService and _couponService, and InitOrder needs _shopCartService
        /// and _commonService.
        /// </summary>
        public CommonService _commonService { get; set; }
        public ShopCartService _shopCartService { get; set; }
        public MemberAuthenticator _memberAuthenticator { get; set; }
        public AccountService _accountService { get; set; }
        public DictService _configService { get; set; }
        public UserService _userService { get; set; }
        public CouponService _couponService { get; set; }
        public CompanyService companyService { get; set; }
        public ProductService productService { get; set; }
        public ChatService _chatService { get; set; }
        public DictService _dictService { get; set; }
        public SequenceService _sequenceService { get; set; }
        public ReferrerRecordService referrerRecordService { get; set; }



        /// <summary>
        /// isAdmin selects the back-office view (source label, coupon, every payment, follow
        /// records) or the customer view (status bar, currency symbol, Pay-type payments only). A
        /// null orderId matches no row and ends in the 404.
        /// </summary>
        public SalesOrderEx GetOrderDetail(Guid? orderId, bool isAdmin = false)
        {

            var order = DbContext.Query<SalesOrder>().FirstOrDefault(a => a.OrderID == orderId);
            if (order == null)
            {
                // A missing order becomes an HTTP 404 instead of a null result, so callers never
                // receive null.
                throw new HttpException(404, "not found");
            }
            SalesOrderEx orderEx = order.MapTo<SalesOrderEx>();
            // One dictionary fetch serves the cancel and refund reason lookups below, which match
            // a reason id's string form against DictValue.
            var dictList = _dictService.GetDictLineList(new string[] { "CompanyLevel", "OrderCancelReason", "OrderRefundReason" });
            // 取消原因
            orderEx.OrderCancelModel.CancelReason = !order.CancelReason.IsEmpty() ? order.CancelReason : dictList.FirstOrDefault(x => x.DictCode == "OrderCancelReason" && x.DictValue == order.CancelReasonId.ToString())?.DictText;
            // The free-text reason on the order wins over the dictionary text, and the dictionary
            // lookup yields null when no line matches. The result is mirrored onto the flat
            // CancelReason field so both shapes of the model agree.
            orderEx.CancelReason = orderEx.OrderCancelModel.CancelReason;
            //退款原因
            orderEx.OrderRefundModel.RefundReason = !order.RefundReason.IsEmpty() ? order.RefundReason : dictList.FirstOrDefault(x => x.DictCode == "OrderRefundReason" && x.DictValue == order.RefundReasonId.ToString())?.DictText;
            // Same priority as the cancel reason: stored text first, then the OrderRefundReason
            // dictionary entry for RefundReasonId.
            orderEx.RefundReason = orderEx.OrderRefundModel.RefundReason;
            orderEx.OrderCancelModel.CancelWilfulness = order.CancelWilfulness;
            orderEx.OrderRefundModel.RefundWilfulness = order.RefundWilfulness;
            // Ordering by SerialNo keeps line display order stable. GoodsCount is the number of
            // line rows, not a summed quantity.
            var orderLines = DbContext.Query<SalesOrderLine>().Where(a => a.OrderID == orderId).OrderBy(a => a.SerialNo).ToList();
            orderEx.OrderLineList = orderLines;
            orderEx.GoodsCount = orderLines.Count;
            // The country list is fetched once and passed to every code-to-name lookup below.
            var countryList = _commonService.GetCountryList();
            //---------------------------------------判断收货地址不为空  start---------------------------------------
            if (orderEx.ShipAddressID.ToGuid() != Guid.Empty)
            {
                // The address row must match order, address id and the shipping address type
                // together.
                orderEx.ShipAddress = DbContext.Query<OrderAddress>().Where(a => a.OrderID == orderEx.OrderID && a.AddressID == orderEx.ShipAddressID && a.AddressType == (int)AddressTypeEnum.ShipAddress).FirstOrDefault();

                orderEx.ShipAddress.CountryN = _commonService.GetCountryNameByCode(orderEx.ShipAddress.Country, countryList, Language.English);
            }

            if (orderEx.BillingAddressID.ToGuid() != Guid.Empty)
            {
                orderEx.BillingAddress = DbContext.Query<OrderAddress>().Where(a => a.OrderID == orderEx.OrderID && a.AddressID == orderEx.BillingAddressID && a.AddressType == (int)AddressTypeEnum.BillAddress).FirstOrDefault();

                // TwoCode is derived from the billing country, not the shipping one.
                orderEx.TwoCode = _commonService.GetTwoCodeByTreeCode(orderEx.BillingAddress.Country, countryList);
                orderEx.BillingAddress.CountryN = _commonService.GetCountryNameByCode(orderEx.BillingAddress.Country, countryList, Language.English);
            }
            //---------------------------------------判断收货地址不为空  end---------------------------------------
            //获取付款信息
            if (isAdmin == true)
            {
                // Source 1 is labelled mall ("商城"). Every other value is labelled offline ("线下").
                if (orderEx.OrderSource == 1)
                {
                    orderEx.OrderSourceN = "商城";
                }
                else
                {
                    orderEx.OrderSourceN = "线下";
                }
                // The coupon is looked up by code together with the order's creation time.
                orderEx.Coupon = _couponService.GetCouponByCode(orderEx.CouponCode, orderEx.CreateTime.ToDateTime(), null);
                // The admin view lists payments of every type, oldest first, and follow records
                // newest first.
                orderEx.PaymentData.PaymentsList = DbContext.Query<Payments>().Where(a => a.SourceBillID == orderEx.OrderID).OrderBy(a => a.CreateTime).ToList();
                orderEx.FollowRecordList = DbContext.Query<FollowRecord>().Where(a => a.SourceBillID == orderEx.OrderID).OrderByDesc(a => a.CreateTime).ToList();
            }
            else
            {
                orderEx.StatusBar = GetSalesOrderStatusBar(orderEx);
                //币种
                orderEx.Symbol = Constant.CurrencySymbolMaps[orderEx.Currency];
                // The customer view keeps only Pay-type payments, so the fees and totals computed
                // below cover those records alone.
                orderEx.PaymentData.PaymentsList = DbContext.Query<Payments>().Where(a => a.SourceBillID == orderEx.OrderID && a.PaymentType == (int)PaymentTypeEnum.Pay).OrderBy(a => a.CreateTime).ToList();
            }
            //实付手续费
            orderEx.PaidHandlingCharge = orderEx.PaymentData.PaymentsList.Sum(a => a.HandlingCharge).ToDecimal();
            //获取业务员名称
            var adminUser = _commonService.GetAdminUserByUserID(order.SalerID);
            // A saler that cannot be found leaves SalerName null.
            orderEx.SalerName = adminUser?.NickName;
            // The status label is always English, in both views.
            orderEx.OrderStatusN = GetSalesOrderStatus(orderEx, Language.English);
            //获取公司的信息
            var company = DbContext.Query<Company>().FirstOrDefault(x => x.CompanyID == order.CompanyID);
            // If the company is not found, the credit, level and category fields keep their mapped
            // defaults.
            if (company != null)
            {
                orderEx.IsCredit = company.IsCredit;

                // CompanyLevel lines are fetched again through the single-code overload. The level
                // text is the entry whose DictValue equals the company's stored level.
                var companyLevelDict = _dictService.GetDictLineList("CompanyLevel");

                if (company.CompanyLevel != null)
                {
                    orderEx.CompanyLevelName = companyLevelDict.FirstOrDefault(x => x.DictValue == company.CompanyLevel)?.DictText;
                    orderEx.CompanyLevel = company.CompanyLevel;
                }

                if (company.CompanyCategory != null)
                {
                    orderEx.CompanyCategory = company.CompanyCategory;
                    // The category string is converted to a number and cast to
                    // CompanyCategoryEnum, whose Description becomes the display name.
                    var companyCategoryType = company.CompanyCategory.ToInt();
                    if (companyCategoryType != null)
                    {
                        orderEx.CompanyCategoryName = ((CompanyCategoryEnum)companyCategoryType).Description();
                    }
                }
                orderEx.CompanyBannerIds = company.BannerIds;
            }
            // Totals are summed only when payments exist; otherwise the values from the mapping
            // stay. For example, two payments with Amount 100 and 50 give TotalAmount 150.
            // TotalHandlingCharge equals PaidHandlingCharge because both sum the same list.
            if(orderEx.PaymentData.PaymentsList.Count > 0)
            {
                orderEx.PaymentData.TotalAmount = orderEx.PaymentData.PaymentsList.Sum(x => x.Amount).ToDecimal();
                orderEx.PaymentData.TotalActualAmount = orderEx.PaymentData.PaymentsList.Sum(x => x.ActualAmount).ToDecimal();
                orderEx.PaymentData.TotalFreight = orderEx.PaymentData.PaymentsList.Sum(x => x.Freight).ToDecimal();
                orderEx.PaymentData.TotalHandlingCharge = orderEx.PaymentData.PaymentsList.Sum(x => x.HandlingCharge).ToDecimal();
            }
            return orderEx;
        }


        /// <summary>
        /// 获取订单状态节点信息
        /// </summary>
        public List<StatusNode> GetSalesOrderStatusBar(SalesOrder order)
        {
            // Seven nodes are built in fixed order. Each node is checked when the numeric status
            // is at or past that node and below Cancel, so the checks depend on the enum values
            // rising from Audited to Delivered, with Cancel above them. For example, a Stocked
            // order checks Audited, Paid, Receipt and Stocked and leaves Packaged, Shipped and
            // Delivered unchecked.
            var list = new List<StatusNode>();
            list.Add(new StatusNode
            {
                NodeName = nameof(OrderEnum.Audited),
                Checked = order.OrderStatus >= OrderEnum.Audited.ToInt() && order.OrderStatus < OrderEnum.Cancel.ToInt()
            });
            // Paid is also checked for statuses numbered above Cancel that are at least
            // WaitConfirmPayment. Such statuses check only this node, because every later node
            // requires a status below Cancel.
            list.Add(new StatusNode
            {
                NodeName = nameof(OrderEnum.Paid),
                Checked = (order.OrderStatus >= OrderEnum.Paid.ToInt() && order.OrderStatus < OrderEnum.Cancel.ToInt())
                          || (order.OrderStatus >= OrderEnum.WaitConfirmPayment.ToInt() && order.OrderStatus > OrderEnum.Cancel.ToInt())
            });
            list.Add(new StatusNode
            {
                NodeName = nameof(OrderEnum.Receipt),
                Checked = order.OrderStatus >= OrderEnum.Receipt.ToInt() && order.OrderStatus < OrderEnum.Cancel.ToInt()
            });
            list.Add(new StatusNode
            {
                NodeName = nameof(OrderEnum.Stocked),
                Checked = order.OrderStatus >= OrderEnum.Stocked.ToInt() && order.OrderStatus < OrderEnum.Cancel.ToInt()
            });
            list.Add(new StatusNode
            {
                NodeName = nameof(OrderEnum.Packaged),
                Checked = order.OrderStatus >= OrderEnum.Packaged.ToInt() && order.OrderStatus < OrderEnum.Cancel.ToInt()
            });
            list.Add(new StatusNode
            {
                NodeName = nameof(OrderEnum.Shipped),
                Checked = order.OrderStatus >= OrderEnum.Shipped.ToInt() && order.OrderStatus < OrderEnum.Cancel.ToInt()
            });
            list.Add(new StatusNode
            {
                NodeName = nameof(OrderEnum.Delivered),
                Checked = order.OrderStatus >= OrderEnum.Delivered.ToInt() && order.OrderStatus < OrderEnum.Cancel.ToInt()
            });
            return list;
        }

        /// <summary>
        /// Maps a numeric status to a label. English uses enum member names, some taken from
        /// PaymentStatus or StockStatus; other languages get fixed Chinese text or the enum
        /// Description. A status matching no branch returns an empty string.
        /// </summary>
        public string GetSalesOrderStatus(SalesOrder order, Language language = Language.English)
        {
            string status = "";
            if (order.OrderStatus == OrderEnum.Pending.ToInt())
            {
                status = language == Language.English ? OrderEnum.Pending.ToString() : OrderEnum.Pending.Description();
            }
            // Pending is tested by a separate if before this chain. A Pending value matches no
            // branch of the chain, so its label is kept.
            if (order.OrderStatus == OrderEnum.Audited.ToInt())
            {
                status = language == Language.English ? OrderEnum.Audited.ToString() : "已审核";
            }
            else if (order.OrderStatus == OrderEnum.Paid.ToInt())
            {
                status = language == Language.English ? PaymentStatus.Paid.ToString() : "已付款";
            }
            else if (order.OrderStatus == OrderEnum.Receipt.ToInt())
            {
                status = language == Language.English ? PaymentStatus.Receipt.ToString() : "确认收款";
            }
            else if (order.OrderStatus == OrderEnum.Stocked.ToInt())
            {
                status = language == Language.English ? StockStatus.Stocked.ToString() : "已备货";
            }
            else if (order.OrderStatus == OrderEnum.Packaged.ToInt())
            {
                status = language == Language.English ? OrderEnum.Packaged.ToString() : "已打包";
            }
            else if (order.OrderStatus == OrderEnum.Shipped.ToInt())
            {
                status = language == Language.English ? OrderEnum.Shipped.ToString() : "已发货";
            }
            else if (order.OrderStatus == OrderEnum.Delivered.ToInt())
            {
                status = language == Language.English ? OrderEnum.Delivered.ToString() : "已送达";
            }
            else if (order.OrderStatus == OrderEnum.Cancel.ToInt())
            {
                status = language == Language.English ? OrderEnum.Cancel.ToString() : "已退款";
            }
            else if (order.OrderStatus == OrderEnum.WaitConfirmPayment.ToInt())
            {
                // In English, WaitConfirmPayment shows the same "Paid" label as a paid order.
                status = language == Language.English ? PaymentStatus.Paid.ToString() : "已收款待确认";
            }
            else if (order.OrderStatus == OrderEnum.WaitConfirmCancelOrder.ToInt())
            {
                status = language == Language.English ? OrderEnum.WaitConfirmCancelOrder.ToString() : OrderEnum.WaitConfirmCancelOrder.Description();
            }
            return status;
        }

        /// <summary>
        /// Builds a checkout preview without saving anything. When there is no temporary order id
        /// or the cart lookup returns no items, only RedirectUrl "/shopcart" is set, so callers
        /// should check RedirectUrl first.
        /// </summary>
        public async Task<SalesOrderEx> InitOrder(Guid? tempOrderID, Guid? tempCartID)
        {
            var order = new SalesOrderEx();
            if (tempOrderID.ToGuid() == Guid.Empty)
            {
                order.RedirectUrl = "/shopcart";
                return order;
            }
            var list = await _shopCartService.GetShopCartList(tempCartID, tempOrderID);
            if (list.IsListEmpty())
            {
                order.RedirectUrl = "/shopcart";
                return order;
            }
            order.GoodsCount = list.Count();
            //商品
            order.ShopCartList = list;
            //计算商品总价
            decimal sum = list.Sum(a => decimal.Round(a.Product.ItemAmount.ToDecimal(), 2, MidpointRounding.AwayFromZero));
            // Each line's ItemAmount is rounded to 2 decimals, midpoints away from zero, before
            // summing. For example, 10.005 and 3.335 become 10.01 and 3.34, for a total of 13.35.
            order.GoodsAmount = sum;
            // The currency comes from _Currency, not from the cart lines.
            order.Currency = _Currency;
            //加载默认的物流方式
            AssembleAddress(order);
            // Express options are chosen by order.CountryCode, which is read after
            // AssembleAddress(order) has run.
            var expressList = _commonService.GetExpressList(order.CountryCode);
            order.ExpressList = expressList;
            // The first express flagged IsDefault is used, and a null flag counts as false. With
            // no default, freight stays 0 and ShipmentMethod stays unset.
            var express = expressList.FirstOrDefault(a => a.IsDefault.GetValueOrDefault());
            decimal? freight = 0;
            if (express != null)
            {
                order.ShipmentMethod = express.ExpressName;
                freight = express.BaseFee;
            }
            order.TempID = tempOrderID;
            order.Freight = freight;
            // WorldFirst is preset as the payment method. Its handling charge is computed on
            // freight plus goods amount, so both must already be set.
            order.PaymentMethod = PaymentMethod.WorldFirst.ToString();
            order.HandlingCharge = _commonService.CalcHandlingcharge(PaymentMethod.WorldFirst.ToString(), order.Freight.ToDecimal() + order.GoodsAmount.ToDecimal());
            //总价 = 运输费用 + 商品总价 + 手续费 
            order.TotalAmount = order.GoodsAmount + order.Freight + order.HandlingCharge;
            // Total is goods plus freight plus handling charge. For example, goods 100, freight 20
            // and a charge of 3.6 give 123.6.
            return order;
        }
    }
}
