using Valrelio.Entity;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TALVARIO.Util;

namespace Valrelio.Domain
{
    /// <summary>
    /// google index api 提交url积极收录
    /// </summary>
    public class GoogleIndexApiService : AppServiceBase, IGoogleIndexApiService
    {

        /// <summary>
        /// 获取google index api 提交请求地址 分页列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<GoogleIndexApiUrl> GetPageList(GoogleIndexApiUrlQeury query)
        {
            var model = DbContext.Query<GoogleIndexApiUrl>();
            // Url is a substring filter. A null IsCommited returns both submitted and pending
            // rows.
            if (!query.Url.IsEmpty())
            {
                model = model.Where(a => a.Url.Contains(query.Url));
            }
            if (query.IsCommited.HasValue)
            {
                model = model.Where(a => a.IsCommited == query.IsCommited);
            }
            model = model.OrderByDesc(a => a.CreateTime);
            var pageList = model.ToPageList(query);
            var result = new PageResult<GoogleIndexApiUrl>();
            pageList.MapTo(result);
            return result;
        }


        /// <summary>
        /// 保存url
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public int? SaveUrl(string url)
        {
            if (url.IsEmpty())
            {
                throw new Warning("未获取到需要保存的Url!");
            }
            // The duplicate check compares the trimmed url, and the trimmed url is what gets
            // stored.
            if (DbContext.Query<GoogleIndexApiUrl>().FirstOrDefault(a => url.Trim() == a.Url) != null)
            {
                throw new Warning("Url已存在！");
            }
            GoogleIndexApiUrl model = new GoogleIndexApiUrl();
            model.Url = url.Trim();
            model.CreatorID = _CurrentUser.UserID;
            model.CreateTime = DateTime.Now;
            // New urls always start as not yet submitted for indexing.
            model.IsCommited = false;
            model = DbContext.Insert(model);
            return model.ID;
        }

        /// <summary>
        /// 删除url
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        /// <exception cref="Warning"></exception>
        public string DeleteUrl(int? id)
        {
            // Null and negative ids are rejected. Zero reaches the delete, which then matches
            // nothing.
            if (!id.HasValue || id < 0)
            {
                throw new Warning("未获取要删除的记录ID");
            }
            DbContext.Delete<GoogleIndexApiUrl>(a => a.ID == id);
            return "删除成功";
        }

        /// <summary>
        /// 批量上传url
        /// </summary>
        /// <returns></returns>
        public string BatchUploadUrl()
        {
            var file = HttpContextBase.Current.Request.Form.Files.FirstOrDefault();
            if (file != null)
            {
                var txt = Path.GetExtension(file.FileName);
                // The extension check accepts only ".txt", ignoring case.
                if (!string.Equals(txt, ".txt", StringComparison.OrdinalIgnoreCase))
                {
                    throw new Warning("只能上传文本文件");
                }
                using Stream stream = file.OpenReadStream();

                var urlList = new List<string>();
                using StreamReader sr = new StreamReader(stream);
                while (!sr.EndOfStream)
                {
                    // Each line is one url. Exact duplicate lines within the file are kept once.
                    // Lines are trimmed and skipped when blank.
                    var s = sr.ReadLine()?.Trim();
                    if (!string.IsNullOrEmpty(s) && !urlList.Contains(s))
                    {
                        urlList.Add(s);
                    }
                }
                if (urlList.IsListEmpty())
                {
                    throw new Warning("请指定要上传的URL集合");
                }

                // The 2000 limit applies to distinct lines in the file, before already-stored urls
                // are removed.
                if (urlList.Count > 2000)
                {
                    throw new Warning("单次提交不能超过2000条");
                }
                //筛选已上传的记录
                var alreadyList = DbContext.Query<GoogleIndexApiUrl>().Where(a => urlList.Contains(a.Url)).Select(a => a.Url).ToList();
                if (!alreadyList.IsListEmpty())
                {
                    urlList = urlList.Except(alreadyList).ToList();
                }

                var list = new List<GoogleIndexApiUrl>();

                urlList.ForEach(a =>
                {
                    GoogleIndexApiUrl model = new GoogleIndexApiUrl();
                    model.Url = a;
                    model.CreatorID = _CurrentUser.UserID;
                    model.CreateTime = DateTime.Now;
                    model.IsCommited = false;
                    list.Add(model);
                });
                // When every url already exists, the list is empty and InsertRange receives no
                // rows.
                DbContext.InsertRange(list);
            }
            else
            {
                throw new Warning("请选择要上传的文件");
            }
            return "批量上传成功";
        }


        /// <summary>
        /// 删除url
        /// </summary>
        /// <param name="ids"></param>
        public string DelUrls(int[] ids)
        {
            // A null ids array is not checked before it is used in the delete.
            DbContext.Delete<GoogleIndexApiUrl>(a => ids.Contains(a.ID));
            return "删除成功";
        }
    }
}
