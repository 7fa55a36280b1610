/*
 * Builds a language's translation table as JSON nested by node name and then tag key, for example
 * {"login":{"title":"Sign in"}}.
 */
using Valrelio.Entity;
using TALVARIO.DB;
using TALVARIO.Util;
using System.Collections.Generic;
using System.Linq;

namespace Valrelio.Domain {
	public class LanguageExtensions {
		public static object GetLanguage(string language) {
			return RedisHelper.Get(language, true);
		}
		public static string GetLanguageJson(string language, BusContext _busContext) {
			var ls_nodes = _busContext.Query<LangNode>().ToList();
			var ls_tags = _busContext.Query<LangTag>().Where(a => a.Language == language).ToList();
			// A language with no tags yields an empty string rather than JSON; nodes with no tags
			// in that language still appear as empty objects.
			if (!ls_tags.Any()) { return ""; }

			Dictionary<string, object> dictJson = new Dictionary<string, object>();
			foreach (var node in ls_nodes) {
				Dictionary<string, string> kvtag = new Dictionary<string, string>();
				foreach (var tag in ls_tags.Where(a => a.NodeID == node.NodeID).ToList()) {
					// For a duplicate tag key within a node, or a duplicate node name, the first
					// one read is kept.
					if (!kvtag.ContainsKey(tag.TagKey)) {
						kvtag.Add(tag.TagKey, tag.TagValue);
					}
				}
				if (!dictJson.ContainsKey(node.NodeName)) {
					dictJson.Add(node.NodeName, kvtag);
				}

			}

			return JsonHelper.Serialize(dictJson, 1);
		}
	}
}
