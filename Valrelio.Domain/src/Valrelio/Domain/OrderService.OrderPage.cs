/*
 * Builds the paged sales-order list, reads and updates an order's follow-up state, and creates
 * offline sales orders. The list method loads each lookup table once per page and then fills
 * display fields on every row in memory. The follow-state update writes a change-log entry only
 * when the state actually changes. Order creation maps the input model, totals its lines and
 * decides which payment methods are allowed. It then writes the addresses, company order times,
 * order, lines and log inside one database transaction that is rolled back on any exception.
 */
using Chloe;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.DB.Enums;
using TALVARIO.Log;
using TALVARIO.Util;
using TALVARIO.Util.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Valrelio.Domain;
using Valrelio.Entity;
using Valrelio.Entity.DataModel;
using Valrelio.Util;
using Valrelio.Entity.Enums;
using Chloe.Core;

namespace Valrelio.Domain
{
    public partial class OrderService : AppServiceBase<SalesOrder>, IOrderService
    {
        #region 公共方法

        /// <summary>
        /// 获取订单列表
        /// </summary>
        public PageResult<SalesOrderEx> GetOrderPageList(SalesOrderQuery query)
        {
            // Runs the filtered order query and cuts it to the requested page; all later lookups
            // are limited to, or matched against, these rows.
            var data = QueryOrder(query).ToPageList(query);

            #region 整体列表，需要查询数据

            // One dictionary fetch serves three lookups; the lines are then split by DictCode so
            // the per-row matching below works on small in-memory lists.
            var dictLiens = _configService.GetDictLineList(new string[] { "CompanyLevel", "OrderCancelReason", "OrderRefundReason" });
            List<DictLine> companyLevels = dictLiens.Where(x => x.DictCode == "CompanyLevel").ToList();
            List<DictLine> orderCancelReasons = dictLiens.Where(x => x.DictCode == "OrderCancelReason").ToList();
            List<DictLine> orderRefundReasons = dictLiens.Where(x => x.DictCode == "OrderRefundReason").ToList();

            var salerIds = data.Select(a => a.SalerID).Distinct().ToList();
            // The whole user table is loaded, so saler names resolve by UserID without a query per
            // row.
            List<AdminUser> salerList = DbContext.Query<AdminUser>().ToList();

            var ids = data.Select(x => x.OrderID).ToList();
            // Left unmaterialized; each row below filters it by its own OrderID and materializes
            // the result to count follow records.
            var followRecord = DbContext.Query<FollowRecord>().Where(x => ids.Contains(x.SourceBillID));

            var tmpCompanyIds = data.Select(x => x.CompanyID).Distinct().ToList();
            // Companies are limited to those on this page, while the country, tag and contact-tag
            // tables are loaded in full.
            List<Company> companys = DbContext.Query<Company>().Where(x => tmpCompanyIds.Contains(x.CompanyID)).ToList();
            List<Region> contries = _commonService.GetCountryList(true);

            List<CompanyTag> companyTags = DbContext.Query<CompanyTag>().ToList();
            List<CompanyTagRel> companyTagRels = DbContext.Query<CompanyTagRel>().ToList();

            List<CompanyContactTag> companyContactTags = DbContext.Query<CompanyContactTag>().ToList();
            List<CompanyContactTagRel> companyContactTagRels = DbContext.Query<CompanyContactTagRel>().ToList();

            // True only when the query explicitly filters to offline orders; the timeout colouring
            // below depends on it.
            bool isOffline = query.OrderSource.HasValue && query.OrderSource.Value == EnumExtension.ToInt(OrderSource.Offline);

            var now = DateTime.Now;
            #endregion

            PageResult<SalesOrderEx> result = new PageResult<SalesOrderEx>();
            // Copies the paging data into the result whose ResultList is decorated row by row.
            data.MapTo(result);
            result.ResultList.ForEach(a =>
            {
                // Source value 1 is shown as "商城"; every other value is shown as "线下".
                a.OrderSourceN = a.OrderSource == 1 ? "商城" : "线下";
                a.OrderStatusN = this.GetSalesOrderStatus(a);

                a.SalerName = salerList.FirstOrDefault(s => s.UserID == a.SalerID)?.NickName;
                a.FollowRecordCount = followRecord.Where(x => x.SourceBillID == a.OrderID).ToList().Count;

                //设置支付状态
                a.Allowance = a.Allowance ?? 0;
                // A stored status is kept and only described. Otherwise it is derived from
                // PaidAmount against TotalAmount: with a total of 100, a payment of 50 gives
                // PartPaid, 100 or more gives FullPaid, and null or 0 gives Unpaid.
                if (a.PaymentStatus != null) a.PaymentStatusName = ((OrderPaymentStatusEnum)(int)a.PaymentStatus).Description();
                else if (a.PaidAmount != null && a.PaidAmount > 0)
                {
                    if (a.PaidAmount >= a.TotalAmount) { a.PaymentStatus = (int)OrderPaymentStatusEnum.FullPaid; a.PaymentStatusName = OrderPaymentStatusEnum.FullPaid.Description(); }//全额支付
                    else { a.PaymentStatus = (int)OrderPaymentStatusEnum.PartPaid; a.PaymentStatusName = OrderPaymentStatusEnum.PartPaid.Description(); }//部分支付
                }
                else { a.PaymentStatus = (int)OrderPaymentStatusEnum.Unpaid; a.PaymentStatusName = OrderPaymentStatusEnum.Unpaid.Description(); }//未支付

                Company tmpCompany = companys.FirstOrDefault(x => x.CompanyID == a.CompanyID);
                // All company-derived fields (country, credit, level, category, banners, tags)
                // stay unset when the order's company is not found.
                if (tmpCompany != null)
                {
                    a.Country = contries.FirstOrDefault(x => x.RegionValue == tmpCompany.Country)?.NameCN;
                    a.IsCredit = tmpCompany.IsCredit;

                    if (!tmpCompany.CompanyLevel.IsEmpty())
                    {
                        a.CompanyLevelName = companyLevels.FirstOrDefault(x => x.DictValue == tmpCompany.CompanyLevel)?.DictText;
                        a.CompanyLevel = tmpCompany.CompanyLevel;
                    }

                    if (!tmpCompany.CompanyCategory.IsEmpty())
                    {
                        a.CompanyCategory = tmpCompany.CompanyCategory;
                        // The category name is set only when the stored category text converts to
                        // an integer.
                        if (tmpCompany.CompanyCategory.ToInt() != null) a.CompanyCategoryName = ((CompanyCategoryEnum)tmpCompany.CompanyCategory.ToInt()).Description();
                    }

                    a.CompanyBannerIds = tmpCompany.BannerIds;

                    var tags = companyTagRels.Where(x => x.CompanyId == a.CompanyID).ToList();
                    tags.ForEach(x =>
                    {
                        // Fills the tag text onto the shared relation objects loaded once above;
                        // an unknown TagId leaves Tag null.
                        x.Tag = companyTags.FirstOrDefault(o => o.Id == x.TagId)?.Tag;
                    });
                    a.CompanyTags = tags;

                    // Contact tags are matched by the order's CreatorID against CompanyContactId.
                    var contactTags = companyContactTagRels.Where(x => x.CompanyContactId == a.CreatorID).ToList();
                    contactTags.ForEach(x =>
                    {
                        x.Tag = companyContactTags.FirstOrDefault(o => o.Id == x.TagId)?.Tag;
                    });
                    a.CompanyContactTags = contactTags;

                }

                // Orders in the None or Invalid follow state get FollowColor 1.
                bool excludeFollow = a.FollowState == SalesOrderFollowEnum.None.ToInt() || a.FollowState == SalesOrderFollowEnum.Invalid.ToInt(); //忽略
                // Timeout counts whole days since creation and applies only to offline queries. An
                // order created 11 days ago counts as timed out; one created 10 days ago does not.
                bool isTimeOut = isOffline && (DateTime.Now - a.CreateTime.Value).Days > 10; //超时

                // FollowColor 2 marks a timed-out order with fewer than 3 follow records, for
                // example 11 days old with 2 records. Otherwise FollowColor keeps its mapped
                // value.
                if (excludeFollow) a.FollowColor = 1;
                else if (a.FollowState == SalesOrderFollowEnum.Invalid.ToInt() || (isTimeOut && a.FollowRecordCount < 3)) a.FollowColor = 2;

                // Reason ids are compared as strings with the dictionary's DictValue; an id that
                // has no dictionary line leaves the text null.
                if (a.CancelReasonId != null) a.CancelReason = orderCancelReasons.FirstOrDefault(x => x.DictValue == a.CancelReasonId.ToString())?.DictText;
                if (a.RefundReasonId != null) a.RefundReason = orderRefundReasons.FirstOrDefault(x => x.DictValue == a.RefundReasonId.ToString())?.DictText;
            });

            return result;

        }
        /// <summary>
        /// 获取销售单的跟进记录
        /// </summary>
        public List<FollowRecord> GetFollowRecord(Guid? orderId)
        {
            // Newest records come first.
            return DbContext.Query<FollowRecord>().Where(a => a.SourceBillID == orderId).OrderByDesc(a => a.CreateTime).ToList();
        }

        /// <summary>
        ///  更新销售单的跟进状态
        /// </summary>
        public async Task<string> UpdateFollowState(OrderFollowStateDto dto)
        {
            var order = await DbContext.Query<SalesOrder>().FirstOrDefaultAsync(x => x.OrderID == dto.OrderID);
            // The current state is read before it is overwritten, so the log can show the old
            // description next to the new one.
            var oldState = (SalesOrderFollowEnum)order.FollowState;
            // When the state is unchanged, nothing is written and no log is added, but the same
            // success text is still returned.
            if (dto.State != oldState) //如果跟进状态有改变，修改跟进状态并记录日志
            {
                var oldStateDesc = oldState.Description();
                order.FollowState = dto.State.ToInt();
                await DbContext.UpdateAsync(order);

                var changeLog = new ChangeLog();
                var item = new LogData { ItemName = "销售单详情", OperatName = "修改" };
                item.Logs.Add(new LogItem { ItemName = "跟进状态", OldValue = oldStateDesc, NewValue = dto.State.Description() });
                changeLog.Logs.Add(item);
                // Stores a single change-log group with one item that records the old and new
                // follow-state descriptions against this order.
                await this.AddLogAsync(order.OrderID.Value, changeLog);
            }

            return "保存成功";
        }
        #endregion

        #region 内部方法

        #region 数据保存

        private async Task<Guid?> AddSalesOrder(SalesOrderEx model)
        {
            try
            {
                SalesOrder order = new SalesOrder();
                model.MapTo(order);

                order.OrderID = Guid.NewGuid();
                // Generates a new order number with the "PO" prefix.
                order.OrderNo = CommonHandler.GetNewCode("PO", busContext, false, true, false);

                order.SalerID = _CurrentUser.UserID;
                order.ContactID = model.ContactID;
                order.ContactName = model.ContactName;
                order.CreatorID = model.CreatorID;
                order.CreateAccount = model.CreateAccount;
                order.CreateTime = DateTime.Now;
                order.OrderDate = DateTime.Now;

                // New orders start as received, offline and owned by the seller, whatever the
                // mapped model held.
                order.OrderStatus = (int)OrderEnum.BillOfReceivable;//已收款状态
                order.OrderSource = (int)OrderSource.Offline;//订单来源
                order.SourceOrderNo = model.SourceOrderNo;
                order.Belong = (int)OrderBelongEnum.Seller;//订单归属

                order.GoodsAmount = 0.0m;//汇总金额
                order.Allowance = 0.0m;
                List<SalesOrderLine> orderLines = new List<SalesOrderLine>();
                // AddRange enumerates the Select at once, so every line's Amount is added to
                // GoodsAmount before the total is computed below.
                orderLines.AddRange(model.OrderLineList.Select(o =>
                {
                    var line = new SalesOrderLine();
                    o.MapTo(line);

                    line.OrderID = order.OrderID;
                    line.OrderLineID = Guid.NewGuid();
                    line.CreateTime = DateTime.Now;
                    line.CreatorID = _CurrentUser.UserID;
                    order.GoodsAmount += line.Amount.ToDecimal();
                    return line;
                }));
                // Allowance is zero here. For example, lines of 100 and 50 with freight 20 and
                // handling 5 give a total of 175.
                order.TotalAmount = order.GoodsAmount - order.Allowance.ToDecimal() + order.Freight + order.HandlingCharge.ToDecimal();
                order.DetailCount = orderLines.Count;

                //默认是否支持信用卡        未折算： x*rate<=设置金额，则支持
                var exTotalAmount1 = order.TotalAmount * order.ExchangeRate;
                // Compares the total converted at ExchangeRate with the threshold; a converted
                // amount equal to the threshold still allows cards. For example, 175 at a rate of
                // 7 gives 1225, which is above a threshold of 1000, so cards are refused.
                if (exTotalAmount1 > _Setting.CreditCardThreshold.ToInt32()) order.AcceptCreditCard = false;
                else order.AcceptCreditCard = true;

                //默认是否支持Paypal
                var exTotalAmount2 = order.TotalAmount * order.ExchangeRate;
                if (exTotalAmount2 > _Setting.PayPalThreshold.ToInt32()) order.AcceptPayPal = false;
                else order.AcceptPayPal = true;

                // Copies a source address into a new OrderAddress row tied to this order. It
                // returns that row's AddressID, which is the linked company address id, not the
                // new OAID.
                Func<OrderAddress, AddressType, Task<Guid?>> insertOrderAddress = async (sourceOrder, addressType) =>
                {
                    OrderAddress orderAddress = new OrderAddress();
                    sourceOrder.MapTo(orderAddress);
                    orderAddress.OAID = Guid.NewGuid();
                    orderAddress.AddressType = addressType.ToInt();
                    orderAddress.OrderID = order.OrderID;
                    orderAddress.CreateTime = DateTime.Now;
                    orderAddress.CreatorID = _CurrentUser.UserID;
                    orderAddress.CreateAccount = _CurrentUser.UserName;

                    // When the address has no company address id, a CompanyAddress row is created
                    // from it first and the order address is linked to that row.
                    if (orderAddress.AddressID.IsGuidEmpty())
                    {
                        CompanyAddress companyAddress = orderAddress.MapTo(new CompanyAddress());
                        companyAddress.ID = Guid.NewGuid();
                        await DbContext.InsertAsync(companyAddress);
                        orderAddress.AddressID = companyAddress.ID;//保存公司地址id
                    }

                    var oa = await DbContext.InsertAsync(orderAddress);

                    return oa.AddressID;
                };

                // The transaction starts after all in-memory work and covers every insert and
                // update that follows.
                DbContext.Session.BeginTransaction();
                var shipAddressId = await insertOrderAddress(model.ShipAddress, AddressType.ShippingAddress);
                var billAddressId = await insertOrderAddress(model.BillingAddress, AddressType.BillingAddress);
                //记录公司最近订单时间
                var company = await DbContext.Query<Company>().FirstOrDefaultAsync(x => x.CompanyID == order.CompanyID);
                // FirstOrderTime is set only the first time; LastOrderTime is refreshed on every
                // order. The update writes just these two columns.
                if (!company.FirstOrderTime.HasValue) company.FirstOrderTime = DateTime.Now;
                company.LastOrderTime = DateTime.Now;
                await DbContext.UpdateAsync<Company>(x => x.CompanyID == company.CompanyID,
                    x => new Company { FirstOrderTime = company.FirstOrderTime, LastOrderTime = company.LastOrderTime });

                await this.CheckSaveCompanyAddress(order.CompanyID, model.ShipAddress);
                await this.CheckSaveCompanyAddress(order.CompanyID, model.BillingAddress);

                // The order is inserted only after both addresses exist, because it stores their
                // ids.
                order.ShipAddressID = shipAddressId;
                order.BillingAddressID = billAddressId;
                await DbContext.InsertAsync(order);
                await DbContext.InsertRangeAsync(orderLines);

                
                ChangeLog changeLog = new ChangeLog();
                changeLog.Logs.Add(new LogData { ItemName = "销售订单", OperatName = "新增" });
                await this.AddLogAsync(order.OrderID.Value, changeLog);
                // Commits only after the order, its lines and the creation log have all been
                // written.
                DbContext.Session.CommitTransaction();

                return order.OrderID;
            }
            catch (Exception)
            {
                // Exceptions raised before BeginTransaction leave no open transaction, so the
                // rollback runs only when one exists; the exception is then rethrown unchanged.
                if (DbContext.Session.IsInTransaction)
                {
                    DbContext.Session.RollbackTransaction();
                }
                throw;
            }
            finally
            {
                // Runs on both success and failure and disposes the session shared by DbContext.
                DbContext.Session.Dispose();
            }
        }


        #endregion

        #endregion
    }
}
