/*
 * Builds a spreadsheet from an event list and sends it to the browser as an .xlsx download.
 * Page_Load reads the filters from the query string and fills in default company and dates. It
 * gets the data from Excel.GenerateDataForExcel and hands it to GenerateNewExcelFile, which builds
 * the workbook, streams it into the response and ends the response.
 */
using System;
using ClosedXML.Excel;
using System.Web;
using System.Web.UI;
using IxbeDex;

public class Ajax_export_ExcelNewExport : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    private System.DateTime dateStart;

    private System.DateTime dateEnd;

    private Ixnerix.BusinessLogic.SchemaManager sm = Ixnerix.BusinessLogic.SchemaManager.Instance;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    protected void Page_Load(object sender, System.EventArgs e)
    {
        var SchemaId = "-1";
        // The current company's fkUnionDealId is the default; a "uid" value that parses as an
        // integer replaces it below.
        var CompanyId = IxbeDex.CurrentCompany.GetCompany().fkUnionDealId;

        var orderByIndex       = Request.QueryString["orderByIndex"];
        var orderByName        = Request.QueryString["orderByName"];
        var uname              = Request.QueryString["uname"];
        SchemaId               = Request.QueryString["sid"];
        string statname        = Request.QueryString["statname"];
        bool onlyAttested      = false;

        // Any non-empty value turns the filter on, so "onlyAttested=false" still sets it to true.
        if (!string.IsNullOrEmpty(Request.QueryString["onlyAttested"]))
        {
            onlyAttested = true;
        }

        var _strId = Request.QueryString["uid"];
        int _parsedId;
        if (int.TryParse(_strId, out _parsedId))
        {
            CompanyId = _parsedId;
        }

        var strDateStart = Request.QueryString["dateStart"];
        var strDateEnd = Request.QueryString["dateEnd"];

        // Both dates must be present and parse, or both are reset. For a 30-day month this gives
        // dateStart as the 1st and dateEnd as the 30th, the 1st of next month minus one day.
        if (string.IsNullOrEmpty(strDateStart)
            || string.IsNullOrEmpty(strDateEnd)
            || !System.DateTime.TryParse(strDateStart, out dateStart)
            || !System.DateTime.TryParse(strDateEnd, out dateEnd))
        {
            dateStart = new System.DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 1);
            dateEnd   = dateStart.AddMonths(1).AddDays(-1);
        }

        var excelData = new Excel.GenerateDataForExcel().GenerateDataForExcelFromEventList(dateStart, dateEnd, uname, CompanyId, orderByName, orderByIndex, onlyAttested, SchemaId,statname);
        // uname is passed on as UnionDealName and orderByName as groupingName.
        GenerateNewExcelFile(excelData, dateStart, dateEnd, CompanyId, uname, orderByName);
    }

    private void GenerateNewExcelFile(Excel.ExcelSalaryList SalaryData, System.DateTime dateStart, System.DateTime dateEnd, int UnionDealId, string UnionDealName, string groupingName)
    {
        System.Guid NewGuid = Guid.NewGuid();
        // The "N" format gives 32 hex digits with no hyphens, so each download gets a fresh file
        // name.
        string sGuid = NewGuid.ToString("N");
        var wb = new Excel.NewExcel().CreateExcelFile(SalaryData, dateStart, dateEnd, UnionDealId, UnionDealName, groupingName);

        HttpResponse response = HttpContext.Current.Response;
        response.ClearHeaders();
        response.AddHeader("Accept-Ranges", "bytes");
        response.Clear();

        response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
        response.AddHeader("content-disposition", string.Format("attachment;filename={0}.xlsx", sGuid));
        HttpCookie cookie = new HttpCookie("fileDownloadToken", "downloadInitiated");
        cookie.Expires = DateTime.Now.AddMinutes(5);
        response.AppendCookie(cookie);


        // The workbook is saved into memory first and then copied in one piece to the output
        // stream.
        using (System.IO.MemoryStream MyMemoryStream = new System.IO.MemoryStream())
        {
            wb.SaveAs(MyMemoryStream);
            MyMemoryStream.WriteTo(HttpContext.Current.Response.OutputStream);
            MyMemoryStream.Close();
        }

        // End stops further page processing, so no page markup is added after the file bytes; in
        // ASP.NET it does this by throwing ThreadAbortException.
        response.End();
    }
}
