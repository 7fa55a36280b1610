/*
 * Manages localization entries stored as LangNode groups with LangTag key/value rows, one row for
 * each tag in each language. Chinese is the source language. SaveLangNode writes the Chinese tags,
 * then creates or updates the matching rows for every other language in the "Language" dictionary
 * and fills their values through dictService.GetDictTextByLanguage. The save and delete methods
 * end by calling GenerateLanguageFileAndRemoveCache. It rewrites one JSON file per language under
 * ~/lang, stamps Setting.Version with a new timestamp and refreshes the Redis language cache.
 * Validation failures are raised as Warning exceptions that carry user-facing messages.
 */
using TALVARIO.DB;
using Valrelio.Entity;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LangTag = Valrelio.Entity.LangTag;
using TALVARIO.AutoMapper;
using TALVARIO.Log;
using Chloe;

namespace Valrelio.Domain
{
    /// <summary>
    /// 国际化词条业务处理类
    /// </summary>
    public class LangNodeService : AppServiceBase<LangNode>, ILangNodeService
    {
        /// <summary>
        /// 缓存业务处理类
        /// </summary>
        public RedisService redisService
        {
            get;
            set;
        }

        /// <summary>
        /// 字段配置业务处理类
        /// </summary>
        public DictService dictService
        {
            get;
            set;
        }

		/// <summary>
		/// 系统设置业务处理类
		/// </summary>
		public SettingService settingService
        {
            get;
            set;
        }

        /// <summary>
        /// 获取某个数据节点列表数据
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns></returns>
        public PageResult<LangNode> GetLangNodeList(LangNodeQuery query)
        {
            // Each filter is applied only when it is set, and null or empty values skip it. An
            // empty query therefore returns all nodes, ordered by SerialNo and paged by
            // ToPageList.
            var q = DbContext.Query<LangNode>();
            if (!string.IsNullOrEmpty(query.NodeName))
            {
                q = q.Where(s => s.NodeName == query.NodeName);
            }
            if (!string.IsNullOrEmpty(query.NodeTitle))
            {
                q = q.Where(s => s.NodeTitle == query.NodeTitle);
            }
            if (query.IsSystem != null)
            {
                q = q.Where(s => s.IsSystem == query.IsSystem);
            }
            q = q.OrderBy(s => s.SerialNo);
            var pagelist = q.ToPageList(query);
            var result = new PageResult<LangNode>();
            pagelist.MapTo(result);
            return result;
        }

        /// <summary>
        /// 获取某个数据节点国际化词条列表数据
        /// </summary>
        /// <param name="nodeId">词条节点ID</param>
        /// <returns></returns>
        public LangNode GetLangNode(Guid? nodeId)
        {
            // Only the Chinese tags are loaded here. The rows for other languages are reached
            // through GetLangTagList.
            var lang = Language.Chinese.ToString();
            var node = DbContext.Query<LangNode>().FirstOrDefault(s => s.NodeID == nodeId);
            var taglist = DbContext.Query<LangTag>().Where(s => s.NodeID == nodeId && s.Language == lang).ToList();
            taglist = taglist.OrderBy(s => s.SerialNo).ToList();
            // A node that is found always gets a non-null TagList, which is empty when it has no
            // Chinese tags. A node that is not found is returned as null.
            if (node != null && taglist.Count > 0)
            {
                node.TagList = taglist;
            }
            else if (node != null)
            {
                node.TagList = new List<LangTag>();
            }
            return node;
        }

        /// <summary>
        /// 保存词条数据节点记录
        /// </summary>
        /// <param name="param">需要保存的词条节点</param>
        /// <returns></returns>
        public Guid? SaveLangNode(LangNode param)
        {
            if (param == null)
            {
                throw new Warning("没有需要保存的对象");
            }

            if (string.IsNullOrEmpty(param.NodeTitle))
            {
                throw new Warning("未获取到语言配置节点标题");
            }

            if (string.IsNullOrEmpty(param.NodeName))
            {
                throw new Warning("未获取到语言配置节名称");
            }

            if (param.CreateTime == null)
            {
                param.CreateTime = DateTime.Now;
            }

            //获取同ID但为中文修改前的数据
            List<LangTag> taglist = null;
            var chinese = Language.Chinese.ToString();

            var node = new LangNode();
            // A non-empty NodeID means update. The node must exist, and its name must not belong
            // to another node. An empty NodeID means insert with a fresh Guid, and the name must
            // not be used by any node.
            if (param.NodeID.ToGuid() != Guid.Empty)
            {
                node = DbContext.Query<LangNode>().FirstOrDefault(s => s.NodeID == param.NodeID);
                if (node == null)
                {
                    throw new Warning("未找到当前节点");
                }
                var ishas = DbContext.Query<LangNode>().FirstOrDefault(s => s.NodeName == param.NodeName && s.NodeID != param.NodeID);
                if (ishas != null)
                {
                    throw new Warning("节点名称已存在");
                }
                DbContext.TrackEntity(node);
                // Holds the node's Chinese tags as they were before this save. It stays null for
                // new nodes, so the later pass over existing tags is skipped.
                taglist = DbContext.Query<LangTag>().Where(a => a.NodeID == node.NodeID && a.Language == chinese).ToList();
            }
            else
            {
                var ishas = DbContext.Query<LangNode>().FirstOrDefault(s => s.NodeName == param.NodeName);
                if (ishas != null)
                {
                    throw new Warning("节点名称已存在");
                }
                node.NodeID = Guid.NewGuid();
            }
            node.SerialNo = param.SerialNo;
            node.NodeName = param.NodeName;
            node.NodeTitle = param.NodeTitle;
            node.NodeDesc = param.NodeDesc;
            node.IsSystem = param.IsSystem;
            
            // The same NodeID test chooses between updating the node and inserting it.
            if (param.NodeID.ToGuid() != Guid.Empty)
            {
                DbContext.Update(node);
            }
            else
            {
                DbContext.Insert(node);
            }

            if (param.TagList != null && param.TagList.Count > 0)
            {
                // Every key is checked before any tag row is written.
                if (param.TagList.Any(s => string.IsNullOrEmpty(s.TagKey)))
                {
                    throw new Warning("标签键不可为空");
                }

                //获取语言类别
                var languageList = dictService.GetDictLineList("Language").Where(a => a.DictValue != chinese).ToList();
                var istaghas = false;
                //新加的标签
                param.TagList.Where(s => s.NodeID.ToGuid() == Guid.Empty).ForEach(f =>
                {
                    // Tags with an empty NodeID are treated as new. If a key already exists for
                    // this node and language, istaghas is set and that tag is skipped. The other
                    // new tags are still inserted, and the Warning is thrown only after the loop.
                    // Each inserted tag also gets one translated row for every language in
                    // languageList.
                    var isf = DbContext.Query<LangTag>().FirstOrDefault(s => s.NodeID == node.NodeID && s.TagKey == f.TagKey && s.Language == f.Language);
                    if (isf != null)
                    {
                        istaghas = true;
                        return;
                    }
                    AddLangTag(node.NodeID, f.SerialNo, f.Language, f.TagKey, f.TagValue);

                    //插入多语言下的标签并翻译
                    languageList.ForEach(p =>
                    {
                        var text = dictService.GetDictTextByLanguage(f.TagValue, p.DictCode, p.DictValue);
                        AddLangTag(node.NodeID, f.SerialNo, p.DictValue, f.TagKey, text);
                    });
                });
                if (istaghas)
                {
                    throw new Warning("同一配置节点下不能存在相同的标签");
                }
                // Walks the existing Chinese tags that appear in param.TagList by TagID. For each
                // one it first rejects a key that clashes with another tag in the same node and
                // language. It then updates or creates the counterpart row in each other language
                // and finally updates the Chinese row. Existing tags left out of TagList are not
                // changed.
                taglist?.ForEach(a =>
                {
                    var langTag = param.TagList.FirstOrDefault(p => p.TagID == a.TagID);
                    if(langTag == null)
                    {
                        return;
                    }
                    var sameTag = DbContext.Query<LangTag>().FirstOrDefault(p => p.TagKey == langTag.TagKey && p.NodeID == a.NodeID && a.Language == p.Language && p.TagID != a.TagID);
                    if (sameTag != null)
                    {
                        istaghas = true;
                        return;
                    }
                    DbContext.TrackEntity(a);
                    //多语言下对应的标签修改
                    languageList.ForEach(p =>
                    {
                        // The counterpart row is found by the old key a.TagKey, because a has not
                        // been changed yet. This is why the Chinese row is updated only after this
                        // loop. If no counterpart exists, a translated row is added.
                        var tt = DbContext.Query<LangTag>().FirstOrDefault(d => d.Language == p.DictValue && d.NodeID == a.NodeID && d.TagKey == a.TagKey);
                        if (tt == null)
                        {
                            var text = dictService.GetDictTextByLanguage(langTag.TagValue, p.DictCode, p.DictValue);
                            AddLangTag(a.NodeID, langTag.SerialNo, p.DictValue, langTag.TagKey, text);
                        }
                        else
                        {
                            DbContext.TrackEntity(tt);
                            tt.TagKey = langTag.TagKey;
                            tt.SerialNo = langTag.SerialNo;
                            // The value is retranslated only when the Chinese value changed. A
                            // change to the key or order alone keeps the existing translation.
                            if (langTag.TagValue != a.TagValue)
                            {
                                var text = dictService.GetDictTextByLanguage(langTag.TagValue, p.DictCode, p.DictValue);
                                tt.TagValue = text;
                            }
                            DbContext.Update(tt);
                        }
                    });
                    // A clash found while walking existing tags throws at once, so the remaining
                    // tags are not processed.
                    if (istaghas)
                    {
                        throw new Warning("同一配置节点下不能存在相同的标签");
                    }
                    a.TagValue = langTag.TagValue;
                    a.TagKey = langTag.TagKey;
                    a.SerialNo = langTag.SerialNo;
                    DbContext.Update(a);
                });
                if (istaghas)
                {
                    throw new Warning("同一配置节点下不能存在相同的标签");
                }
            }
            // Runs only after every node and tag write has succeeded, so a Warning thrown earlier
            // leaves the files and cache unchanged.
            GenerateLanguageFileAndRemoveCache();
            return node.NodeID;
        }

        /// <summary>
        /// 删除词条节点数据
        /// </summary>
        /// <param name="nodeid">节点ID</param>
        /// <returns></returns>
        public string DelLangNode(Guid? nodeid)
        {
            // Rejects an empty id, a missing node, and any node whose IsSystem is true. Otherwise
            // it removes the node and its tags in every language.
            if(nodeid.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到语言配置节点ID");
            }
            var node = DbContext.Query<LangNode>().FirstOrDefault(a => a.NodeID == nodeid);
            if(node == null)
            {
                throw new Warning("未查询到当前配置节点");
            }
            if(node.IsSystem.ToBooleanHasNull() == true)
            {
                throw new Warning("系统级节点不允许删除");
            }
            DbContext.Delete<LangNode>(s => s.NodeID == nodeid);
            DbContext.Delete<LangTag>(s => s.NodeID == nodeid);
            GenerateLanguageFileAndRemoveCache();
            return "删除成功";
        }

        /// <summary>
        /// 插入数据节点标签
        /// </summary>
        /// <param name="nodeid">数据节点ID</param>
        /// <param name="language">语言类别</param>
        /// <param name="tagKey">标签键</param>
        /// <param name="tagValue">标签值</param>
        public void AddLangTag(Guid? nodeid,int? serialNo, string language, string tagKey, string tagValue)
        {
            // Inserts one row with a new TagID. It does no duplicate check and does not regenerate
            // the language files, so callers handle both.
            var result = new LangTag()
            {
                TagID = Guid.NewGuid(),
                NodeID = nodeid,
                SerialNo = serialNo,
                Language = language,
                TagKey = tagKey,
                TagValue = tagValue
            };
            DbContext.Insert(result);
        }

        /// <summary>
		/// 删除标签
		/// </summary>
		/// <param name="tagid">标签ID</param>
		/// <returns></returns>
		public string DelLangTag(Guid? tagid)
        {
            if(tagid.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到语言标签的ID");
            }
            var tag = DbContext.Query<LangTag>().FirstOrDefault(s => s.TagID == tagid);
            if(tag == null)
            {
                throw new Warning("未查询到语言标签");
            }
            // Deletes every row with the same node and key. Removing one language's tag therefore
            // removes that key in all languages.
            DbContext.Delete<LangTag>(s => s.NodeID == tag.NodeID && s.TagKey == tag.TagKey);
            GenerateLanguageFileAndRemoveCache();
            return "删除成功";
        }

        /// <summary>
        /// 获取同标签下的多语言数据
        /// </summary>
        /// <param name="tagID">当前选中的标签ID</param>
        /// <returns></returns>
        public List<LangTag> GetLangTagList(Guid? tagID)
        {
            // Looks up the selected tag, then returns all rows that share its node and key,
            // ordered by Language.
            var base64Tag = DbContext.Query<LangTag>().FirstOrDefault(s => s.TagID == tagID);
            var result = DbContext.Query<LangTag>().Where(s => s.NodeID == base64Tag.NodeID && s.TagKey == base64Tag.TagKey).OrderBy(s => s.Language).ToList();
            return result;
        }

        /// <summary>
        /// 保存标签数据
        /// </summary>
        /// <param name="list">数据集合</param>
        public string SaveLangTag(List<LangTag> list)
        {
            if (list == null)
            {
                throw new Warning("没有数据");
            }
            // Rows with an empty TagID are inserted with generated ids. The other rows only update
            // TagValue on the stored tag, and ids that are not found are ignored.
            var addlist = list.Where(a => a.TagID == Guid.Empty).ToList();
            addlist.ForEach(a =>
            {
                a.TagID = Guid.NewGuid();
            });
            DbContext.InsertRange(addlist);
            list.Where(a => a.TagID != Guid.Empty).ForEach(a =>
            {
                var item = DbContext.Query<LangTag>().FirstOrDefault(p => p.TagID == a.TagID);
                if (item != null)
                {
                    DbContext.TrackEntity(item);
                    item.TagValue = a.TagValue;
                    DbContext.Update(item);
                }

            });
            GenerateLanguageFileAndRemoveCache();
            return "保存成功";
        }

        /// <summary>
        /// 生成多语言文件存放到/lang中供前端请求获取
        /// </summary>
        /// <returns></returns>
        public bool GenerateLanguageFileAndRemoveCache()
        {
            // For each language in Constant.LanguageList, the JSON is built by
            // LanguageExtensions.GetLanguageJson. It is then written as UTF-8 to
            // ~/lang/{language}.json, and any existing file is deleted first.
            var strarr = Constant.LanguageList.Select(a => a.Language).ToArray();
            strarr.ForEach(language =>
            {
                var contentjson = LanguageExtensions.GetLanguageJson(language, busContext);
                var filePath = HttpContextBase.MapPath("~/lang/" + language + ".json");
                if (System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                }
                System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Create);
                byte[] data = System.Text.Encoding.UTF8.GetBytes(contentjson);
                fs.Write(data, 0, data.Length);
                fs.Flush();
                fs.Close();
            });

            // Only the first Setting row is stamped with a new timestamp, and this happens after
            // all the files are written.
            var setting = DbContext.Query<Setting>().FirstOrDefault();
            DbContext.TrackEntity(setting);
            setting.Version = CommonUtils.GetTimeStamp();
            DbContext.Update(setting);

            // Refreshes the Redis language cache after the database and the files have been
            // updated.
            redisService.CacheLanguage(true);
            return true;
        }

        
    }
}
