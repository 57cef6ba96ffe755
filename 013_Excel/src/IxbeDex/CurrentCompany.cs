/*
 * Answers per-request questions about the signed-in user's company: which product features are
 * enabled, which special system users exist, and which company record applies. Each feature flag
 * checks HttpContext.Current.Items for a cached bool; on a miss it asks CurrentProducts whether a
 * product type is enabled, stores the answer and returns it. CurrentProducts builds the list of
 * enabled product names from the company loaded by GetCompany, and only for authenticated
 * requests. The system-user helpers find a user by a fixed user name among the company's system
 * users and cache its pkId in Items; three of them create the user when it is missing. GetCompany
 * signs the user out and redirects when the company id no longer resolves.
 */
using System;
using System.Collections.Generic;
using Ixnerix.Common;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System.Web;
using System.Linq;
using System.Web.SessionState;
using System.Web.Caching;

namespace IxbeDex
{
    public class CurrentCompany
    {
        public CurrentCompany()
        {
           
        }

        /// <summary>
        /// The first read in a request computes the value and caches it in Items. Later reads in
        /// that request return the cached bool without calling CurrentProducts. Because Items is
        /// per request, a product change takes effect on the next request.
        /// </summary>
        public static bool DisplaySingleDayView
        {
            get
            {
                if (HttpContext.Current.Items["DisplaySingleDayView"] != null)
                    return (bool)HttpContext.Current.Items["DisplaySingleDayView"];

                // The product's Name is compared with the enum member's numeric value as text. For
                // a member whose value is 5, the list must contain "5".
                HttpContext.Current.Items["DisplaySingleDayView"] = CurrentProducts().Contains(((int)Constants.ProductTypes.HoursToPayroll).ToString());

                return (bool)HttpContext.Current.Items["DisplaySingleDayView"];
            }
        }

        /// <summary>
        /// Uses the same HoursToPayroll test as DisplaySingleDayView but caches under its own key,
        /// so each property computes its value once per request.
        /// </summary>
        public static bool AllowTurnOverInputByUsers
        {
            get
            {
                if (HttpContext.Current.Items["AllowTurnOverInputByUsers"] != null)
                    return (bool)HttpContext.Current.Items["AllowTurnOverInputByUsers"];

                HttpContext.Current.Items["AllowTurnOverInputByUsers"] = CurrentProducts().Contains(((int)Constants.ProductTypes.HoursToPayroll).ToString());

                return (bool)HttpContext.Current.Items["AllowTurnOverInputByUsers"];
            }
        }

        public static bool DisplayStaffTimer
        {
            get
            {
                if (HttpContext.Current.Items["DisplayStaffTimer"] != null)
                    return (bool)HttpContext.Current.Items["DisplayStaffTimer"];
                
                // Every flag below follows the same pattern; only the Items key and the product
                // type differ.
                HttpContext.Current.Items["DisplayStaffTimer"] = CurrentProducts().Contains(((int)Constants.ProductTypes.Schedule).ToString()); 
                
                return (bool)HttpContext.Current.Items["DisplayStaffTimer"];
            }
        }

        public static bool DisplayProjectTimeReporting
        {
            get
            {
                if (HttpContext.Current.Items["DisplayProjectTimeReporting"] != null)
                    return (bool)HttpContext.Current.Items["DisplayProjectTimeReporting"];

                HttpContext.Current.Items["DisplayProjectTimeReporting"] = CurrentProducts().Contains(((int)Constants.ProductTypes.ProjectTimeReport).ToString()); 

                return (bool)HttpContext.Current.Items["DisplayProjectTimeReporting"];
            }
        }

        public static bool DisplayTimeReport
        {
            get
            {
                if (HttpContext.Current.Items["DisplayTimeReport"] != null)
                    return (bool)HttpContext.Current.Items["DisplayTimeReport"];

                HttpContext.Current.Items["DisplayTimeReport"] = CurrentProducts().Contains(((int)Constants.ProductTypes.TimeReport).ToString());

                return (bool)HttpContext.Current.Items["DisplayTimeReport"];
            }
        }

        public static bool DisplayTimeBank
        {
            get
            {
                if (HttpContext.Current.Items["DisplayTimeBank"] != null)
                    return (bool)HttpContext.Current.Items["DisplayTimeBank"];

                HttpContext.Current.Items["DisplayTimeBank"] = CurrentProducts().Contains(((int)Constants.ProductTypes.TimeBank).ToString());

                return (bool)HttpContext.Current.Items["DisplayTimeBank"];
            }
        }
    

        public static bool DisplayCustomerRegister
        {
            get
            {
                if (HttpContext.Current.Items["DisplayCustomerRegister"] != null)
                    return (bool)HttpContext.Current.Items["DisplayCustomerRegister"];

                HttpContext.Current.Items["DisplayCustomerRegister"] = CurrentProducts().Contains(((int)Constants.ProductTypes.CustomerRegister).ToString()); 

                return (bool)HttpContext.Current.Items["DisplayCustomerRegister"];
            }
        }

        public static bool DisplayInvoiceSchema
        {
            get
            {
                if (HttpContext.Current.Items["DisplayInvoiceSchema"] != null)
                    return (bool)HttpContext.Current.Items["DisplayInvoiceSchema"];

                HttpContext.Current.Items["DisplayInvoiceSchema"] = CurrentProducts().Contains(((int)Constants.ProductTypes.InvoiceSchema).ToString()); 

                return (bool)HttpContext.Current.Items["DisplayInvoiceSchema"];
            }
        }

        public static bool DisplayInvoiceTimeReport
        {
            get
            {
                if (HttpContext.Current.Items["DisplayInvoiceTimeReport"] != null)
                    return (bool)HttpContext.Current.Items["DisplayInvoiceTimeReport"];

                HttpContext.Current.Items["DisplayInvoiceTimeReport"] = CurrentProducts().Contains(((int)Constants.ProductTypes.InvoiceTimeReport).ToString()); 

                return (bool)HttpContext.Current.Items["DisplayInvoiceTimeReport"];
            }
        }

        public static bool DisplayInvoiceBasic
        {
            get
            {
                if (HttpContext.Current.Items["DisplayInvoiceBasic"] != null)
                    return (bool)HttpContext.Current.Items["DisplayInvoiceBasic"];

                HttpContext.Current.Items["DisplayInvoiceBasic"] = CurrentProducts().Contains(((int)Constants.ProductTypes.InvoiceBasic).ToString()); 

                return (bool)HttpContext.Current.Items["DisplayInvoiceBasic"];
            }
        }

        public static bool DisplayMutliSchema
        {
            get
            {
                if (HttpContext.Current.Items["DisplayMutliSchema"] != null)
                    return (bool)HttpContext.Current.Items["DisplayMutliSchema"];

                HttpContext.Current.Items["DisplayMutliSchema"] = CurrentProducts().Contains(((int)Constants.ProductTypes.MultiSchema).ToString()); 

                return (bool)HttpContext.Current.Items["DisplayMutliSchema"];
            }
        }

        public static bool DisplayEconomics
        {
            get
            {
                if (HttpContext.Current.Items["DisplayEconomics"] != null)
                    return (bool)HttpContext.Current.Items["DisplayEconomics"];

                HttpContext.Current.Items["DisplayEconomics"] = CurrentProducts().Contains(((int)Constants.ProductTypes.Economics).ToString());

                return (bool)HttpContext.Current.Items["DisplayEconomics"];
            }
        }

        public static bool DisplayMessages
        {
            get
            {
                if (HttpContext.Current.Items["DisplayMessages"] != null)
                    return (bool)HttpContext.Current.Items["DisplayMessages"];

                HttpContext.Current.Items["DisplayMessages"] = CurrentProducts().Contains(((int)Constants.ProductTypes.Messages).ToString()); 

                return (bool)HttpContext.Current.Items["DisplayMessages"];
            }
        }

        public static bool DisplayPaXmlExport
        {
            get
            {
                if (HttpContext.Current.Items["DisplayPaXmlExport"] != null)
                    return (bool)HttpContext.Current.Items["DisplayPaXmlExport"];

                HttpContext.Current.Items["DisplayPaXmlExport"] = CurrentProducts().Contains(((int)Constants.ProductTypes.PaXmlExport).ToString()); 

                return (bool)HttpContext.Current.Items["DisplayPaXmlExport"];
            }
        }

        public static bool DisplayVismaExport
        {
            get
            {
                if (HttpContext.Current.Items["DisplayVismaExport"] != null)
                    return (bool)HttpContext.Current.Items["DisplayVismaExport"];

                HttpContext.Current.Items["DisplayVismaExport"] = CurrentProducts().Contains(((int)Constants.ProductTypes.VismaExport).ToString()); 

                return (bool)HttpContext.Current.Items["DisplayVismaExport"];
            }
        }

        public static bool DisplayTaxi
        {
            get
            {

                if (HttpContext.Current.Items["DisplayTaxi"] != null)
                    return (bool)HttpContext.Current.Items["DisplayTaxi"];

                HttpContext.Current.Items["DisplayTaxi"] = CurrentProducts().Contains(((int)Constants.ProductTypes.Taxi).ToString());

                return (bool)HttpContext.Current.Items["DisplayTaxi"];
            }
        }


        /// <summary>
        /// Always true, independent of the company's products, and not cached.
        /// </summary>
        public static bool DisplayAckTimes
        {
            get
            {
                return true;
            }
        }
    
        /// <summary>
        /// Returns the list stored under "CurrentProducts" in Items when present. Otherwise, for an
        /// authenticated request, it builds the names of the company's enabled products.
        /// </summary>
        public static List<string> CurrentProducts()
        {
            List<string> result = HttpContext.Current.Items["CurrentProducts"] as List<string>;

            if (result == null)
            {
                // Unauthenticated requests skip the company lookup and fall through to an empty
                // list, so every product-based flag reads false for them.
                if (HttpContext.Current.Request.IsAuthenticated)
                {
                       // GetCompany may sign the user out and redirect before this line gets a
                       // result.
                       List<tblProductMapping> prod = GetCompany().tblProductMapping.ToList();
                       // Only mappings with Enabled set count; each contributes the Name of its
                       // linked product.
                       result = prod.Where(pro => pro.Enabled).Select(pro => pro.tblProduct.Name).ToList();
                }
            }

            // Guarantees callers never receive null, so Contains in the flag properties is always
            // callable.
            if (result == null)
            {
                result = new List<string>();
            }

            return result;
        }


        /// <summary>
        /// Requires the company to already have a system user named "__RequestJobbUser"; unlike the
        /// bookable-item and staff-needs helpers, this one does not create it.
        /// </summary>
        public static string CurrentRequestJobbUser()
        {
            string result = HttpContext.Current.Items["CurrentRequestJobbUser"] as string;

            if (result == null)
            {
                result = new UserManger().RetriveSystemUserFromCompanyId(CurrentUser.CompanyId).FirstOrDefault(u => u.UserName == "__RequestJobbUser").pkId;
                HttpContext.Current.Items["CurrentRequestJobbUser"] = result;
            }

            return result;
        }

        /// <summary>
        /// Not cached; every call asks SchemaManager for the company's day-off event type.
        /// </summary>
        public static string CurrentDayOffEventTypePkId()
        {
            string result = SchemaManager.Instance.GetDayOffEventType(CurrentUser.CompanyId).pkId;
            return result;
        }
 

        /// <summary>
        /// Finds the company's "__BookableItemUser" system user, creating it on first need, and
        /// caches its pkId for the rest of the request.
        /// </summary>
        public static string CurrentBookableItemUser()
        {
            string result = HttpContext.Current.Items["BookableItemUser"] as string;

            if (result == null)
            {
                UserManger users = new UserManger();

                tblUsers user = users.RetriveSystemUserFromCompanyId(CurrentUser.CompanyId).FirstOrDefault(u => u.UserName == "__BookableItemUser");

                //Create user if not avalible
                if (user == null)
                {
                    tblUsers newUser = new tblUsers();
                    // The new account is kept active for a century from today and gets level -1
                    // and a random GUID password, so no one is expected to know it.
                    newUser.ActiveToDate = DateTime.Today.AddYears(100);
                    newUser.UserLevel = -1;
                    newUser.UserName = "__BookableItemUser";
                    newUser.Password = System.Guid.NewGuid().ToString();
                    newUser.tblCompany = new tblCompany() { pkId = CurrentUser.CompanyId };
                    // Takes the employee group from the company's first system user, so at least
                    // one system user must already exist for creation to work.
                    newUser.tblEmployeeGroup = new tblEmployeeGroup() { pkId = users.RetriveSystemUserFromCompanyId(CurrentUser.CompanyId).FirstOrDefault().FkEmployeeGroup };
                    newUser.tblUsersExtended.Add(new tblUsersExtended() { pkId = Guid.NewGuid().ToString() });

                    // After creation the user is read back by name to get its pkId. If CreateUser
                    // returns false, result stays null.
                    if (users.CreateUser(newUser, CurrentUser.CompanyId))
                        result = users.RetriveSystemUserFromCompanyId(CurrentUser.CompanyId).FirstOrDefault(u => u.UserName == "__BookableItemUser").pkId;
                }
                else
                {
                    result = user.pkId;
                }

               
                // A null result is cached too, and the null check at the top treats it as a miss,
                // so a later call in the same request repeats the lookup and creation attempt.
                HttpContext.Current.Items["BookableItemUser"] = result;
            }

            return result;
        }

        /// <summary>
        /// Same lookup-or-create sequence as CurrentBookableItemUser, but for the
        /// "__StaffNeedsUser" name and its own Items key.
        /// </summary>
        public static string CurrentStaffNeedsUser()
        {
            string result = HttpContext.Current.Items["CurrentStaffNeedsUser"] as string;

            if (result == null)
            {
                UserManger users = new UserManger();

                tblUsers user = users.RetriveSystemUserFromCompanyId(CurrentUser.CompanyId).FirstOrDefault(u => u.UserName == "__StaffNeedsUser");

                //Create user if not avalible
                if (user == null)
                {
                    tblUsers newUser = new tblUsers();
                    newUser.ActiveToDate = DateTime.Today.AddYears(100);
                    newUser.UserLevel = -1;
                    newUser.UserName = "__StaffNeedsUser";
                    newUser.Password = System.Guid.NewGuid().ToString();
                    newUser.tblCompany = new tblCompany() { pkId = CurrentUser.CompanyId };
                    // As for the bookable-item user, the employee group comes from the company's
                    // first system user.
                    newUser.tblEmployeeGroup = new tblEmployeeGroup() { pkId = users.RetriveSystemUserFromCompanyId(CurrentUser.CompanyId).FirstOrDefault().FkEmployeeGroup };
                    newUser.tblUsersExtended.Add(new tblUsersExtended() { pkId = Guid.NewGuid().ToString() });

                    if (users.CreateUser(newUser, CurrentUser.CompanyId))
                        result = users.RetriveSystemUserFromCompanyId(CurrentUser.CompanyId).FirstOrDefault(u => u.UserName == "__StaffNeedsUser").pkId;
                }
                else
                {
                    result = user.pkId;
                }


                HttpContext.Current.Items["CurrentStaffNeedsUser"] = result;
            }

            return result;
        }

        /// <summary>
        /// Same lookup-or-create sequence for "__StaffNeedsDynamicUser"; its own Items key keeps
        /// its cached id separate from the other special users.
        /// </summary>
        public static string CurrentStaffNeedsDynamicUser()
        {
            string result = HttpContext.Current.Items["CurrentStaffNeedsDynamicUser"] as string;

            if (result == null)
            {
                UserManger users = new UserManger();

                tblUsers user = users.RetriveSystemUserFromCompanyId(CurrentUser.CompanyId).FirstOrDefault(u => u.UserName == "__StaffNeedsDynamicUser");

                //Create user if not avalible
                if (user == null)
                {
                    tblUsers newUser = new tblUsers();
                    newUser.ActiveToDate = DateTime.Today.AddYears(100);
                    newUser.UserLevel = -1;
                    newUser.UserName = "__StaffNeedsDynamicUser";
                    newUser.Password = System.Guid.NewGuid().ToString();
                    newUser.tblCompany = new tblCompany() { pkId = CurrentUser.CompanyId };
                    newUser.tblEmployeeGroup = new tblEmployeeGroup() { pkId = users.RetriveSystemUserFromCompanyId(CurrentUser.CompanyId).FirstOrDefault().FkEmployeeGroup };
                    newUser.tblUsersExtended.Add(new tblUsersExtended() { pkId = Guid.NewGuid().ToString() });

                    if (users.CreateUser(newUser, CurrentUser.CompanyId))
                        result = users.RetriveSystemUserFromCompanyId(CurrentUser.CompanyId).FirstOrDefault(u => u.UserName == "__StaffNeedsDynamicUser").pkId;
                }
                else
                {
                    result = user.pkId;
                }


                HttpContext.Current.Items["CurrentStaffNeedsDynamicUser"] = result;
            }

            return result;
        }

        /// <summary>
        /// Like CurrentRequestJobbUser, this requires an existing "__RepeaterUser" system user and
        /// never creates one.
        /// </summary>
        public static string CurrentRepeaterUser()
        {
            string result = HttpContext.Current.Items["CurrentRepeaterUser"] as string;

            if (result == null)
            {
                result = new UserManger().RetriveSystemUserFromCompanyId(CurrentUser.CompanyId).FirstOrDefault(u => u.UserName == "__RepeaterUser").pkId;
                HttpContext.Current.Items["CurrentRepeaterUser"] = result;
            }

            return result;
        }

        /// <summary>
        /// Not cached per request; each call goes to CompanyManager with the signed-in user's
        /// CompanyId.
        /// </summary>
        public static tblCompany GetCompany()
        {
            tblCompany currentCompany = CompanyManager.Instance.GetCompanyById(CurrentUser.CompanyId);

            // A missing company means the user's company id no longer resolves. The state is
            // cleared, the user signed out, and the same URL requested again. Response.Redirect
            // with one argument ends the response by throwing ThreadAbortException, so the return
            // is normally not reached on this path.
            if (currentCompany == null)
            {
                CurrentState.ClearState();
                new UserManger().SignOutUser();
                HttpContext.Current.Response.Redirect(HttpContext.Current.Request.RawUrl);
            }

            return currentCompany;
        }

        /// <summary>
        /// Falls back to version 2 when there is no company, when paxmlversion is null, or when
        /// loading the company throws.
        /// </summary>
        public static decimal PaxmlVersion
        {
            get 
            {
                try
                {
                    tblCompany company = GetCompany();
                    return (company != null && company.paxmlversion != null) ? company.paxmlversion.Value : 2;
                }
                catch (Exception)
                {
                    return 2;
                }
            }
        }

        /// <summary>
        /// Bundles the repeater and request-job user ids with the company pkId. Both user lookups
        /// need their system users to exist already.
        /// </summary>
        public static Company GetCompanyItem()
        {
            return new Company()
                {
                    RepeaterUser = CurrentRepeaterUser(),
                    RequestJobUser = CurrentRequestJobbUser(),
                    Id = GetCompany().pkId
                };
        }
    }
}
