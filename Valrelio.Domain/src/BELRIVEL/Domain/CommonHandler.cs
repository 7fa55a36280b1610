/*
 * Shared base for domain handlers. It builds one Elasticsearch high-level client and one low-level
 * client on first access, each from the "ES:host" setting, and both are shared by every instance.
 * CreateIndex uses those clients to create a missing index with this instance's shard and replica
 * counts and a mapping inferred from T. GetNewCode makes date-stamped codes and, for known
 * prefixes, queries the database until the code is unused. GetResponseMessage wraps an HttpResult
 * as a JSON HTTP response.
 */
using Elasticsearch.Net;
using BELRIVEL.Entity;
using Nest;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace BELRIVEL.Domain
{
    /// <summary>
    /// 基类
    /// </summary>
    public abstract class CommonHandler
    {
        /// <summary>
        /// CreateIndex reads these per-instance counts only when it creates an index, so changing
        /// them does not alter an index that already exists.
        /// </summary>
        public int _replicas = 1;       //副本数
        public int _shards = 5;     //Shard数

        /// <summary>
        /// Static, so every derived handler in the process uses the same client objects once they
        /// are built.
        /// </summary>
        private static ElasticClient _client = null;
        private static ElasticLowLevelClient _lowClient = null;
        /// <summary>
        /// Default index given to both clients for calls that name no index; CreateIndex uses its
        /// own argument instead.
        /// </summary>
        private static string indexName = "productindex";

        private static readonly object _locker = new object();

        public static ElasticClient client
        {
            get
            {
                // The client is built on first access and then reused, so "ES:host" is read only
                // once and later configuration changes are not picked up.
                if (_client == null)
                {
                    lock (_locker)
                    {
                        var ES_HOSTNAME = new Uri(Globals.Configuration["ES:host"]);
                        var pool = new StaticConnectionPool(new List<Uri> { ES_HOSTNAME });
                        // DefaultFieldNameInferrer(name => name) keeps property names exactly as
                        // declared instead of camel-casing them, and DisableDirectStreaming
                        // buffers request and response bytes so they can be read after a call.
                        var connectionSettings = new ConnectionSettings(pool)
                                                .DefaultFieldNameInferrer(name => name)
                                                .DisableDirectStreaming()
                                                .DefaultIndex(indexName);

                        _client = new ElasticClient(connectionSettings);
                    }
                }
                return _client;
            }
        }

        public static ElasticLowLevelClient lowClient
        {
            get
            {
                if (_lowClient == null)
                {
                    // Built from the same settings as client, but as a separate client object with
                    // its own connection pool.
                    lock (_locker)
                    {
                        var ES_HOSTNAME = new Uri(Globals.Configuration["ES:host"]);
                        var pool = new StaticConnectionPool(new List<Uri> { ES_HOSTNAME });
                        var connectionSettings = new ConnectionSettings(pool)
                                                .DefaultFieldNameInferrer(name => name)
                                                .DisableDirectStreaming()
                                                .DefaultIndex(indexName);

                        _lowClient = new ElasticLowLevelClient(connectionSettings);
                    }
                }
                return _lowClient;
            }
        }

        /// <summary>
        /// 创建索引
        /// </summary>
        public void CreateIndex<T>(string indexName) where T : class
        {
            // The parameter shadows the static indexName, so both the existence check and the
            // creation use the caller's name.
            var existsResponse = client.IndexExists(indexName);
            if (!existsResponse.Exists)
            {
                var indexState = new IndexState
                {
                    Settings = new IndexSettings
                    {
                        NumberOfReplicas = _replicas,
                        NumberOfShards = _shards,
                    }
                };
                // AutoMap derives field mappings from T's public properties, and InitializeUsing
                // applies the shard and replica settings.
                client.CreateIndex(indexName, p => p
                    .InitializeUsing(indexState)
                    .Mappings(m => m.Map<T>(mp => mp.AutoMap()))
                );
            }
        }

        /// <summary>
        /// 取得新番号
        /// </summary>
        /// <param name="prefix">前缀</param>
        /// <returns>新番号</returns>
        public static string GetNewCode(string prefix, BusContext _dbContext, bool useLower = false, bool useUpper = false, bool useSpecial = false)
        {
            string newNo = string.Empty;
            string no = string.Empty;
            bool again = false;
            int no2;
            string noFront;
            string noBack;
            do
            {
                again = false;
                //生成序号
                no = RandomHandler.GetRandomString(4, true, useLower, useUpper, useSpecial, "");
                // Seeding from a new Guid's hash gives each loop pass an independent seed.
                Random rd = new Random(Guid.NewGuid().GetHashCode());
                // Next(1, 4) excludes its upper bound, so no2 is 1, 2 or 3, always a valid split
                // point inside the four-character string.
                no2 = rd.Next(1, 4);
                noFront = no.Remove(no2);
                noBack = no.Substring(no2);
                // Joining noFront and noBack restores the original string. For example, prefix
                // "PO", no "7K2Q" and no2 = 2 give "7K" + "2Q", so the code is "PO" + yyyyMMdd +
                // "7K2Q".
                newNo = prefix + DateTime.Now.ToString("yyyyMMdd") + noFront + noBack;
                // The prefix is compared in upper case. "A" and "ART" both check Article numbers,
                // and "C" and "S" check company codes of type 1 and 2. Any other prefix is
                // returned after one pass with no lookup.
                switch (prefix.ToUpper())
                {
                    case "A":
                        if (_dbContext.Query<Article>().FirstOrDefault(a => a.ArticleNo == newNo) != null)
                        {
                            again = true;
                        }
                        break;
                    case "R":
                        if (_dbContext.Query<BomMaster>().FirstOrDefault(a => a.BomNo == newNo) != null)
                        {
                            again = true;
                        }
                        break;
                    case "C":
                        if (_dbContext.Query<Company>().FirstOrDefault(a => a.CompanyType == 1 && a.CompanyCode == newNo) != null)
                        {
                            again = true;
                        }
                        break;
                    case "S":
                        if (_dbContext.Query<Company>().FirstOrDefault(a => a.CompanyType == 2 && a.CompanyCode == newNo) != null)
                        {
                            again = true;
                        }
                        break;
                    case "PO":
                        if (_dbContext.Query<SalesOrder>().FirstOrDefault(a => a.OrderNo == newNo) != null)
                        {
                            again = true;
                        }
                        break;
                    case "ART":
                        if (_dbContext.Query<Article>().FirstOrDefault(a => a.ArticleNo == newNo) != null)
                        {
                            again = true;
                        }
                        break;
                    default:
                        break;
                }
            } while (again);

            return newNo;
        }

        /// <summary>
        /// 获取返回结果
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public static HttpResponseMessage GetResponseMessage(HttpResult result)
        {
            // A new HttpResponseMessage defaults to status 200 OK, so only the body is set here.
            var httpMessage = new HttpResponseMessage
            {
                Content = new StringContent(JsonHelper.Serialize(result), Encoding.GetEncoding("UTF-8"), "application/json"),
            };
            return httpMessage;
        }

    }
}
