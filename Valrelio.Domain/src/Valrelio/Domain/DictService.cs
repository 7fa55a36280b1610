/*
 * Serves data dictionary entries: header records (Dict) with ordered lines (DictLine), each line
 * carrying a value plus Chinese and English text. The lookup methods read the whole dictionary
 * list cached in Redis under keyDict through RedisHelper, while the maintenance methods read and
 * write the database through DbContext. Language-aware lookups choose DictText or DictTextEn from
 * an explicit language argument, or from the base class's _Language when none is given. SaveDict
 * and DeleteDict change the database and then force redisService to rebuild the cache, so cached
 * reads reflect an edit only after that reload. Invalid input is rejected by throwing Warning with
 * a user-facing message.
 */
using Chloe;
using Chloe.Extension;

using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Mapper;
using TALVARIO.Util;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace Valrelio.Domain
{
    /// <summary>
    /// 数据字典服务接口类
    /// </summary>
    public class DictService : AppServiceBase, IDictService
    {
        #region redis字段

        /// <summary>
        /// redis数据字典缓存Key
        /// </summary>
        public string keyDict = "Dictionary";

        /// <summary>
        /// redis数据字典缓存服务
        /// </summary>
        public RedisService redisService { get; set; }

        #endregion

        #region 数据字典列表操作

        /// <summary>
        ///获取数据字典数据
        /// </summary>
        /// <param name="dictCode">字典类型</param>
        /// <returns>返回数据字典列表【DictLine】</returns>
        public List<Entity.DictLine> GetDictLineList(string dictCode)
        {
            // Deserializes the full cached dictionary list, keeps only lines of this code and
            // orders them by SerialNo, so callers get the display order set in maintenance.
            var dictLineList = RedisHelper.Get<List<Entity.DictLine>>(keyDict).Where(a => a.DictCode == dictCode).OrderBy(a => a.SerialNo).ToList();

            return dictLineList;
        }

        /// <summary>
        ///获取数据字典数据
        /// </summary>
        /// <param name="dictCodes">字典类型</param>
        /// <returns>返回数据字典列表【DictLine】</returns>
        public List<Entity.DictLine> GetDictLineList(string[] dictCodes)
        {
            // Matches any of the given codes in one pass over the cached list. Unlike the
            // single-code overload there is no SerialNo sort, so lines keep the order of the
            // cached list.
            var dictLineList = RedisHelper.Get<List<Entity.DictLine>>(keyDict).Where(a => dictCodes.Contains(a.DictCode)).ToList();

            return dictLineList;
        }

        #endregion

        #region 获取语言字典
        /// <summary>
        /// 根据语言获取数据字典
        /// </summary>
        /// <param name="dictValue"></param>
        /// <param name="dictCode"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public string GetDictTextByLanguage(string dictValue, string dictCode, string language = "")
        {
            // Stays empty when dictCode is empty or when no line matches, so callers receive ""
            // rather than null in those cases.
            string dictTextByLanguage = string.Empty;
            Entity.DictLine dictLine = null;
            if (!string.IsNullOrEmpty(dictCode))
            {
                // A match needs both code and value; if several lines share them, the first in
                // cache order wins.
                dictLine = RedisHelper.Get<List<Entity.DictLine>>(keyDict).FirstOrDefault(a => a.DictCode == dictCode && a.DictValue == dictValue);
                if (dictLine != null)
                {
                    if (string.IsNullOrEmpty(language))
                    {
                        // An empty language falls back to the service-wide _Language.
                        language = _Language;
                    }
                    // The language is compared with the enum name as a string; any other value,
                    // for example "English" or an unknown code, selects DictTextEn.
                    if (language == Entity.Language.Chinese.ToString())
                    {
                        dictTextByLanguage = dictLine?.DictText;
                    }
                    else
                    {
                        dictTextByLanguage = dictLine?.DictTextEn;
                    }
                }

            }

            return dictTextByLanguage;
        }

        /// <summary>
        /// 根据语言获取数据字典
        /// </summary>
        /// <param name="dictValue"></param>
        /// <param name="dictLineList"></param>
        /// <param name="dictCode"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public string GetDictTextByLanguage(string dictValue, List<Entity.DictLine> dictLineList,string dictCode = null, string language = "")
        {
            // Same lookup as the cache-based overload, but over a list the caller already holds,
            // which avoids a Redis read per value when translating many values.
            string dictTextByLanguage = string.Empty;
            if (dictLineList != null)
            {
                Entity.DictLine dictLine = null;
                // With a code, both code and value must match.
                if (!string.IsNullOrEmpty(dictCode))
                {
                    dictLine = dictLineList.FirstOrDefault(a => a.DictCode == dictCode && a.DictValue == dictValue);
                }
                else {
                    // Without a code, only the value is compared across all codes, so if value "1"
                    // exists under two codes the first one in list order decides the text.
                    dictLine = dictLineList.FirstOrDefault(a => a.DictValue == dictValue);
                }
              
                if (dictLine != null)
                {
                    if (string.IsNullOrEmpty(language))
                    {
                        language = _Language;
                    }
                    if (language == Entity.Language.Chinese.ToString())
                    {
                        dictTextByLanguage = dictLine?.DictText;
                    }
                    else
                    {
                        dictTextByLanguage = dictLine?.DictTextEn;
                    }
                }

            }
            
            return dictTextByLanguage;
        }

        /// <summary>
        /// 根据语言获取下拉框数据
        /// </summary>
        /// <param name="dictCode"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public List<Entity.DictLine> GetComboBoxDictLineListByLanguage(string dictCode,string language="") {

            // Takes this code's lines from the cache in SerialNo order.
            List<Entity.DictLine> dictLine = RedisHelper.Get<List<Entity.DictLine>>(keyDict).Where(a => a.DictCode == dictCode).OrderBy(a => a.SerialNo).ToList();
            // An unknown code returns null rather than an empty list.
            if (dictLine.Count <= 0)
            {

                return null;
            }
            // Rewrites DictText on each line with the text for the chosen language, so a combo box
            // can always bind to DictText whatever the language.
            dictLine.ForEach(item=> {
                // The language is resolved on the first item; later items see the value already
                // set.
                if (string.IsNullOrEmpty(language))
                {
                    language = _Language;
                }
                if (language== Entity.Language.Chinese.ToString())
                {
                    item.DictText = item?.DictText;
                }
                else {
                    item.DictText = item?.DictTextEn;
                }

            } );

            return dictLine;
        }

        /// <summary>
        /// 根据语言获取下拉框数据
        /// </summary>
        /// <param name="dictCode"></param>
        /// <param name="dictLineList"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public List<Entity.DictLine> GetComboBoxDictLineListByLanguage(string dictCode, List<Entity.DictLine> dictLineList, string language = "")
        {

            // Only a null input list gives null; a code with no lines gives an empty list here,
            // unlike the cache-based overload.
            if (dictLineList==null)
            {
                return null;
            }
            // Filters the supplied list to the code and orders by SerialNo before the text rewrite
            // below.
            dictLineList = dictLineList.Where(a => a.DictCode == dictCode).OrderBy(a => a.SerialNo).ToList();
            dictLineList.ForEach(item =>
            {
                if (string.IsNullOrEmpty(language))
                {
                    language = _Language;
                }
                if (language == Entity.Language.Chinese.ToString())
                {
                    item.DictText = item?.DictText;
                }
                else
                {
                    item.DictText = item?.DictTextEn;
                }

            });

            return dictLineList;
        }
        #endregion

        #region 数据字典维护操作

        /// <summary>
        /// 获取数据字典列表
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public PageResult<Entity.Dict> GetList(Entity.DictQuery query)
        {
            // Builds the query step by step; each filter is applied only when its field is filled.
            IQuery<Entity.Dict> searchLambda = DbContext.Query<Entity.Dict>();
            if (!string.IsNullOrEmpty(query.DictName))
            {
                // Name and code filters use Contains, so they match substrings rather than whole
                // values.
                searchLambda = searchLambda.Where(a => a.DictName.Contains(query.DictName));
            }
            if (!string.IsNullOrEmpty(query.DictCode))
            {
                searchLambda = searchLambda.Where(a => a.DictCode.Contains(query.DictCode));
            }
            // Newest dictionaries come first.
            searchLambda = searchLambda.OrderByDesc(a => a.CreateTime);

            //分页处理
            var pagelist = searchLambda.ToPageList(query);
            var pageResult = new PageResult<Entity.Dict>();
            // Copies the page of Dict records into a new PageResult for the caller.
            pagelist.MapTo(pageResult);
            return pageResult;
        }

        /// <summary>
        /// 获取数据字典
        /// </summary>
        /// <param name="dictID">字典ID</param>
        /// <returns>返回数据字典类型【DictEx】</returns>
        public Entity.DictEx GetDict(Guid? dictID)
        {
            var modelEx = new Entity.DictEx();
            List<Entity.DictLine> dictLineList = new List<Entity.DictLine>();

            // An ID for which ToGuid gives Guid.Empty is rejected before any query runs.
            if (dictID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取到记录ID");
            }
            var model = DbContext.Query<Entity.Dict>().FirstOrDefault(a => a.DictID == dictID);
            if (model == null)
            {
                throw new Warning("未查询到记录");
            }
            model.MapTo(modelEx);

            // Lines come from the database, not the cache, ordered by SerialNo, so the editor sees
            // stored data even when the cache is stale.
            dictLineList = DbContext.Query<Entity.DictLine>().Where(a => a.DictID == dictID).OrderBy(a => a.SerialNo).ToList();
            modelEx.DictLineList = dictLineList;

            return modelEx;
        }

        /// <summary>
        /// 保存数据字典
        /// </summary>
        /// <param name="model">数据字典类型【DictEx】</param>
        /// <returns>返回操作结果</returns>
        public string SaveDict(Entity.DictEx model)
        {
            if (model == null)
            {
                throw new Warning("没有需要保存的对象");
            }
            if (string.IsNullOrEmpty(model.DictCode))
            {
                throw new Warning("未获取到数据字典编码");
            }
            if (string.IsNullOrEmpty(model.DictName))
            {
                throw new Warning("未获取到数据字典名称");
            }
            // A dictionary must be saved with at least one line.
            if (model.DictLineList == null || model.DictLineList.Count == 0)
            {
                throw new Warning("没有需要保存的数据数据字典项");
            }

            Entity.Dict original = null;

            List<Entity.DictLine> oldDictLineList = null;

            // The presence of DictID decides the path: empty means insert, otherwise the header
            // must exist and is updated.
            var sqlAction = Entity.SQLAction.Insert;
            if (model.DictID.ToGuid() != Guid.Empty)
            {
                original = DbContext.Query<Entity.Dict>().FirstOrDefault(p => p.DictID == model.DictID);
                if (original == null)
                {
                    throw new Warning("未查询到当前记录");
                }
                sqlAction = Entity.SQLAction.Update;
                // Existing lines are loaded so the loop further down can update or delete each of
                // them.
                oldDictLineList = DbContext.Query<Entity.DictLine>().Where(a => a.DictID == model.DictID).ToList();

            }
            else
            {
                // DictCode uniqueness is checked only on the insert path.
                var checkDict = DbContext.Query<Entity.Dict>().FirstOrDefault(a => a.DictCode == model.DictCode);
                if (checkDict != null)
                {
                    throw new Warning("数据字典编码不能重复");
                }

                original = new Entity.Dict();
                original.DictID = Guid.NewGuid();
                original.CreateTime = DateTime.Now;
            }

            // Applies CopyObjToObj from the submitted model to the header entity.
            model.CopyObjToObj(original);

            if (sqlAction == Entity.SQLAction.Insert)
            {
                // A fresh DictID is assigned after the copy, so the inserted key is this new Guid
                // whatever the copy set.
                original.DictID = Guid.NewGuid();
                DbContext.Insert(original);
            }
            else
            {
                DbContext.Update(original);
            }

            //循环插入新增的记录
            var newDictLineList = model.DictLineList;
            // Lines whose DictLineID is Guid.Empty count as new; each gets a new ID plus the
            // header's DictID and DictCode.
            newDictLineList.Where(a => a.DictLineID == Guid.Empty).ForEach(a =>
            {
                Entity.DictLine insertModel = new Entity.DictLine();
                insertModel.DictLineID = Guid.NewGuid();
                insertModel.DictID = original.DictID;
                insertModel.DictCode = original.DictCode;
                insertModel.DictText = a.DictText;
                insertModel.DictValue = a.DictValue;
                insertModel.DictTextEn = a.DictTextEn;
                insertModel.SerialNo = a.SerialNo;

                DbContext.Insert(insertModel);

            });
            //更新或删除原有数据
            oldDictLineList?.ForEach(a =>
            {
                // Each stored line is matched by ID against the submitted list: a match is
                // updated, no match is deleted. For stored A and B and submitted edited A plus new
                // C, C is inserted, A updated and B deleted.
                var newDictLine = newDictLineList.FirstOrDefault(p => p.DictLineID == a.DictLineID);
                if (newDictLine != null)
                {
                    // The entity is tracked before its properties change, so the update below
                    // works from the changed values.
                    DbContext.TrackEntity(a);
                    // DictCode is copied from the header again so lines follow a renamed header
                    // code.
                    a.DictCode = original.DictCode;
                    a.DictValue = newDictLine.DictValue;
                    a.DictText = newDictLine.DictText;
                    a.DictTextEn = newDictLine.DictTextEn;
                    a.SerialNo = newDictLine.SerialNo;

                    DbContext.Update(a);
                }
                else
                {
                    DbContext.Delete(a);
                }
            });

            //加载缓存
            redisService.CacheDictionary(isForce: true);

            // Returned after the forced cache reload above, so the cached lookups already see the
            // saved lines.
            return "保存成功";
        }

        /// <summary>
        /// 删除数据字典
        /// </summary>
        /// <param name="dictID">数据字典ID</param>
        /// <returns>返回操作结果</returns>
        public string DeleteDict(Guid? dictID)
        {
            if (dictID.ToGuid() == Guid.Empty)
            {
                throw new Warning("未获取要删除的记录ID");
            }
            // Lines are removed first, then the header; the cache is force-reloaded afterwards.
            DbContext.Delete<Entity.DictLine>(a => a.DictID == dictID);
            DbContext.Delete<Entity.Dict>(a => a.DictID == dictID);

            //加载缓存
            redisService.CacheDictionary(isForce: true);

            return "删除成功";
        }
        #endregion

    }
}
