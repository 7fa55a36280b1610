/*
 * Contract for recording an HTTP request, given as an HttpRequestDto, as an asynchronous task.
 */
using TALVARIO.DB.Utils;
using Valrelio.Entity;
using TALVARIO.Util;
using Chloe;
using TALVARIO.DB;
using System.Threading.Tasks;

namespace Valrelio.Domain.IService
{
    public interface IHttpHandlerService : IAppService
    {
        Task AddHttpRequest(HttpRequestDto dto);
    }
}
