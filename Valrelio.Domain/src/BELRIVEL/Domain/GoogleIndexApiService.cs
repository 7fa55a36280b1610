/*
 * Keeps a table of page URLs, each stored once and created with IsCommited false. Single URLs come
 * through SaveUrl, and lists through BatchUploadUrl, which reads a .txt file from the current HTTP
 * request. SaveUrl refuses a URL already stored, while BatchUploadUrl filters such URLs out.
 * GetPageList filters by URL text and commit flag, and the delete methods remove rows by id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BELRIVEL.Entity;
using Valrelio.Entity.APIModels;
using Valrelio.Entity.Dtos;
using TALVARIO.AutoMapper;
using TALVARIO.Contract;
using TALVARIO.DB;
using TALVARIO.Util;
using Chloe;

namespace BELRIVEL.Domain;


public class GoogleIndexApiService : AppServiceBase, IGoogleIndexApiService
{
    public PageResult<GoogleIndexApiUrl> GetPageList(GoogleIndexApiUrlQeury query)
    {

        var q = DbContext.Query<GoogleIndexApiUrl>();
        if (query.Url.IsEmpty() == false)
        {
            q = q.Where(a => a.Url.Contains(query.Url));
        }
        // The commit flag is filtered only when given, so null lists both states.
        if (query.IsCommited.HasValue)
        {
            q = q.Where(a => a.IsCommited == query.IsCommited);
        }
        q = q.OrderByDesc(a => a.CreateTime);
        var list = q.ToPageList(query);
        var result = new PageResult<GoogleIndexApiUrl>();
        list.MapTo(result);
        return result;
    }


    public int? SaveUrl(string url)
    {
        if (url.IsEmpty())
        {
            throw new Warning("未获取到需要保存的Url!");
        }

        // Duplicates are compared on the trimmed URL, the same form that is stored.
        var exist = DbContext.Query<GoogleIndexApiUrl>().FirstOrDefault(a => url.Trim() == a.Url);
        if (exist != null)
        {
            throw new Warning("Url已存在！");
        }
        var model = new GoogleIndexApiUrl();
        model.Url = url.Trim();
        model.CreatorID = _CurrentUser.UserID;
        model.CreateTime = DateTime.Now;
        model.IsCommited = false;
        // The id is read from the object Insert returns, so it is the value the database assigned.
        model = DbContext.Insert(model);
        return model.ID;
    }


    public string DeleteUrl(int? id)
    {
        // Only null and negative ids are refused; 0 passes.
        if (!id.HasValue || id < 0)
        {
            throw new Warning("未获取要删除的记录ID");
        }

        DbContext.Delete<GoogleIndexApiUrl>(a => a.ID == id);

        return "删除成功";
    }



    public string BatchUploadUrl()
    {
        // Only the first uploaded file of the request is read.
        var file = HttpContextBase.Current.Request.Form.Files.FirstOrDefault();
        if (file != null)
        {
            string ext = Path.GetExtension(file.FileName);//获取文件后缀名
            if (!string.Equals(ext, ".txt", StringComparison.OrdinalIgnoreCase))//验证文件类型是否为txt
            {
                throw new Warning("只能上传文本文件");
            }
            var stream = file.OpenReadStream();
            var urlList = new List<string>();
            using (StreamReader sr = new StreamReader(stream))
            {
                while (!sr.EndOfStream)
                {
                    var url = sr.ReadLine().Trim();  //获取每一行数据
                    // Lines are trimmed and blank ones dropped, and a URL seen earlier in the file
                    // is kept once; the comparison is case-sensitive.
                    if (!string.IsNullOrEmpty(url) && !urlList.Contains(url)) //防止黏贴多行重复地址
                    {
                        urlList.Add(url);
                    }
                }
            }
            if (urlList.IsListEmpty())
            {
                throw new Warning("请指定要上传的URL集合");
            }
            // The limit applies after duplicates within the file are removed: 2000 distinct lines
            // pass and 2001 are refused.
            if (urlList.Count > 2000)
            {
                throw new Warning("单次提交不能超过2000条");
            }

            //查询重复的urllist
            var repeatUrlList = DbContext.Query<GoogleIndexApiUrl>().Where(a => urlList.Contains(a.Url)).Select(a => a.Url).ToList();
            if (repeatUrlList.IsListEmpty() == false)
            {
                urlList = urlList.Except(repeatUrlList).ToList();
            }

            var list = new List<GoogleIndexApiUrl>();
            // urlList is a List<string>, so this calls List's own ForEach rather than the
            // extension in IEnumerableExtension.
            urlList.ForEach(a =>
            {
                var model = new GoogleIndexApiUrl();
                model.Url = a;
                model.CreatorID = _CurrentUser.UserID;
                model.CreateTime = DateTime.Now;
                model.IsCommited = false;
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

    public string DelUrls(int[] ids)
    {
        // The id array becomes a single delete over all matching rows.
        DbContext.Delete<GoogleIndexApiUrl>(a => ids.Contains(a.ID));
        return "删除成功";
    }
}
