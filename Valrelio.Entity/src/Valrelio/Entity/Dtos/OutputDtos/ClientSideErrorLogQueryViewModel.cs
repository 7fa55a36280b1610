using AutoMapper.Configuration.Annotations;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity.Dtos.OutputDtos
{
    /// <summary>
    /// Filter fields are null when not supplied. Paging comes from BaseQuery.
    /// </summary>
    public class ClientSideErrorLogQueryViewModel : BaseQuery
    {
        /// <summary> 消息 / </summary>
        public string Message { get; set; }

        /// <summary> 参数 / </summary>
        public string Argument { get; set; }

        /// <summary> 请求路径 / </summary>
        public string RequestUrl { get; set; }

        /// <summary> 级别 / </summary>
        public string Level { get; set; }
    }
}
