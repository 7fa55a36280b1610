/*
 * Turns a worksheet into a DataTable of strings and, for ParseExcelToList, on into a list of T
 * through DataTableToEntityForUpdate. Both public entry points open a workbook and pass one sheet
 * to SheetToDataTable, which fixes the column count from the sheet's first row and fills each cell
 * through CellText. ParseExcelToList lets WorkbookFactory detect the file format and always treats
 * the first row as headers. ExcelToDataTable picks the format from the file name's extension and
 * lets the caller decide about headers.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;

namespace Valrelio.Domain
{
    /// <summary>
    /// Excel 导入：工作表读成 DataTable 或实体列表（首行为列名，按列名对应属性）
    /// </summary>
    public static class ExcelService
    {
        /// <summary>
        /// 读取工作表（sheetName 为空时取第一个）为 T 列表
        /// </summary>
        public static List<T> ParseExcelToList<T>(this Stream stream, string sheetName = null) where T : new()
        {
            var workbook = WorkbookFactory.Create(stream);
            var sheet = string.IsNullOrEmpty(sheetName) ? workbook.GetSheetAt(0) : workbook.GetSheet(sheetName);
            return SheetToDataTable(sheet, true).DataTableToEntityForUpdate<T>();
        }

        /// <summary>
        /// 读取第 sheetIndex 个工作表为 DataTable（.xls 按 97-2003 格式读，其余按 2007 格式）
        /// </summary>
        public static DataTable ExcelToDataTable(string fileName, Stream stream, bool isFirstRowColumn, int sheetIndex)
        {
            // The extension is compared ignoring case, and any name not ending in .xls, including
            // one without an extension, is opened as the 2007 format.
            IWorkbook workbook = Path.GetExtension(fileName).Equals(".xls", StringComparison.OrdinalIgnoreCase) ? new HSSFWorkbook(stream) : new XSSFWorkbook(stream);
            return SheetToDataTable(workbook.GetSheetAt(sheetIndex), isFirstRowColumn);
        }

        private static DataTable SheetToDataTable(ISheet sheet, bool isFirstRowColumn)
        {
            var table = new DataTable(sheet.SheetName);
            var firstRow = sheet.GetRow(sheet.FirstRowNum);
            if (firstRow == null)
            {
                return table;
            }
            // LastCellNum is one past the last cell index, so this is the width. Later rows with
            // more cells lose the extra ones.
            int cellCount = firstRow.LastCellNum;
            for (int i = 0; i < cellCount; i++)
            {
                var name = isFirstRowColumn ? CellText(firstRow.GetCell(i)) : "";
                // Blank or repeated headers get positional names; headers "Name", "", "Name"
                // become Name, Column2, Column3.
                table.Columns.Add(name == "" || table.Columns.Contains(name) ? "Column" + (i + 1) : name);
            }
            // Without a header row, the first row is read as data.
            for (int r = isFirstRowColumn ? sheet.FirstRowNum + 1 : sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                var row = sheet.GetRow(r);
                if (row == null)
                {
                    continue;
                }
                var dataRow = table.NewRow();
                bool hasValue = false;
                for (int i = 0; i < cellCount; i++)
                {
                    var text = CellText(row.GetCell(i));
                    // Every value is stored as text, so typing is left to the caller.
                    dataRow[i] = text;
                    hasValue |= text != "";
                }
                // Rows whose cells are all empty text are dropped, just like the missing rows
                // skipped above.
                if (hasValue)
                {
                    table.Rows.Add(dataRow);
                }
            }
            return table;
        }

        private static string CellText(ICell cell)
        {
            if (cell == null)
            {
                return "";
            }
            // Formula cells use their cached result; nothing is recalculated.
            var type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    // Dates use a fixed invariant format, and plain numbers print invariantly, so
                    // 42 gives "42" and 3.5 gives "3.5".
                    return DateUtil.IsCellDateFormatted(cell)
                        ? cell.DateCellValue?.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                        : cell.NumericCellValue.ToString(CultureInfo.InvariantCulture);
                case CellType.Boolean:
                    return cell.BooleanCellValue ? "true" : "false";
                case CellType.String:
                    return cell.StringCellValue.Trim();
                // Blank, error and other cell types all read as empty text.
                default:
                    return "";
            }
        }
    }
}
