/*
 * Turns selected sales order lines into purchase-pending records for purchasing.
 * AddOrUpdatePlaceAsync checks the order, its chosen lines and its customer, then loads the
 * pending records already held for the order. Each selected line either refreshes its existing
 * record or produces a new record that is queued for insertion, and the line's NoticeQty is set to
 * its quantity. The order status change and the batch insert then run in a session transaction,
 * which is either committed or rolled back and reported as a warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TALVARIO.Util;

namespace Valrelio.Domain.IService
{
    public partial class ProcureService 
    {
		public async Task<string> AddOrUpdatePlaceAsync(Entity.ProcureStockDto dto)
        {
            // An order id and at least one line id are required, and each validation failure is
            // thrown as a Warning with a message for the user.
            if (!dto.OrderId.HasValue || dto.OrderBomIds.Count == 0)
            {
                throw new TALVARIO.Util.Warning($"订单Id或订单明细Id不能为空");
            }

			var order = await DbContext.Query<Entity.SalesOrder>().FirstOrDefaultAsync(x=>x.OrderID == dto.OrderId);
            if (order == null)
            {
                throw new TALVARIO.Util.Warning($"订单不存在");
            }

			// Only lines that belong to this order and are listed in the dto are loaded, so ids
			// from other orders are ignored.
			var orderToms = await DbContext.Query<Entity.SalesOrderLine>().Where(x=>x.OrderID == dto.OrderId && dto.OrderBomIds.Contains(x.OrderLineID)).ToListAsync();

            if (orderToms.Count == 0)
            {
                throw new TALVARIO.Util.Warning($"询价明细不存在或未选择");
            }
			var customer = await DbContext.Query<Entity.Company>().FirstOrDefaultAsync(x=>x.CompanyID == order.CompanyID);
            if (customer == null)
            {
                throw new TALVARIO.Util.Warning($"客户不存在");
            }

			// Every new record gets this admin user, found by a fixed nickname, as its buyer.
			var buyer = await DbContext.Query<Entity.AdminUser>().FirstOrDefaultAsync(x => x.NickName == "Morgan");

            var purchaseList = await DbContext.Query<Entity.PurchasePending>().Where(x=>x.SalesOrderId ==order.OrderID).ToListAsync();

            var salesOrderBomIds = orderToms.Select(x=>x.OrderLineID.Value).ToList();

			// Takes the first existing pending record that matches any selected line; if its state
			// is past Demand, the whole request is rejected.
			var f = purchaseList.FirstOrDefault(x=>salesOrderBomIds.Contains(x.SalesOrderBomId));

            if (f != null && f.State > Entity.PurchasePendingStateEnum.Demand.ToInt())
            {
                throw new TALVARIO.Util.Warning($"型号：{f.PartNo} 已备货无法修改");
            }


            var insertList = new List<Valrelio.Entity.PurchasePending>();
            foreach (var bom in orderToms)
            {
				// Example: if lines A and B are selected and only A is already pending, A's record
				// is refreshed from the current order and line values and updated at once, while B
				// gets a new record added to insertList.
				var exist = purchaseList.FirstOrDefault(x=>x.SalesOrderBomId == bom.OrderLineID);
                if (exist != null)
                {
                    exist.Currency = order.Currency??string.Empty;
                    exist.ExchangeRate = order.CNYExchangeRate??0;
                    exist.PartNo = bom.PartNo ?? string.Empty;
                    exist.MFG = bom.MFG ?? string.Empty;
                    exist.DateCode = bom.DateCode ?? string.Empty;
                    exist.Package = bom.Package ?? string.Empty;
                    exist.Qty = bom.Qty;
                    exist.UnitPrice = bom.UnitPrice??0;
                    exist.SalesRemark = order.Remark ?? string.Empty;
                    exist.UpdateTime = DateTime.Now;
                    await DbContext.UpdateAsync(exist);
                }
                else
                {
                    // New records start in the Demand state with the full line quantity still
                    // unpurchased. Country comes from the region whose value matches the
                    // customer's country, and is null if no region matches.
                    var place = new Entity.PurchasePending
                    {
						Id = Guid.NewGuid(),
                        State = Entity.PurchasePendingStateEnum.Demand.ToInt(),
                        SalesOrderId = order.OrderID.Value,
                        SalesOrderNo = order.OrderNo ?? string.Empty,
                        CustomerId = customer.CompanyID.Value,
                        CustomerCode = customer.CompanyCode ?? string.Empty,
                        CustomerRemark = order.CRemark ?? string.Empty,
                        Currency = order.Currency ?? string.Empty,
                        ExchangeRate = order.CNYExchangeRate??0,
                        SalesId = order.SalerID.Value,
                        SalesOrderBomId = bom.OrderLineID.Value,
                        SalesOrderBomState = Entity.PurchasePendingOrderBomStateEnum.Normal.ToInt(),
                        PartNo = bom.PartNo ?? string.Empty,
                        MFG = bom.MFG ?? string.Empty,
                        DateCode = bom.DateCode ?? string.Empty,
                        Package = bom.Package ?? string.Empty,
                        Qty = bom.Qty,
                        UnpurchaseQty = bom.Qty,
                        UnitPrice = bom.UnitPrice??0,
                        SalesRemark = order.Remark ?? string.Empty,
                        CreatorId = _CurrentUser.UserID.Value,
                        BuyerId = buyer.UserID.Value,
                        Country = DbContext.Query<Entity.Region>().FirstOrDefault(x => x.RegionValue == customer.Country)?.NameCN,

                    };


                    insertList.Add(place);
                }

				// This runs for every selected line, whether its record is new or existing.
				await DbContext.UpdateAsync<Entity.SalesOrderLine>(x => x.OrderLineID == bom.OrderLineID,
					x => new Entity.SalesOrderLine() { NoticeQty = bom.Qty });
            }

            try
            {
				// Only the order status update and the batch insert below fall inside this
				// transaction.
				DbContext.Session.BeginTransaction();

				await DbContext.UpdateAsync<Entity.SalesOrder>(
	             x => x.OrderID == dto.OrderId,
	             x => new Entity.SalesOrder() { OrderStatus = Entity.OrderEnum.OrderBomPending.ToInt() });

                if (insertList.Count > 0)
                {
                    await DbContext.InsertRangeAsync(insertList);
                }
				
				DbContext.Session.CommitTransaction();
                return $"通知成功";
            }
			catch (Exception ex)
            {
                DbContext.Session.RollbackTransaction();
                // Any failure is rethrown as a Warning that carries the original message.
                throw new TALVARIO.Util.Warning($"通知失败：{ex.Message}");
            }
            finally
            {
				// Runs on success and failure alike, ending this DbContext session.
				DbContext.Session.Dispose();
            }
           
        }
    }
}
