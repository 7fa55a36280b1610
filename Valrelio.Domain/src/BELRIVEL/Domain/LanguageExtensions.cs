/*
 * Supplies translation data for a language code. GetLanguage returns whatever Redis holds under
 * that code as the key. GetLanguageJson rebuilds the data from the database as JSON: one entry per
 * node name, each mapping that node's tag keys to values in the language.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TALVARIO.Util;
using BELRIVEL.Entity;
using TALVARIO.DB;

namespace BELRIVEL.Domain
{
    /// <summary>
    /// 国际化扩展类
    /// </summary>
    public class LanguageExtensions
    {
        /// <summary>
        /// 获取指定国际化的数据
        /// </summary>
        public static object GetLanguage(string language)
        {
            return RedisCacheUtil.Get<object>(language);
        }

        /// <summary>
        /// 获取指定国际化的数据
        /// </summary>
        public static string GetLanguageJson(string language, BusContext _busContext)
        {
            var listNode = _busContext.Query<LangNode>().ToList();
            var listTag = _busContext.Query<LangTag>().Where(a => a.Language == language).ToList();

            // A language with no tags yields an empty string, not a JSON object of empty nodes.
            if (!listTag.Any())
            {
                return "";
            }

            Dictionary<string, object> json = new Dictionary<string, object>();
            // Every node is emitted, including nodes that have no tags in this language, which
            // become empty objects.
            foreach (LangNode node in listNode)
            {
                Dictionary<string, string> tagDic = new Dictionary<string, string>();
                foreach (LangTag tag in listTag.Where(a => a.NodeID == node.NodeID).ToList())
                {
                    // Within a node the first tag with a given key wins and later duplicates are
                    // dropped. Likewise, only the first node with a given name is kept.
                    if (!tagDic.ContainsKey(tag.TagKey))
                        tagDic.Add(tag.TagKey, tag.TagValue);
                }
                if (!json.ContainsKey(node.NodeName))
                    json.Add(node.NodeName, tagDic);
            }
            return JsonHelper.Serialize(json);
        }
    }
}
