using Microsoft.JSInterop;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using RenbeNor.Application.Interop.JsInterop;

namespace RenbeNor.Application.Helpers.Excel
{
    /// <summary>
    /// Writes a list of rows under a header row into an .xlsx workbook (EPPlus) and hands it to the
    /// browser as a download through JSInterop.SaveAsFileAsync. Pages call Initialize with their
    /// IJSRuntime before each export.
    /// </summary>
    public static class ExportExcelFile
    {
        private static JSInterop jsInterop;

        public static void Initialize(IJSRuntime jsRuntime) => jsInterop = new JSInterop(jsRuntime);

        /// <summary>
        /// The file is "{fileName}.xlsx" with one sheet; each row's values go into the columns in
        /// the order of the headers. No AutoFitColumns: EPPlus 4.5 measures text with
        /// System.Drawing, which the browser does not have.
        /// </summary>
        public static async Task ExportToExcelAsync(string fileName, List<string> sheetHeaders, List<object[]> rows)
        {
            using var package = new ExcelPackage();
            ExcelWorksheet worksheet = package.Workbook.Worksheets.Add(fileName.Length > 31 ? fileName[..31] : fileName);
            for (int column = 0; column < sheetHeaders.Count; column++)
            {
                worksheet.Cells[1, column + 1].Value = sheetHeaders[column];
            }

            using (ExcelRange header = worksheet.Cells[1, 1, 1, Math.Max(sheetHeaders.Count, 1)])
            {
                header.Style.Font.Bold = true;
                header.Style.Fill.PatternType = ExcelFillStyle.Solid;
                header.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.LightGray);
            }

            for (int row = 0; row < rows.Count; row++)
            {
                for (int column = 0; column < rows[row].Length; column++)
                {
                    worksheet.Cells[row + 2, column + 1].Value = rows[row][column];
                }
            }

            await jsInterop.SaveAsFileAsync(fileName + ".xlsx", Convert.ToBase64String(package.GetAsByteArray()));
        }
    }
}
