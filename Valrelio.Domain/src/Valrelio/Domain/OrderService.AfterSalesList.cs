/*
 * Loads a page of after-sales records and fills their display fields: type description, creator
 * nickname, salesperson label and refund reason text. One user lookup serves the whole page, and
 * the refund-reason dictionary is queried at most once.
 */
using Valrelio.Entity;
using TALVARIO.Util;
using System.Linq.Expressions;

namespace Valrelio.Domain
{
    /// <summary>
    /// 销售订单服务类接口实现
    /// </summary>
    public partial class OrderService : AppServiceBase<SalesOrder>, IOrderService
    {
        /// <summary>
        /// Returns the tuple from Curd with the count passed through unchanged.
        /// </summary>
        public async Task<(List<AfterSales>, int)> GetAfterSalesList(Blurry blurry)
        {
            (List<AfterSales>, int) result = await Curd.SelectAsync<AfterSales>(blurry);
            var ids = result.Item1.Where(x => x.CreatorId != null).Select(x => x.CreatorId).Distinct().ToList();
            // Creator and sales IDs are merged, but an ID present in both lists stays duplicated.
            ids.AddRange(result.Item1.Where(x => x.SalesId != null).Select(x => x.SalesId).Distinct().ToList());
            List<AdminUser> user = await GetAdminUsersByIDs(ids);
            List<DictLine> dictLineList = new List<DictLine>();
            // Skips the dictionary query when no record has a refund reason.
            if (result.Item1.Any(x => x.RefundReasonId != null))
            {
                dictLineList = (await Curd.SelectAsync<DictLine>(x => x.DictTableName == DictTableNameEnum.sl_dict_refund_reason.ToString())).Item1;
            }
            result.Item1.ForEach(x =>
            {
                x.TypeName = x.Type.IntToEnum<AfterSalesTypeEnum>().Description();
                x.CreatorName = user.FirstOrDefault(u => u.UserID == x.CreatorId)?.NickName ?? string.Empty;
                AdminUser? g = user.FirstOrDefault(u => u.UserID == x.SalesId);
                // Unmatched salesperson gives an empty string; otherwise the UserName after
                // RemoveMailSuffix, then the nickname in parentheses.
                x.SalesName = g == null ? string.Empty : g.UserName.RemoveMailSuffix() + "(" + g.NickName + ")";
                if (x.RefundReasonId != null)
                {
                    // Matches on text, comparing DictValue with the reason ID's string form.
                    x.RefundReason = dictLineList.FirstOrDefault(o => o.DictValue == x.RefundReasonId.ToString())?.DictText ?? string.Empty;
                }
            });
            return result;
        }
    }
}
