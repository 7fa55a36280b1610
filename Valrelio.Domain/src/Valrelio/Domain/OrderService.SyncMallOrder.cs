/*
 * Sends a saved sales order to an external endpoint and stores the identifiers it returns.
 * SyncMallOrder builds a MallOrderParameter from the order's company, the creator's contact, the
 * order itself, its two addresses and its lines. It then splits any order-level discount across
 * the lines and attaches referrer channel data. It posts the result to "/api/notice/mallorder".
 * When the reply carries a positive OrderId, the order and each matching line get their ErpID set.
 * Exceptions inside are logged rather than rethrown.
 */
using Chloe;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.Log;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Valrelio.Domain
{
    public partial class OrderService : AppServiceBase<SalesOrder>, IOrderService
    {
        public async Task SyncMallOrder(SalesOrderEx order)
        {
            try
            {
                Company company = DbContext.Query<Company>().FirstOrDefault(a => a.CompanyID == order.CompanyID);
                // The tenant code comes from the "erp:code" configuration entry.
                string erpCode = StringExt.ToStringHasNull(Globals.Configuration["erp:code"]);
                MallOrderParameter mallOrderParameter = new MallOrderParameter()
                {
                    TenantCode = erpCode
                };
                mallOrderParameter.CustomerId = company.ErpID;
                mallOrderParameter.Country = company.Country;

                MemberUser user = _commonService.GetMemberUserByUserID(order.CreatorID);
                // The contact is the company's contact whose Email equals the creator's user name.
                var contact = await DbContext.Query<Contact>().FirstOrDefaultAsync(a => a.CompanyID == order.CompanyID && a.Email == user.UserName);

                MapperExt.MapTo(contact, mallOrderParameter);
                // The order is mapped after the contact, so its values are applied second.
                MapperExt.MapTo(order, mallOrderParameter);
                ContactAddress shipAddress = new ContactAddress();
                MapperExt.MapTo(order.ShipAddress, shipAddress);
                mallOrderParameter.ShipAddress = shipAddress;
                ContactAddress billingAddress = new ContactAddress();
                MapperExt.MapTo(order.BillingAddress, billingAddress);
                mallOrderParameter.BillAddress = billingAddress;
                List<MallOrderParameterItem> items = new List<MallOrderParameterItem>();
                MapperExt.MapTo(order.OrderLineList, items);
                mallOrderParameter.Items = items;

                if (mallOrderParameter.Discount.HasValue)
                {
                    decimal totalDiscount = 0;
                    int count = mallOrderParameter.Items.Count;
                    // Every line except the last gets its share of the total, truncated to cents.
                    // For example, with Discount 10 and GoodsAmount 300, a line worth 100 gets
                    // 3.333…, which floors to 3.33.
                    for (int i = 0; i < count - 1; i++)
                    {
                        MallOrderParameterItem line = mallOrderParameter.Items[i];
                        decimal? lineDiscount = line.Quantity * line.Price / order.GoodsAmount * mallOrderParameter.Discount;
                        decimal discount = Math.Floor(lineDiscount.Value * 100) / 100;
                        line.Discount = discount;
                        totalDiscount += discount;
                    }
                    if (mallOrderParameter.Items.Count > 0)
                    {
                        // The last line takes whatever remains, so the line discounts add up to
                        // the order discount exactly. In the example, the last line gets 10 - 3.33
                        // = 6.67. With no lines, count - 1 is -1, so the loop is skipped and this
                        // guard avoids indexing.
                        mallOrderParameter.Items[count - 1].Discount = mallOrderParameter.Discount - totalDiscount;
                    }
                }

                // A referrer record is matched by its Remark equalling the order's No.
                ReferrerRecord record = DbContext.Query<ReferrerRecord>().FirstOrDefault(a => a.Remark == mallOrderParameter.No);

                if (record != null)
                {
                    mallOrderParameter.ChannelSource = record.Referrer;
                    var _temp = record.Referrer.Split('/');
                    // Splitting "x/y/z/w" on '/' gives "z" at index 2. A referrer with fewer than
                    // three segments is used whole.
                    if (_temp.Length > 2)
                    {
                        mallOrderParameter.ChannelType = _temp[2];
                    }
                    else
                    {
                        mallOrderParameter.ChannelType = record.Referrer;
                    }
                }

                MallOrderResponse mallOrderResponse = await LarkClient.PostAsync<MallOrderParameter, MallOrderResponse>("/api/notice/mallorder", mallOrderParameter);

                // Write-back happens only when the reply's OrderId parses to a positive number.
                if (mallOrderResponse != null && StringExt.ToInt32(mallOrderResponse.OrderId) > 0)
                {
                    // The order row to update is found from the reply's MallOrderId, parsed as a
                    // Guid.
                    Guid orderId = StringExt.ToGuid(mallOrderResponse.MallOrderId);
                    DbContext.Update<SalesOrder>(a => a.OrderID == orderId, a => new SalesOrder()
                    {
                        ErpID = mallOrderResponse.OrderId
                    });

                    List<MallOrderResponseItem> items1 = mallOrderResponse.Items;
                    if (!StringExt.IsListEmpty(items1))
                    {
                        items1.ForEach(a =>
                        {
                            // Reply items are matched to stored lines by UID equal to the item's
                            // No, within this order.
                            var item = DbContext.Query<SalesOrderLine>().FirstOrDefault(ax => ax.UID == a.No && ax.OrderID == order.OrderID);
                            if (String.IsNullOrEmpty(StringExt.ToStringHasNull(a.ItemCode)))
                            {
                                a.ItemCode = StringExt.ToStringHasNull(item.ItemCode);
                            }
                            // Each matched line stores the returned OrderLineID as its ErpID.
                            DbContext.Update<SalesOrderLine>(ax => ax.UID == a.No && ax.OrderID == order.OrderID, ax => new SalesOrderLine()
                            {
                                ErpID = StringExt.ToInt32(a.OrderLineID)
                            });
                        });
                    }
                }

            }
            catch (Exception ex)
            {
                // The log entry carries the exception message behind a fixed prefix.
                ExLogger.Log("同步:" + ex.Message, ex);
            }
        }
    }
}
