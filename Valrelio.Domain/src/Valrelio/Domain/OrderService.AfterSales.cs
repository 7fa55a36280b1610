/*
 * Reads and changes after-sales cases on sales orders. One method edits the amounts of a case
 * still awaiting audit, one cancels a case, and one builds a case's full detail view. Each method
 * first checks the id, then loads the AfterSales row or raises a Warning before doing anything
 * else. The detail view joins BOM lines to their detail rows and adds the order's express records
 * and payment totals. It also fills in the refund reason text and the names of the creator and
 * salesperson.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.Util;

namespace Valrelio.Domain
{
    public partial class OrderService : AppServiceBase<SalesOrder>, IOrderService
    {

        #region 售后相关
        /// <summary>
        /// 修改售后金额信息
        /// </summary>
        public async Task<string> UpdateAfterSalesAsync(UpdateAfterSalesDto dto)
        {
            if (dto == null || dto.Id == null)
            {
                throw new Warning("参数错误, 售后单Id不能为空");
            }

            if (dto.RefundReasonId == null)
            {
                throw new Warning("参数错误, 退款原因不能为空");
            }

            var afterSale = await DbContext.Query<AfterSales>().FirstOrDefaultAsync(x => x.Id == dto.Id) ?? throw new Warning("售后单不存在");
            // Only cases still in the Unaudited state may be edited. Any later state is refused.
            if (afterSale.State != AfterSalesStateEnum.Unaudited.ToInt())
            {
                throw new Warning("售后单状态不允许修改");
            }
            afterSale.Remark = dto.Remark ?? string.Empty;
            afterSale.Responsibility = dto.Responsibility ?? string.Empty;
            afterSale.Freight = dto.Freight ?? 0;
            afterSale.TestingFee = dto.TestingFee ?? 0;
            afterSale.Amount = dto.Amount ?? 0;
            afterSale.DeductionAmount = dto.DeductionAmount ?? 0;
            afterSale.HandlingFee = dto.HandlingFee ?? 0;
            // TotalAmount counts only Amount, HandlingFee and Freight, each null taken as zero.
            // For example, 100 + 5 + 12 gives 117. TestingFee and DeductionAmount are stored but
            // left out of the total.
            afterSale.TotalAmount = (dto.Amount ?? 0) + (dto.HandlingFee ?? 0) + (dto.Freight ?? 0);
            // The null check at the top makes this Value read sound.
            afterSale.RefundReasonId = dto.RefundReasonId!.Value;
            await DbContext.UpdateAsync(afterSale);

            return "更新成功";

        }
        /// <summary>
        /// 取消售后
        /// </summary>
        public async Task<string> CancelAfterSalesAsync(Guid? id)
        {
            if (id == null || id == Guid.Empty)
            {
                throw new Warning("参数错误, 售后单Id不能为空");

            }
            var afterSale = await DbContext.Query<AfterSales>().FirstOrDefaultAsync(x => x.Id == id) ?? throw new Warning("售后单不存在");
            // Only Complete and AuditFailed cases are refused. Every other state, including one
            // already cancelled, passes.
            if (afterSale.State == AfterSalesStateEnum.Complete.ToInt() || afterSale.State == AfterSalesStateEnum.AuditFailed.ToInt())
            {
                throw new Warning("售后单状态不允许取消");
            }

            // This filtered update writes just the State column, leaving the rest of the loaded
            // row untouched.
            await DbContext.UpdateAsync<AfterSales>(x => x.Id == id!.Value, x => new AfterSales
            {
                State = AfterSalesStateEnum.Cancelled.ToInt()
            });

            return "售后单取消成功";
        }


        /// <summary>
        /// 获取售后详情
        /// </summary>
        public async Task<AfterSalesModel> GetAfterSalesAsync(Guid? id)
        {
            if (id == null || id == Guid.Empty)
            {
                throw new Warning("参数错误, 售后单Id不能为空");
            }

            var afterSales = await DbContext.Query<AfterSales>().FirstOrDefaultAsync(x => x.Id == id) ?? throw new Warning("售后单不存在");
            var afterSalesBoms = await DbContext.Query<AfterSalesBom>().Where(x => x.AfterSalesId == afterSales.Id).ToListAsync() ?? throw new Warning("售后清单不存在");

            var afterSalesBomIds = afterSalesBoms.Select(x => x.Id).ToList();

            var details = await DbContext.Query<AfterSalesDetail>().Where(x => x.AfterSalesId == afterSales.Id).ToListAsync() ?? throw new Warning("售后明细不存在");

            var result = new AfterSalesModel();
            afterSales.MapTo(result);
            // Each BOM gets the detail rows whose AfterSalesBomId matches it. A detail row
            // matching no BOM is not returned.
            foreach (var bom in afterSalesBoms)
            {
                bom.Details = details.Where(x => x.AfterSalesBomId == bom.Id).ToList();
                result.Boms.Add(bom);
            }

            // Express records are matched on the case's OrderId, so every shipment of the source
            // order is included.
            result.Express = DbContext.Query<Express>().Where(x => x.SourceId == afterSales.OrderId).ToList();

            // Only payments of PaymentType 2 that belong to both this order and this case are
            // summed. With no matches, every total is zero.
            result.PaymentData.PaymentsList = DbContext.Query<Payments>().Where(x => x.SourceBillID == afterSales.OrderId && x.AfterSalesID == id.Value && x.PaymentType == 2).ToList();
            result.PaymentData.TotalAmount = result.PaymentData.PaymentsList.Sum(x => x.Amount).ToDecimal();
            result.PaymentData.TotalActualAmount = result.PaymentData.PaymentsList.Sum(x => x.ActualAmount).ToDecimal();
            result.PaymentData.TotalFreight = result.PaymentData.PaymentsList.Sum(x => x.Freight).ToDecimal();
            result.PaymentData.TotalHandlingCharge = result.PaymentData.PaymentsList.Sum(x => x.HandlingCharge).ToDecimal();
            result.RefundReason = _dictService.GetDictTextByLanguage(afterSales.RefundReasonId?.ToString(), "OrderRefundReason", "Chinese");
            // All admin users are loaded once and matched in memory. A creator or salesperson with
            // no match gets an empty name.
            var user = DbContext.Query<AdminUser>().ToList();
            result.CreatorName = user.FirstOrDefault(u => u.UserID == afterSales.CreatorId)?.NickName ?? string.Empty;
            var sales = user.FirstOrDefault(x => x.UserID == afterSales.SalesId);
            // The sales name is the user name with its mail suffix removed, followed by the
            // nickname in parentheses.
            result.SalesName = sales == null ? string.Empty : sales.UserName.RemoveMailSuffix() + "(" + sales.NickName + ")";
            return result;
        }

        #endregion
    }
}
