/*
 * Builds an Office Web Components spreadsheet through a caller-supplied fill callback and exports
 * it as an .xls file under the site's ~/excel/ folder. It then deletes .xls files in that folder
 * older than five minutes and returns the physical path of the new file.
 */
using System;
using System.Web;
using System.IO;
using Microsoft.Office.Interop.Owc11;
using Ixnerix.BusinessLogic;
namespace Excel
{
    public class ExcelCreator
    {
        public ExcelCreator()
        {

        }
        public string Executer(Func<SpreadsheetClass, bool> Execute)
        {
            SpreadsheetClass oSpreadsheet = new SpreadsheetClass();

            try
            {
                // The callback's bool result is not read, and an exception is only logged, so the
                // export below still runs with whatever the sheet holds.
                var result = Execute(oSpreadsheet);
            }
            catch (Exception ex)
            {
                ErrorLogManager.Instance.Log("Creator(1) ", ex);
            }
            string path = HttpContext.Current.Server.MapPath("~/excel/");
            // The "N" format gives 32 hex digits with no hyphens, so each export gets its own file
            // name.
            string strFileName = Guid.NewGuid().ToString("N") + ".xls";

            string strFilePath = path + strFileName;

            oSpreadsheet.Export(strFilePath, SheetExportActionEnum.ssExportActionNone, SheetExportFormat.ssExportAsAppropriate);

            try
            {
                // Runs after the export; the new file was just created, so it is too young for the
                // five-minute cutoff.
                RemoveFiles(path);
            }
            catch (Exception ex)
            {
                ErrorLogManager.Instance.Log("Creator(2) ", ex);
            }

            return strFilePath;
        }

        private void ReSaveExcel(string path)
        {

        }
        private void RemoveFiles(string strPath)
        {
            DirectoryInfo objDir = new DirectoryInfo(strPath);
            FileInfo[] arrFile = objDir.GetFiles("*.xls");


            foreach (FileInfo File in arrFile)
            {
                // Compares against local time; a file that fails to delete is logged and the loop
                // continues with the rest.
                if (File.CreationTime < DateTime.Now.AddMinutes(-5))
                {
                    try
                    {
                        File.Delete();
                    }
                    catch (Exception ex)
                    {
                        ErrorLogManager.Instance.Log("RemoveFiles ", ex);
                    }
                }
            }
        }
    }
}
