/*
 * Builds a payroll import document for Visma from header values and a list of employees. Callers
 * set Created, the date range and EmployeeList, then call ToXmlString. ToXmlString loads a text
 * template by a fixed resource name and hands it, together with this instance, to
 * Util.ParseTextTemplate. The Employees property renders the employee fragment as a string. Every
 * value, dates and wages included, is held as a string and is neither checked nor formatted here.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Web;


namespace Ixnerix.BusinessLogic.Export.Visma
{
  public   class Export
    {
      private string programName = "BookingPortal Nordic AB";                                 //Must contain, fixed value.
      private string created;                                                                 //Must contain, current date and time YYYY-MM-DDTHH:mm:ss
      private string salaryDataEmployeeFromDate;                                              //Must contain, restricts import time to this start date  
      /// <summary>
      /// Unlike the fields above, the end date has no stated format or requirement here. It is held
      /// and returned as given.
      /// </summary>
      private string salaryDataEmployeeToDate;
      /// <summary>
      /// The list starts empty, so a new export gives an empty Employees string until items are
      /// added. Setting EmployeeList to null makes Employees throw when it enumerates.
      /// </summary>
      private List<Export.EmployeeItem> employeeList = new List<EmployeeItem>();              //List with employee items
      public string Created
      {
          get { return created; }
          set { created = value; } 
      }
      public string ProgramName
      {
          get { return programName; }
          set { programName = value; }
      }
      public string SalaryDataEmployeeFromDate
      {
          get { return salaryDataEmployeeFromDate; }
          set { salaryDataEmployeeFromDate = value; }
      }
      public string SalaryDataEmployeeToDate
      {
          get { return salaryDataEmployeeToDate; }
          set { salaryDataEmployeeToDate = value; }
      }
      /// <summary>
      /// The setter replaces the whole list. Items added through the getter change this same list.
      /// </summary>
      public List<Export.EmployeeItem> EmployeeList
      {
          get { return employeeList; }
          set { employeeList = value; }
      }

      /// <summary>
      /// Emits one Employee element per item with its attributes in a fixed order. Values are
      /// XML-escaped before being inserted between single quotes.
      /// </summary>
      public string Employees
        {
            get
            {
                System.Text.StringBuilder builder = new StringBuilder();
                // Each item yields one Employee element. An empty list yields an empty string.
                foreach (EmployeeItem employee in EmployeeList)
                {
            // A value such as O'Brien becomes O&apos;Brien, so it cannot close the single-quoted
            // attribute early. A null property escapes to null, which AppendFormat writes as an
            // empty attribute value.
            builder.AppendFormat("<Employee EmploymentNo='{0}' Signature='{1}' FirstName='{2}' Name='{3}' PersonalNo='{4}' HourlyWage='{5}' FromDate='{6}' ToDate='{7}'>\n",
                                                                                                                                                                System.Security.SecurityElement.Escape(employee.EmploymentNo),
                                                                                                                                                                System.Security.SecurityElement.Escape(employee.Signature),
                                                                                                                                                                System.Security.SecurityElement.Escape(employee.FirstName),
                                                                                                                                                                System.Security.SecurityElement.Escape(employee.Name),
                                                                                                                                                                System.Security.SecurityElement.Escape(employee.PersonalNo), 
                                                                                                                                                                System.Security.SecurityElement.Escape(employee.HourlyWage),
                                                                                                                                                                System.Security.SecurityElement.Escape(employee.FromDate),
                                                                                                                                                                System.Security.SecurityElement.Escape(employee.ToDate));
                // The child elements are the same fixed text for every employee, and
                // NormalWorkingTimes holds the literal XX. This property does not read the item's
                // NormalWorkingTimesList, TimeList or TimeAdjustments.
                builder.AppendFormat("<NormalWorkingTimes>XX</NormalWorkingTimes>\n");
                builder.AppendFormat("<Times></Times>\n");
                builder.AppendFormat("<TimeAdjustments></TimeAdjustments>\n");
                builder.AppendFormat("<TimeBalances></TimeBalances>\n");
                builder.AppendFormat("<RegOutlays></RegOutlays>\n");
                // Every tag line ends with a newline, so the fragment has one line per tag and the
                // next Employee starts on a fresh line.
                builder.AppendFormat("</Employee>\n");
                }
                return builder.ToString();
            }
        }






      /// <summary>
      /// Holds one employee's attributes plus per-day time rows, all as strings with no validation.
      /// The length limits in the field comments are not enforced by any setter.
      /// </summary>
      public class EmployeeItem
      {
          private string employmentNo;                                  //Must contain. Openings within an organisation.
          private string signature;        //Must contain. A signature that relates employment information to records about employees in other systems. Maximum 50 characters
          private string firstName;                                     //Should contain. Maximum 30 characters
          private string name;                                          //Should contain. Maximum 30 characters
          private string personalNo;                                    //Must contain. 12 characters
          private string hourlyWage;      //Must contain. Hourly salary for employee that should be worked out depending on social security number
          private string fromDate;     //Must contain. Start date
          private string toDate;                                        //Should contain after one is registered. End date
          /// <summary>
          /// This is a single plain string, unlike the two lists below. Nothing in this class fills
          /// or formats it.
          /// </summary>
          private string timeAdjustments;
          /// <summary>
          /// Both lists start empty rather than null, so callers can Add rows straight away without
          /// creating a list first.
          /// </summary>
          private List<NormalWorkingTimes> normalWorkingTimesList = new List<NormalWorkingTimes>();
          private List<Times> timeList = new List<Times>();


          public string EmploymentNo
          {
              get { return employmentNo; }
              set { employmentNo = value; }
          }
          public string Signature
          {
              get { return signature; }
              set { signature = value; }
          }
          public string FirstName
          {
              get { return firstName; }
              set { firstName = value; }
          }
          public string Name
          {
              get { return name; }
              set { name = value; }
          }
          public string PersonalNo
          {
              get { return personalNo; }
              set { personalNo = value; }
          }
          public string HourlyWage
          {
              get { return hourlyWage; }
              set { hourlyWage = value; }
          }
          public string FromDate
          {
              get { return fromDate; }
              set { fromDate = value; }
          }
          public string ToDate
          {
              get { return toDate; }
              set { toDate = value; }
          }
          public List<Export.EmployeeItem.NormalWorkingTimes> NormalWorkingTimesList
            {
                get { return normalWorkingTimesList; }
                set { normalWorkingTimesList = value; }
            }
          public List<Export.EmployeeItem.Times> TimeList
            {
                get { return timeList; }
                set { timeList = value; }
            }
          public string TimeAdjustments
          {
              get { return timeAdjustments; }
              set { timeAdjustments = value; }
          }

          /// <summary>
          /// One reported day of normal hours. It has no EmploymentNo of its own and belongs to its
          /// employee only through the enclosing item's NormalWorkingTimesList.
          /// </summary>
          public class NormalWorkingTimes
          {
              private string dateOfReport;
              private string normalWorkingTimeHours;
              private string flexTimeHours;

              public string DateOfReport
              {
                  get { return dateOfReport; }
                  set { dateOfReport = value; }
              }
              public string NormalWorkingTimeHours
              {
                  get { return normalWorkingTimeHours; }
                  set { normalWorkingTimeHours = value; }
              }
              public string FlexTimeHours
              {
                  get { return flexTimeHours; }
                  set { flexTimeHours = value; }
              }
          }
          /// <summary>
          /// One time-code entry per reported day, with its hour sum and start and end values. Like
          /// NormalWorkingTimes, it is tied to its employee only through TimeList.
          /// </summary>
          public class Times
          {
              private string dateOfReport;
              private string timeCode;
              private string sumOfHours;
              private string timeStart;
              private string timeEnd;
              public string DateOfReport
              {
                  get { return dateOfReport; }
                  set { dateOfReport = value; }
              }
              public string TimeCode
              {
                  get { return timeCode; }
                  set { timeCode = value; }
              }
              public string SumOfHours
              {
                  get { return sumOfHours; }
                  set { sumOfHours = value; }
              }
              public string TimeStart
              {
                  get { return timeStart; }
                  set { timeStart = value; }
              }
              public string TimeEnd
              {
                  get { return timeEnd; }
                  set { timeEnd = value; }
              }
          }
    }
    /// <summary>
    /// The template text is looked up by this fixed resource name and filled from this instance by
    /// Util.ParseTextTemplate. The layout of the full document therefore comes from that template
    /// rather than from this class.
    /// </summary>
    public string ToXmlString()
    {
        string template = Util.GetTextTemplate("Ixnerix.BusinessLogic.Export.Visma.Xml.Export.xml");
        return Util.ParseTextTemplate<Export>(this, template);
    }
}
}
