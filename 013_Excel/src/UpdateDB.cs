/*
 * Both static methods ignore their arguments and return fixed strings: AddCustomer returns "" and
 * AddTimeReport returns "win". No database work takes place.
 */
using System.Collections.Generic;
using System.Web;
using System.Data.SqlClient;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;

public class UpdateDB
{
	public UpdateDB()
	{		
	}

    public static string AddCustomer(string customerName, string address, string zipCode, string city, string telephone, string email, string fkCompanyId)
    {
        return "";
    }


    public static string AddTimeReport(List<WeekReportList> theList)
    {
        string strRetVal = "win";
        
        return strRetVal;
    }
}
