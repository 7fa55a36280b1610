/*
 * Builds the paged, filtered list of logged bad requests and loads a single record by ID. The list
 * starts from a Chloe query over BadRequestInfo and adds one Where clause for each filter field
 * the caller filled in. It then orders the rows newest first, pages them and maps the result. The
 * detail lookup rejects negative IDs and turns a missing row into a Warning.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

using Chloe;
using Valrelio.Entity;
using TALVARIO.DB;
using TALVARIO.Redis;
using TALVARIO.Util;
using TALVARIO.Mapper;
using TALVARIO.Log;
using TALVARIO.AutoMapper;

namespace Valrelio.Domain
{
	/// <summary>
	/// 错误请求信息业务类
	/// </summary>
	public class BadRequestInfoService : AppServiceBase<BadRequestInfo>, IBadRequestInfoService
	{
		#region 查询列表
		/// <summary>
		/// 获取错误请求信息分页列表
		/// </summary>
		/// <param name="query">查询条件请求实体参数模型</param>
		/// <returns>错误请求信息分页列表</returns>
		public PageResult<BadRequestInfo> GetBadRequestInfoPageList(BadRequestInfoQuery query)
		{
			var output = DbContext.Query<BadRequestInfo>(); //多表关联参考：https://github.com/shuxinqin/Chloe/wiki
			// The request-type filter applies only when the converted value is positive; otherwise
			// rows of every type are returned.
			if (query.RequestType.ToInt32() > 0)
			{
				output = output.Where(a => (int)a.RequestType == ((int)Enum.ToObject(typeof(HttpRouteEnum), query.RequestType)));
			}
			if (!string.IsNullOrEmpty(query.IP))
			{
				// Text filters are substring matches, so an IP filter of "10.0" matches any stored
				// address that contains it.
				output = output.Where(a => a.IP.Contains(query.IP));
			}
			if (!string.IsNullOrEmpty(query.Email))
			{
				output = output.Where(a => a.Email.Contains(query.Email));
			}
			if (!string.IsNullOrEmpty(query.RequestUrl))
			{
				output = output.Where(a => a.RequestUrl.Contains(query.RequestUrl));
			}
			if (!string.IsNullOrEmpty(query.RequestParams))
			{
				output = output.Where(a => a.RequestParams.Contains(query.RequestParams));
			}
			if (query.StartTime != null)
			{
				// Both time bounds are inclusive, and either can be set alone to leave that end of
				// the range open.
				output = output.Where(a => a.CreateTime >= query.StartTime);
			}			
			if (query.EndTime != null)
			{
				output = output.Where(a => a.CreateTime <= query.EndTime);
			}			
			output = output.OrderByDesc(a => a.CreateTime);
			return output.ToPageList(query).MapTo<PageResult<BadRequestInfo>>();
		}
		#endregion

		#region 获取抽象对象
		/// <summary>
		/// 获取错误请求信息详情
		/// </summary>
		/// <param name="id">错误请求信息id</param>
		/// <returns>错误请求信息详情</returns>
		public BadRequestInfo GetBadRequestInfo(int? id)
		{
			if (id.ToInt32() < 0)
			{
				throw new Warning("未获取要查询的单据错误请求信息详情");
			}
			var query = DbContext.Query<BadRequestInfo>(); //where 1=1			
			var badRequestInfo = query.FirstOrDefault(a => a.ID == id);
			if (badRequestInfo == null)
			{
				throw new Warning("未查询到记录");
			}
			return badRequestInfo;
		}
		#endregion
	}
}
