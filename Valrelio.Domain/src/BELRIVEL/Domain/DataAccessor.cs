using BELRIVEL.Entity;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Linq;
using System.Reflection;

namespace BELRIVEL.Domain
{
    /// <summary>
    /// 接口请求，包含所有接口的附带属性
    /// </summary>
    public class DataAccessor
    {
        public BusContext busContext { get; set; }
        /// <summary>
        /// 国际化
        /// </summary>
        /// <value>
        /// The language.
        /// </value>
        public string Language { get; set; }

        /// <summary>
        /// 货币符号
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// 购物车ID
        /// </summary>
        public Guid? CartID { get; set; }

        /// <summary>
        /// 最终用户公司ID
        /// </summary>
        public Guid? CompanyID { get; set; }

        /// <summary>
        /// 使用者UserID
        /// </summary>
        public Guid? UserID { get; set; }

        /// <summary>
        /// 是PC请求,还是手机请求
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is mobie; otherwise, <c>false</c>.
        /// </value>
        public bool IsMobie { get; set; }

        /// <summary>
        /// Gets or sets the setting.
        /// </summary>
        /// <value>
        /// The setting.
        /// </value>
        public Setting Setting { get; set; }

        /// <summary>
        /// Gets the setting.
        /// </summary>
        public Setting GetSetting()
        {
            var setting = GetSettingFromCache();
            if (setting == null)
            {
                setting = SaveSettingToCache();
            }
            return setting;
        }

        /// <summary>
        /// 获取菜单的参数,如果不存在,则返回 空字符串
        /// </summary>
        /// <param name="code">参数属性</param>
        /// <returns></returns>
        public string GetSettingValueByCode(string code)
        {
            var setting = GetSettingFromCache();
            if (setting == null)
            {
                setting = SaveSettingToCache();
            }
            return GetSettingValueByCode(code, setting);
        }

        /// <summary>
        /// 获取菜单的参数,如果不存在,则返回 空字符串
        /// </summary>
        /// <param name="code">参数属性</param>
        /// <param name="setting">参数</param>
        /// <returns></returns>
        public string GetSettingValueByCode(string code, Setting setting)
        {
            string value = "";
            if (setting != null)
            {
                value = ((Setting)setting).GetType().GetProperty(code).GetValue(setting, null).ToStringHasNull();
            }
            return value;
        }

        /// <summary>
        /// 获取并保存Setting到Cache
        /// </summary>
        public Setting SaveSettingToCache()
        {
            var setting = busContext.Query<Setting>().FirstOrDefault();
            RedisCacheUtil.Set("Setting", setting);
            return setting;
        }

        /// <summary>
        /// 获取cache maintain
        /// </summary>
        public Setting GetSettingFromCache()
        {
            return RedisCacheUtil.Get<Setting>("Setting");
        }

        /// <summary>
        /// 获取菜单的参数,如果不存在,则返回 空字符串
        /// </summary>
        /// <param name="code">参数属性</param>
        /// <param name="setting">参数</param>
        /// <returns></returns>
        public string GetSettingValueByCode<T>(string code, T setting)
        {
            string value = "";
            if (setting != null)
            {
                value = ((T)setting).GetType().GetProperty(code).GetValue(setting, null).ToStringHasNull();
            }
            return value;
        }
    }
}
