/*
 * Stores and reads Comment records through DbContext. It offers a filtered page list, a single
 * lookup, save with attached CommentRes rows, single and batch delete, public pages of published
 * comments with score statistics, and new product comments. Both save methods run their writes
 * inside a transaction on DbContext.Session. They roll it back on any exception and dispose the
 * session in finally.
 */
using System;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System.Linq;
using static System.Linq.Expressions.Expression;


namespace Valrelio.Domain
{
    /// <summary>
    /// 评论Service
    /// </summary>
    public class CommentService : AppServiceBase<Comment>, ICommentService
    {
        /// <summary>
        /// Each non-empty filter adds a Contains condition, and the conditions combine with AND, so
        /// an empty query returns every comment. Results come newest first, paged by the query,
        /// then mapped to PageResult.
        /// </summary>
        public PageResult<Comment> GetList(CommentQuery query)
        {
            var q = DbContext
                .Query<Comment>();
            if (!string.IsNullOrEmpty(query.PartNo))
            {
                q = q.Where(a => a.PartNo.Contains(query.PartNo));
            }
            if (!string.IsNullOrEmpty(query.Content))
            {
                q = q.Where(a => a.Content.Contains(query.Content));
            }
            if (!string.IsNullOrEmpty(query.Reviewer))
            {
                q = q.Where(a => a.Reviewer.Contains(query.Reviewer));
            }
            q = q.OrderByDesc(a => a.CreateTime);
            var result = q.ToPageList(query).MapTo<PageResult<Comment>>();
            return result;
        }
        public Comment GetComment(Guid? commentID)
        {
            // An ID that ToGuid turns into Guid.Empty is rejected before any database read.
            if (commentID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }
            var entity = DbContext.Query<Comment>().FirstOrDefault(a => a.CommentID == commentID);
            // A missing row raises a Warning instead of returning null, so callers never receive
            // null.
            if (entity == null)
            {
                throw new Warning("未查询到记录");
            }
            return entity;
        }
        public Guid? SaveComment(Comment model)
        {
            try
            {
                // These checks run inside the try before any transaction starts, so a failure
                // skips rollback and still reaches the finally that disposes the session.
                if (model == null)
                {
                    throw new Warning("没有需要保存的对象");
                }
                #region 验证
                if (string.IsNullOrEmpty(model.Content))
                {
                    throw new Warning("请填写评论内容");
                }
                if (string.IsNullOrEmpty(model.Reviewer))
                {
                    throw new Warning("请填写评论用户");
                }
                // A score of zero or below fails; no upper bound is checked.
                if (model.Score.ToInt32() <= 0)
                {
                    throw new Warning("请评分");
                }
                #endregion
                DbContext.Session.BeginTransaction();
                Comment entity = null;
                // Insert is the default. A non-empty CommentID switches to Update, which needs the
                // stored row to exist.
                var action = SQLAction.Insert;
                if (model.CommentID.ToGuid() != Guid.Empty)
                {
                    entity = DbContext.Query<Comment>().FirstOrDefault(p => p.CommentID == model.CommentID);
                    if (entity == null)
                    {
                        throw new Warning("未查询到当前记录");
                    }
                    action = SQLAction.Update;
                }
                else
                {
                    entity = new Comment();
                    entity.CommentID = Guid.NewGuid();
                }
                // Model values are copied onto the new or stored entity.
                EntityHandler.CopyObjToObj(model, entity);
                // An existing CreateTime is kept; it is set to now only when still null after the
                // copy.
                entity.CreateTime = entity.CreateTime ?? DateTime.Now;
                if (action == SQLAction.Insert)
                {
                    // A fresh ID is assigned again after the copy, so the inserted ID does not
                    // depend on what the copy brought from the model.
                    entity.CommentID = Guid.NewGuid();
                    DbContext.Insert(entity);
                }
                else
                {
                    DbContext.Update(entity);
                }
                // Resources are replaced only when the model carries some. Old CommentRes rows for
                // this comment are deleted, then each new one gets its own ID and links to this
                // comment and product. A null or empty list leaves stored resources untouched.
                if (model.ResList != null && model.ResList.Any())
                {
                    DbContext.Delete<CommentRes>(a => a.CommentID == entity.CommentID);
                    model.ResList.ForEach(a =>
                    {
                        a.ID = Guid.NewGuid();
                        a.CommentID = entity.CommentID;
                        a.ProductID = entity.ProductID;
                    });
                    DbContext.InsertRange(model.ResList);
                }
                DbContext.Session.CommitTransaction();
                return entity.CommentID;
            }
            catch (Exception)
            {
                // Rollback happens only if a transaction was actually opened. The bare throw keeps
                // the original exception and stack.
                if (DbContext.Session.IsInTransaction)
                {
                    DbContext.Session.RollbackTransaction();
                }
                throw;
            }
            finally
            {
                ((IDisposable)DbContext.Session).Dispose();
            }
        }
        /// <summary>
        /// Only Comment rows are deleted, and the same message comes back whether or not a row
        /// matched.
        /// </summary>
        public string DeleteComment(Guid? commentID)
        {
            if (commentID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }
            DbContext.Delete<Comment>(a => a.CommentID == commentID);
            return "删除成功";
        }
        public string BatchDeleteComment(Guid?[] ids)
        {
            // The delete matches every comment whose ID appears in the array.
            if (ids.IsListEmpty())
            {
                throw new Warning("请勾选需要移除的评论");
            }
            DbContext.Delete<Comment>(a => ids.Contains(a.CommentID));
            return "删除成功";
        }

        #region 评论中心


        /// <summary>
        /// 根据查询条件获取评论（搜索）
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public CommentSearchViewModel GetCommentPageList(CommentQuery query)
        {
            // Only published comments for the requested product, or with no product, are included.
            // The method returns null when the page has no rows, so callers must handle null.
            CommentSearchViewModel result = null;
            var queryComment = DbContext.Query<Comment>()
                .Where(a => (a.ProductID == query.ProductID || a.ProductID == null) && a.IsPublished == true);
            // Page size is forced to 10, whatever the caller sent.
            query.Size = 10;
            var plist = queryComment.OrderByDesc(a => a.CreateTime).ToPageList(query);
            // RecordCount is the total across all pages and is the denominator for the rates
            // below.
            var totalCount = plist.RecordCount.ToInt32();
            if (plist != null && plist.Any())
            {
                result = new CommentSearchViewModel();
                result.CommentList = plist.ToList();
                // The aggregate runs over the whole filtered set, not just the page. It returns
                // one row with the average and, per score 1 to 5, a count built by summing 1 for
                // each matching row.
                var commentScore = queryComment.Select(a => new CommentScore
                {
                    AvgScore = Chloe.Sql.Average(a.Score), //平均分
                                                           //评价个数
                    FiveScoreCount = Chloe.Sql.Sum(a.Score == 5 ? 1 : 0),
                    FourScoreCount = Chloe.Sql.Sum(a.Score == 4 ? 1 : 0),
                    ThreeScoreCount = Chloe.Sql.Sum(a.Score == 3 ? 1 : 0),
                    TwoScoreCount = Chloe.Sql.Sum(a.Score == 2 ? 1 : 0),
                    OneScoreCount = Chloe.Sql.Sum(a.Score == 1 ? 1 : 0),
                }).FirstOrDefault();
                //评价百分比
                commentScore.FiveScoreRate = (int)(((commentScore.FiveScoreCount.ToDecimal() / totalCount).ToRound(2)) * 100);
                // Each rate is count divided by total, rounded to 2 places, times 100, cast to
                // int. For example, 3 of 7 gives 0.43, so 43. With 1 of 3 in each of three scores,
                // the rates add to 99, not 100.
                commentScore.FourScoreRate = (int)(((commentScore.FourScoreCount.ToDecimal() / totalCount).ToRound(2)) * 100);
                commentScore.ThreeScoreRate = (int)(((commentScore.ThreeScoreCount.ToDecimal() / totalCount).ToRound(2)) * 100);
                commentScore.TwoScoreRate = (int)(((commentScore.TwoScoreCount.ToDecimal() / totalCount).ToRound(2)) * 100);
                commentScore.OneScoreRate = (int)(((commentScore.OneScoreCount.ToDecimal() / totalCount).ToRound(2)) * 100);
                result.CommentScore = commentScore;
                // The average score is rounded to 2 decimal places.
                result.Score = commentScore?.AvgScore.ToDecimal().ToRound(2);
                // Paging data from the page list is copied into result.Pager.
                plist.MapTo(result.Pager);
            }
            return result;
        }
        /// <summary>
        /// 评论中心--搜索
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public CommentSearchViewModel GetCommentRandomPageList(CommentQuery query)
        {
            CommentSearchViewModel result = null;
            // Covers all published comments regardless of product.
            var queryComment = DbContext.Query<Comment>().Where(a => a.IsPublished == true);
            query.Size = 10;
            var random = new Random();
            // Next(n) returns 0 to n-1. For example, 35 comments give 35 / 10 = 3, so the page is
            // 0, 1 or 2. With fewer than 10 comments, Next(0) returns 0. This count is a query
            // separate from the paging one.
            query.Page = random.Next(queryComment.Count() / query.Size);
            var plist = queryComment.OrderByDesc(a => a.CreateTime).ToPageList(query);
            // The total here is over all published comments and feeds the rates below.
            var totalCount = plist.RecordCount.ToInt32();
            if (plist != null && plist.Any())
            {
                result = new CommentSearchViewModel();
                result.CommentList = plist.ToList();
                // The statistics cover every published comment, not only the random page.
                var commentScore = queryComment.Select(a => new CommentScore
                {
                    AvgScore = Chloe.Sql.Average(a.Score), //平均分
                                                           //评价个数
                    FiveScoreCount = Chloe.Sql.Sum(a.Score == 5 ? 1 : 0),
                    FourScoreCount = Chloe.Sql.Sum(a.Score == 4 ? 1 : 0),
                    ThreeScoreCount = Chloe.Sql.Sum(a.Score == 3 ? 1 : 0),
                    TwoScoreCount = Chloe.Sql.Sum(a.Score == 2 ? 1 : 0),
                    OneScoreCount = Chloe.Sql.Sum(a.Score == 1 ? 1 : 0),
                }).FirstOrDefault();
                //评价百分比
                commentScore.FiveScoreRate = (int)(((commentScore.FiveScoreCount.ToDecimal() / totalCount).ToRound(2)) * 100);
                // Same rate arithmetic as in GetCommentPageList: rounded to 2 places, times 100,
                // truncated to int.
                commentScore.FourScoreRate = (int)(((commentScore.FourScoreCount.ToDecimal() / totalCount).ToRound(2)) * 100);
                commentScore.ThreeScoreRate = (int)(((commentScore.ThreeScoreCount.ToDecimal() / totalCount).ToRound(2)) * 100);
                commentScore.TwoScoreRate = (int)(((commentScore.TwoScoreCount.ToDecimal() / totalCount).ToRound(2)) * 100);
                commentScore.OneScoreRate = (int)(((commentScore.OneScoreCount.ToDecimal() / totalCount).ToRound(2)) * 100);
                // Returns null when the chosen page is empty.
                result.CommentScore = commentScore;
                result.Score = commentScore?.AvgScore.ToDecimal().ToRound(2);
                // Paging data is copied into result.Pager.
                plist.MapTo(result.Pager);
            }
            return result;
        }

        #endregion
        #region 商品评论
        /// <summary>
        /// Always inserts a new comment; there is no update path here.
        /// </summary>
        public string SaveProductComment(Comment model)
        {
            // Validation happens before the try, so these failures bypass the finally and leave
            // the session undisposed by this method.
            if (model.Score <= 0)
            {
                throw new Warning(_configData.WarningMsg.txt57);
            }
            if (string.IsNullOrEmpty(model.Content))
            {
                throw new Warning(_configData.WarningMsg.txt32);
            }
            try
            {
                DbContext.Session.BeginTransaction();
                // A new ID and the current time overwrite whatever the model carried.
                model.CommentID = Guid.NewGuid();
                model.CreateTime = DateTime.Now;
                DbContext.Insert(model);
                // Each resource gets its own ID and links to the new comment and its product.
                if (model.ResList != null && model.ResList.Any())
                {
                    model.ResList.ForEach(a =>
                    {
                        a.ID = Guid.NewGuid();
                        a.CommentID = model.CommentID;
                        a.ProductID = model.ProductID;
                    });
                    DbContext.InsertRange(model.ResList);
                }
                DbContext.Session.CommitTransaction();
                return _configData.SuccessMsg.txt2;
            }
            catch (Exception)
            {
                // Rolls back only an open transaction, then rethrows unchanged.
                if (DbContext.Session.IsInTransaction)
                {
                    DbContext.Session.RollbackTransaction();
                }
                throw;
            }
            finally
            {
                ((IDisposable)DbContext.Session).Dispose();
            }
        }
        #endregion
    }
}
