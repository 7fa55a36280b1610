/*
 * Gives derived handlers a shared Elasticsearch client, index creation for a mapped type,
 * date-stamped code generation checked against the database, and JSON response wrapping. The
 * client is built on first use and held in static fields, so every subclass and instance uses one
 * connection configured from the "ES:host" setting. CreateIndex reads that client together with
 * the instance's replica and shard counts. GetNewCode and GetResponseMessage need no instance
 * state.
 */
using Elasticsearch.Net;
using Valrelio.Entity;
using Microsoft.AspNetCore.Http;
using Nest;
using TALVARIO.AutoMapper;
using TALVARIO.DB;
using TALVARIO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace Valrelio.Domain {
	public abstract class CommonHandler {
		private static string indexName = "productindex";
		/// <summary>
		/// Replica and shard counts are read only when CreateIndex actually creates an index, so
		/// changing them has no effect on an index that already exists.
		/// </summary>
		public int _replicas = 1;
		public int _shards = 5;
		private static ElasticClient _client = null;
		private static readonly object _locker = new object();
		protected static ApiClient EBClient => ApiClient.EB;
		public static ElasticClient client {
			get {
				if (_client == null) {
					lock (_locker) {

						ConnectionSettings esSettings = new ConnectionSettings(
							new StaticConnectionPool(
								new[] { new Uri(Globals.Configuration["ES:host"]) }
							));

						// Keeps property names exactly as declared in C# instead of NEST's default
						// camel-casing, so field names in queries must match the entity property
						// casing.
						esSettings.DefaultFieldNameInferrer(name => name);
						// Buffers request and response bodies so they can be read back from the
						// call details after a request.
						esSettings.DisableDirectStreaming();

						// Requests that name no index go to "productindex".
						esSettings.DefaultIndex(indexName);

						_client = new ElasticClient(esSettings);
					}

				}
				return _client;
			}
		}

		/// <summary>
		/// Does nothing when the named index exists; otherwise creates it with the current replica
		/// and shard counts and a mapping inferred from T's properties.
		/// </summary>
		public void CreateIndex<T>(string indexName) where T : class {
			var existsResult = client.Indices.Exists(indexName);

			if (!existsResult.Exists) {
				IndexState indexState = new IndexState {
					Settings = new IndexSettings {
						NumberOfReplicas = _replicas,
						NumberOfShards = _shards
					}
				};

				client.Indices.Create(indexName, p => p.InitializeUsing(indexState)
							.Mappings(m => m
								.Map<T>(mp => mp.AutoMap())));
			}
		}
		public static string GetNewCode(string prefix, BusContext _dbContext, bool useLower = false, bool useUpper = false, bool useSpecial = false) {
			string newNo = string.Empty;
			bool bolExist = false;
			// Repeats with a new random part until no existing row of the matching kind holds the
			// candidate.
			do {
				bolExist = false;
				string randomStr = RandomHandler.GetRandomString(4, true, useLower, useUpper, useSpecial);
				// Seeded from a fresh GUID hash so calls made in quick succession do not share a
				// time-based seed; Next(1, 4) yields 1, 2 or 3.
				int posi = new Random(Guid.NewGuid().GetHashCode()).Next(1, 4);
				string newCodeArr1 = randomStr.Remove(posi);
				string newCodeArr2 = randomStr.Substring(posi);
				// The two pieces are rejoined in their original order, so the code is the prefix,
				// the local date as yyyyMMdd, then the random string; prefix "PO" gives "PO" +
				// yyyyMMdd + the random characters.
				newNo = prefix + DateTime.Now.ToString("yyyyMMdd") + newCodeArr1 + newCodeArr2;
				// Prefix matching ignores case, but the code keeps the prefix as passed. "A" and
				// "ART" both check article numbers, "C" and "S" check company codes for company
				// types 1 and 2, and any other prefix skips the check, so its first candidate is
				// returned.
				switch (prefix.ToUpper()) {
					case "A":
						if (_dbContext.Query<Article>().FirstOrDefault(a => a.ArticleNo == newNo) != null) {

							bolExist = true;
						}
						break;
					case "R":
						if (_dbContext.Query<BomMaster>().FirstOrDefault(a => a.BomNo == newNo) != null) {
							bolExist = true;
						}
						break;
					case "C":
						if (_dbContext.Query<Company>().FirstOrDefault(a => a.CompanyType == 1 && a.CompanyCode == newNo) != null) {
							bolExist = true;
						}
						break;
					case "S":
						if (_dbContext.Query<Company>().FirstOrDefault(a => a.CompanyType == 2 && a.CompanyCode == newNo) != null) {
							bolExist = true;
						}
						break;
					case "PO":
						if (_dbContext.Query<SalesOrder>().FirstOrDefault(a => a.OrderNo == newNo) != null) {
							bolExist = true;
						}
						break;
					case "ART":
						if (_dbContext.Query<Article>().FirstOrDefault(a => a.ArticleNo == newNo) != null) {
							bolExist = true;
						}
						break;
					default:
						break;
				}
			}
			while (bolExist == true);

			return newNo;
		}
		public static HttpResponseMessage GetResponseMessage(HttpResult result) {
			// The status code is left at its default of 200 OK, so any outcome is expressed only
			// in the serialized body.
			return new HttpResponseMessage {
				Content = new StringContent(
					JsonHelper.Serialize(result, 1),
					Encoding.GetEncoding("UTF-8"),
					"application/json")
			};
		}
	}
}
