/*
 * Builds a sales detail report with one row per sales order line. Orders are filtered first by the
 * DTO's date range and optional criteria. Their IDs are then collected and used to restrict the
 * address, order line and follow record queries. Each row carries order-level fields, the
 * salesperson name, a country name looked up from the order's address, and the order's follow
 * records. Paging applies to orders, not rows, so a page can hold more rows than Size. Export
 * skips paging entirely.
 */
using Valrelio.Entity;
using TALVARIO.DB;
using TALVARIO.Util;

namespace Valrelio.Domain
{
    public class FinancialService : AppServiceBase, IFinancialService
    {
        public async Task<PageResult<SalesDetailReportModel>> GetSalesDetailReportAsync(SalesDetailReportDto dto,
            bool isExport = false)
        {
            // Both bounds are required, and a missing one throws a Warning before any query runs.
            if (!dto.StartTime.HasValue || !dto.EndTime.HasValue)
            {
                throw new Warning("请选择开始时间和结束时间");
            }

            // The date range is inclusive at both ends.
            var orderSource = DbContext.Query<SalesOrder>()
                .Where(x => x.CreateTime >= dto.StartTime && x.CreateTime <= dto.EndTime);
            if (!dto.OrderNo.IsEmpty())
            {
                // Order number, customer name and currency match by substring, while payment
                // method, shipment method and express account below need exact equality.
                orderSource = orderSource.Where(x => x.OrderNo.Contains(dto.OrderNo));
            }

            if (!dto.CustomerName.IsEmpty())
            {
                orderSource = orderSource.Where(x => x.CompanyName.Contains(dto.CustomerName));
            }

            if (dto.SalesIds != null && dto.SalesIds.Count > 0)
            {
                orderSource = orderSource.Where(x => dto.SalesIds.Contains(x.SalerID));
            }

            if (!dto.Currency.IsEmpty())
            {
                orderSource = orderSource.Where(x => x.Currency.Contains(dto.Currency));
            }

            if (!dto.PaymentMethod.IsEmpty())
            {
                orderSource = orderSource.Where(x => x.PaymentMethod == dto.PaymentMethod);
            }

            if (!dto.ShipmentMethod.IsEmpty())
            {
                orderSource = orderSource.Where(x => x.ShipmentMethod == dto.ShipmentMethod);
            }

            if (!dto.ExpressAccount.IsEmpty())
            {
                orderSource = orderSource.Where(x => x.ExpressAccount == dto.ExpressAccount);
            }

            // The ID list is materialized here so later queries can filter on it. It is what
            // limits the addresses, order lines and follow records that get loaded.
            var orderIds = orderSource.Select(x => x.OrderID).ToList();
            var orderAddressSource = DbContext.Query<OrderAddress>().Where(x => orderIds.Contains(x.OrderID));

            if (!dto.Country.IsEmpty())
            {
                // A country filter keeps only orders whose address has that country, so orders
                // without an address drop out. orderIds is refreshed afterwards so that the line
                // and follow record queries use the narrowed set.
                var tmpOrderId = orderAddressSource.Where(x => x.Country == dto.Country).ToList().Select(x => x.OrderID)
                    .ToList();
                orderSource = orderSource.Where(x => tmpOrderId.Contains(x.OrderID));
                orderIds = await orderSource.Select(x => x.OrderID).ToListAsync();
            }

            var orderLineSource = DbContext.Query<SalesOrderLine>().Where(x => orderIds.Contains(x.OrderID));

            // All admin users are loaded once so the salesperson can be matched in memory for each
            // order.
            var adminUsers = await DbContext.Query<AdminUser>().ToListAsync();
            var followRecords = await DbContext.Query<FollowRecord>().Where(x => orderIds.Contains(x.SourceBillID))
                .ToListAsync();
            orderSource = orderSource.OrderByDesc(a => a.CreateTime);
            var orderList = orderSource.ToList();
            // Page is 1-based: Page 2 with Size 20 skips 20 orders and takes the next 20.
            // RecordCount counts orders, not report rows.
            var orders = isExport ? orderList : orderList.Skip((dto.Page - 1) * dto.Size).Take(dto.Size).ToList();
            var res = new PageResult<SalesDetailReportModel>
            {
                PageIndex = dto.Page,
                PageSize = dto.Size,
                RecordCount = orderList.Count()
            };
            // All regions are loaded once. The address's country value is matched against
            // RegionValue, and NameCN becomes the displayed country.
            var countryList = DbContext.Query<Region>().ToList();
            orders.ForEach(x =>
            {
                // This queries the database once per order. An order with no address gives null,
                // and its country name is then left empty.
                var orderAddress = orderAddressSource.FirstOrDefault(a => a.OrderID == x.OrderID);
                var countryName = orderAddress == null
                    ? null
                    : countryList.FirstOrDefault(f => f.RegionValue == orderAddress.Country)?.NameCN;
                // An order with no lines adds no rows but is still counted in RecordCount.
                var orderLines = orderLineSource.Where(a => a.OrderID == x.OrderID).ToList();
                var salesUser = adminUsers.FirstOrDefault(a => a.UserID == x.SalerID);
                // The same follow record list is attached to every row of this order.
                var tmpRecords = followRecords.Where(a => a.SourceBillID == x.OrderID).Select(o => new RecordModel()
                {
                    CreateTime = o.CreateTime.Value,
                    Remark = o.Remark
                }).ToList();
                orderLines.ForEach(o =>
                {
                    // SalesName joins user name and nickname, for example "abc(Abc)", and becomes
                    // "()" when no user matches. Missing price, amount, rate and charge values
                    // become 0.
                    res.ResultList.Add(new SalesDetailReportModel
                    {
                        Date = x.CreateTime.Value,
                        OrderNo = x.OrderNo,
                        CustomerName = x.CompanyName,
                        Country = countryName,
                        SalesName = salesUser?.UserName + "(" + salesUser?.NickName + ")",
                        PartNo = o.PartNo,
                        Qty = o.Qty,
                        UnitPrice = o.UnitPrice.GetValueOrDefault(),
                        Amount = o.Amount.GetValueOrDefault(),
                        Currency = x.Currency,
                        ExchangeRate = x.CNYExchangeRate.GetValueOrDefault(),
                        Freight = x.Freight.GetValueOrDefault(),
                        HandlingCharge = x.HandlingCharge.GetValueOrDefault(),
                        Allowance = x.Allowance.GetValueOrDefault(),
                        PaymentMethod = x.PaymentMethod,
                        ShipmentMethod = x.ShipmentMethod,
                        ExpressAccount = x.ExpressAccount,
                        SalesRemarks = x.Remark,
                        FollowRecords = tmpRecords
                    });
                });
            });
            return res;
        }
    }
}
