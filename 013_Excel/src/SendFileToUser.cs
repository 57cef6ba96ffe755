/*
 * Streams an existing file to the current HTTP response as an Excel download named after the file,
 * then ends the response; a missing path writes nothing.
 */
using System.IO;
using System.Web;
using ClosedXML.Excel;

public class SendFileToUser
{
    public SendFileToUser()
    {


    }
    public static void SendExcel(string filePath)
    {

        if (File.Exists(filePath))
        {
            HttpContext.Current.Response.ContentType = "application/x-msexcel";
            HttpContext.Current.Response.AppendHeader("content-disposition", "attachment; filename=" + Path.GetFileName(filePath));
            HttpContext.Current.Response.WriteFile(filePath);
            HttpContext.Current.Response.End();
        }
    }
}
