/*
 * Writes and reads the change history of a requirement. AddLogAsync stores a ChangeLog as JSON in
 * an RFQChangeLog row keyed by the requirement id. GetOperateLog pages the rows for one SourceID,
 * newest first, into a PageResult.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;

namespace Valrelio.Domain
{
    public partial class RFQService : AppServiceBase, IRFQService
    {
        /// <summary>
        /// 记录需求单变更日志，操作人记为 "NickName(UserName)"
        /// </summary>
        private async Task AddLogAsync(Guid bmid, ChangeLog log)
        {
            // Operator joins the current user's two names, for example NickName "N" and UserName
            // "u1" give "N(u1)".
            var logEntry = new RFQChangeLog
            {
                SourceID = bmid,
                Operator = $"{_CurrentUser.NickName}({_CurrentUser.UserName})",
                LogData = log.ToJsonString()
            };
            await DbContext.InsertAsync(logEntry);
        }

        //需求单操作记录
        public PageResult<RFQChangeLog> GetOperateLog(OperateLogDto dto)
        {
            var query = DbContext.Query<RFQChangeLog>().Where(x => x.SourceID == dto.SourceID).OrderByDesc(a => a.CreateTime).ToPageList(dto, false);

            // The paged list is copied into a new PageResult through MapTo rather than returned as
            // it is.
            PageResult<RFQChangeLog> result = new PageResult<RFQChangeLog>();
            query.MapTo(result);
            return result;
        }
    }
}
