/*
 * Copies the fields of an incoming HTTP request DTO into a new IPRequestRecord and inserts it.
 * Also reads a Setting row from the database.
 */
using Valrelio.Entity;
using System.Threading.Tasks;

namespace Valrelio.Domain.IService
{
    public class HttpHandlerService : AppServiceBase<IPRequestRecord>, IHttpHandlerService
    {
        public async Task AddHttpRequest(HttpRequestDto dto)
        {
            var res = new IPRequestRecord()
            {
                IP = dto.IP,
                Port = dto.Port,
                UserAgent = dto.UserAgent,
                RequestUrl = dto.RequestUrl,
                RequestParams = dto.RequestParams,
                RequestTimes = dto.RequestTimes
            };
            await DbContext.InsertAsync(res);
        }

        public async Task<Setting> GetSettings()
        {
            // No ordering is applied, so the query returns whichever row comes first.
            return await DbContext.Query<Setting>().FirstOrDefaultAsync();
        }
    }
}
