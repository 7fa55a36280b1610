/*
 * Maintains the session blacklist in the database and keeps its Redis copy in step. Listing and
 * detail reads go straight to the database. Each successful save or delete ends by calling
 * redisService.CacheBlackSession(true), so the cached list is reloaded after every change. Session
 * values are kept unique: an insert refuses a session already stored, and an update refuses a
 * session held by any other row.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

using Chloe;
using Valrelio.Entity;
using TALVARIO.DB;
using TALVARIO.Redis;
using TALVARIO.Util;
using TALVARIO.AutoMapper;

namespace Valrelio.Domain
{
	/// <summary>
	/// 黑名单Sessioin业务类
	/// </summary>
	public class BlackSessionService : AppServiceBase<BlackSession>, IBlackSessionService
	{
		#region redis
		/// <summary>
		/// Assigned from outside the class; it must be set before SaveBlackSession or
		/// DeleteBlackSession runs, because both call it after writing.
		/// </summary>
		public RedisService redisService { get; set; }
		#endregion

		#region 查询列表
		/// <summary>
		/// 获取黑名单Sessioin分页列表
		/// </summary>
		/// <param name="query">查询条件请求实体参数模型</param>
		/// <returns>黑名单Sessioin分页列表</returns>
		public PageResult<BlackSession> GetPageList(BlackSessionQuery query)
		{
			var output = DbContext.Query<BlackSession>(); //多表关联参考：https://github.com/shuxinqin/Chloe/wiki
			if (!string.IsNullOrEmpty(query.Session))
			{
				output = output.Where(a => a.Session.Contains(query.Session));
			}
			output = output.OrderByDesc(a => a.CreateTime);
			return output.ToPageList(query).MapTo<PageResult<BlackSession>>();
		}
		#endregion


		#region 获取抽象对象
		/// <summary>
		/// 获取黑名单Sessioin详情
		/// </summary>
		/// <param name="id">黑名单Sessioinid</param>
		/// <returns>黑名单Sessioin详情</returns>
		public BlackSession GetBlackSession(Guid? id)
		{
			if (id.ToGuid() == Guid.Empty)
			{
				throw new Warning("未获取要查询的会话详情");
			}
			var query = DbContext.Query<BlackSession>(); //where 1=1			
			var blackSession = query.FirstOrDefault(a => a.ID == id);
			if (blackSession == null)
			{
				throw new Warning("未查询到记录");
			}
			return blackSession;
		}
		#endregion


		#region 保存
		/// <summary>
		/// 保存黑名单Sessioin
		/// </summary>
		/// <param name="id">黑名单Sessioinid</param>
		/// <param name="model">黑名单Sessioin模型</param>
		/// <returns>返回保存成功/失败</returns>
		public string SaveBlackSession(Guid? id, BlackSessionInputDto model)
		{
			model.Validate();
			BlackSession output = null;
			var sqlAction = SQLAction.Insert;
			// A non-empty ID means update: the row must exist, and the duplicate check excludes
			// the row itself, so saving a record with its own unchanged session does not fail.
			if (id.ToGuid() != Guid.Empty)
			{
				output = DbContext.Query<BlackSession>().FirstOrDefault(p => p.ID == id);
				if (output == null)
				{
					throw new Warning("未查询到当前记录");
				}
				//判断Session修改是否重复
				if (DbContext.Query<BlackSession>().FirstOrDefault(s => s.Session == model.Session && s.ID != id) != null)
				{
					throw new Warning("当前会话已存在,请重新输入");
				}
				// Tracking the loaded entity before the mapping lets Chloe's Update compare it
				// with its loaded state and write only the columns that changed.
				DbContext.TrackEntity(output);//开启更新跟踪
				sqlAction = SQLAction.Update;
			}
			else
			{
				if (DbContext.Query<BlackSession>().FirstOrDefault(s => s.Session == model.Session) != null)
				{
					throw new Warning("当前会话已存在,请重新输入");
				}
				output = new BlackSession();
				output.ID = Guid.NewGuid();
				output.Session = model.Session;
				output.CreateTime = DateTime.Now;
			}
			// Runs on both paths, after the insert-only defaults, so the model's fields are copied
			// onto either the tracked row or the new entity.
			model.MapTo(output);//实体对应赋值
			if (sqlAction == SQLAction.Insert)
			{
				output = DbContext.Insert(output);
			}
			else
			{
				DbContext.Update(output);
			}	
			redisService.CacheBlackSession(true);
			return "保存成功";
		}
		#endregion

		#region 删除
		/// <summary>
		/// 删除黑名单Sessioin
		/// </summary>
		/// <param name="id">黑名单Sessioinid</param>
		/// <returns>返回删除成功/失败</returns>
		public string DeleteBlackSession(Guid? id)
		{
			if (id.ToGuid() == Guid.Empty)
			{
				throw new Warning("未获取要删除的记录ID");
			}
			// An ID that matches no row still leads to a cache refresh and the success text.
			DbContext.Delete<BlackSession>(a => a.ID == id);
			redisService.CacheBlackSession(true);
			return "删除成功";
		}
		#endregion
	}
}
