/*
 * Manages redirect entries made of a link type, a custom name and a redirect target name, keyed by
 * a Guid ID. Each entry is meant to have a unique pair of type and custom name: the single save
 * checks for duplicates, and the batch import matches each sheet row against stored rows by that
 * pair. Paging, single lookup, save and delete work on one row at a time; the Excel import reads
 * its type and file from the current HTTP form and writes all new rows in one insert.
 */
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System.Linq;
using System;
using Valrelio.Entity.Dtos.InputDtos;
using System.Collections.Generic;

namespace Valrelio.Domain
{
    public class RedirectUrlService : AppServiceBase, IRedirectUrlService
    {
        /// <summary>
        /// 获取跳转链接列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<RedirectUrl> GetRedirectUrlPageList(RedirectUrlQuery query)
        {
            var exp = DbContext.Query<RedirectUrl>();

            #region 条件
            //中文名称
            if (query.CustomName.IsNotEmpty())
            {
                // IsNotEmpty guards each text filter, and the filter is a substring match.
                exp = exp.Where(a => a.CustomName.Contains(query.CustomName));
            }

            //中文名称（重定向）
            if (query.RedirectCustomName.IsNotEmpty())
            {
                exp = exp.Where(a => a.RedirectCustomName.Contains(query.RedirectCustomName));
            }

            //链接类型
            if(query.Type.ToInt32() > 0)
            {
                // The type filter applies only when it converts to a positive number.
                exp = exp.Where(a => a.Type == query.Type);
            }
            #endregion

            //创建时间倒排
            exp = exp.OrderByDesc(a => a.CreateTime);

            // Pages the sorted query with the paging data in query and maps the result into a
            // PageResult<RedirectUrl>.
            return exp.ToPageList(query).MapTo<PageResult<RedirectUrl>>();
        }

        /// <summary>
        /// 获取详情
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public RedirectUrl GetRedirectUrl(Guid? id)
        {
            // A null id and Guid.Empty are both rejected, since ToGuid is checked against
            // Guid.Empty.
            if (id.ToGuid() == Guid.Empty)
                throw new Warning("未获取记录ID");

            var model = DbContext.Query<RedirectUrl>().FirstOrDefault(a => a.ID == id);

            if (model == null)
                throw new Warning("未查询到记录");

            return model;
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public string SaveRedirectUrl(RedirectUrl model)
        {
            RedirectUrl dbModel = null;

            //编辑
            if (model.ID.ToGuid() != Guid.Empty)
            {
                // A non-empty ID means an edit, and the row must already exist.
                dbModel = DbContext.Query<RedirectUrl>().FirstOrDefault(p => p.ID == model.ID);

                if (dbModel == null)
                    throw new Warning("未查询到当前记录");

                //类型或自定义名不同，需要做重复性验证
                if(dbModel.Type != model.Type || dbModel.CustomName != model.CustomName)
                {
                    // The duplicate check runs only when Type or CustomName changes, so saving a
                    // row with its pair unchanged does not find itself; renaming type 1 "home" to
                    // "news" fails if type 1 "news" exists.
                    if (DbContext.Query<RedirectUrl>().FirstOrDefault(s => s.Type == model.Type && s.CustomName == model.CustomName) != null)
                        throw new Warning("同类型的自定义名已存在,请重新输入");
                }

                // ID and CreateTime are left as stored, and only the three editable fields are
                // copied.
                DbContext.TrackEntity(dbModel);
                dbModel.Type = model.Type;
                dbModel.CustomName = model.CustomName;
                dbModel.RedirectCustomName = model.RedirectCustomName;
                DbContext.Update(dbModel);
            }
            //添加
            else
            {
                // New entries must not reuse an existing pair of type and custom name.
                if (DbContext.Query<RedirectUrl>().FirstOrDefault(s => s.Type == model.Type && s.CustomName == model.CustomName) != null)
                    throw new Warning("同类型的自定义名已存在,请重新输入");

                dbModel = new RedirectUrl();
                dbModel.ID = Guid.NewGuid();
                dbModel.CreateTime = DateTime.Now;
                dbModel.Type = model.Type;
                dbModel.CustomName = model.CustomName;
                dbModel.RedirectCustomName = model.RedirectCustomName;
                DbContext.Insert(dbModel);
            }

            return "保存成功";
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string DeleteRedirectUrl(Guid? id)
        {
            if (id.ToGuid() == Guid.Empty)
                throw new Warning("未获取要删除的记录ID");

            DbContext.Delete<RedirectUrl>(a => a.ID == id);

            return "删除成功";
        }

        /// <summary>
        /// 批量导入
        /// </summary>
        /// <returns></returns>
        public string BatchImportRedirectUrl()
        {
            RedirectUrlUpdateIDto dto = new RedirectUrlUpdateIDto();
            // The type comes from the form, not from the sheet, and applies to every imported row.
            dto.Type = HttpContextBase.Current.Request.Form["Type"];
            dto.Validate();
            int typeInt = Convert.ToInt32(dto.Type);

            // Only the first uploaded file is read; without a file nothing is imported and success
            // is still returned.
            var file = HttpContextBase.Current.Request.Form.Files.Count > 0 ? HttpContextBase.Current.Request.Form.Files[0] : null;
            if (file != null)
            {
                var excelList = new List<RedirectUrl>();
                excelList = ExcelService.ParseExcelToList<RedirectUrl>(file.OpenReadStream());

                //取原数据
                var oldList = DbContext.Query<RedirectUrl>().ToList();

                //重复并更新数据集合
                var newList = new List<RedirectUrl>();

                // Matches are checked against rows loaded before the loop, so each existing row is
                // updated in place as the sheet is read.
                excelList.ForEach(a =>
                {
                    // An existing row matches on CustomName and the chosen type; its
                    // RedirectCustomName is taken from the sheet.
                    var model = oldList.FirstOrDefault(b => b.CustomName == a.CustomName && b.Type == typeInt);
                    if (model != null)
                    {
                        DbContext.TrackEntity(model);
                        model.Type = typeInt;
                        model.RedirectCustomName = a.RedirectCustomName;
                        DbContext.Update(model);
                    }
                    else
                    {
                        // Sheet rows with no match get a new ID, the current time and the form
                        // type, and are inserted together; a name repeated inside one sheet is
                        // inserted once, keeping the later redirect target.
                        var pending = newList.FirstOrDefault(b => b.CustomName == a.CustomName);
                        if (pending != null)
                        {
                            pending.RedirectCustomName = a.RedirectCustomName;
                            return;
                        }
                        a.ID = Guid.NewGuid();
                        a.CreateTime = DateTime.Now;
                        a.Type = typeInt;
                        newList.Add(a);
                    }
                });

                if (!newList.IsListEmpty())
                {
                    // All new rows are written in one InsertRange after the loop, and only when
                    // there is at least one.
                    DbContext.InsertRange(newList);
                }
            }

            return "导入成功";
        }
    }
}
