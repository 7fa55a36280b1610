/*
 * Manages a table of URLs kept for Bing submission. It covers paged listing with a URL-substring
 * filter and a state filter, adding a single URL, single and batch delete, and bulk add from an
 * uploaded text file. New rows start with State 0 and the current time. The upload path completes
 * each line with the domain from CommonService, drops duplicates within the file and against
 * stored rows, then inserts the rest in one call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using Chloe;
using Valrelio.Entity.Models;

namespace Valrelio.Domain.IService
{
    /// <summary>
    /// 必应管理
    /// </summary>
    public class BingSubmissionService : AppServiceBase, IBingSubmissionService
    {
        /// <summary>
        /// 公共服务
        /// </summary>
        public CommonService commonService { get; set; }

        /// <summary>
        /// 条件获取必应中的Url
        /// </summary>
        /// <param name="query"></param>
        public PageResult<BingSubmission> GetPageList(BingSubmissionQeury query)
        {
            var queryable = DbContext.Query<BingSubmission>();
            // The URL filter is a substring match, so part of a path finds every URL containing
            // it.
            if (!query.Url.IsEmpty())
                queryable = queryable.Where(a => a.Url.Contains(query.Url));

            if (query.State.HasValue)
            {
                queryable = queryable.Where(a => a.State == query.State);
            }
            queryable = queryable.OrderByDesc(a => a.CreateTime);
            // The query object is passed on to ToPageList, which builds the page from the ordered
            // queryable.
            PageList<BingSubmission> list = queryable.ToPageList(query);
            PageResult<BingSubmission> result = new PageResult<BingSubmission>();
            // Copies the PageList into the PageResult the caller expects.
            list.MapTo(result);
            return result;
        }

        /// <summary>
        /// 从控制台保存单条Url
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public int? SaveUrl(string url)
        {
            if (url.IsEmpty())
                throw new Warning("未获取到需要保存的Url!");

            // The duplicate check compares the trimmed url, and the trimmed value is stored
            // below.
            var exist = DbContext.Query<BingSubmission>().FirstOrDefault(a => url.Trim() == a.Url);

            if (exist != null)
                throw new Warning("Url已存在！");

            var model = new BingSubmission();
            model.Url = url.Trim();
            model.CreateTime = DateTime.Now;
            model.State = 0;
            model = DbContext.Insert(model);
            // Returns the ID on the entity that Insert hands back.
            return model.ID;
        }

        /// <summary>
        /// 根据Id删除单条Url
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string DeleteUrl(int? id)
        {
            // Null or negative ids are refused; zero passes through and the delete simply
            // matches no row.
            if (id is null or < 0)
                throw new Warning("未获取要删除的记录ID");
            DbContext.Delete<BingSubmission>(a => a.ID == id);
            return "删除成功";
        }

        /// <summary>
        /// 上传批量txt文件
        /// </summary>
        /// <returns></returns>
        public string BatchUploadUrl()
        {
            // Only the first uploaded file in the form is read; the others are ignored.
            var file = HttpContextBase.Current.Request.Form.Files.FirstOrDefault();
            if (file != null)
            {
                var type = Path.GetExtension(file.FileName);
                // The extension must be ".txt", ignoring case.
                if (type != null && (!string.Equals(type, ".txt", StringComparison.OrdinalIgnoreCase)))
                    throw new Warning("只能上传文本文件");
                var stream = file.OpenReadStream();
                var urlList = new List<string>();
                using (var reader = new StreamReader(stream))
                {
                    while (!reader.EndOfStream)
                    {
                        // Each line is trimmed, and blank lines are skipped.
                        var url = reader.ReadLine().Trim();
                        if (url.IsEmpty()) continue;
                        var domain = commonService.GetDomain();
                        // A line that already contains the domain is kept as is. Otherwise the
                        // domain is prefixed, with a slash added when the line lacks one, so "a/b"
                        // and "/a/b" both become domain plus "/a/b".
                        url = url.Contains(domain) ? url : domain + (url.StartsWith("/") ? url : "/" + url);
                        // Repeats inside the same file are kept once.
                        if (!urlList.Contains(url)) urlList.Add(url);
                    }
                }
                // A file holding only blank lines ends here.
                if (urlList.IsListEmpty()) throw new Warning("请指定要上传的URL集合");
                // URLs already stored are looked up in one query and removed, so only new ones are
                // inserted.
                var extUrls = DbContext.Query<BingSubmission>().Where(a => urlList.Contains(a.Url)).Select(a => a.Url).ToList();
                if (!extUrls.IsListEmpty())
                    urlList = urlList.Except(extUrls).ToList();
                var list = new List<BingSubmission>();
                urlList.ForEach(a =>
                {
                    var model = new BingSubmission();
                    model.Url = a;
                    model.CreateTime = DateTime.Now;
                    model.State = 0;
                    list.Add(model);
                });
                DbContext.InsertRange(list);
            }
            else
            {
                throw new Warning("请选择要上传的文件");
            }
            return "批量上传成功";
        }

        /// <summary>
        /// 根据ID批量删除Url记录
        /// </summary>
        /// <param name="ids"></param>
        public string DelUrls(int[] ids)
        {
            // All rows whose ID is in the array are deleted in one statement; IDs that match
            // nothing are ignored.
            DbContext.Delete<BingSubmission>(a => ids.Contains(a.ID));
            return "删除成功";
        }
    }
}
