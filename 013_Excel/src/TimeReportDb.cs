/*
 * An empty class whose only member is a parameterless constructor.
 */
using System.Data.SqlClient;
using System.Web;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
using MELVALIN;

public class TimeReportDb
{
    public TimeReportDb()
    {

    }
}
