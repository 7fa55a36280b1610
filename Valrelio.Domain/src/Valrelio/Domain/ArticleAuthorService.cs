/*
 * Manages article author records: it lists them all, pages them with filters, reads one by id, and
 * saves and deletes them. Saving picks insert or update from the id and keeps each Email unique
 * across authors, excluding the edited row on update. Failures are raised as Warning exceptions.
 */
using Valrelio.Entity;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using TALVARIO.Util;
using TALVARIO.DB;
using TALVARIO.AutoMapper;

namespace Valrelio.Domain
{
    public class ArticleAuthorService : AppServiceBase<ArticleAuthor>,IArticleService
    {
        /// <summary>
        /// 查询作者列表
        /// </summary>
        /// <returns></returns>
        public List<ArticleAuthor> GetArticleAuthoreList()
        {
            return DbContext.Query<ArticleAuthor>().ToList();
        }

        /// <summary>
        /// 获取作者分页列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<ArticleAuthor> GetArticleAuthorePageList(ArticleAuthorQuery query)
        {
            // The Name and Email filters match as substrings and combine with AND; results are
            // newest CreateTime first and paged by query.
            var queryable = DbContext.Query<ArticleAuthor>();
            if (!string.IsNullOrEmpty(query.Name))
            {
                queryable = queryable.Where(a => a.Name.Contains(query.Name));
            }
            if (!string.IsNullOrEmpty(query.Email))
            {
                queryable = queryable.Where(a => a.Email.Contains(query.Email));
            }
            queryable = queryable.OrderByDesc(a => a.CreateTime);
            var cms = queryable.ToPageList(query);
            var result = new PageResult<ArticleAuthor>();
            cms.MapTo(result);
            return result;
        }

        /// <summary>
        /// 获取作者信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ArticleAuthor GetArticleAuthore(Guid? id)
        {
            // An id that ToGuid turns into Guid.Empty is rejected before querying, and a missing
            // row raises a separate Warning.
            if (id.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到记录ID");
            }
            var entity = DbContext.Query<ArticleAuthor>().FirstOrDefault(a => a.AuthorID == id);
            if (entity == null)
            {
                throw new Warning("未查询到记录");
            }
            return entity;
        }

        /// <summary>
        /// 保存作者信息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public string SaveArticleAuthore(Guid? id, ArticleAuthoreInputDto model)
        {
            ArticleAuthor entity = null;
            SQLAction sQLAction = SQLAction.Insert;
            // A non-empty id means update: the author must exist and no other author may already
            // hold the given Email. The loaded row is tracked so the mapped values are written by
            // Update.
            if (id.ToGuid() != Guid.Empty)
            {
                entity = DbContext.Query<ArticleAuthor>().FirstOrDefault(p => p.AuthorID == id);
                if (entity == null)
                {
                    throw new Warning("未查询到当前记录");
                }
                var isEmailExist = DbContext.Query<ArticleAuthor>().FirstOrDefault(s => s.AuthorID != id  && s.Email == model.Email);
                if (isEmailExist != null)
                {
                    throw new Warning("当前邮箱已存在,请重新输入");
                }
                DbContext.TrackEntity(entity);
                sQLAction = SQLAction.Update;
            }
            else
            {
                // On insert any author with the same Email blocks the save; the new row gets its
                // id and CreateTime before the input is mapped over it.
                var isEmailExist = DbContext.Query<ArticleAuthor>().FirstOrDefault(s => s.Email == model.Email);
                if (isEmailExist != null)
                {
                    throw new Warning("当前邮箱已存在,请重新输入");
                }
                entity = new ArticleAuthor();
                entity.AuthorID = Guid.NewGuid();
                entity.CreateTime = DateTime.Now;
            }

            // Input values reach the entity only after the existence and Email checks have passed.
            model.MapTo(entity);//具体属性复制到数据表实体

            if (sQLAction == SQLAction.Insert)
            {
                //插入数据
                entity = DbContext.Insert(entity);
            }
            else
            {
                DbContext.Update(entity);
            }
            return "保存成功";
        }

        /// <summary>
        /// 删除作者信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string DeleteArticleAuthore(Guid? id)
        {
            // Deletion is by AuthorID with no prior existence check.
            if (id.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }
            DbContext.Delete<ArticleAuthor>(a => a.AuthorID == id);
            return "删除成功";
        }
    }
}
