/*
 * Stores two kinds of client-reported records through DbContext. Front-end script errors become
 * ClientSideErrorLog rows with a text level, and 3D-model clicks become E3DClickRecord rows
 * stamped with the caller's IP and server time. Each method builds one entity and inserts it with
 * no prior checks.
 */
using LogLevel = Microsoft.Extensions.Logging.LogLevel;
using System;
using System.Threading.Tasks;
using TALVARIO.Util;
using Valrelio.Entity;
using Valrelio.Entity.Dtos;
using ClientSideErrorLog = Valrelio.Entity.Models.ClientSideErrorLog;

namespace Valrelio.Domain
{
    public partial class SysMessageService
    {
        /// <summary>
        /// 记录前端js错误到ClientSideErrorLog表(LogService读取)
        /// </summary>
        public async Task AddLogClientSideError(ClientSideErrorDto dto)
        {
            // CreateTime takes the client's TimeStamp, not server time. LogLevel.Error,
            // LogLevel.None and any other value fall to the default arm and become "ERROR".
            var log = new ClientSideErrorLog
            {
                CreateTime = dto.TimeStamp,
                Level = dto.Level switch
                {
                    LogLevel.Trace => "TRACE",
                    LogLevel.Debug => "DEBUG",
                    LogLevel.Information => "INFO",
                    LogLevel.Warning => "WARN",
                    LogLevel.Critical => "FATAL",
                    _ => "ERROR"
                },
                Logger = "ClientSideErrorLog",
                Message = dto.Message,
                Exception = dto.Exception,
                Argument = dto.Argument,
                RequestUrl = dto.RequestUrl
            };
            await DbContext.InsertAsync(log);
        }

        /// <summary>
        /// 记录用户点击3D模型
        /// </summary>
        public async Task AddE3DClickRecordAsync(E3DClickRecordDto dto)
        {
            var record = new E3DClickRecord
            {
                Has3DModel = dto.Has3DModel,
                IP = IPHelper.GetTrueIP(),
                URL = dto.URL,
                CreateTime = DateTime.Now
            };
            await DbContext.InsertAsync(record);
        }
    }
}
