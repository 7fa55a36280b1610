/*
 * Holds per-request context (database context, language, currency, cart, company, user) and reads
 * the single Setting row through a Redis cache under the key "Setting". GetSetting and the
 * one-argument lookup try the cache first. On a miss they load the first Setting row from the
 * database and store it, so later calls skip the database until the key is removed.
 */
using Chloe;
using Valrelio.Entity;
using TALVARIO.DB;
using TALVARIO.Util;
using System;

namespace Valrelio.Domain {
	public class DataAccessor {

		public BusContext busContext { get; set; }
		/// <summary>
		/// 当前语言标识
		/// </summary>
		public string Language { get; set; }
		/// <summary>
		/// 当前币种标识
		/// </summary>
		public string Currency { get; set; }
		/// <summary>
		/// 当前购物车主键
		/// </summary>
		public Guid? CartID { get; set; }
		/// <summary>
		/// 当前公司主键
		/// </summary>
		public Guid? CompanyID { get; set; }
		/// <summary>
		/// 当前用户主键
		/// </summary>
		public Guid? UserID { get; set; }

		public object configData { get; set; }

		public bool IsMobie { get; set; }

		public Setting Setting { get; set; }

		public Setting GetSetting() {
			var setting = GetSettingFromCache();
			if (setting == null) {
				setting = SaveSettingToCache();
			}
			return setting;
		}
		public string GetSettingValueByCode(string code) {
			Setting setting = GetSettingFromCache();
			if (setting == null) {
				setting = SaveSettingToCache();
			}
			return GetSettingValueByCode(code, setting);
		}
		/// <summary>
		/// Reads the public property named exactly by code via reflection; a name that matches no
		/// property makes GetProperty return null and the call throw. A null setting yields an
		/// empty string.
		/// </summary>
		public string GetSettingValueByCode(string code, Setting setting) {
			string value = "";
			if (setting != null) {
				value = setting.GetType().GetProperty(code).GetValue(setting).ToStringHasNull();
			}
			return value;
		}
		/// <summary>
		/// Overwrites any cached copy, so calling it directly refreshes the cache from the
		/// database.
		/// </summary>
		public Setting SaveSettingToCache() {
			var setting = busContext.Query<Setting>().FirstOrDefault();
			RedisHelper.Set("Setting", setting);
			return setting;
		}
		public Setting GetSettingFromCache() {
			if (!RedisHelper.Exists("Setting")) {
				return null;
			}
			Setting setting = RedisHelper.Get<Setting>("Setting");
			return setting;
		}
		/// <summary>
		/// Same reflection lookup as the Setting overload, for any object type.
		/// </summary>
		public string GetSettingValueByCode<T>(string code, T setting) {
			string value = "";
			if (setting != null) {
				value = setting.GetType().GetProperty(code).GetValue(setting).ToStringHasNull();
			}
			return value;
		}


	}
}
