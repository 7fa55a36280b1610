/*
 * Manages manufacturer records through the DbContext inherited from AppServiceBase. It offers a
 * paged search, a lookup by ID, save, single and batch delete, and an import from an uploaded
 * Excel sheet. Save and import both match rows on MFG, so an existing row with that MFG is tracked
 * and updated rather than inserted again. Failed preconditions are raised as Warning exceptions,
 * and successful writes return a fixed message string.
 */
using Chloe;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valrelio.Domain
{

	/// <summary>
	/// 制造厂表服务实现类
	/// </summary>
	public class TManufacturerService : AppServiceBase, ITManufacturerService
	{
		#region 基础CRUD
		/// <summary>
		/// 查询制造厂表分页数据
		/// </summary>
		/// <param name="query">查询条件</param>
		/// <returns></returns>
		public PageResult<TManufacturer> GetTManufacturerPageList(TManufacturerQuery query)
		{
			IQuery<TManufacturer> tManufacturerQuery = DbContext.Query<TManufacturer>();

			// When the MFG filter is empty, the query is left unfiltered and every record is
			// paged.
			if (query.MFG.IsNotEmpty())
				tManufacturerQuery = tManufacturerQuery.Where(a => a.MFG.Contains(query.MFG));
			
			tManufacturerQuery = tManufacturerQuery.OrderBy(a => a.MFG);

			return tManufacturerQuery.ToPageList(query, false).MapTo<PageResult<TManufacturer>>();
		}

		/// <summary>
		/// 获取单条制造厂表记录
		/// </summary>
		/// <param name="id">制造厂表主键ID</param>
		/// <returns></returns>
		public TManufacturer GetTManufacturer(int? id)
		{
			if(id is null)
				throw new Warning("未获取记录ID");

			// A null ID and a missing row both raise Warning, so callers never receive null.
			var model = DbContext.Query<TManufacturer>().FirstOrDefault(a => a.ID == id);
			if (model is null)
				throw new Warning("未查询到记录");
			return model;
		}

		/// <summary>
		/// 保存制造厂表记录
		/// </summary>
		/// <param name="model">制造厂表实体</param>
		/// <returns></returns>
		public string SaveTManufacturer(int? id,TManufacturerInputDto model)
		{
			TManufacturer entity = null;

			SQLAction sql = SQLAction.Insert;
			if (id.ToGuid() != Guid.Empty)
			{
				entity = DbContext.Query<TManufacturer>().FirstOrDefault(p => p.ID == id);
				if (entity is null)
					throw new Warning("未查询到当前记录");
				// The entity is tracked before any field changes, so the timestamp and the values
				// mapped later count as changes for the update.
				DbContext.TrackEntity(entity);
				entity.UpdateTime = DateTime.Now;
				sql = SQLAction.Update;
			}
			else
			{
				// Without an id, an existing row with the same MFG is reused and updated instead
				// of getting a second row inserted.
				if(DbContext.Query<TManufacturer>().FirstOrDefault(s=>s.MFG == model.MFG) is not null)
				{
					entity = DbContext.Query<TManufacturer>().FirstOrDefault(p => p.MFG == model.MFG);
					DbContext.TrackEntity(entity);
					entity.UpdateTime = DateTime.Now;
					sql = SQLAction.Update;
				}
				else
				{
					entity = new TManufacturer
					{
						CreateTime = DateTime.Now,
					};
				}
			}
			// The input values are copied onto whichever entity was chosen, whether it is new or
			// tracked.
			model.MapTo(entity);

			if (sql is SQLAction.Insert)
				entity = DbContext.Insert(entity);

			else
				DbContext.Update(entity);
			return "保存成功";
		}

		/// <summary>
		/// 删除制造厂表记录
		/// <param name="id">制造厂表主键ID</param>
		/// <returns></returns>
		/// </summary>
		public string DeleteTManufacturer(int? id)
		{
			if (id is null)
				throw new Warning("未获取要删除的记录ID");

			// An ID that matches no row deletes nothing and still returns the success message.
			DbContext.Delete<TManufacturer>(a => a.ID == id);

			return "删除成功";
		}

		/// <summary>
		/// 批量删除制造厂表记录
		/// <param name="ids">制造厂表主键ID数组</param>
		/// <returns></returns>
		/// </summary>
		public string BatchDeleteTManufacturer(int?[] ids)
		{
			if (ids.IsListEmpty())
				throw new Warning("未获取要删除的记录ID");

			DbContext.Delete<TManufacturer>(a => ids.Contains((int?)a.ID));

			return "删除成功";
		}

		/// <summary>
		/// 批量导入制造厂表记录
		/// </summary>
		public string BatchImportTManufacturer()
		{
			List<TManufacturer> oldList;//原数据
			List<TManufacturer> newList;//新数据
			TManufacturerUpdateIDto model = new();
			model.Type = HttpContextBase.Current.Request.Form["Type"];
			// Type is validated before it is converted, and that one integer is stamped on every
			// imported row.
			model.Validate();
			int typeInt = Convert.ToInt32(model.Type);

			var files = HttpContextBase.Current.Request.Form.Files;
			// Only the first uploaded file is read, and with no file the method reports success
			// without changing anything.
			var file = files.Count > 0 ? files[0] : null;

			if (file is not null)
			{
				var list = ExcelService.ParseExcelToList<TManufacturer>(file.OpenReadStream(), "Sheet1");
				oldList = DbContext.Query<TManufacturer>().ToList();
				newList = new List<TManufacturer>();
				list.ForEach(a =>
				{
					// Sheet rows are matched in memory against rows loaded once. For a matching
					// MFG, only Type and UpdateTime change, and the other sheet columns are
					// ignored.
					var old = oldList.FirstOrDefault(b => b.MFG == a.MFG);
					if (old is not null)
					{
						DbContext.TrackEntity(old);
						old.Type = typeInt;
						old.UpdateTime = DateTime.Now;
						DbContext.Update(old);
					}
					else
					{
						a.CreateTime = DateTime.Now;
						a.Type = typeInt;
						newList.Add(a);
					}

				});
				// New rows are inserted together after the loop, while matched rows were updated
				// one by one inside it.
				if (!newList.IsListEmpty())
					DbContext.InsertRange(newList);
			}

			return "导入成功";
		}

		#endregion


	}
}
