/*
 * Keeps a list of blocked company names as CompanyBlack rows through the inherited DbContext.
 * Callers can browse it a page at a time with an optional name filter, add a trimmed name after a
 * duplicate check, or delete rows by exact name. Rejected input raises a Warning, and success
 * returns a fixed message.
 */
using Chloe;
using Valrelio.Entity;
using TALVARIO.DB;
using System.Linq;
using TALVARIO.Util;
using System;
using TALVARIO.AutoMapper;

namespace Valrelio.Domain
{
    public  class CompanyBlackService : AppServiceBase<CompanyBlack>, ICompanyBlackService
    {
        /// <summary>
        /// 分页浏览屏蔽公司信息
        /// </summary>
        /// <returns></returns>
        public PageResult<CompanyBlack> GetCompanyBlackPageList(CompanyBlackQuery query)
        {
            IQuery<CompanyBlack> queryWrap = DbContext.Query<CompanyBlack>();
            if (!string.IsNullOrEmpty(query.CompanyName))
            {
                // Substring match, applied only when a filter is given; otherwise every row is
                // paged.
                queryWrap = queryWrap.Where(a => a.CompanyName.Contains(query.CompanyName));
            }
            // Sorting by name, descending, before paging means each page is a slice of that one
            // order.
            queryWrap = queryWrap.OrderByDesc(o => o.CompanyName);
            return queryWrap.ToPageList(query).MapTo<PageResult<CompanyBlack>>();
        }

        /// <summary>
        /// 新增屏蔽公司
        /// </summary>
        /// <returns></returns>
        public string SaveCompanyBlack(string companyName)
        {
            // Only the exact empty string stops here; any other input goes on to the trimmed
            // checks below.
            if(companyName == "")
            {
                throw new Warning("未获取到需要保存的公司名!");
            }
            // The input is trimmed before it is compared with stored names, so " Acme " counts as
            // a duplicate of a stored "Acme".
            if(DbContext.Query<CompanyBlack>().FirstOrDefault(a => companyName.Trim() == a.CompanyName) != null)
            {
                throw new Warning("公司名已存在请重新输入！");
            }
            CompanyBlack companyBlack = null;
            companyBlack = new CompanyBlack();
            companyBlack.CompanyName = companyName.Trim();
            DbContext.Insert(companyBlack);
            return "添加成功";
        }

        /// <summary>
        /// 删除屏蔽公司
        /// </summary>
        /// <returns></returns>
        public string DeleteCompanyBlack(string companyName)
        {
            if(companyName == "")
            {
                throw new Warning("未获取要删除的公司名");
            }
            // Unlike the save method, the name is not trimmed here, so " Acme " matches no stored
            // "Acme" row.
            DbContext.Delete<CompanyBlack>(a => a.CompanyName == companyName);
            return ("删除成功");
        }

    }
}
