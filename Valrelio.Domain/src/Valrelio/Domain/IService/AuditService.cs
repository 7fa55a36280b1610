/*
 * Processes audit records. AuditAsync lets the assigned auditor or an administrator move a pending
 * record to a new state; it runs the SQL text stored on the record for a pass or a reject, and
 * writes an AuditLog row, all in one transaction. AntiAuditAsync lets only administrators reverse
 * a passed or rejected record by running its stored reversal SQL, with extra checks for after-sale
 * records. GetByIdAsync and GetPageListAsync read records and fill in display names. The listing
 * limits non-administrators to records where they are auditor or executor.
 */
using Chloe;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Valrelio.Entity.Models;
using TALVARIO.Log;

namespace Valrelio.Domain.IService
{
    /// <summary>
    /// 审核服务
    /// </summary>
    public class AuditService : AppServiceBase, IAuditService
    {
        /// <summary>
        /// 用户服务
        /// </summary>
        public UserService _userService { get; set; }

        /// <summary>
        /// 审核
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<string> AuditAsync(AuditDto dto)
        {
            // A null dto and a null Id both fail here, through the null-conditional access.
            if (dto?.Id == null)
                throw new Warning("参数错误, Id不能为空");

            // Only records still in the pending state match, so a decided record cannot be audited
            // again. A missing record and a non-pending one give the same warning.
            Audit audit = await DbContext.Query<Audit>().FirstOrDefaultAsync(x => x.Id == dto.Id.Value && x.State == AuditStateEnum.待处理.ToInt()) ??
                throw new Warning("审核单据不存在或状态错误");

            // Administrator means IsAdmin is true and UserType is SuperAdmin or Admin. Any other
            // user must be the record's AuditorId.
            if (!(_CurrentUser.IsAdmin.ToBooleanHasNull() && (_CurrentUser.UserType == UserType.SuperAdmin || _CurrentUser.UserType == UserType.Admin)) && audit.AuditorId != _CurrentUser.UserID.Value)
                throw new Warning("只能审核自己的单据");

            audit.ExecutorId = _CurrentUser.UserID.Value;
            audit.ExecutorName = _CurrentUser.NickName;
            // dto.State is stored as its int value without a pass/reject check. For any other
            // state both SQL branches are skipped, but the update and the log still happen.
            audit.State = dto.State.ToInt();
            audit.UpdateTime = DateTime.Now;

            // ProcessResult holds the description text of the chosen state, not its number.
            AuditLog log = new AuditLog
            {
                Id = Guid.NewGuid(),
                AuditId = audit.Id,
                UserId = _CurrentUser.UserID.Value,
                UserName = _CurrentUser.UserName,
                ProcessResult = dto.State.Description(),
                Remark = dto.Remark,
                CreateTime = DateTime.Now
            };
            // The update, the outcome SQL and the log insert commit together or roll back
            // together.
            DbContext.Session.BeginTransaction();
            try
            {
                await DbContext.UpdateAsync(audit);

                // 执行对应业务逻辑
                if (dto.State == AuditStateEnum.审核通过 && !audit.PassExecute.IsEmpty())
                    await DbContext.SqlQueryAsync<bool>(audit.PassExecute, String.Empty);
                // Each stored SQL string runs with an empty parameter argument, and is skipped
                // when empty.
                if (dto.State == AuditStateEnum.审核驳回 && !audit.RejectExecute.IsEmpty())
                    await DbContext.SqlQueryAsync<bool>(audit.RejectExecute, String.Empty);

                await DbContext.InsertAsync(log);
                DbContext.Session.CommitTransaction();
                return "审核成功";
            }
            catch (Exception e)
            {
                // Any failure rolls back, is logged with the full exception, and reaches the
                // caller as a Warning carrying only the message.
                DbContext.Session.RollbackTransaction();
                ExLogger.Log($"审核失败：\r\n {e}");
                throw new Warning(e.Message);
            }
            finally
            {
                // The session is disposed on both the success and the failure path.
                DbContext.Session.Dispose();
            }
        }

        /// <summary>
        /// 反审核
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<string> AntiAuditAsync(Guid? id)
        {
            if (id.IsEmpty())
                throw new Warning("参数错误, Id不能为空");

            // Unlike AuditAsync, a record in any state loads here; the state is checked next.
            Audit audit = await DbContext.Query<Audit>().FirstOrDefaultAsync(x => x.Id == id.Value) ??
                throw new Warning("审核单据不存在");


            if (audit.State != AuditStateEnum.审核通过.ToInt() && audit.State != AuditStateEnum.审核驳回.ToInt())
                throw new Warning("审核通过或驳回才能反审核");

            if (!(_CurrentUser.IsAdmin.ToBooleanHasNull() && (_CurrentUser.UserType == UserType.SuperAdmin || _CurrentUser.UserType == UserType.Admin)))
                throw new Warning("无反审核权限");

            // Only after-sale records get extra checks; every other type goes straight to the
            // reversal SQL.
            switch (audit.Type.IntToEnum<AuditTypeEnum>())
            {
                case AuditTypeEnum.AfterSale:
                    AfterSales sales = await DbContext.Query<AfterSales>().FirstOrDefaultAsync(x => x.Id == audit.SourceId);
                    if (sales == null)
                        throw new Warning("售后单据不存在");
                    if (sales.RefundState == AfterSalesRefundStateEnum.Finish.ToInt())
                        throw new Warning("售后单已退款, 无法反审核");
                    // Reversal is blocked once the inbound state is past UnStored.
                    if (sales.InboundState > AfterSalesInboundStateEnum.UnStored.ToInt())
                        throw new Warning("售后单已入库, 无法反审核");
                    break;
                default: break;
            }

            // The reversal SQL chosen matches the current state. The Audit row itself is not
            // updated in this method, and no transaction is opened.
            if (audit.State == AuditStateEnum.审核通过.ToInt())
                await DbContext.SqlQueryAsync<bool>(audit.AntiPassExecute, String.Empty);
            if (audit.State == AuditStateEnum.审核驳回.ToInt())
                await DbContext.SqlQueryAsync<bool>(audit.AntiRejectExecute, String.Empty);
            return "执行成功";
        }

        /// <summary>
        /// 根据id获取单据
        /// </summary>
        /// <returns></returns>
        public async Task<Audit> GetByIdAsync(Guid? id)
        {
            Audit audit = await DbContext.Query<Audit>().FirstOrDefaultAsync(x => x.Id == id) ??
                throw new Warning("审核单据不存在");
            // Null when _userService finds no admin user for CreatorId.
            audit.CreatorName = _userService.GetAdminUser(audit.CreatorId)?.NickName;
            return audit;
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task<PageResult<AuditModel>> GetPageListAsync(GetAuditPageListDto dto)
        {
            var query = DbContext.Query<Audit>();
            bool isAdmin = _CurrentUser.IsAdmin.ToBooleanHasNull() && (_CurrentUser.UserType == UserType.SuperAdmin || _CurrentUser.UserType == UserType.Admin);
            // Non-administrators see only records where they are the auditor or the executor.
            if (!isAdmin)
                query = query.Where(x => x.AuditorId == _CurrentUser.UserID.Value || x.ExecutorId == _CurrentUser.UserID.Value);
            // A null list means no filter on that field.
            if (dto.StateList != null)
                query = query.Where(x => dto.StateList.Contains(x.State));
            if (dto.TypeList != null)
                query = query.Where(x => dto.TypeList.Contains(x.Type));
            if (dto.AuditorId.HasValue)
                query = query.Where(x => x.AuditorId == dto.AuditorId.Value);
            if (!dto.ExecutorId.IsEmpty())
                query = query.Where(x => x.ExecutorId == dto.ExecutorId);

            // All matching rows are loaded, newest first, and paged in memory. For example, Page 3
            // with Size 10 skips 20 rows and takes up to 10.
            var sourceData = await query.OrderByDesc(x => x.CreateTime).ToListAsync();
            var pagedData = sourceData.Skip((dto.Page - 1) * dto.Size).Take(dto.Size).ToList();

            List<AuditModel> pagedSource = new List<AuditModel>();
            pagedData.MapTo(pagedSource);

            // All roles and users are loaded once, so names can be looked up per row without
            // further queries.
            var roles = await DbContext.Query<Role>().ToListAsync(); //基础权限角色

            List<AdminUser> allUsers = await DbContext.Query<AdminUser>().ToListAsync();

            pagedSource.ForEach(x =>
            {
                x.TypeName = x.Type.IntToEnum<AuditTypeEnum>().Description();
                x.ExecutorName = allUsers.FirstOrDefault(o => o.UserID == x.ExecutorId)?.NickName;
                x.CreatorName = allUsers.FirstOrDefault(o => o.UserID == x.CreatorId)?.NickName;
                // Administrators see a fixed label whatever the row's RoleId is.
                x.RoleName = isAdmin ? "超级管理员" : roles.FirstOrDefault(o => o.RoleID == x.RoleId)?.RoleName;
            });

            // RecordCount is the filtered total before paging, not the page length.
            return new PageResult<AuditModel>
            {
                PageIndex = dto.Page,
                PageSize = dto.Size,
                RecordCount = sourceData.Count,
                ResultList = pagedSource
            };
        }
    }
}
