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
            // Reading and then writing without a lock or transaction lets two concurrent callers
            // receive the same number.
            var seq = await DbContext.Query<Sequence>().FirstOrDefaultAsync(x => x.Type == type && x.Year == year);
            long res = 0;
            // The first call of a year stores 1 and returns 0; later calls return the stored value
            // and then increase it, giving 0, 1, 2 and so on.
            if (seq == null)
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
                res = seq.Value;
                seq.Value += 1;
                await DbContext.UpdateAsync(seq);
            }

            return res;
        }
    }
}
