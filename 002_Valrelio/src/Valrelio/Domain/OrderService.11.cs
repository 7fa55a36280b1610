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
            if (afterSale.State != AfterSalesStateEnum.Pending.ToInt())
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
            afterSale.TotalAmount = (dto.Amount ?? 0) + (dto.HandlingFee ?? 0) + (dto.Freight ?? 0);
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

            await DbContext.UpdateAsync<AfterSales>(x => x.Id == id!.Value, x => new AfterSales
            {
                State = AfterSalesStateEnum.Cancel.ToInt()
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
            foreach (var bom in afterSalesBoms)
            {
                bom.Details = details.Where(x => x.AfterSalesBomId == bom.Id).ToList();
                result.Boms.Add(bom);
            }

            result.Express = DbContext.Query<Express>().Where(x => x.SourceId == afterSales.OrderId).ToList();

            result.PaymentData.PaymentsList = DbContext.Query<Payments>().Where(x => x.SourceBillID == afterSales.OrderId && x.AfterSalesID == id.Value && x.PaymentType == 2).ToList();
            result.PaymentData.TotalAmount = result.PaymentData.PaymentsList.Sum(x => x.Amount).ToDecimal();
            result.PaymentData.TotalActualAmount = result.PaymentData.PaymentsList.Sum(x => x.ActualAmount).ToDecimal();
            result.PaymentData.TotalFreight = result.PaymentData.PaymentsList.Sum(x => x.Freight).ToDecimal();
            result.PaymentData.TotalHandlingCharge = result.PaymentData.PaymentsList.Sum(x => x.HandlingCharge).ToDecimal();
            result.RefundReason = _dictService.GetDictTextByLanguage(afterSales.RefundReasonId?.ToString(), "OrderRefundReason", "Chinese");
            var user = DbContext.Query<AdminUser>().ToList();
            result.CreatorName = user.FirstOrDefault(u => u.UserID == afterSales.CreatorId)?.NickName ?? string.Empty;
            var sales = user.FirstOrDefault(x => x.UserID == afterSales.SalesId);
            result.SalesName = sales!.UserName.RemoveMailSuffix() + "(" + sales.NickName + ")";
            return result;
        }

        /// <summary>
        /// 获取售后分页列表
        /// </summary>
        public async Task<TALVARIO.DB.PageResult<AfterSales>> GetAfterSalesPageListAsync(GetAfterSalesPageListDto dto)
        {
            var pageSql = @$"select {(dto.OrderBy == "ApplyTimeDescYes" ? "top 50000" : "")} af.Id,af.OrderId,af.State,af.ApplyTypeId,af.ApplyUserId,af.CreatorId,af.RefundReasonId,af.CreatedTime,af.ModifyTime,af.AcceptorId,af.TotalAmount,af.TransitionStatus,af.ResolutionState,af.Resol𝔱ionСonsequences,af.RejectionReason,af.IsEos,af.Remark,af.Responsibility,af.RejectedCount,af.AfterSalesNo,af.SaleAccountId,af.Source,af.Methods,af.Attachments,af.PaidAmount,af.IsConfirmed,af.MemberLevel,af.SettlementDays,af.SalesId,af.CreatorId,af.CompanyId,af.CompanyName, '' as CreatorName,af.AcceptedTime,af.TestingFee,af.Amount,af.Freight,af.Testing,totalRow = count(*) over() 
from AfterSales as af left join SalesOrder as so on af.OrderId = so.OrderId 
where 1 = 1 and (af.CompanyId = @companyId or af.SalesId = @saleId OR af.AcceptorId=@acceptorId)";


            if (dto.CompanyId.HasValue)
            {
                pageSql += $@" and af.CompanyId = @companyId";
            }

            if (!dto.AfterSalesNo.IsNullOrEmpty())
            {
                pageSql += $@" and af.AfterSalesNo like @afterSalesNo";
            }
            if (!dto.OrderId.IsNullOrEmpty())
            {
                pageSql += $@" and af.OrderId = @orderId";

            }
            if (dto.State.HasValue)
            {
                pageSql += $@" and af.State in (@state)";
            }
            if (dto.ApplyTypeId.HasValue)
            {
                pageSql += $@" and af.ApplyTypeId = @ApplyTypeId";
            }
            if (dto.Source.HasValue)
            {
                pageSql += $@" and af.Source = @Source";
            }
            if (dto.CreatorId.HasValue)
            {
                pageSql += $@" and (af.CreatorId = @creatorId or af.SalesId=@creatorId)";
            }
            if (dto.NumberType == 1)
            {
                pageSql += $@" and af.AfterSalesNo in ('{string.Join("','", dto.Number.Split(',').Select(x => x.Replace("'", "''")))}')";
            }
            if (dto.NumberType == 2)
            {
                pageSql += $@" and af.OrderId in ('{string.Join("','", dto.Number.Split(',').Select(x => x.Replace("'", "''")))}')";
            }
            if (dto.TimeFilterType == AfterSalesTimeTypeEnum.ApplyDate)
            {
                pageSql += $@" and af.CreatedTime between @applyTimeStart and @applyTimeEnd";
            }

            if (dto.TimeFilterType == AfterSalesTimeTypeEnum.CompleteDate)
            {
                pageSql += $@" and af.ModifyTime between @applyTimeStart and @applyTimeEnd";
            }

            if (!dto.OrderBy.IsNullOrEmpty())
            {
                if (dto.OrderBy == "ApplyTimeDescYes")
                {
                    pageSql += $" order by af.CreatedTime desc ";
                }

                if (dto.OrderBy == "ApplyTimeDescNo")
                {
                    pageSql += $" order by af.CreatedTime asc ";
                }

                if (dto.OrderBy == "CompleteTimeDescYes")
                {
                    pageSql += $" order by af.ModifyTime desc ";
                }

                if (dto.OrderBy == "CompleteTimeDescNo")
                {
                    pageSql += $" order by af.ModifyTime asc ";
                }
            }
            else
            {
                pageSql += $" order by af.CreatedTime desc ";

            }


            var user = DbContext.Query<AdminUser>().ToList();
            var dictLineList = DbContext.Query<DictLine>().Where(x => x.FieldCode == "OrderRefundReason" || x.FieldCode == "AfterSalesTestReportSettlementFees").ToList();

            var list = await DbContext.SqlQuery<AfterSales>(pageSql, new
            {
                state = dto.State != null ? string.Join(",", dto.State) : null,
                creatorId = dto.CreatorId,
                acceptorId = dto.AcceptorId,
                customerCode = dto.CustomerCode,
                applyTimeStart = dto.ApplyTimeStart,
                applyTimeEnd = dto.ApplyTimeEnd,
                customerId = dto.CustomerId,
                ApplyTypeId = dto.ApplyTypeId,
                Source = dto.Source,
                companyId = dto.CompanyId,
                saleId = dto.SalerId,
                afterSalesNo = "%" + dto.AfterSalesNo + "%",
                orderId = dto.OrderId,
                PageNumber = dto.Page,
                PageSize = dto.Rows
            }).ToListAsync();

            foreach (var l in list)
            {
                l.CreatorName = user.FirstOrDefault(x => x.UserID == l.CreatorId)?.NickName ?? string.Empty;

                l.RefundReason = dictLineList.FirstOrDefault(x => x.FieldCode == "OrderRefundReason" && x.LineCode == l.RefundReasonId.ToString())?.Chinese ?? string.Empty;
                l.TestingChinese = dictLineList.FirstOrDefault(x => x.FieldCode == "AfterSalesTestReportSettlementFees" && x.LineCode == l.Testing.ToString())?.Chinese ?? string.Empty;
            }

            return new TALVARIO.DB.PageResult<AfterSales>
            {
                List = list,
                TotalCount = list.Select(x => x.TotalRow).FirstOrDefault(0)
            };

        }
        #endregion
    }
}
