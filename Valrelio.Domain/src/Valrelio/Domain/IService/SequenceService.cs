using Valrelio.Entity;

namespace Valrelio.Domain.IService
{
    public class SequenceService : AppServiceBase<Sequence>, ISequenceService
    {
        /// <summary>
        /// 获取下一个序列号
        /// 
        /// 供应商编号 01
        /// </summary>
        /// <param name="sequence"></param>
        /// <returns></returns>
        public async Task<long> GetNextNumber(SequenceTypeEnum sequence)
        {
            // Numbers restart every calendar year for each sequence type.
            int type = (int)sequence;
            string year = DateTime.Now.ToString("yyyy");
            // The increment and the read are one statement, so concurrent callers, also inside a
            // transaction, queue on the row and each receive a distinct number.
            var values = await DbContext.SqlQueryAsync<long>(
                "update \"Sequence\" set \"Value\" = \"Value\" + 1 where \"Type\" = @type and \"Year\" = @year returning \"Value\" - 1",
                new { type, year });
            long res = 0;
            // The first call of a year stores 1 and returns 0; later calls return the stored value
            // and then increase it, giving 0, 1, 2 and so on.
            if (values.Count == 0)
            {
                await DbContext.InsertAsync(new Sequence
                {
                    Type = type,
                    Year = year,
                    Value = 1,
                });
            }
            else
            {
                res = values[0];
            }

            return res;
        }
    }
}
