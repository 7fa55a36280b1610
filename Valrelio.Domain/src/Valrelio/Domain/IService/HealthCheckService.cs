/*
 * Probes a URL in a headless Chrome session and counts the check healthy only when the page body
 * reads "pong", ignoring case. One SystemAlarmLog row per alarm type per day holds the run of
 * failures and recoveries. Failures are counted, and each third one in a run posts a markdown
 * alert to the DingTalk webhook from app settings. Later healthy checks clear the failure state.
 * Every call shares the single driver created in the constructor, and any exception is logged and
 * swallowed.
 */
using Valrelio.Entity;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using TALVARIO.Log;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Valrelio.Domain.IService
{
    /// <summary>
    /// 系统健康检查服务
    /// </summary>
    public class HealthCheckService : AppServiceBase<ChatHubMsgLog>, IHealthCheckService
    {
        private readonly HttpClient _httpClient = new();

        /// <summary>
        /// One browser instance is opened per service instance and reused by every HealthCheck
        /// call.
        /// </summary>
        private readonly ChromeDriver chromeDriver;
        public HealthCheckService()
        {
            var options = new ChromeOptions();
            options.AddArguments(new[] { "headless" });
            chromeDriver = new ChromeDriver(options);
        }

        /// <summary>
        /// 系统健康检查
        /// </summary>
        public async Task HealthCheck(string url, SystemAlarmEnum alarmEnum)
        {
            var name = alarmEnum.Description();
            bool healthState = false;
            try
            {
                var date = DateTime.Now.ToString("yyyyMMdd");
                var alarmLogs = await DbContext.Query<SystemAlarmLog>().Where(x => x.Date == date)
                    .ToListAsync();
                // A log row for this date and alarm type is looked up, and a fresh unsaved row (ID
                // 0) is used when none exists.
                alarmLogs ??= new List<SystemAlarmLog>();
                var alarmLog = alarmLogs.FirstOrDefault(x => x.Date == date && x.AlarmType == (int)alarmEnum);
                alarmLog ??= new SystemAlarmLog();

                if (alarmLog.ID == 0)
                    alarmLog.AlarmType = (int)alarmEnum;

                try
                {
                    chromeDriver.Navigate().GoToUrl(url);
                    // The implicit wait is set after navigation, so it governs the body lookup
                    // below and all later lookups on this driver.
                    chromeDriver.Manage().Timeouts().ImplicitWait = TimeSpan.FromSeconds(2);
                    var text = chromeDriver.FindElement(By.TagName("body")).Text;
                    healthState = text.EqualsIgnoreCase("pong");
                }
                catch (Exception)
                {
                    // Navigation or lookup errors leave healthState false, so the failure branch
                    // below also runs.
                    alarmLog.State = 1;
                }

                if (!healthState)
                {
                    alarmLog.State = 1;
                    // Days > 0 means at least 24 hours since the mark, so a stale run restarts at
                    // a count of 1.
                    if (!alarmLog.FailureMarkTime.HasValue || (DateTime.Now - alarmLog.FailureMarkTime.Value).Days > 0)
                    {
                        alarmLog.FailureCount = 1;
                        alarmLog.FailureMarkTime = DateTime.Now;
                    }

                    // Traced from a new row: the first failure stores 2, the second stores 3, and
                    // the third alerts. After an alert the count resets to 0 and is incremented to
                    // 1, so later alerts come on every third failure.
                    if (alarmLog.FailureCount > 0 && alarmLog.FailureCount % 3 == 0)
                    {
                        StringBuilder text = new StringBuilder();

                        text.AppendLine($"## <font color='#FF0000'>**【紧急预警】{name}访问异常**</font>  \n  ");
                        text.AppendLine($"> + 开始时间：{alarmLog.FailureMarkTime}  \n  ");
                        // Minutes elapsed since the current run's failure mark.
                        text.AppendLine($"> + 持续时长：{(DateTime.Now - alarmLog.FailureMarkTime.Value).TotalMinutes}分钟  \n  ");
                        text.AppendLine($"> + 报警次数：{alarmLog.FailureCount}  \n  ");
                        text.AppendLine("> + 状态：持续预警  \n  ");

                        var markdown = new DingtalkMarkdown();
                        markdown.markdown.title = name;
                        markdown.markdown.text = text.ToString();
                        var dingUrl = AppSettingsConfig.GetConfigValue("dingtalk_webhook");
                        var sc = new StringContent(JsonHelper.ToJsonString(markdown), Encoding.UTF8, "application/json");
                        await this._httpClient.PostAsync(dingUrl, sc);
                        alarmLog.AlarmCount++;
                        alarmLog.FailureCount = 0;
                        alarmLog.FailureMarkTime = DateTime.Now;
                    }
                    alarmLog.FailureCount++;
                }
                else
                {
                    // Healthy checks only count when the row is in failure state; otherwise
                    // nothing changes.
                    if (alarmLog.State != 0)
                    {
                        if ((DateTime.Now - alarmLog.FailureMarkTime.Value).Days > 0)
                            alarmLog.SuccessCount = 0;

                        // SuccessCount goes 1 through 5 over five healthy checks, and the sixth
                        // clears all failure fields and sets State back to 0. Failures do not
                        // reset this counter.
                        if (alarmLog.SuccessCount == 0)
                        {
                            alarmLog.SuccessMarkTime = DateTime.Now;
                            alarmLog.SuccessCount++;
                        }
                        else if (alarmLog.SuccessCount > 0 && alarmLog.SuccessCount < 5)
                        {
                            alarmLog.SuccessCount++;
                        }
                        else
                        {
                            alarmLog.State = 0;
                            alarmLog.SuccessMarkTime = null;
                            alarmLog.SuccessCount = 0;
                            alarmLog.FailureCount = 0;
                            alarmLog.FailureMarkTime = null;
                        }

                        alarmLog.UpdateTime = DateTime.Now;
                    }
                }

                // An ID of 0 means the row has not yet been stored, so it is inserted; otherwise
                // it is updated.
                if (alarmLog.ID == 0)
                    await DbContext.InsertAsync(alarmLog);
                else
                    await DbContext.UpdateAsync(alarmLog);
            }
            catch (Exception ex)
            {
                // Only the message is logged; the failure is not rethrown to the caller.
                ExLogger.Log(ex.Message, null);
            }
        }
    }
}
