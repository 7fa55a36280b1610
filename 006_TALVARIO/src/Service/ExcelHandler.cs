using Valrelio.Domain;

namespace TALVARIO.Util;

/// <summary>
/// Excel 导入为 DataTable（首个工作表，首行为列名）；读取由 Valrelio.Domain.ExcelService（NPOI）完成，所以编译在业务层
/// </summary>
public static class ExcelHandler
{
	public static System.Data.DataTable ExcelToDataTable(string fileName, Stream stream)
	{
		return ExcelService.ExcelToDataTable(fileName, stream, true, 0);
	}
}
