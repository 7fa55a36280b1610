/*
 * Handles purchase-quote work on ProcureService: marking a quote as no-stock, recording stock
 * notices, cancelling quotes, paging pending purchases, and moving quote data in and out of an
 * Excel sheet. The export builds one two-row group per quote, with a quote row above a BOM row,
 * across 16 columns. It merges the shared columns of each group vertically and hides column 15,
 * which holds the Id. The import walks the same pairs and reads merged columns back through each
 * region's first cell, so both sides depend on that layout. The write methods turn unexpected
 * exceptions into Warning messages, and the two multi-table writes run inside a session
 * transaction.
 */
using Chloe;
using Valrelio.Common.Attribute;
using Valrelio.Common.Cache;
using Valrelio.Common.Data;
using Valrelio.Common.Enum;
using Valrelio.Common.Exceptions;
using Valrelio.Common.Extension;
using Valrelio.Common.Print;
using Valrelio.Common.Util;
using Valrelio.Core.API;
using Valrelio.Core.Assistant;
using Valrelio.Core.Cache;
using Valrelio.Core.Log;
using Valrelio.Entity;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using TALVARIO.DB;
using TALVARIO.Util;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Tracing;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace Valrelio.Domain.IService;

public partial class ProcureService : AppServiceBase, IProcureService
{
	/// <summary>
	/// Flags one quote as no-stock and marks its BOM line as no-stock and confirmed. Both rows are
	/// loaded before the transaction, so a missing quote or BOM line fails with a Warning before
	/// anything is written.
	/// </summary>
	public async Task<string> NoStockAsync(Guid? purchaseQuoteBomId)
	{
		if (!purchaseQuoteBomId.HasValue)
			throw new Warning("报价单Id不能为空");

		var quote = await DbContext.Query<PurchaseQuoteBom>()
			.FirstOrDefaultAsync(x => x.Id == purchaseQuoteBomId.Value) ??
			throw new Warning("采购报价不存在");

		var bom = await DbContext.Query<BomDetail>()
			.FirstOrDefaultAsync(x => x.BDID == quote.BomId) ??
			throw new Warning("BOM明细不存在");

		// The two updates share one transaction so the quote flag and the BOM flag change
		// together. Any exception, including a Warning, is rolled back and rethrown as a Warning
		// that carries the original message.
		try
		{
			DbContext.Session.BeginTransaction();

			// 更新采购报价状态为无货
			await DbContext.UpdateAsync<PurchaseQuoteBom>(
				x => x.Id == quote.Id,
				x => new PurchaseQuoteBom
				{
					IsNoStock = true,
					UpdateTime = DateTime.UtcNow
				});

			// 更新BOM无货
			await DbContext.UpdateAsync<BomDetail>(
				x => x.BDID == bom.BDID,
				x => new BomDetail
				{
					NoStock = true,
					InquireStatus = "已确认"
				});

			DbContext.Session.CommitTransaction();
			return "OK";
		}
		catch (Exception ex)
		{
			DbContext.Session.RollbackTransaction();
			throw new Warning("处理无库存报价失败：" + ex.Message);
		}
		finally
		{
			// The session is disposed in every outcome, after either the commit or the rollback.
			DbContext.Session.Dispose();
		}
	}
	/// <summary>
	/// Inserts one ProcureStock row copied field by field from the DTO, taking CreateName and
	/// CreateTime from the caller rather than setting them here.
	/// </summary>
	public async Task<string> NoticeStockAsync(ProcureStockDto dto)
	{
		// Only exactly zero is rejected here; every other value passes through unchanged.
		if (dto.Quantity == 0)
			throw new Warning("数量必须大于0");

		try
		{
			await DbContext.InsertAsync(new ProcureStock
			{
				PartNo = dto.PartNo,
				Brand = dto.Brand,
				Model = dto.Model,
				Quantity = dto.Quantity,
				UnaTaxPrice = dto.UnaTaxPrice,
				TaxInclPrice = dto.TaxInclPrice,
				SalesOrderNo = dto.SalesOrderNo,
				PODeliveryDate = dto.PODeliveryDate,
				Customs = dto.Customs,
				VAT = dto.VAT,
				Price = dto.Price,
				DateCode = dto.DateCode,
				LeadTime = dto.LeadTime,
				MinOrderQty = dto.MinOrderQty,
				SalesCurrency = dto.SalesCurrency,
				PurchasePrice = dto.PurchasePrice,
				PurchaseCurrency = dto.PurchaseCurrency,
				Remark = dto.Remark,
				FileName = dto.FileName,
				FilePath = dto.FilePath,
				CreateName = dto.CreateName,
				CreateTime = dto.CreateTime,
			});

			return "OK";
		}
		catch (Exception ex)
		{
			throw new Warning("处理无库存报价失败：" + ex.Message);
		}
		finally
		{
			// The session is disposed whether the insert succeeds or fails.
			DbContext.Session.Dispose();
		}
	}
	/// <summary>
	/// Cancels the selected quotes and their BOM lines in one transaction. It then regroups every
	/// quote that shares a BOM number with the cancelled ones to count how many are finished.
	/// </summary>
	public async Task<string> CancelPurchaseQuoteAsync(CancelPurchaseQuoteDto dto)
	{
		if (dto.IdList == null || !dto.IdList.Any())
			throw new Warning("请选择要取消的报价");

		// The using declaration disposes the session when the method exits, after the commit or
		// rollback below.
		using var session = DbContext.Session;
		try
		{
			session.BeginTransaction();

			var quoteList = await DbContext.Query<PurchaseQuoteBom>()
				.Where(x => dto.IdList.Contains(x.Id))
				.ToListAsync();

			// Ids that match no quote are ignored. Only when none match does the call fail, and
			// the first catch rolls that Warning back and rethrows it unchanged.
			if (!quoteList.Any())
				throw new Warning("未找到要处理的报价");

			var bomIds = quoteList.Select(x => x.BomId).ToList();

			await DbContext.UpdateAsync<PurchaseQuoteBom>(
				x => dto.IdList.Contains(x.Id),
				x => new PurchaseQuoteBom
				{
					State = (int)PurchaseQuoteBomStateEnum.已取消,
					UpdateTime = DateTime.UtcNow
				});

			await DbContext.UpdateAsync<BomDetail>(
				x => bomIds.Contains(x.BDID),
				x => new BomDetail
				{
					InquireStatus = BomStateEnum.已取消.ToString()
				});

			// This runs after the updates inside the same transaction, so the join already sees
			// the cancelled quotes. It yields one entry per distinct BomNo among non-deleted BOM
			// lines, and that key is then matched against PurchaseQuoteBom.BdNo.
			var affectedSalesOrderBoms = await (
			from pqb in DbContext.Query<PurchaseQuoteBom>()
				.Where(p => dto.IdList.Contains(p.Id))
			join bd in DbContext.Query<BomDetail>().Where(x => x.IsDelete == 0) on pqb.BomId equals bd.BDID
			group pqb by bd.BomNo into g
			select new
			{
				BomDetailId = g.Key,
			}
			).ToListAsync();

			var bomDetailIds = affectedSalesOrderBoms.Select(x => x.BomDetailId).ToList();
			var quotes = await DbContext.Query<PurchaseQuoteBom>()
				 .Where(x => bomDetailIds.Contains(x.BdNo))
				 .Where(x => x.IsDelete == 0)
				 .ToListAsync();

			// Groups the non-deleted quotes by BdNo so the loop can look up each affected BOM
			// number once.
			var quoteGroups = quotes.GroupBy(x => x.BdNo).ToDictionary(g => g.Key, g => g.ToList());

			// These states count as finished. A quote in any other state still counts toward the
			// total but not as completed.
			var completedQuoteStates = new[]
			{            
				(int)PurchaseQuoteBomStateEnum.已确认,
				(int)PurchaseQuoteBomStateEnum.已关闭,
				(int)PurchaseQuoteBomStateEnum.已取消,
				(int)PurchaseQuoteBomStateEnum.已过期
			};

			foreach (var item in affectedSalesOrderBoms)
			{
				if (quoteGroups.TryGetValue(item.BomDetailId, out var quoteGroup))
				{
					var totalItemCount = quoteGroup.Count;
					// Example: a group of 4 quotes in the states confirmed, cancelled, expired and
					// one other gives a total of 4, completed 3 and confirmed 1.
					var completedQuoteCount = quoteGroup.Count(x => completedQuoteStates.Contains(x.State));
					var confirmedCount = quoteGroup.Count(x => x.State == (int)PurchaseQuoteBomStateEnum.已确认);

					// The derived state is held only in this local variable inside the loop.
					int newSourceState = DetermineSourceState(totalItemCount, completedQuoteCount, confirmedCount);
				}
			}

			session.CommitTransaction();

			return "OK";
		}
		catch (Warning ex)
		{
			// A Warning raised inside the try keeps its own message; other exceptions are wrapped
			// below.
			session.RollbackTransaction();
			throw;
		}
		catch (Exception ex)
		{
			session.RollbackTransaction();
			throw new Warning("取消报价失败：" + ex.Message);
		}
	}
	/// <summary>
	/// Maps per-group counts to a state. If every quote is cancelled, it returns 已取消. If none are
	/// pending, it returns 已确认 when any quote is confirmed and 已取消 otherwise. If some are pending,
	/// it returns 进行中 when any is confirmed, and otherwise the integer of
	/// PurchaseQuoteBomStateEnum.待报价. Example: total 5, cancelled 2, pending 0 and confirmed 3
	/// returns 已确认. With total 0 and cancelled 0, the first check already returns 已取消.
	/// </summary>
	private int DetermineQuoteState(int totalCount, int canceledCount, int paddingCount, int confirmedCount)
	{
		if (canceledCount == totalCount)
		{
			return (int)PurchaseQuoteStateEnum.已取消;
		}

		if (paddingCount == 0)
		{
			return confirmedCount > 0
				? (int)PurchaseQuoteStateEnum.已确认
				: (int)PurchaseQuoteStateEnum.已取消;
		}

		return confirmedCount > 0
				? (int)PurchaseQuoteStateEnum.进行中
				: (int)PurchaseQuoteBomStateEnum.待报价;
	}
	/// <summary>
	/// Filters the pending-purchase view by optional criteria. Each filter applies only when its
	/// value is non-empty, and all the filters combine with AND.
	/// </summary>
	public async Task<PageResult<PurchasePending>> GetPurchasePendingPageAsync(GetPurchasePendingPageDto dto)
	{
		var query = DbContext.Query<PurchasePending>();
		if (!dto.SalesOrderNo.IsEmpty())
		{
			query = query.Where(x => x.SalesOrderNo == dto.SalesOrderNo);
		}
		if (!dto.PartNo.IsEmpty())
		{
			query = query.Where(x => x.PartNo.Contains(dto.PartNo));
		}
		if (dto.State is not null && dto.State.Count > 0)
		{
			query = query.Where(x => dto.State.Contains(x.State));
		}
		if (dto.BomState is not null && dto.BomState.Count > 0)
		{
			query = query.Where(x => dto.BomState.Contains(x.SalesOrderBomState));
		}
		if (dto.SalesIds is not null && dto.SalesIds.Count > 0)
		{
			query = query.Where(x => dto.SalesIds.Contains(x.SalesId));
		}
		if (dto.BuyerIds is not null && dto.BuyerIds.Count > 0)
		{
			query = query.Where(x => dto.BuyerIds.Contains(x.BuyerId));
		}

		// The whole filtered set is loaded, newest first, and paged in memory, so RecordCount can
		// hold the full count.
		var sourceData = await query.OrderByDesc(x => x.CreateTime).ToListAsync();

		#region 分页
		// Page numbers start at 1. Page 3 with Size 20 skips 40 rows and takes rows 41 to 60, and
		// a page past the end yields an empty list.
		var pageData = sourceData
			.Skip((dto.Page - 1) * dto.Size)
			.Take(dto.Size)
			.ToList();
		#endregion

		#region 补充类字段
		if (pageData.Count > 0)
		{
			// All admin users are loaded once and searched in memory for each row on the page.
			var adminUser = await DbContext.Query<AdminUser>().ToListAsync();
			pageData.ForEach(x =>
			{
				var entity = adminUser.FirstOrDefault(u => u.UserID == x.SalesId);
				// SalesName keeps its loaded value when no user matches, while BuyerName falls
				// back to an empty string.
				if (entity != null)
					x.SalesName = entity.UserName.RemoveMailSuffix() + "(" + entity.NickName + ")";

				x.BuyerName = adminUser.FirstOrDefault(u => u.UserID == x.BuyerId)?.NickName ?? String.Empty;
			});
		}
		#endregion

		return new PageResult<PurchasePending>
		{
			PageIndex = dto.Page,
			PageSize = dto.Size,
			RecordCount = sourceData.Count,
			ResultList = pageData
		};
	}
	/// <summary>
	/// Reads the first sheet of an uploaded .xls or .xlsx laid out the way CreateExcelFile writes
	/// it. Each two-row group becomes an UpdateQuoteBomDto, and the whole list goes to
	/// BulkUpdateQuoteAsync, whose result is returned. A group with an empty Id or a missing second
	/// row aborts the import before any update.
	/// </summary>
	public async Task<string> ImportPurchaseQuoteExcelAsync(IFormFile file)
	{
		if (file == null || file.Length == 0)
		{
			throw new Warning("文件不能为空");
		}

		var fileName = file.FileName;
		// The extension is lowercased so that .XLSX and .xlsx both pass.
		var fileExtension = Path.GetExtension(fileName).ToLower();

		if (fileExtension != ".xls" && fileExtension != ".xlsx")
		{
			throw new Warning("只支持Excel文件 (.xls, .xlsx)");
		}

		IWorkbook workbook;
		using (var ms = new MemoryStream())
		{
			// The upload is buffered and rewound before NPOI parses it. The workbook is built
			// inside the using block, while the stream is still open.
			await file.CopyToAsync(ms);
			ms.Position = 0;

			// The earlier check leaves only .xls for the default branch, which goes to the HSSF
			// reader.
			workbook = fileExtension switch
			{
				".xlsx" => new XSSFWorkbook(ms),
				_ => new HSSFWorkbook(ms),
			};
		}

		var sheet = workbook.GetSheetAt(0) ?? throw new Warning("找不到工作表索引: 0");
		var dataList = new List<UpdateQuoteBomDto>();
		var mergedRegions = sheet.MergedRegions;

		// 按组处理（每组两行）
		for (int rowIndex = 1; rowIndex <= sheet.LastRowNum; rowIndex += 2)
		{
			// Row 0 is the header, so groups start at rows 1, 3, 5 and so on. Per-row fields come
			// from the second row of each pair (rowIndex + 1).
			var aRow = sheet.GetRow(rowIndex + 1) ?? throw new Warning($"第{rowIndex + 1}数据读取为空");
			// Columns 15, 2 and 11 are merged across the pair on export, so they are read through
			// the merged region's first cell, which is the pair's first row.
			var idValue = GetCellValueWithMerge(sheet, rowIndex, 15, mergedRegions);
			if (idValue.IsEmpty())
			{
				throw new Warning($"第{rowIndex + 1}主键为空");
			}

			// IsNoStock is true only for the text 是. Quantities and prices that do not parse
			// become 0 rather than failing the row.
			var model = new UpdateQuoteBomDto
			{
				Id = idValue.ToGuid(),
				IsNoStock = (GetCellValueWithMerge(sheet, rowIndex, 2, mergedRegions) == "是"),
				QuotePartNo = GetCellValue(aRow.GetCell(3)),
				QuoteMFG = GetCellValue(aRow.GetCell(4)),
				QuotePackage = GetCellValue(aRow.GetCell(5)),
				QuoteDateCode = GetCellValue(aRow.GetCell(6)),
				QuoteLeadTime = GetCellValue(aRow.GetCell(7)),
				QuoteQty = int.TryParse(GetCellValue(aRow.GetCell(8)), out var qty) ? qty : 0,
				QuotePriceUSD = decimal.TryParse(GetCellValue(aRow.GetCell(9)), out var priceUsd) ? priceUsd : 0,
				QuotePriceCNY = decimal.TryParse(GetCellValue(aRow.GetCell(10)), out var priceCny) ? priceCny : 0,
				Remark = GetCellValueWithMerge(sheet, rowIndex, 11, mergedRegions),
			};

			dataList.Add(model);
		}

		return await BulkUpdateQuoteAsync(dataList);
	}
	/// <summary>
	/// Returns the text of the top-left cell of any merged region covering the requested cell,
	/// otherwise the cell itself. Regions are scanned in order and the first match wins. Example:
	/// with rows 1 and 2 merged in column 15, asking for row 2 returns row 1's value.
	/// </summary>
	private string GetCellValueWithMerge(ISheet sheet, int rowIndex, int colIndex, List<CellRangeAddress> mergedRegions)
	{
		foreach (var region in mergedRegions)
		{
			if (rowIndex >= region.FirstRow && rowIndex <= region.LastRow &&
				colIndex >= region.FirstColumn && colIndex <= region.LastColumn)
			{
				var firstRow = sheet.GetRow(region.FirstRow);
				var firstCell = firstRow?.GetCell(region.FirstColumn);
				return GetCellValue(firstCell);
			}
		}

		var cell = sheet.GetRow(rowIndex)?.GetCell(colIndex);
		return GetCellValue(cell);
	}
	/// <summary>
	/// Converts a cell to text. Strings come back as they are, date-formatted numbers as
	/// yyyy-MM-dd, and other numbers and booleans through ToString. Null, blank, formula and error
	/// cells give an empty string.
	/// </summary>
	private string GetCellValue(ICell? cell)
	{
		if (cell == null)
		{
			return string.Empty;
		}

		switch (cell.CellType)
		{
			case CellType.String:
				return cell.StringCellValue;
			case CellType.Numeric:
				if (DateUtil.IsCellDateFormatted(cell))
				{
					return cell.DateCellValue.ToString("yyyy-MM-dd");
				}
				// ToString here uses the current culture's number format.
				return cell.NumericCellValue.ToString();
			case CellType.Boolean:
				return cell.BooleanCellValue.ToString();
			default:
				return string.Empty;
		}
	}
	/// <summary>
	/// Builds the quote workbook from GetPurchaseQuoteBySalesOrderAsync when that returns rows.
	/// Otherwise it falls back to a single group built from the first matching quote and its BOM
	/// line.
	/// </summary>
	public async Task<MemoryStream> DownloadPurchaseQuoteExcelAsync(List<Guid> PurchaseQuoteIds)
	{
		var dtlList = await GetPurchaseQuoteBySalesOrderAsync(PurchaseQuoteIds);
		if (dtlList != null && dtlList.Count > 0)
		{
			// The keys are each model's SequenceNumber, so duplicate numbers throw here.
			// CreateExcelFile then reads keys 1 to Count, which must all be present.
			var quoteDic = dtlList.ToDictionary(x => x.SequenceNumber);
			return CreateExcelFile(quoteDic);
		}

		var dto = await DbContext.Query<PurchaseQuoteBom>()
			.Where(x => PurchaseQuoteIds.Contains(x.Id))
			.FirstOrDefaultAsync();

		var bomDetailList = await DbContext.Query<BomDetail>()
			.Where(x => dto.BomId == x.BDID)
			.FirstOrDefaultAsync();

		// Quotes for that BOM line are sorted newest first, so quoteList[0] below is the latest
		// quote.
		var quoteList = await DbContext.Query<PurchaseQuoteBom>()
			 .Where(x => x.BomId == bomDetailList.BDID)
			 .OrderByDesc(x => x.CreateTime)
			 .ToListAsync();

		// The A row carries the quote, with its Id in column 15. The B row carries the BOM line,
		// with BDID in column 15 and 否 in the no-stock column. Index 0 of either array is never
		// written, because column 0 holds the sequence number.
		var fileDict = new Dictionary<int, PurchaseQuoteExcelModel>()
			{
				{
					1, new PurchaseQuoteExcelModel
					{
						SequenceNumber = 1,
						DataGroupA = new string[]
						{
							"",
							"",
							"",
							quoteList[0].PartNo,
							quoteList[0].MFG,
							quoteList[0].Package,
							quoteList[0].DateCode,
							quoteList[0].LeadTime,
							quoteList[0].Qty.ToString(),
							quoteList[0].PriceUSD.ToString(),
							quoteList[0].PriceCNY.ToString(),
							quoteList[0].Remark,
							"",
							"",
							"",
							quoteList[0].Id.ToString()
						},
						DataGroupB = new string[]
						{
							bomDetailList.BomNo.ToString(),
							bomDetailList.No.ToString(),
							"否",
							bomDetailList.PartNo,
							bomDetailList.Manufacturer,
							bomDetailList.Package,
							bomDetailList.DateCode,
							bomDetailList.LeadTime,
							bomDetailList.QuoteQuantity.ToString(),
							bomDetailList.TargetPrice.ToString(),
							bomDetailList.SuggestPrices.ToString(),
							"",//销售报价备注
							bomDetailList.Country,
							bomDetailList.Currency,
							bomDetailList.CreateName,
							bomDetailList.BDID.ToString()
						}
					}
				}
			};
		return CreateExcelFile(fileDict);

	}
	/// <summary>
	/// Writes a header row, then a two-row group per dictionary entry starting at row 1, and merges
	/// the shared columns. It then adds freeze panes and the no-stock dropdown and returns the
	/// serialized workbook as a new stream positioned at 0.
	/// </summary>
	private MemoryStream CreateExcelFile(Dictionary<int, PurchaseQuoteExcelModel> quoteDic)
	{
		IWorkbook workbook = new XSSFWorkbook();

		var sheet = workbook.CreateSheet("报价单");

		try
		{
			// 设置列宽
			SetColumnWidths(sheet);
			// Styles are created once per workbook and shared by every cell rather than built per
			// cell.
			var styles = CreateFreshStyles(workbook);

			// 设置表头
			CreateHeaderRow(sheet, styles["header"]);

			// 填充数据 - 采用上下两行组合方式
			int currentRow = 1;
			int sequenceNumber = 1; // 序号从1开始

			// Entries are read by key from 1 through Count, so a dictionary with gaps in its keys
			// throws KeyNotFoundException.
			for (int i = 1; i <= quoteDic.Count; i++)
			{
				var quoteModel = quoteDic[i];
				// currentRow starts at 1 and grows by 2, so it stays odd and isEvenRow is false
				// for every group. As a result, every B row uses the lightBrown styles.
				bool isEvenRow = (currentRow % 2) == 0;

				// 创建A行（第一行）
				var aRow = sheet.CreateRow(currentRow);
				aRow.HeightInPoints = 21.75f;

				// 创建B行（第二行）
				var bRow = sheet.CreateRow(currentRow + 1);
				bRow.HeightInPoints = 21.75f;

				// 填充A行数据
				FillRowFresh(aRow, sequenceNumber, quoteModel.DataGroupA, false, styles, isEvenRow);

				// 填充B行数据
				FillRowFresh(bRow, 0, quoteModel.DataGroupB, true, styles, isEvenRow);

				// 合并相同列的上下两行
				MergeCellsForGroup(sheet, currentRow, currentRow + 1);

				// 移动到下一组数据
				currentRow += 2;
				sequenceNumber++;
			}

			// 冻结窗格（冻结前4列和表头）
			ApplyOtherSettings(sheet, quoteDic.Count);

			using (var excelStream = new MemoryStream())
			{
				workbook.Write(excelStream);

				// The bytes are copied into a fresh stream because excelStream is disposed when
				// the using block ends. The caller gets an independent stream that is already
				// rewound.
				var resultStream = new MemoryStream(excelStream.ToArray());
				resultStream.Position = 0;

				return resultStream;
			}
		}
		finally
		{
			// 确保workbook被正确释放
			(workbook as IDisposable)?.Dispose();
		}
	}
	/// <summary>
	/// Builds the style table that GetFreshCellStyle looks up. Its keys combine the row letter,
	/// colour and alignment, so any new key must match the names built there.
	/// </summary>
	private Dictionary<string, ICellStyle> CreateFreshStyles(IWorkbook workbook)
	{
		var styles = new Dictionary<string, ICellStyle>();

		var lightBrown = new XSSFColor(new byte[] { 241, 169, 131 });
		var white = new XSSFColor(new byte[] { 255, 255, 255 });
		styles["header"] = CreateFreshHeaderStyle(workbook);

		// B行样式
		styles["B_white_left"] = CreateFreshCellStyle(workbook, white, HorizontalAlignment.Left);
		styles["B_white_center"] = CreateFreshCellStyle(workbook, white, HorizontalAlignment.Center);
		styles["B_white_right"] = CreateFreshCellStyle(workbook, white, HorizontalAlignment.Right);
		styles["B_lightBrown_left"] = CreateFreshCellStyle(workbook, lightBrown, HorizontalAlignment.Left);
		styles["B_lightBrown_center"] = CreateFreshCellStyle(workbook, lightBrown, HorizontalAlignment.Center);
		styles["B_lightBrown_right"] = CreateFreshCellStyle(workbook, lightBrown, HorizontalAlignment.Right);
		// The special keys, used for B-row columns 3 to 7, are left-aligned with the lightBrown
		// fill for both colour variants.
		styles["B_white_special"] = CreateFreshCellStyle(workbook, lightBrown, HorizontalAlignment.Left);
		styles["B_lightBrown_special"] = CreateFreshCellStyle(workbook, lightBrown, HorizontalAlignment.Left);

		// A行样式（无背景色，正文1）
		styles["A_left"] = CreateNoBackgroundStyle(workbook, HorizontalAlignment.Left);
		styles["A_center"] = CreateNoBackgroundStyle(workbook, HorizontalAlignment.Center);
		styles["A_right"] = CreateNoBackgroundStyle(workbook, HorizontalAlignment.Right);

		return styles;
	}
	/// <summary>
	/// Each call creates its own font and style in the workbook, with a solid fill, thin borders on
	/// all four sides and vertical centring.
	/// </summary>
	private ICellStyle CreateFreshCellStyle(IWorkbook workbook, XSSFColor fillColor, HorizontalAlignment alignment)
	{
		var style = workbook.CreateCellStyle();
		((XSSFCellStyle)style).SetFillForegroundColor(fillColor);
		style.FillPattern = FillPattern.SolidForeground;

		var font = workbook.CreateFont();
		font.FontName = "微软雅黑";
		font.FontHeightInPoints = 11;
		style.SetFont(font);

		style.VerticalAlignment = VerticalAlignment.Center;
		style.Alignment = alignment;
		style.BorderTop = BorderStyle.Thin;
		style.BorderRight = BorderStyle.Thin;
		style.BorderBottom = BorderStyle.Thin;
		style.BorderLeft = BorderStyle.Thin;

		return style;
	}
	/// <summary>
	/// Uses the same font and borders as the filled style but no fill; these styles are for A rows.
	/// </summary>
	private ICellStyle CreateNoBackgroundStyle(IWorkbook workbook, HorizontalAlignment alignment)
	{
		var style = workbook.CreateCellStyle();
		style.FillPattern = FillPattern.NoFill;

		var font = workbook.CreateFont();
		font.FontName = "微软雅黑";
		font.FontHeightInPoints = 11;

		style.SetFont(font);
		style.VerticalAlignment = VerticalAlignment.Center;
		style.Alignment = alignment;
		style.BorderTop = BorderStyle.Thin;
		style.BorderRight = BorderStyle.Thin;
		style.BorderBottom = BorderStyle.Thin;
		style.BorderLeft = BorderStyle.Thin;

		return style;
	}
	private ICellStyle CreateFreshHeaderStyle(IWorkbook workbook)
	{
		var style = workbook.CreateCellStyle();
		var lightBlue = new XSSFColor(new byte[] { 68, 114, 196 });
		((XSSFCellStyle)style).SetFillForegroundColor(lightBlue);
		style.FillPattern = FillPattern.SolidForeground;

		// 表头字体为白色加粗
		var font = workbook.CreateFont();
		font.FontName = "微软雅黑";
		font.FontHeightInPoints = 11;
		font.IsBold = true;
		font.Color = IndexedColors.White.Index;
		style.SetFont(font);

		style.Alignment = HorizontalAlignment.Center;
		style.VerticalAlignment = VerticalAlignment.Center;
		style.BorderTop = BorderStyle.Thin;
		style.BorderRight = BorderStyle.Thin;
		style.BorderBottom = BorderStyle.Thin;
		style.BorderLeft = BorderStyle.Thin;

		return style;
	}
	/// <summary>
	/// Writes 16 cells, one per header column. Column 0 gets the sequence number only when it is
	/// positive, so B rows pass 0 to leave it blank. A short or null data array leaves the
	/// remaining cells empty.
	/// </summary>
	private void FillRowFresh(IRow row, int sequenceNumber, string[] data, bool isBRow, Dictionary<string, ICellStyle> styles, bool isEvenRow)
	{
		for (int col = 0; col < 16; col++)
		{
			var cell = row.CreateCell(col);

			if (col == 0)
			{
				if (sequenceNumber > 0)
					cell.SetCellValue(sequenceNumber);
			}
			else
			{
				var value = data != null && col < data.Length ? data[col] : "";
				SetCellValue(cell, value);
			}

			cell.CellStyle = GetFreshCellStyle(col, isBRow, isEvenRow, styles);
		}
	}
	/// <summary>
	/// Picks a style by column: 8 to 10 are right-aligned, 0, 1, 2, 12 and 13 are centred, B-row
	/// columns 3 to 7 use the special style, and the rest are left-aligned. Example: column 9 of a
	/// B row with isEvenRow false maps to B_lightBrown_right.
	/// </summary>
	private ICellStyle GetFreshCellStyle(int columnIndex, bool isBRow, bool isEvenRow, Dictionary<string, ICellStyle> styles)
	{
		if (isBRow)
		{
			// B行样式 - 使用明确的背景颜色
			string bgColor = isEvenRow ? "white" : "lightBrown";

			if (columnIndex >= 8 && columnIndex <= 10) // 需求/报价数量、目标/建议价
				return styles[$"B_{bgColor}_right"];
			else if (columnIndex == 0 || columnIndex == 1 || columnIndex == 2 || columnIndex == 12 || columnIndex == 13)
				return styles[$"B_{bgColor}_center"];
			else if (columnIndex >= 3 && columnIndex <= 7)
				return styles[$"B_{bgColor}_special"];
			else
				return styles[$"B_{bgColor}_left"];
		}
		else
		{
			// A行样式 - 无背景色
			if (columnIndex >= 8 && columnIndex <= 10)
				return styles["A_right"];
			else if (columnIndex == 0 || columnIndex == 1 || columnIndex == 2 || columnIndex == 12 || columnIndex == 13)
				return styles["A_center"];
			else
				return styles["A_left"];
		}
	}
	/// <summary>
	/// Any text that parses as a double is stored as a numeric cell, so "100" becomes the number
	/// 100 and reads back through GetCellValue's numeric branch. Other text, including Guids, stays
	/// a string.
	/// </summary>
	private void SetCellValue(ICell cell, string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			cell.SetCellValue("");
			return;
		}

		if (double.TryParse(value, out double numValue))
		{
			cell.SetCellValue(numValue);
		}
		else
		{
			cell.SetCellValue(value);
		}
	}
	/// <summary>
	/// 创建表头行
	/// </summary>
	private void CreateHeaderRow(ISheet sheet, ICellStyle headerStyle)
	{
		// Row 0 is reserved for the headers, which is why data groups start at row 1 and the
		// import skips row 0.
		var headerRow = sheet.CreateRow(0);
		headerRow.HeightInPoints = 27f;

		// The 16 headers line up with the 16 columns FillRowFresh writes and the widths set in
		// SetColumnWidths.
		var headers = new string[]
		{
			"序号", "单号", "无货", "型号", "厂商", "封装", "年份", "货期", "需求/报价数量", "目标/建议价($)",
			"建议价(¥)", "采购备注", "国家", "币种", "销售员","数据主键(勿删)"
		};

		for (int col = 0; col < headers.Length; col++)
		{
			var cell = headerRow.CreateCell(col);
			cell.SetCellValue(headers[col]);
			cell.CellStyle = headerStyle;
		}
	}
	/// <summary>
	/// 合并相同列的上下两行
	/// </summary>
	private void MergeCellsForGroup(ISheet sheet, int startRow, int endRow)
	{
		// 需要合并的列索引（0-based）
		var columnsToMerge = new[] { 0, 1, 2, 11, 12, 13, 14, 15 }; // 序号、单号等列需要合并

		// These are the columns shared by both rows of a group; the import reads columns 2, 11 and
		// 15 back through these regions.
		foreach (int col in columnsToMerge)
		{
			sheet.AddMergedRegion(new CellRangeAddress(startRow, endRow, col, col));
		}
	}
	/// <summary>
	/// 设置列宽
	/// </summary>
	private void SetColumnWidths(ISheet sheet)
	{
		// 设置列宽（单位：1/256字符宽度）
		sheet.SetColumnWidth(0, 1280);   // A列 序号
		sheet.SetColumnWidth(1, 4864);   // B列 单号
		sheet.SetColumnWidth(2, 1920);   // C列 无货
		// Example: 7680 / 256 gives a width of 30 characters for the part number column.
		sheet.SetColumnWidth(3, 7680);   // D列 型号（较宽）
		sheet.SetColumnWidth(4, 6400);   // E列 厂商
		sheet.SetColumnWidth(5, 3840);   // F列 封装
		sheet.SetColumnWidth(6, 3840);   // G列 年份
		sheet.SetColumnWidth(7, 3840);   // H列 货期
		sheet.SetColumnWidth(8, 3840);   // I列 需求/报价数量
		sheet.SetColumnWidth(9, 3840);   // J列 目标/建议价($)
		sheet.SetColumnWidth(10, 3840);   // K列 建议价(¥)
		sheet.SetColumnWidth(11, 5120);  // L列 采购备注（较宽）
		sheet.SetColumnWidth(12, 1920);  // M列 国家
		sheet.SetColumnWidth(13, 1920);  // N列 币种
		sheet.SetColumnWidth(14, 4480);  // O列 销售员
		// A width of 0, together with SetColumnHidden in ApplyOtherSettings, keeps the Id column
		// out of view while its values stay in the file.
		sheet.SetColumnWidth(15, 0);     // P列 数据主键（隐藏）
	}
	/// <summary>
	/// 应用其他设置
	/// </summary>
	private void ApplyOtherSettings(ISheet sheet, int dataCount)
	{
		// 冻结窗格（冻结前4列和表头）
		sheet.CreateFreezePane(4, 1, 4, 1);

		// 添加数据验证（无货下拉选择）
		if (dataCount > 0)
		{
			// Example: 3 groups give lastDataRow 7, so the list covers rows 1 to 6, which are
			// exactly the six data rows.
			int lastDataRow = dataCount * 2 + 1; // 计算最后一行（每组2行，表头1行）

			var dataValidationHelper = sheet.GetDataValidationHelper();
			// The dropdown offers blank, 是 and 否. The import sets IsNoStock to false for anything
			// other than 是.
			var constraint = dataValidationHelper.CreateExplicitListConstraint(new[] { "", "是", "否" });
			var addressList = new CellRangeAddressList(1, lastDataRow - 1, 2, 2); // C列数据验证
			var dataValidation = dataValidationHelper.CreateValidation(constraint, addressList);

			// Blank cells are accepted, and values outside the list raise an error box.
			dataValidation.ShowErrorBox = true;
			dataValidation.EmptyCellAllowed = true;

			sheet.AddValidationData(dataValidation);
		}
		// 隐藏数据主键列
		sheet.SetColumnHidden(15, true); // P列
	}
}
