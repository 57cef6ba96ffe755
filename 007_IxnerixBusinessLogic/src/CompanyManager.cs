/*
 * Wraps CompanyDB and the other data-access singletons with caching, error logging and company
 * onboarding. CreateCompanyForStartuUp and CreateCompanyForWizard both store the company with an
 * encrypted email. They then add default employee groups, a station, a schema, a unit, employment
 * rules and built-in users. The wizard path also creates its own users, enables products and seeds
 * a test schema with demo shifts. Union-deal helpers store their supplement rules before any
 * holidays, because holiday mapping reads the company's CalculateOrder 0 rules. Reads are cached
 * in CacheManager under string keys that the updating methods delete, mostly through ClearCache's
 * prefixes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessObject;
using System.Data.Entity;
using Ixnerix.Common;
using System.Data;
using Ixnerix.BusinessLogic.Administration;

namespace Ixnerix.BusinessLogic
{
    /// <summary>
    /// A single shared instance serves every caller through Instance. The only per-object state is
    /// the TwoWay encryptor, so nothing here is kept per request.
    /// </summary>
    public class CompanyManager
    {
        /// <summary>
        /// Created eagerly the first time the type is used; the private constructor below stops
        /// other code from making a second instance.
        /// </summary>
        private static CompanyManager _instance = new CompanyManager();

        private CompanyManager(){ }

        /// <summary>
        /// Returns the same object on every call, so all callers share the TwoWay field.
        /// </summary>
        public static CompanyManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Company-setting ids read by the salary exports (tblCompanySettings).
        /// </summary>
        public enum Settings
        {
            /// <summary>
            /// UseFlex takes its id from Constants.CompanySettings, so both names resolve to the
            /// same setting row; changing the value in Constants changes this one too.
            /// </summary>
            UseFlex = (int)Constants.CompanySettings.UseFlexSaldo,
            ShowFlex = 45
        }

        /// <summary>
        /// Encrypts company and user email addresses before they are stored (EncryptToString) and
        /// decrypts the company email on one read path (TryToDecryptString). Values written through
        /// one call must be read back through the other, so replacing this class changes how
        /// already stored rows decode.
        /// </summary>
        SimpleAes TwoWay = new SimpleAes();

        /// <summary>
        /// Passes the data-layer result straight through; any exception is logged with the current
        /// web user and turned into null, so callers check for null rather than catch.
        /// </summary>
        public List<ListCompanysThatOverDrawUsers_Result> ListCompanysThatOverDrawUsers()
        {
            try {
                return CompanyDB.Instance.ListCompanysThatOverDrawUsers();
            }
            catch (Exception ex)
            {
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListCompanysThatOverDrawUsers", ex);
				return null;
            }
        }

        /// <summary>
        /// Flattens each stored activity into an IcalEvent, copying alert data from the activity
        /// and name, status, email and phone from its company and company info. The list is
        /// declared before the try so the catch block can still return it.
        /// </summary>
        public List<IcalEvent> GetActivities()
        {
            List<IcalEvent> lstIcal = new List<IcalEvent>();
            try
            {
                List<tblCompanyActivity> lstActivityIcals = CompanyDB.Instance.GetActivities();
                foreach (tblCompanyActivity acivity in lstActivityIcals)
                {
                    IcalEvent newIcalEvent = new IcalEvent();
                    newIcalEvent.AlertDateTime = acivity.AlertDateTime;
                    newIcalEvent.AlertType = acivity.AlertType;
                    // Reads through the tblCompany and tblCompanyInfo navigation properties; an
                    // activity whose company or info row is null throws here and lands in the
                    // catch below.
                    newIcalEvent.CompanyName = acivity.tblCompany.Name;
                    newIcalEvent.CreateBy = acivity.CreateBy;
                    newIcalEvent.Email = acivity.tblCompany.tblCompanyInfo.email;
                    newIcalEvent.TeleNumber = acivity.tblCompany.tblCompanyInfo.teleNumber;
                    newIcalEvent.Status = acivity.tblCompany.status;
                    newIcalEvent.PkId = acivity.PkId;

                    lstIcal.Add(newIcalEvent);
                }
                return lstIcal;
            }
            catch (Exception ex)
            {
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetActivities", ex);
				// On failure the list holds the events added before the exception, followed by two
				// IcalEvent objects with default fields, and the method returns normally rather
				// than rethrowing.
				lstIcal.Add(new IcalEvent());
				lstIcal.Add(new IcalEvent());
				return lstIcal;
            }
        }

        /// <summary>
        /// Deletes every cache entry whose key starts with either prefix. This covers
        /// GetAllCompanys with any optional suffix and GetCompanyById for every company id, not
        /// just the one that changed.
        /// </summary>
        private void ClearCache()
        {
            CacheManager.DeleteCacheStartsWith("GetAllCompanys");
            CacheManager.DeleteCacheStartsWith("GetCompanyById");
        }

        /// <summary>
        /// Clears this company's event, salary-event and company caches before the write, so the
        /// next read for this company goes to the database even if the write then fails. Cached
        /// entries of other companies are left alone, and the data layer's result is returned
        /// unchanged.
        /// </summary>
        public bool SetCompanyUnionDealFk(string fkUnionDealId, string companyId)
        {
            CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndCompany_" + companyId);
            CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndCompanyForSalary_" + companyId);
            CacheManager.DeleteCacheStartsWith("GetCompanyById_" + companyId);

            return CompanyDB.Instance.SetCompanyUnionDealFk(fkUnionDealId, companyId);
        }

        #region Wizard / Create Default Company & User

        /// <summary>
        /// Builds an unsaved rule with CalculateOrder 2 and compensation 31.42, enabled on all
        /// seven days with 00:00 start and stop times. Only CreateCompanyForStartuUp uses it; the
        /// wizard path builds the same values in CreateEmploymentRules but with a longer validity.
        /// </summary>
        private tblRules GenerateDefaultArbAvg()
        {
            var newRule = new tblRules
            {
                Alias = "Arb. avg.",
                CalculateOrder = 2,
                Compensation = 31.42M,
                CompensationType = 1,
                Day1Enabled = true,
                Day2Enabled = true,
                Day3Enabled = true,
                Day4Enabled = true,
                Day5Enabled = true,
                Day6Enabled = true,
                Day7Enabled = true,
                Day1DateStart = new TimeSpan(0, 0, 0),
                Day1DateStop = new TimeSpan(0, 0, 0),
                Day2DateStart = new TimeSpan(0, 0, 0),
                Day2DateStop = new TimeSpan(0, 0, 0),
                Day3DateStart = new TimeSpan(0, 0, 0),
                Day3DateStop = new TimeSpan(0, 0, 0),
                Day4DateStart = new TimeSpan(0, 0, 0),
                Day4DateStop = new TimeSpan(0, 0, 0),
                Day5DateStart = new TimeSpan(0, 0, 0),
                Day5DateStop = new TimeSpan(0, 0, 0),
                Day6DateStart = new TimeSpan(0, 0, 0),
                Day6DateStop = new TimeSpan(0, 0, 0),
                Day7DateStart = new TimeSpan(0, 0, 0),
                Day7DateStop = new TimeSpan(0, 0, 0),
                DefaultRule = false,
                Name = "Arb. avg.",
                CanBeIndividual = true
            };

            // Validity runs from 1 January of the current year to 31 December of the following
            // year, so a rule created at any point in a year covers that whole year and the next.
            newRule.DateValidFrom = new DateTime(DateTime.Now.Year, 1, 1);
            newRule.DateValidTo = new DateTime(DateTime.Now.AddYears(1).Year, 12, 31);
            newRule.pkId = Guid.NewGuid().ToString();
            return newRule;
        }

        /// <summary>
        /// Same shape and validity as GenerateDefaultArbAvg, but with CalculateOrder 1,
        /// compensation 12.72 and CanBeIndividual false; only CreateCompanyForStartuUp calls it.
        /// </summary>
        private tblRules GenerateDefaultSemAvg()
        {
            var newRule = new tblRules
            {
                Alias = "Semester",
                CalculateOrder = 1,
                Compensation = 12.72M,
                CompensationType = 1,
                Day1Enabled = true,
                Day2Enabled = true,
                Day3Enabled = true,
                Day4Enabled = true,
                Day5Enabled = true,
                Day6Enabled = true,
                Day7Enabled = true,
                Day1DateStart = new TimeSpan(0, 0, 0),
                Day1DateStop = new TimeSpan(0, 0, 0),
                Day2DateStart = new TimeSpan(0, 0, 0),
                Day2DateStop = new TimeSpan(0, 0, 0),
                Day3DateStart = new TimeSpan(0, 0, 0),
                Day3DateStop = new TimeSpan(0, 0, 0),
                Day4DateStart = new TimeSpan(0, 0, 0),
                Day4DateStop = new TimeSpan(0, 0, 0),
                Day5DateStart = new TimeSpan(0, 0, 0),
                Day5DateStop = new TimeSpan(0, 0, 0),
                Day6DateStart = new TimeSpan(0, 0, 0),
                Day6DateStop = new TimeSpan(0, 0, 0),
                Day7DateStart = new TimeSpan(0, 0, 0),
                Day7DateStop = new TimeSpan(0, 0, 0),
                DefaultRule = false,
                Name = "Semester"
            };

            newRule.DateValidFrom = new DateTime(DateTime.Now.Year, 1, 1);
            newRule.DateValidTo = new DateTime(DateTime.Now.AddYears(1).Year, 12, 31);
            newRule.CanBeIndividual = false;
            newRule.pkId = Guid.NewGuid().ToString();

            return newRule;
        }

        /// <summary>
        /// Sets up a newly registered company in one pass. It returns true only when the company,
        /// the system employee group and all three built-in users were created, each user nested
        /// inside the previous one's success. The other creation steps (first employee group,
        /// station, schema, unit, rules) do not decide the result. An exception is logged together
        /// with the company object and ends in false, and the company caches are cleared on both
        /// outcomes.
        /// </summary>
        public bool CreateCompanyForStartuUp(tblCompany company, tblUsers createdBy)
        {
            try
            {

                // The email is replaced in place on the caller's company object, so afterwards the
                // caller holds the encrypted form; passing the same object in again would encrypt
                // the already encrypted value.
                company.tblCompanyInfo.email = TwoWay.EncryptToString(company.tblCompanyInfo.email);

                tblCompany resCompany = CompanyDB.Instance.CreateCompany(company);

                // CreateCompany returns the stored company, whose pkId every later row is attached
                // to; a null result skips all setup and falls through to ClearCache and false.
                if (resCompany != null)
                {
                    //Create default employeegroup
                    tblEmployeeGroup empGroup = tblEmployeeGroup.CreatetblEmployeeGroup(Guid.NewGuid().ToString(), "Anställd", "Anställd", false);
                    string empGroupId = "";
                    // empGroupId receives the new group's id, but the same variable is reused for
                    // the system group further down, and the built-in users are linked to that
                    // later id.
                    EmployeeGroupDB.Instance.Create(empGroup, out empGroupId, resCompany.pkId);

                    //Create deault Station
                    tblStation defaultStation = tblStation.CreatetblStation(Guid.NewGuid().ToString(), Constants.AVALIALBE_SCHEMA_NAME, Constants.AVALIALBE_SCHEMA_NAME, true, DateTime.Now, DateTime.Now);
                    // Setting the EntityKey links the station to the company by key alone, so the
                    // company entity does not have to be loaded into this context.
                    defaultStation.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", resCompany.pkId);
                    string newStationId = "";
                    StationDB.Instance.CreateStation(defaultStation, out newStationId);

                    //Create defualt Schema
                    tblSchema newSchema = tblSchema.CreatetblSchema(Guid.NewGuid().ToString(), Constants.AVALIALBE_SCHEMA_NAME, 30, 30, 30, 30, 30, 30, 30, false, false, DateTime.Now, DateTime.Now, DateTime.Now.AddYears(-10), DateTime.Now.AddYears(10), true, true, false, false, 0, false, false, false, false, false, false, false, false);
                    newSchema.alias = Constants.AVALIALBE_SCHEMA_NAME;
                    // Stub entities holding only pkId tell the data layer which station, creating
                    // user and schema type to link; schema type pkId 1 is the same value
                    // CreateDefaultSchemas and the wizard's test schema use.
                    newSchema.tblStation = new tblStation { pkId = newStationId };
                    newSchema.tblUsers = new tblUsers { pkId = createdBy.pkId };
                    newSchema.tblSchemaType = new tblSchemaType { pkId = 1 };

                    string newSchemaId = "";
                    SchemaDB.Instance.CreateSchema(newSchema, resCompany.pkId, ref newSchemaId);

                    //Create defualt Unit
                    string newUnitId = "";
                    tblUnit defaultUnit = tblUnit.CreatetblUnit(Guid.NewGuid().ToString(), "Standard", "Standard", new TimeSpan(0, 0, 0), new TimeSpan(0, 0, 0));
                    defaultUnit.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", resCompany.pkId);
                    UnitDB.Instance.CreateUnit(defaultUnit, out newUnitId);

                    // Deals 1 and 2 add their supplement rules first and their holidays second.
                    // The order matters because CreateHolidaysForRestOchHandels maps holidays only
                    // to rules already stored with CalculateOrder 0. Deal 3 creates its holidays
                    // inside CreateKommunalsDeal, and any other value adds no deal rules at all.
                    switch (company.fkUnionDealId)
                    {
                        case 2: //Handel
                            CreateHandelsDeal(company, createdBy);
                            CreateHolidaysForRestOchHandels(company, createdBy);
                            break;
                        case 1: //Hotell och restarurang
                            CreateRestaurantDeal(company, createdBy);
                            CreateHolidaysForRestOchHandels(company, createdBy);
                            break;
                        case 3: // Kommunals
                            CreateKommunalsDeal(company, createdBy);
                            break;
                    }

                    //Create default Employment rules //Normal time
                    RulesDB.Instance.CreateRule(GenerateDefaultArbAvg(), resCompany.pkId, createdBy.pkId);

                    //Create default Employment rules //Holiday pay
                    RulesDB.Instance.CreateRule(GenerateDefaultSemAvg(), resCompany.pkId, createdBy.pkId);

                    //Create defualt employeegroup for system
                    tblEmployeeGroup systemEmpGroup = tblEmployeeGroup.CreatetblEmployeeGroup(Guid.NewGuid().ToString(), "System Admin", "System Admin", true);
                    // Clearing the variable before the out call; from here on it holds the system
                    // group's id, which all three built-in users below are linked to.
                    empGroupId = "";
                    // Only a successful system group creation continues to the users; a false
                    // result drops through to ClearCache and false, and the company and the rows
                    // already created are not removed here.
                    if (EmployeeGroupDB.Instance.Create(systemEmpGroup, out empGroupId, resCompany.pkId))
                    {

                        //Create user with all adminrights
                        tblUsers sysUser = tblUsers.CreatetblUsers(Guid.NewGuid().ToString(), "__RepeaterUser", PasswordHash.CreateHash(Guid.NewGuid().ToString()), new DateTime(2001, 1, 1), 0, 480, false);
                        sysUser.ActiveToDate = DateTime.Now.AddYears(50);
                        sysUser.UserLevel = -1;
                        sysUser.tblEmployeeGroupReference.EntityKey = new EntityKey("IxnerixEntities.tblEmployeeGroup", "pkId", empGroupId);
                        var userEx = tblUsersExtended.CreatetblUsersExtended(Guid.NewGuid().ToString(), 0, 0, new DateTime(2001, 1, 1));
                        // Each user gets its own new tblUsersExtended row added to its collection
                        // before the save call, so the extension travels with the user into
                        // CreateUserExtForStartUp.
                        sysUser.tblUsersExtended.Add(userEx);
                        if (Ixnerix.DataAccessLayer.UserManager.Instance.CreateUserExtForStartUp(sysUser, resCompany.pkId, createdBy.pkId))
                        {

                            // Created only after the first account succeeded; it has the same
                            // level, group and lifetime and differs in user name.
                            tblUsers reqUser = tblUsers.CreatetblUsers(Guid.NewGuid().ToString(), "__RequestJobbUser", PasswordHash.CreateHash(Guid.NewGuid().ToString()), new DateTime(2001, 1, 1), 0, 480, false);
                            reqUser.ActiveToDate = DateTime.Now.AddYears(50);
                            reqUser.UserLevel = -1;
                            reqUser.tblEmployeeGroupReference.EntityKey = new EntityKey("IxnerixEntities.tblEmployeeGroup", "pkId", empGroupId);
                            var userEx2 = tblUsersExtended.CreatetblUsersExtended(Guid.NewGuid().ToString(), 0, 0, new DateTime(2001, 1, 1));
                            reqUser.tblUsersExtended.Add(userEx2);
                            if (Ixnerix.DataAccessLayer.UserManager.Instance.CreateUserExtForStartUp(reqUser, resCompany.pkId, createdBy.pkId))
                            {

                                // The visible admin account gets UserLevel 500 and a hash of a
                                // password from Util.GetRandomPassword; the plain text is not
                                // stored or returned by this method.
                                tblUsers userBoss = tblUsers.CreatetblUsers(Guid.NewGuid().ToString(), "admin", PasswordHash.CreateHash(Ixnerix.Common.Util.GetRandomPassword()), new DateTime(2001, 1, 1), 0, 480, false);
                                userBoss.ActiveToDate = DateTime.Now.AddYears(50);
                                userBoss.UserLevel = 500;
                                userBoss.FirstName = "Administratör";
                                userBoss.LastName = "Admin";
                                userBoss.PersonalNumber = "000000-0000";
                                // The admin's Email field holds the encrypted company name rather
                                // than an address, encrypted with the same TwoWay instance as the
                                // company email.
                                userBoss.Email = TwoWay.EncryptToString(company.Name);
                                userBoss.tblEmployeeGroupReference.EntityKey = new EntityKey("IxnerixEntities.tblEmployeeGroup", "pkId", empGroupId);
                                var userEx3 = tblUsersExtended.CreatetblUsersExtended(Guid.NewGuid().ToString(), 0, 0, new DateTime(2001, 1, 1));
                                userBoss.tblUsersExtended.Add(userEx3);
                                if (Ixnerix.DataAccessLayer.UserManager.Instance.CreateUserExtForStartUp(userBoss, resCompany.pkId, createdBy.pkId))
                                {
                                    // The success path clears the caches and returns here; every
                                    // other outcome reaches the ClearCache after the catch.
                                    ClearCache();
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
				// Logs the company object for diagnosis; if the failure came after the encryption
				// step, the logged email is already in encrypted form.
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateCompanyForStartuUp", ex, new object[] { company });
			}

            // Reached on any failed step or caught exception, so cached company lists are
            // refreshed even when setup stopped halfway.
            ClearCache();
            return false;
        }

        /// <summary>
        /// Wizard-path helper that creates the ordinary employee group and hands back its id
        /// through empGroupId; CreateCompanyForWizard later links every wizard user to this group.
        /// </summary>
        private bool CreateDefaultEmployeeGroup(string companyId, out string empGroupId)
        {
            tblEmployeeGroup empGroup = tblEmployeeGroup.CreatetblEmployeeGroup(Guid.NewGuid().ToString(), "Anställd", "Anställd", false);
            return EmployeeGroupDB.Instance.Create(empGroup, out empGroupId, companyId);
        }

        /// <summary>
        /// Creates the group passed true as its last argument, the group that CreateSystemUsers
        /// links the three built-in users to.
        /// </summary>
        private bool CreateSystemUserEmployeeGroup(string companyId, out string systemEmpGroupId)
        {
            tblEmployeeGroup systemEmpGroup = tblEmployeeGroup.CreatetblEmployeeGroup(Guid.NewGuid().ToString(), "System Admin", "System Admin", true);
            return EmployeeGroupDB.Instance.Create(systemEmpGroup, out systemEmpGroupId, companyId);
        }

        /// <summary>
        /// Unlike the startup path it calls CreateStationWithCompanyId, and counts the step as
        /// successful when a non-null station comes back.
        /// </summary>
        private bool CreateDefaultStations(string companyId, out string stationId)
        {
            tblStation defaultStation = tblStation.CreatetblStation(Guid.NewGuid().ToString(), Constants.AVALIALBE_SCHEMA_NAME, Constants.AVALIALBE_SCHEMA_NAME, true, DateTime.Now, DateTime.Now);
            defaultStation.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", companyId);
            if (StationDB.Instance.CreateStationWithCompanyId(defaultStation, companyId, out stationId) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds the same default schema as CreateCompanyForStartuUp and stores it under the given
        /// station, with schemaId filled by ref. CreateCompanyForWizard calls it right after the
        /// station step and whether or not that step succeeded.
        /// </summary>
        private bool CreateDefaultSchemas(string stationId, string companyId, ref string schemaId, string createdById)
        {
            tblSchema newSchema = tblSchema.CreatetblSchema(Guid.NewGuid().ToString(), Constants.AVALIALBE_SCHEMA_NAME, 30, 30, 30, 30, 30, 30, 30, false, false, DateTime.Now, DateTime.Now, DateTime.Now.AddYears(-10), DateTime.Now.AddYears(10), true, true, false, false, 0, false, false, false, false, false, false, false, false);

            newSchema.alias = Constants.AVALIALBE_SCHEMA_NAME;
            newSchema.tblStation = new tblStation { pkId = stationId };
            newSchema.tblUsers = new tblUsers { pkId = createdById };
            newSchema.tblSchemaType = new tblSchemaType { pkId = 1 };
            return SchemaDB.Instance.CreateSchema(newSchema, companyId, ref schemaId);
        }

        /// <summary>
        /// Creates the default unit named "Total" (the startup path names it "Standard") with zero
        /// start and stop times; success means a non-null unit came back.
        /// </summary>
        private bool CreateDefaultUnits(string companyId, out string unitId)
        {
            tblUnit defaultUnit = tblUnit.CreatetblUnit(Guid.NewGuid().ToString(), "Total", "Total", new TimeSpan(0, 0, 0), new TimeSpan(0, 0, 0));
            defaultUnit.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", companyId);
            if (UnitDB.Instance.CreateUnitFromCompanyId(defaultUnit, companyId, out unitId) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates the normal-time rule field by field instead of through GenerateDefaultArbAvg;
        /// the values match that helper except DateValidTo.
        /// </summary>
        private bool CreateEmploymentRules(string companyId, string createdByUserId)
        {

            tblRules newRule = new tblRules();
            newRule.Alias = "Arb. avg.";
            newRule.CalculateOrder = 2;
            newRule.Compensation = 31.42M;
            newRule.CompensationType = 1;
            newRule.Day1Enabled = true;
            newRule.Day2Enabled = true;
            newRule.Day3Enabled = true;
            newRule.Day4Enabled = true;
            newRule.Day5Enabled = true;
            newRule.Day6Enabled = true;
            newRule.Day7Enabled = true;
            newRule.Day1DateStart = new TimeSpan(0, 0, 0);
            newRule.Day1DateStop = new TimeSpan(0, 0, 0);
            newRule.Day2DateStart = new TimeSpan(0, 0, 0);
            newRule.Day2DateStop = new TimeSpan(0, 0, 0);
            newRule.Day3DateStart = new TimeSpan(0, 0, 0);
            newRule.Day3DateStop = new TimeSpan(0, 0, 0);
            newRule.Day4DateStart = new TimeSpan(0, 0, 0);
            newRule.Day4DateStop = new TimeSpan(0, 0, 0);
            newRule.Day5DateStart = new TimeSpan(0, 0, 0);
            newRule.Day5DateStop = new TimeSpan(0, 0, 0);
            newRule.Day6DateStart = new TimeSpan(0, 0, 0);
            newRule.Day6DateStop = new TimeSpan(0, 0, 0);
            newRule.Day7DateStart = new TimeSpan(0, 0, 0);
            newRule.Day7DateStop = new TimeSpan(0, 0, 0);
            newRule.DefaultRule = false;
            newRule.Name = "Arb. avg.";
            newRule.DateValidFrom = new DateTime(DateTime.Now.Year, 1, 1);
            // AddYears(10).Year picks the calendar year ten years on, so a company created in year
            // Y gets a rule valid from 1 January of Y through 31 December of Y+10.
            newRule.DateValidTo = new DateTime(DateTime.Now.AddYears(10).Year, 12, 31);
            newRule.CanBeIndividual = true;
            newRule.pkId = Guid.NewGuid().ToString();

            return RulesDB.Instance.CreateRule(newRule, companyId, createdByUserId);
        }

        /// <summary>
        /// Wizard-path counterpart of GenerateDefaultSemAvg: CalculateOrder 1, compensation 12.72,
        /// not individual, with the same ten-year validity as CreateEmploymentRules.
        /// </summary>
        private bool CreateVacationCostRule(string companyId, string createdByUserId)
        {
            tblRules newRule = new tblRules();
            newRule.Alias = "Semester";
            newRule.CalculateOrder = 1;
            newRule.Compensation = 12.72M;
            newRule.CompensationType = 1;
            newRule.Day1Enabled = true;
            newRule.Day2Enabled = true;
            newRule.Day3Enabled = true;
            newRule.Day4Enabled = true;
            newRule.Day5Enabled = true;
            newRule.Day6Enabled = true;
            newRule.Day7Enabled = true;
            newRule.Day1DateStart = new TimeSpan(0, 0, 0);
            newRule.Day1DateStop = new TimeSpan(0, 0, 0);
            newRule.Day2DateStart = new TimeSpan(0, 0, 0);
            newRule.Day2DateStop = new TimeSpan(0, 0, 0);
            newRule.Day3DateStart = new TimeSpan(0, 0, 0);
            newRule.Day3DateStop = new TimeSpan(0, 0, 0);
            newRule.Day4DateStart = new TimeSpan(0, 0, 0);
            newRule.Day4DateStop = new TimeSpan(0, 0, 0);
            newRule.Day5DateStart = new TimeSpan(0, 0, 0);
            newRule.Day5DateStop = new TimeSpan(0, 0, 0);
            newRule.Day6DateStart = new TimeSpan(0, 0, 0);
            newRule.Day6DateStop = new TimeSpan(0, 0, 0);
            newRule.Day7DateStart = new TimeSpan(0, 0, 0);
            newRule.Day7DateStop = new TimeSpan(0, 0, 0);
            newRule.DefaultRule = false;
            newRule.Name = "Semester";
            newRule.DateValidFrom = new DateTime(DateTime.Now.Year, 1, 1);
            newRule.DateValidTo = new DateTime(DateTime.Now.AddYears(10).Year, 12, 31);
            newRule.CanBeIndividual = false;
            newRule.pkId = Guid.NewGuid().ToString();

            return RulesDB.Instance.CreateRule(newRule, companyId, createdByUserId);
        }

        /// <summary>
        /// Creates the two hidden built-in accounts and then the visible admin, in that order,
        /// stopping at the first failed creation; true means all three were stored. companyName is
        /// encrypted into the admin's Email, as the startup path does.
        /// </summary>
        private bool CreateSystemUsers(string companyId, string systemEmpGroupId, string creatorWizardUserId, string companyName)
        {
            tblUsers userHidden = tblUsers.CreatetblUsers(Guid.NewGuid().ToString(), "__RepeaterUser", PasswordHash.CreateHash(Guid.NewGuid().ToString()), new DateTime(2001, 1, 1), 0, 480, false);
            userHidden.ActiveToDate = DateTime.Now.AddYears(50);
            userHidden.UserLevel = -1;
            userHidden.tblEmployeeGroupReference.EntityKey = new EntityKey("IxnerixEntities.tblEmployeeGroup", "pkId", systemEmpGroupId);
            var userEx = tblUsersExtended.CreatetblUsersExtended(Guid.NewGuid().ToString(), 0, 0, new DateTime(2001, 1, 1));
            userHidden.tblUsersExtended.Add(userEx);
            if (Ixnerix.DataAccessLayer.UserManager.Instance.CreateUserExtForStartUp(userHidden, companyId, creatorWizardUserId))
            {

                tblUsers requestUser = tblUsers.CreatetblUsers(Guid.NewGuid().ToString(), "__RequestJobbUser", PasswordHash.CreateHash(Guid.NewGuid().ToString()), new DateTime(2001, 1, 1), 0, 480, false);
                requestUser.ActiveToDate = DateTime.Now.AddYears(50);
                requestUser.UserLevel = -1;
                requestUser.tblEmployeeGroupReference.EntityKey = new EntityKey("IxnerixEntities.tblEmployeeGroup", "pkId", systemEmpGroupId);
                var userEx2 = tblUsersExtended.CreatetblUsersExtended(Guid.NewGuid().ToString(), 0, 0, new DateTime(2001, 1, 1));
                requestUser.tblUsersExtended.Add(userEx2);
                if (Ixnerix.DataAccessLayer.UserManager.Instance.CreateUserExtForStartUp(requestUser, companyId, creatorWizardUserId))
                {
                    tblUsers userBoss = tblUsers.CreatetblUsers(Guid.NewGuid().ToString(), "admin", PasswordHash.CreateHash(Ixnerix.Common.Util.GetRandomPassword()), new DateTime(2001, 1, 1), 0, 480, false);
                    userBoss.ActiveToDate = DateTime.Now.AddYears(50);
                    userBoss.UserLevel = 500;
                    userBoss.FirstName = "Administratör";
                    userBoss.LastName = "Admin";
                    userBoss.PersonalNumber = "000000-0000";
                    userBoss.Email = TwoWay.EncryptToString(companyName);
                    userBoss.tblEmployeeGroupReference.EntityKey = new EntityKey("IxnerixEntities.tblEmployeeGroup", "pkId", systemEmpGroupId);
                    var userEx3 = tblUsersExtended.CreatetblUsersExtended(Guid.NewGuid().ToString(), 0, 0, new DateTime(2001, 1, 1));
                    userBoss.tblUsersExtended.Add(userEx3);
                    if (Ixnerix.DataAccessLayer.UserManager.Instance.CreateUserExtForStartUp(userBoss, companyId, creatorWizardUserId))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a login name from up to three characters each of the first and last name, or
        /// takes UserName when one is supplied, then appends the number of existing users with that
        /// name. Example: first name "Abc Def" and last name "Ghij" give "abc" + "ghi" = "abcghi";
        /// if the data layer reports 2 matches, the result is "abcghi2".
        /// </summary>
        private string GenerateUserName(tblUsers user)
        {
            string firstTocken = "";
            string secondTocken = "";
            string userName = "";
            if (string.IsNullOrEmpty(user.UserName))
            {
                // Precondition: the length test uses the raw name but Substring runs after spaces
                // are removed. A name such as "A  B" (length 4, two letters once spaces are gone)
                // therefore throws here, as does a null FirstName or LastName, and the caller's
                // catch turns either into a null result.
                if (user.FirstName.Length > 3)
                {
                    firstTocken = user.FirstName.ToLower().Replace(" ", "").Substring(0, 3).Trim();
                }
                else
                {
                    firstTocken = user.FirstName.ToLower().Replace(" ", "").Trim();
                }

                if (user.LastName.Length > 3)
                {
                    secondTocken = user.LastName.ToLower().Replace(" ", "").Substring(0, 3).Trim();
                }
                else
                {
                    secondTocken = user.LastName.ToLower().Replace(" ", "").Trim();
                }
                userName = firstTocken + secondTocken;
            }
            else
            {
                userName = user.UserName;
            }

            // With zero matches the built name is used as it is; otherwise the count is appended
            // as invariant-culture digits.
            var count = Ixnerix.DataAccessLayer.UserManager.Instance.GetCountOfUserName(userName);
            if (count > 0)
            {
                userName += count.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            return userName;
        }

        /// <summary>
        /// Creates users from wizard, also uppdates the <see cref="tblUsers.UserName"/> fields to something unique.
        /// </summary>
        /// <returns>the created adminUser</returns>
        private tblUsers CreateUsersFromWizardAndReturnUserWithAdmin(IEnumerable<tblUsers> userlist, string companyId, string employeeGroupId, string createdByUserId, string phoneNumber)
        {
            // Creates one account per wizard entry, linking each to employeeGroupId. Returns the
            // last entry whose requested UserLevel is 500, or null if no entry had that level or
            // any step threw.
            try
            {
                tblUsers createdAdminUser = null;

                foreach (var user in userlist)
                {
                    var userName = GenerateUserName(user);

                    // Assing password
                    string unhashedPwd;
                    // An entry's own Password is hashed when present; otherwise a random one is
                    // generated, and its plain text is not kept or returned.
                    if (!string.IsNullOrEmpty(user.Password))
                    {
                        unhashedPwd = user.Password;
                    }
                    else
                    {
                        unhashedPwd = Ixnerix.Common.Util.GetRandomPassword();
                    }

                    var hashedPassowrd = PasswordHash.CreateHash(unhashedPwd);
                    // A new entity is built instead of saving the wizard entry, so only the fields
                    // copied below reach the database, and UserName is the generated name from
                    // GenerateUserName.
                    var newUser = tblUsers.CreatetblUsers(Guid.NewGuid().ToString(), userName, hashedPassowrd, new DateTime(2001, 1, 1), 0, 480, false);
                    newUser.ActiveToDate = DateTime.Now.AddYears(50);
                    newUser.UserLevel = user.UserLevel;
                    newUser.FirstName = user.FirstName;
                    newUser.LastName = user.LastName;
                    newUser.UserName = userName;
                    if (!string.IsNullOrEmpty(user.Email))
                    {
                        // Emails are stored encrypted; an empty or null email leaves the field
                        // unset.
                        newUser.Email = TwoWay.EncryptToString(user.Email);
                    }
                    newUser.tblEmployeeGroupReference.EntityKey = new EntityKey("IxnerixEntities.tblEmployeeGroup", "pkId", employeeGroupId);

                    // Only a level-500 user gets the company phone number as cell phone. Every
                    // other entry gets the zero-filled number and is forced to level 100, which is
                    // the level CreateStationAndSchemaForCompanyFromWizard filters on to find
                    // employees.
                    var userEx = tblUsersExtended.CreatetblUsersExtended(Guid.NewGuid().ToString(), 0, 0, new DateTime(2001, 1, 1));

                    //Set default cellphone
                    if (newUser.UserLevel.HasValue && newUser.UserLevel.Value == 500)
                    {
                        userEx.cellPhone = phoneNumber;
                    }
                    else
                    {
                        userEx.cellPhone = "0000000000";
                        newUser.UserLevel = 100;
                    }

                    newUser.tblUsersExtended.Add(userEx);

                    Ixnerix.DataAccessLayer.UserManager.Instance.CreateUserExtForStartUp(newUser, companyId, createdByUserId);

                    // The check uses the wizard entry's own level, which the forcing above does
                    // not change; an entry with a null or any other level is never returned as the
                    // admin.
                    if (user.UserLevel == 500)
                    {
                        createdAdminUser = newUser;
                    }
                }

                return createdAdminUser;
            }
            catch (Exception ex)
            {
				// Any exception, including one from GenerateUserName, stops the remaining entries
				// and returns null; users created before it are not undone here.
				DBErrorLog.Log("CompanyManager", "CreateAdminUserFromWizard", ex);
				return null;
            }
        }

        /// <summary>
        /// Builds the demo content for a new wizard company and returns true only when the schema
        /// owner was set. The admin is re-read from the database by UserName, and the employees are
        /// the company's level-100 users. A failed station or schema returns false, while failures
        /// in adding users or creating demo events are logged and do not change the result.
        /// </summary>
        private bool CreateStationAndSchemaForCompanyFromWizard(string companyName, string companyId, tblUsers creatorWizardUser, tblUsers adminUser)
        {
            /*  
             * Method sets up the following in database for the new company:
             *  1. Station called 'Teststation'
             *  2. Schema, 'Testschema' 
             *  3. Employees (users with user level 100) added to the schema
             *  4. Event types eg morning, midday, evening
             *  5. Events assigned to the employees
             */
            bool result = false;

            string stationId = "";
            string schemaId = "";

            // A null adminUser throws here, and a null result from this lookup throws when its
            // pkId is read below; either exception reaches CreateCompanyForWizard's catch.
            tblUsers adminUserFromDb = Ixnerix.DataAccessLayer.UserManager.Instance.GetUserByUserLogin(adminUser.UserName);

            // Level 100 is what CreateUsersFromWizardAndReturnUserWithAdmin gives every non-admin
            // wizard entry, so this list holds the wizard's employees along with any other
            // level-100 users of the company.
            List<tblUsers> employeeList = Ixnerix.DataAccessLayer.UserManager.Instance.GetUserListFromCompanyId(companyId).Where(e => e.UserLevel == 100).ToList();

            tblStation station = tblStation.CreatetblStation(Guid.NewGuid().ToString(), "Teststation", "Teststation", false, DateTime.Now, DateTime.Now);
            station.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", companyId);
            // Goes through SchemaManager rather than StationDB; both a returned station and a
            // non-empty id are needed before the schema is built.
            tblStation resStation = SchemaManager.Instance.CreateStation(station, companyId, out stationId);

            if (resStation != null && !string.IsNullOrEmpty(stationId))
            {

                // Published dates run from the Monday of the current week to the Monday of the
                // week ten years ahead, while VisibleUntilDate keeps the exact ten-year point.
                DateTime validFromDate = DateTime.Now;
                DateTime publishedStopDate = DateTime.Now.AddYears(10);
                DateTime visibleUntilDate = DateTime.Now.AddYears(10);

                tblSchema newSchema = new tblSchema();
                newSchema.name = "Testschema";
                newSchema.alias = "Testschema";
                newSchema.active = true;
                newSchema.tblUsers = new tblUsers { pkId = adminUserFromDb.pkId };
                newSchema.IsEnabled = true;
                newSchema.PublishedStartDate = GetMondayFromDate(validFromDate);
                newSchema.PublishedStopDate = GetMondayFromDate(publishedStopDate);
                newSchema.VisibleUntilDate = visibleUntilDate;
                newSchema.tblSchemaType = new tblSchemaType { pkId = 1 };
                // The station stub also carries a company stub, so the schema save gets both the
                // station id and the company id.
                newSchema.tblStation = new tblStation { pkId = stationId, tblCompany = new tblCompany { pkId = companyId } };
                newSchema.persCostGoalPrcMonday = 30;
                newSchema.persCostGoalPrcTuesday = 30;
                newSchema.persCostGoalPrcWednesday = 30;
                newSchema.persCostGoalPrcThursday = 30;
                newSchema.persCostGoalPrcFriday = 30;
                newSchema.persCostGoalPrcSaturday = 30;
                newSchema.persCostGoalPrcSunday = 30;
                newSchema.OverbemannaSchema = true;

                // On success schemaId holds the new schema's id, which the user, event and owner
                // steps below all use.
                if (SchemaManager.Instance.CreateSchema(newSchema, companyId, ref schemaId))
                {
                    // add all users to the schema
                    try
                    {
                        foreach (var user in employeeList)
                        {
                            SchemaManager.Instance.AddUsersToSchema(employeeList, schemaId);
                        }
                    }
                    catch (Exception ex)
                    {
						DBErrorLog.Log("CompanyManager", "Add users to schema", ex);
					}

                    // Create event types and events
                    try
                    {
                        // The demo events index employees 0 to 5, so fewer than six level-100
                        // users makes the helper throw. The error is then logged twice, once in
                        // the helper and once here, and the owner step still runs.
                        CreateEventTypesAndEventForWizard(schemaId, employeeList, companyId, creatorWizardUser);
                    }
                    catch (Exception ex)
                    {
						DBErrorLog.Log("CompanyManager", "Create eventtypes and events", ex);
					}

                    // The admin's pkId goes in the first two arrays and a single empty string in
                    // each of the other eight; the returned flag becomes the method's result.
                    result = SchemaManager.Instance.CreateSchemaOwner(schemaId,
                        new string[] { adminUserFromDb.pkId },
                        new string[] { adminUserFromDb.pkId },
                        new string[] { "" },
                        new string[] { "" },
                        new string[] { "" },
                        new string[] { "" },
                        new string[] { "" },
                        new string[] { "" },
                        new string[] { "" },
                        new string[] { "" });
                }
            }


            return result;
        }

        /// <summary>
        /// Builds the unsaved event type named "Ledig": TimeUnit 1440, 00:00 to 00:00, no break,
        /// custom, inactive, and tied to classification 4 "TimeOff". No company or schema is set on
        /// the entity; the company id goes to CreateEventType separately.
        /// </summary>
        private static tblEventType Ledig()
        {
            return new tblEventType()
            {
                Alias = "",
                Name = "Ledig",
                TimeUnit = 1440,
                TimeStart = TimeSpan.Zero,
                TimeEnd = TimeSpan.Zero,
                BreakStartTime = null,
                BreakInMinutes = null,
                Color = "CCCCCC",
                BgImage = null,
                IsCustom = true,
                isActive = false,
                CreateDate = DateTime.Now,
                ModifyDate = DateTime.Now,
                tblEventTypeClassification = tblEventTypeClassification.CreatetblEventTypeClassification(4, "TimeOff")
            };
        }

        /// <summary>
        /// Creates the demo event types, then places fixed shifts for six employees in the current
        /// Monday-to-Sunday week. Each type's id comes back through its own ref string, which the
        /// events below reference, so a failed type leaves its events with an empty type id.
        /// Exceptions are logged and rethrown; otherwise the method returns true whatever the
        /// individual calls returned.
        /// </summary>
        private static bool CreateEventTypesAndEventForWizard(string schemaId, List<tblUsers> userList, string companyId, tblUsers creatorWizardUser)
        {
            try
            {
                var newEventTypex = Ledig();
                string newEventTypeIdx = "";
                EventTypeDB.Instance.CreateEventType(newEventTypex, companyId, creatorWizardUser.pkId, ref newEventTypeIdx);
                
                
                string[] newEventTypeIdArray = new string[6];
                // For every type built here the second argument equals the minutes from TimeStart
                // to TimeEnd less the break. Here 21:00 to 06:00 gives 540; for Dag, 08:00 to
                // 17:00 is 540 minus a 60-minute lunch, giving 480.
                var newEventType = tblEventType.CreatetblEventType(Guid.NewGuid().ToString(), 540, false, true, DateTime.Now, DateTime.Now);
                newEventType.BgImage = "bgE0.png";
                newEventType.BreakInMinutes = 0;
                newEventType.Color = "2f4f4f";
                newEventType.FkCompanyId = companyId;
                newEventType.FkSchemaId = schemaId;
                newEventType.Name = "Natt";
                newEventType.TimeStart = new TimeSpan(21, 0, 0);
                newEventType.TimeEnd = new TimeSpan(6, 0, 0);
                newEventType.Alias = "";

                string newEventTypeId = "";
                if (EventTypeDB.Instance.CreateEventType(newEventType, companyId, creatorWizardUser.pkId, ref newEventTypeId))
                {
                    newEventTypeIdArray[0] = newEventTypeId;
                }

                var newEventTypeDag = tblEventType.CreatetblEventType(Guid.NewGuid().ToString(), 480, false, true, DateTime.Now, DateTime.Now);
                newEventTypeDag.BgImage = "bgE0.png";
                newEventTypeDag.BreakInMinutes = 0;
                newEventTypeDag.Color = "990099";
                newEventTypeDag.FkCompanyId = companyId;
                newEventTypeDag.FkSchemaId = schemaId;
                newEventTypeDag.Name = "Dag";
                newEventTypeDag.TimeStart = new TimeSpan(8, 0, 0);
                newEventTypeDag.TimeEnd = new TimeSpan(17, 0, 0);
                newEventTypeDag.Alias = "Ett vanligt pass med en timmes lunch";
                newEventTypeDag.BreakInMinutes = 60;
                newEventTypeDag.BreakStartTime = new TimeSpan(12, 0, 0);
                string newEventTypeIdDag = "";
                if (EventTypeDB.Instance.CreateEventType(newEventTypeDag, companyId, creatorWizardUser.pkId, ref newEventTypeIdDag))
                {
                    newEventTypeIdArray[1] = newEventTypeIdDag;
                }

                var newEventTypeFormiddag = tblEventType.CreatetblEventType(Guid.NewGuid().ToString(), 360, false, true, DateTime.Now, DateTime.Now);
                newEventTypeFormiddag.BgImage = "bgE0.png";
                newEventTypeFormiddag.BreakInMinutes = 0;
                newEventTypeFormiddag.Color = "32cd32";
                newEventTypeFormiddag.FkCompanyId = companyId;
                newEventTypeFormiddag.FkSchemaId = schemaId;
                newEventTypeFormiddag.Name = "Förmiddag";
                newEventTypeFormiddag.TimeStart = new TimeSpan(6, 0, 0);
                newEventTypeFormiddag.TimeEnd = new TimeSpan(12, 0, 0);
                newEventTypeFormiddag.Alias = "Ett förmiddagspass utan nån rast";
                string newEventTypeIdFormiddag = "";
                if (EventTypeDB.Instance.CreateEventType(newEventTypeFormiddag, companyId, creatorWizardUser.pkId, ref newEventTypeIdFormiddag))
                {
                    newEventTypeIdArray[2] = newEventTypeIdFormiddag;
                }

                var newEventTypeKvall = tblEventType.CreatetblEventType(Guid.NewGuid().ToString(), 390, false, true, DateTime.Now, DateTime.Now);
                newEventTypeKvall.BgImage = "bgE0.png";
                newEventTypeKvall.BreakInMinutes = 0;
                newEventTypeKvall.Color = "daa520";
                newEventTypeKvall.FkCompanyId = companyId;
                newEventTypeKvall.FkSchemaId = schemaId;
                newEventTypeKvall.Name = "Kväll";
                newEventTypeKvall.TimeStart = new TimeSpan(17, 0, 0);
                newEventTypeKvall.TimeEnd = new TimeSpan(23, 30, 0);
                newEventTypeKvall.Alias = "Extra information kan ni skriva här";
                string newEventTypeIdKvall = "";
                if (EventTypeDB.Instance.CreateEventType(newEventTypeKvall, companyId, creatorWizardUser.pkId, ref newEventTypeIdKvall))
                {
                    newEventTypeIdArray[3] = newEventTypeIdKvall;
                }

                var newEventType5 = tblEventType.CreatetblEventType(Guid.NewGuid().ToString(), 300, false, true, DateTime.Now, DateTime.Now);
                newEventType5.BgImage = "bgE0.png";
                newEventType5.BreakInMinutes = 0;
                newEventType5.Color = "ff7f50";
                newEventType5.FkCompanyId = companyId;
                newEventType5.FkSchemaId = schemaId;
                newEventType5.Name = "";
                newEventType5.TimeStart = new TimeSpan(10, 0, 0);
                newEventType5.TimeEnd = new TimeSpan(15, 0, 0);
                newEventType5.Alias = "";

                string newEventTypeId5 = "";

                if (EventTypeDB.Instance.CreateEventType(newEventType5, companyId, creatorWizardUser.pkId, ref newEventTypeId5))
                {
                    newEventTypeIdArray[4] = newEventTypeId5;
                }

                var newEventType6 = tblEventType.CreatetblEventType(Guid.NewGuid().ToString(), 300, false, true, DateTime.Now, DateTime.Now);
                newEventType6.BgImage = "bgE0.png";
                newEventType6.BreakInMinutes = 0;
                newEventType6.Color = "1e90ff";
                newEventType6.FkCompanyId = companyId;
                newEventType6.FkSchemaId = schemaId;
                newEventType6.Name = "Eftermiddag";
                newEventType6.TimeStart = new TimeSpan(10, 0, 0);
                newEventType6.TimeEnd = new TimeSpan(15, 0, 0);
                newEventType6.Alias = "Eftermiddagspass utan rast";
                string newEventTypeId6 = "";

                if (EventTypeDB.Instance.CreateEventType(newEventType6, companyId, creatorWizardUser.pkId, ref newEventTypeId6))
                {
                    newEventTypeIdArray[5] = newEventTypeId6;
                }

                DateTime today = DateTime.Today;
                DateTime mondayOfCurWeek;

                // Steps back to the Monday of the current week, with Sunday counted as the week's
                // last day; for example a Sunday goes back six days and a Wednesday two.
                switch (today.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        mondayOfCurWeek = today.AddDays(0); break;
                    case DayOfWeek.Tuesday:
                        mondayOfCurWeek = today.AddDays(-1); break;
                    case DayOfWeek.Wednesday:
                        mondayOfCurWeek = today.AddDays(-2); break;
                    case DayOfWeek.Thursday:
                        mondayOfCurWeek = today.AddDays(-3); break;
                    case DayOfWeek.Friday:
                        mondayOfCurWeek = today.AddDays(-4); break;
                    case DayOfWeek.Saturday:
                        mondayOfCurWeek = today.AddDays(-5); break;
                    case DayOfWeek.Sunday:
                        mondayOfCurWeek = today.AddDays(-6); break;
                    default:
                        mondayOfCurWeek = today.AddDays(0); break;
                }

                string eventId = "";

                // Each event starts and ends on the same date, and users are picked by position in
                // userList, so the order returned by GetUserListFromCompanyId decides who gets
                // which shifts. Index 0 gets Förmiddag Monday to Wednesday and Kväll on Sunday
                // (AddDays(6)).
                var newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek, mondayOfCurWeek, 0, DateTime.Now, DateTime.Now, 0, false);
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeIdFormiddag };
                newEvent.tblUsers = new tblUsers { pkId = userList[0].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);

                newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek.AddDays(1), mondayOfCurWeek.AddDays(1), 0, DateTime.Now, DateTime.Now, 0, false);
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeIdFormiddag };
                newEvent.tblUsers = new tblUsers { pkId = userList[0].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);

                newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek.AddDays(2), mondayOfCurWeek.AddDays(2), 0, DateTime.Now, DateTime.Now, 0, false);
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeIdFormiddag };
                newEvent.tblUsers = new tblUsers { pkId = userList[0].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);

                newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek.AddDays(6), mondayOfCurWeek.AddDays(6), 0, DateTime.Now, DateTime.Now, 0, false);
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeIdKvall };
                newEvent.tblUsers = new tblUsers { pkId = userList[0].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);

                // User 2
                newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek, mondayOfCurWeek, 0, DateTime.Now, DateTime.Now, 0, false);
                // Index 1 gets Dag on Monday and Tuesday.
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeIdDag };
                newEvent.tblUsers = new tblUsers { pkId = userList[1].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);

                newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek.AddDays(1), mondayOfCurWeek.AddDays(1), 0, DateTime.Now, DateTime.Now, 0, false);
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeIdDag };
                newEvent.tblUsers = new tblUsers { pkId = userList[1].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);

                // User 3
                newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek, mondayOfCurWeek, 0, DateTime.Now, DateTime.Now, 0, false);
                // Index 2 gets Natt (newEventTypeId) on Monday, Dag on Tuesday, and Förmiddag on
                // Friday and Saturday.
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeId };
                newEvent.tblUsers = new tblUsers { pkId = userList[2].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);

                newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek.AddDays(1), mondayOfCurWeek.AddDays(1), 0, DateTime.Now, DateTime.Now, 0, false);
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeIdDag };
                newEvent.tblUsers = new tblUsers { pkId = userList[2].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);

                newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek.AddDays(4), mondayOfCurWeek.AddDays(4), 0, DateTime.Now, DateTime.Now, 0, false);
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeIdFormiddag };
                newEvent.tblUsers = new tblUsers { pkId = userList[2].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);

                newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek.AddDays(5), mondayOfCurWeek.AddDays(5), 0, DateTime.Now, DateTime.Now, 0, false);
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeIdFormiddag };
                newEvent.tblUsers = new tblUsers { pkId = userList[2].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);

                // User 4
                newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek, mondayOfCurWeek, 0, DateTime.Now, DateTime.Now, 0, false);
                // Index 3 gets Natt on Monday and Dag on Friday and Saturday.
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeId };
                newEvent.tblUsers = new tblUsers { pkId = userList[3].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);

                newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek.AddDays(4), mondayOfCurWeek.AddDays(4), 0, DateTime.Now, DateTime.Now, 0, false);
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeIdDag };
                newEvent.tblUsers = new tblUsers { pkId = userList[3].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);

                newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek.AddDays(5), mondayOfCurWeek.AddDays(5), 0, DateTime.Now, DateTime.Now, 0, false);
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeIdDag };
                newEvent.tblUsers = new tblUsers { pkId = userList[3].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);

                // User 5
                newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek, mondayOfCurWeek, 0, DateTime.Now, DateTime.Now, 0, false);
                // Index 4 gets Förmiddag on Monday, Natt on Tuesday and Dag on Sunday.
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeIdFormiddag };
                newEvent.tblUsers = new tblUsers { pkId = userList[4].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);

                newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek.AddDays(1), mondayOfCurWeek.AddDays(1), 0, DateTime.Now, DateTime.Now, 0, false);
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeId };
                newEvent.tblUsers = new tblUsers { pkId = userList[4].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);

                newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek.AddDays(6), mondayOfCurWeek.AddDays(6), 0, DateTime.Now, DateTime.Now, 0, false);
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeIdDag };
                newEvent.tblUsers = new tblUsers { pkId = userList[4].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);

                // User 6
                newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek, mondayOfCurWeek, 0, DateTime.Now, DateTime.Now, 0, false);
                // Index 5 gets Natt on Monday, Wednesday and Thursday, and Förmiddag on Friday and
                // Saturday; the offsets 0, 2, 3, 4 and 5 skip Tuesday.
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeId };
                newEvent.tblUsers = new tblUsers { pkId = userList[5].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);

                newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek.AddDays(2), mondayOfCurWeek.AddDays(2), 0, DateTime.Now, DateTime.Now, 0, false);
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeId };
                newEvent.tblUsers = new tblUsers { pkId = userList[5].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);

                newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek.AddDays(3), mondayOfCurWeek.AddDays(3), 0, DateTime.Now, DateTime.Now, 0, false);
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeId };
                newEvent.tblUsers = new tblUsers { pkId = userList[5].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);

                newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek.AddDays(4), mondayOfCurWeek.AddDays(4), 0, DateTime.Now, DateTime.Now, 0, false);
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeIdFormiddag };
                newEvent.tblUsers = new tblUsers { pkId = userList[5].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);

                newEvent = tblEvent.CreatetblEvent(Guid.NewGuid().ToString(), mondayOfCurWeek.AddDays(5), mondayOfCurWeek.AddDays(5), 0, DateTime.Now, DateTime.Now, 0, false);
                newEvent.Body = "normal";
                newEvent.Subject = "normal";
                newEvent.orderBy = 0;
                newEvent.tblSchema = new tblSchema { pkId = schemaId };
                newEvent.tblEventType = new tblEventType { pkId = newEventTypeIdFormiddag };
                newEvent.tblUsers = new tblUsers { pkId = userList[5].pkId };
                newEvent.tblUsersCreateBy = new tblUsers { pkId = creatorWizardUser.pkId };
                EventDB.Instance.CreateEvent(newEvent, ref eventId);
            }
            catch (Exception ex)
            {
				DBErrorLog.Log("CompanyManager", "CreateEventTypesAndEventForWizard", ex);
				// Rethrowing after logging lets CreateStationAndSchemaForCompanyFromWizard log the
				// error again and carry on to the owner step.
				throw;
            }

            return true;
        }

        /// <summary>
        /// Returns the Monday on or before d and keeps d's time of day: a Thursday (DayOfWeek 4)
        /// gives mods 3 and moves back three days, and a Monday is returned unchanged.
        /// </summary>
        private DateTime GetMondayFromDate(DateTime d)
        {
            //The mods thing here is just a way to make 0 == 6 (sunday)
            if (d.DayOfWeek == DayOfWeek.Monday)
                return d;

            var mods = (int)d.DayOfWeek - 1;
            // For a Sunday mods is -1, so the date moves back six days to the Monday that began
            // that week.
            d = d.AddDays(-(mods == -1 ? 6 : mods));

            return d;
        }
        
        /// <summary>
        /// Creates all needed stations, employee groups, etc for the company, and also two computer-controlled users with administrator rights.
        /// </summary>
        /// <param name="company"></param>
        /// <param name="newUserFromWeb"></param>
        /// <param name="creatorWizardUser">A computer-controlled user that exists to create links and status messages in the audit log.</param>
        /// <param name="userList"></param>
        /// <param name="adminUser"></param>
        /// <returns></returns>
        public bool CreateCompanyForWizard(tblCompany company, tblUsers newUserFromWeb, tblUsers creatorWizardUser, List<tblUsers> userList, out tblUsers adminUser, string unhashedPassword)
        {
            // Runs eight setup helpers in a row and moves on to the users only when all eight
            // flags are true; a failure in one helper does not stop the others from running.
            // newUserFromWeb is inserted at the front of the caller's userList, which changes that
            // list in place. adminUser is null on every false return. True also needs the demo
            // station and schema, after which the login SMS and the mail are sent.
            try
            {
                // Encrypt email
                company.tblCompanyInfo.email = TwoWay.EncryptToString(company.tblCompanyInfo.email);

                // The company email was encrypted on the caller's object just above, so the stored
                // row and the caller both hold the encrypted value.
                tblCompany resCompany = CompanyDB.Instance.CreateCompany(company);

                if (resCompany != null)
                {
                    string comId = resCompany.pkId;
                    //Create default employeegroup
                    string empGroupId;
                     // empGroupId is the ordinary group every wizard user is linked to later; the
                     // system group from step seven is used only for the built-in accounts.
                     bool isOk1 = CreateDefaultEmployeeGroup(comId, out empGroupId);

                    //Create deault Station
                    string newStationId = "";
                    bool isOk2 = CreateDefaultStations(comId, out newStationId);

                    //Create defualt Schema
                    string newSchemaId = ""; 
                    // Receives newStationId from the previous step even when that step failed; its
                    // own flag matters only in the combined check below.
                    bool isOk3 = CreateDefaultSchemas(newStationId, comId, ref newSchemaId, creatorWizardUser.pkId);

                    //Create defualt Unit
                    string newUnitId;
                     bool isOk4 = CreateDefaultUnits(comId, out newUnitId);

                    //Create default Employment rules //Normal time
                     bool isOk5 = CreateEmploymentRules(comId, creatorWizardUser.pkId);

                    //Create default Employment rules //Holiday pay
                    bool isOk6 = CreateVacationCostRule(comId, creatorWizardUser.pkId);

                    //Create defualt employeegroup for system
                    string systemEmpGroupId;
                    bool isOk7 = CreateSystemUserEmployeeGroup(comId, out systemEmpGroupId);

                    //Create system users
                    bool isOk8 = CreateSystemUsers(comId, systemEmpGroupId, creatorWizardUser.pkId, company.Name);

                    // All eight flags are computed before this test, so it decides only whether
                    // users, products and demo data are added next.
                    if (isOk1 && isOk2 && isOk3 && isOk4 && isOk5 && isOk6 && isOk7 && isOk8)
                    {
                        //Create all users in wizard
                        userList.Insert(0, newUserFromWeb);
                        // The company's telephone number becomes the admin's cell phone. Which
                        // user is returned depends on level 500, not on list position, and the
                        // last such entry wins.
                        adminUser = CreateUsersFromWizardAndReturnUserWithAdmin(userList, comId, empGroupId, creatorWizardUser.pkId, company.tblCompanyInfo.teleNumber);

                        // Enables five products for the new company; an exception from any of them
                        // is swallowed and skips only the products after it, so this block cannot
                        // fail the wizard.
                        try
                        {
                            ProductManager.EnableProduct("D37DAE99-A6F8-4D4D-B575-D3AA2ABB2C01", comId, true);
                            ProductManager.EnableProduct("9022FBC1-3811-4996-89A2-66AECCB4762C", comId, true);   //Avtalsavdelning
                            ProductManager.EnableProduct("622AD7AF-BAF7-4183-8541-6C962B8A9CF8", comId, true);   //Schemaplanering
                            ProductManager.EnableProduct("6D7619AD-BD5B-48A8-9794-69DF7C6EBED7", comId, true);   //Bemanning
                            ProductManager.EnableProduct("C6BB0655-D271-4AD2-9587-527D3D5E2880", comId, true);   //Tidsrapport
                        }
                        catch (Exception)
                        {
                        }


                        //Create Station and schema. must be done at the end
                        if (CreateStationAndSchemaForCompanyFromWizard(company.Name, comId, creatorWizardUser, adminUser))
                        {
                            // unhashedPassword is the caller's plain password and is used here
                            // only for the SMS; the admin's stored hash came from its Password
                            // field or a random value inside
                            // CreateUsersFromWizardAndReturnUserWithAdmin.
                            MessageManager.Instance.SendLoginToUserSmsAndWizard(adminUser.UserName, comId, unhashedPassword);

                            // Send email about new account to admin
                            MessageManager.Instance.SendWizardCreatedMailAsRobotMail(adminUser, resCompany);

                            return true;
                        }
                    }
                    else
                    {
                        adminUser = null;
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateCompanyForWizard", ex, new object[] { company });
			}

            // Reached after an exception or when the demo station and schema step returned false;
            // adminUser is reset to null even if the users were already created.
            ClearCache();
            adminUser = null;
            return false;
        }

        /// <summary>
        /// Adds one holiday for each entry SwedishHolidays returns for the given year, but only for
        /// union deals 1 and 2; other deals return without changes. Unlike
        /// CreateHolidaysForRestOchHandels, past dates are included. Each holiday is mapped to
        /// every CalculateOrder 0 rule whose validity overlaps its day.
        /// </summary>
        public void CreateHolidaysForAllReadyCreatedCompanies(tblCompany cmp, tblUsers createdBy, int year)
        {
            bool found = false;
            switch (cmp.fkUnionDealId)
            {
                case 1://restaurant
                case 2://handel
                    found = true;
                    break;
            }

            if (found)
            {
                // Rules are loaded once before the loop; CalculateOrder 0 is the value the deal
                // helpers give their supplement rules, while the default employment rules use 1
                // and 2 and are not mapped by this method.
                var rule = RulesDB.Instance.GetRulesFromCompanyId(cmp.pkId).Where(r => r.CalculateOrder == 0).ToList();

                // Keys are the holiday names and values their dates; the dictionary's enumeration
                // order decides the order in which rows are inserted.
                Dictionary<string, DateTime> holidaysFromOnlineSite = SwedishHolidays.GetHolidays(year);
                foreach (string key in holidaysFromOnlineSite.Keys)
                {
                    DateTime d = default(DateTime);
                    holidaysFromOnlineSite.TryGetValue(key, out d);

                    // hard code that it starts at 00:00 on the date and ends at 00:00 on the next day
                    string holidayId = Guid.NewGuid().ToString();
                    // holidayId is passed by ref to CreateHoliday, and whatever value it holds
                    // afterwards is the id used for the rule mappings; the entity itself is built
                    // with its own separate GUID.
                    var newHoliday = tblHolidays.CreatetblHolidays(Guid.NewGuid().ToString(), key, 0, false);
                    newHoliday.startDateTime = d;
                    newHoliday.endDateTime = d.AddDays(1);

                    newHoliday.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", cmp.pkId);
                    HolidaysDB.Instance.CreateHoliday(newHoliday, ref holidayId);
                    foreach (tblRules rul in rule)
                    {
                        // Compares the rule's validity period with the holiday's day and maps them
                        // when the overlap is positive. For a rule valid from the start of this
                        // year to the end of next year, a holiday next year is mapped and one
                        // three years ahead is not.
                        if (DateHelper.GetOverlapingMinutes(new DateTime[] { rul.DateValidFrom, rul.DateValidTo }, new DateTime[] { d, d.AddDays(1) }) > 0)
                        {
                            RulesDB.Instance.CreateRuleHolidayMapping(holidayId, rul.pkId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates holidays for the current and the next calendar year, skipping any dated at or
        /// before the present moment, and maps each to the company's overlapping CalculateOrder 0
        /// rules. A holiday dated today starts at 00:00, which is earlier than now, so it is
        /// skipped.
        /// </summary>
        public void CreateHolidaysForRestOchHandels(tblCompany cmp, tblUsers createdBy)
        {
            var rule = RulesDB.Instance.GetRulesFromCompanyId(cmp.pkId).Where(r => r.CalculateOrder == 0).ToList();

            // i = 0 and i = 1 select this year and next year through
            // DateTime.Now.AddYears(i).Year.
            for (int i = 0; i < 2; i++)
            {
                Dictionary<string, DateTime> holidaysFromOnlineSite = SwedishHolidays.GetHolidays(DateTime.Now.AddYears(i).Year);
                foreach (string key in holidaysFromOnlineSite.Keys)
                {
                    DateTime d = default(DateTime);
                    holidaysFromOnlineSite.TryGetValue(key, out d);
                    if (d > DateTime.Now)
                    {

                        // hard code that it starts at 00:00 on the date and ends at 00:00 on the next day
                        string holidayId = Guid.NewGuid().ToString();
                        var newHoliday = tblHolidays.CreatetblHolidays(Guid.NewGuid().ToString(), key, 0, false);
                        newHoliday.startDateTime = d;
                        newHoliday.endDateTime = d.AddDays(1);

                        newHoliday.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", cmp.pkId);
                        HolidaysDB.Instance.CreateHoliday(newHoliday, ref holidayId);
                        foreach (tblRules rul in rule)
                        {
                            if (DateHelper.GetOverlapingMinutes(new DateTime[] { rul.DateValidFrom, rul.DateValidTo }, new DateTime[] { d, d.AddDays(1) }) > 0)
                            {
                                RulesDB.Instance.CreateRuleHolidayMapping(holidayId, rul.pkId);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Union deal 1: creates two supplement rules, OB1 and OB2, each with CalculateOrder 0,
        /// CompensationType 0 and validity to the end of next year. Nothing is returned, and the
        /// results of CreateRule are not checked.
        /// </summary>
        public void CreateRestaurantDeal(tblCompany cmp, tblUsers createdBy)
        {
            tblRules newRule;
            newRule = new tblRules();
            newRule.Alias = "OB1";
            newRule.CalculateOrder = 0;
            newRule.Compensation = 19.2M;
            newRule.CompensationType = 0;
            newRule.Day1Enabled = true;
            newRule.Day2Enabled = true;
            newRule.Day3Enabled = true;
            newRule.Day4Enabled = true;
            newRule.Day5Enabled = true;
            newRule.Day6Enabled = true;
            newRule.Day7Enabled = true;
            // OB1 stops at 01:00 on every day and starts at 20:00 on Day1 to Day5, at 16:00 on
            // Day6 and at 06:00 on Day7, with compensation 19.2.
            newRule.Day1DateStart = new TimeSpan(20, 0, 0);
            newRule.Day1DateStop = new TimeSpan(01, 0, 0);
            newRule.Day2DateStart = new TimeSpan(20, 0, 0);
            newRule.Day2DateStop = new TimeSpan(01, 0, 0);
            newRule.Day3DateStart = new TimeSpan(20, 0, 0);
            newRule.Day3DateStop = new TimeSpan(01, 0, 0);
            newRule.Day4DateStart = new TimeSpan(20, 0, 0);
            newRule.Day4DateStop = new TimeSpan(01, 0, 0);
            newRule.Day5DateStart = new TimeSpan(20, 0, 0);
            newRule.Day5DateStop = new TimeSpan(01, 0, 0);
            newRule.Day6DateStart = new TimeSpan(16, 0, 0);
            newRule.Day6DateStop = new TimeSpan(01, 0, 0);
            newRule.Day7DateStart = new TimeSpan(06, 0, 0);
            newRule.Day7DateStop = new TimeSpan(01, 0, 0);
            newRule.DefaultRule = false;
            newRule.CanBeIndividual = false;
            newRule.Name = "OB1";
            newRule.DateValidFrom = new DateTime(DateTime.Now.Year, 1, 1);
            newRule.DateValidTo = new DateTime(DateTime.Now.AddYears(1).Year, 12, 31);
            newRule.pkId = Guid.NewGuid().ToString();
            RulesDB.Instance.CreateRule(newRule, cmp.pkId, createdBy.pkId);


            tblRules newRule2;
            newRule2 = new tblRules();
            newRule2.Alias = "OB2";
            newRule2.CalculateOrder = 0;
            newRule2.Compensation = 36.1M;
            newRule2.CompensationType = 0;
            newRule2.Day1Enabled = true;
            newRule2.Day2Enabled = true;
            newRule2.Day3Enabled = true;
            newRule2.Day4Enabled = true;
            newRule2.Day5Enabled = true;
            newRule2.Day6Enabled = true;
            newRule2.Day7Enabled = true;
            // OB2 covers 01:00 to 06:00 on all seven days with compensation 36.1.
            newRule2.Day1DateStart = new TimeSpan(1, 0, 0);
            newRule2.Day1DateStop = new TimeSpan(6, 0, 0);
            newRule2.Day2DateStart = new TimeSpan(1, 0, 0);
            newRule2.Day2DateStop = new TimeSpan(6, 0, 0);
            newRule2.Day3DateStart = new TimeSpan(1, 0, 0);
            newRule2.Day3DateStop = new TimeSpan(6, 0, 0);
            newRule2.Day4DateStart = new TimeSpan(1, 0, 0);
            newRule2.Day4DateStop = new TimeSpan(6, 0, 0);
            newRule2.Day5DateStart = new TimeSpan(1, 0, 0);
            newRule2.Day5DateStop = new TimeSpan(6, 0, 0);
            newRule2.Day6DateStart = new TimeSpan(1, 0, 0);
            newRule2.Day6DateStop = new TimeSpan(6, 0, 0);
            newRule2.Day7DateStart = new TimeSpan(1, 0, 0);
            newRule2.Day7DateStop = new TimeSpan(6, 0, 0);
            newRule2.DefaultRule = false;
            newRule2.Name = "OB2";
            newRule2.CanBeIndividual = false;
            newRule2.DateValidFrom = new DateTime(DateTime.Now.Year, 1, 1);
            newRule2.DateValidTo = new DateTime(DateTime.Now.AddYears(1).Year, 12, 31);
            newRule2.pkId = Guid.NewGuid().ToString();
            RulesDB.Instance.CreateRule(newRule2, cmp.pkId, createdBy.pkId);

        }

        /// <summary>
        /// Union deal 2: three CalculateOrder 0 rules with CompensationType 1 and compensations 50,
        /// 75 and 100, all valid to the end of next year.
        /// </summary>
        public void CreateHandelsDeal(tblCompany cmp, tblUsers createdBy)
        {
            tblRules newRule;
            newRule = new tblRules();
            newRule.Alias = "OB1";
            newRule.CalculateOrder = 0;
            newRule.Compensation = 50M;
            newRule.CompensationType = 1;
            newRule.Day1Enabled = true;
            newRule.Day2Enabled = true;
            newRule.Day3Enabled = true;
            newRule.Day4Enabled = true;
            newRule.Day5Enabled = true;
            newRule.Day6Enabled = false;
            newRule.Day7Enabled = false;
            // OB1 covers 18:15 to 20:00 on Day1 to Day5 only; Day6 and Day7 are disabled with zero
            // times.
            newRule.Day1DateStart = new TimeSpan(18, 15, 0);
            newRule.Day1DateStop = new TimeSpan(20, 00, 0);
            newRule.Day2DateStart = new TimeSpan(18, 15, 0);
            newRule.Day2DateStop = new TimeSpan(20, 00, 0);
            newRule.Day3DateStart = new TimeSpan(18, 15, 0);
            newRule.Day3DateStop = new TimeSpan(20, 00, 0);
            newRule.Day4DateStart = new TimeSpan(18, 15, 0);
            newRule.Day4DateStop = new TimeSpan(20, 00, 0);
            newRule.Day5DateStart = new TimeSpan(18, 15, 0);
            newRule.Day5DateStop = new TimeSpan(20, 00, 0);
            newRule.Day6DateStart = new TimeSpan(0, 0, 0);
            newRule.Day6DateStop = new TimeSpan(0, 0, 0);
            newRule.Day7DateStart = new TimeSpan(0, 0, 0);
            newRule.Day7DateStop = new TimeSpan(0, 0, 0);
            newRule.DefaultRule = false;
            newRule.CanBeIndividual = false;
            newRule.Name = "OB1";
            newRule.DateValidFrom = new DateTime(DateTime.Now.Year, 1, 1);
            newRule.DateValidTo = new DateTime(DateTime.Now.AddYears(1).Year, 12, 31);
            newRule.pkId = Guid.NewGuid().ToString();
            RulesDB.Instance.CreateRule(newRule, cmp.pkId, createdBy.pkId);


            tblRules newRule2;
            newRule2 = new tblRules();
            newRule2.Alias = "OB2";
            newRule2.CalculateOrder = 0;
            newRule2.Compensation = 75M;
            newRule2.CompensationType = 1;
            newRule2.Day1Enabled = true;
            newRule2.Day2Enabled = true;
            newRule2.Day3Enabled = true;
            newRule2.Day4Enabled = true;
            newRule2.Day5Enabled = true;
            newRule2.Day6Enabled = false;
            newRule2.Day7Enabled = false;
            // OB2 starts at 20:00 and stops at 00:00 on Day1 to Day5, picking up where OB1 ends.
            newRule2.Day1DateStart = new TimeSpan(20, 0, 0);
            newRule2.Day1DateStop = new TimeSpan(0, 0, 0);
            newRule2.Day2DateStart = new TimeSpan(20, 0, 0);
            newRule2.Day2DateStop = new TimeSpan(0, 0, 0);
            newRule2.Day3DateStart = new TimeSpan(20, 0, 0);
            newRule2.Day3DateStop = new TimeSpan(0, 0, 0);
            newRule2.Day4DateStart = new TimeSpan(20, 0, 0);
            newRule2.Day4DateStop = new TimeSpan(0, 0, 0);
            newRule2.Day5DateStart = new TimeSpan(20, 0, 0);
            newRule2.Day5DateStop = new TimeSpan(0, 0, 0);
            newRule2.Day6DateStart = new TimeSpan(0, 0, 0);
            newRule2.Day6DateStop = new TimeSpan(0, 0, 0);
            newRule2.Day7DateStart = new TimeSpan(0, 0, 0);
            newRule2.Day7DateStop = new TimeSpan(0, 0, 0);
            newRule2.DefaultRule = false;
            newRule2.Name = "OB2";
            newRule2.CanBeIndividual = false;
            newRule2.DateValidFrom = new DateTime(DateTime.Now.Year, 1, 1);
            newRule2.DateValidTo = new DateTime(DateTime.Now.AddYears(1).Year, 12, 31);
            newRule2.pkId = Guid.NewGuid().ToString();
            RulesDB.Instance.CreateRule(newRule2, cmp.pkId, createdBy.pkId);

            tblRules newRule3;
            newRule3 = new tblRules();
            newRule3.Alias = "OB3";
            newRule3.CalculateOrder = 0;
            newRule3.Compensation = 100M;
            newRule3.CompensationType = 1;
            // OB3 is enabled only on Day6 and Day7, with Day6 starting at 12:00 and every other
            // time at 00:00.
            newRule3.Day1Enabled = false;
            newRule3.Day2Enabled = false;
            newRule3.Day3Enabled = false;
            newRule3.Day4Enabled = false;
            newRule3.Day5Enabled = false;
            newRule3.Day6Enabled = true;
            newRule3.Day7Enabled = true;
            newRule3.Day1DateStart = new TimeSpan(0, 0, 0);
            newRule3.Day1DateStop = new TimeSpan(0, 0, 0);
            newRule3.Day2DateStart = new TimeSpan(0, 0, 0);
            newRule3.Day2DateStop = new TimeSpan(0, 0, 0);
            newRule3.Day3DateStart = new TimeSpan(0, 0, 0);
            newRule3.Day3DateStop = new TimeSpan(0, 0, 0);
            newRule3.Day4DateStart = new TimeSpan(0, 0, 0);
            newRule3.Day4DateStop = new TimeSpan(0, 0, 0);
            newRule3.Day5DateStart = new TimeSpan(0, 0, 0);
            newRule3.Day5DateStop = new TimeSpan(0, 0, 0);
            newRule3.Day6DateStart = new TimeSpan(12, 0, 0);
            newRule3.Day6DateStop = new TimeSpan(0, 0, 0);
            newRule3.Day7DateStart = new TimeSpan(0, 0, 0);
            newRule3.Day7DateStop = new TimeSpan(0, 0, 0);
            newRule3.DefaultRule = false;
            newRule3.Name = "OB3";
            newRule3.CanBeIndividual = false;
            newRule3.DateValidFrom = new DateTime(DateTime.Now.Year, 1, 1);
            newRule3.DateValidTo = new DateTime(DateTime.Now.AddYears(1).Year, 12, 31);
            newRule3.pkId = Guid.NewGuid().ToString();
            RulesDB.Instance.CreateRule(newRule3, cmp.pkId, createdBy.pkId);

        }

        /// <summary>
        /// Union deal 3: four holiday rules with every day disabled and validity fifteen years
        /// ahead, then three rules with Priority 0 valid to the end of next year, then holiday rows
        /// mapped to the four holiday rules. The loop reads the holiday rules' pkIds, so those four
        /// rules must be created before it.
        /// </summary>
        public void CreateKommunalsDeal(tblCompany cmp, tblUsers createdBy)
        {
            tblRules newRule;
            newRule = new tblRules();
            newRule.Alias = "OB Storhelg";
            newRule.CalculateOrder = 0;
            newRule.Compensation = 91.10M;
            newRule.CompensationType = 0;
            newRule.Day1Enabled = false;
            newRule.Day2Enabled = false;
            newRule.Day3Enabled = false;
            newRule.Day4Enabled = false;
            newRule.Day5Enabled = false;
            newRule.Day6Enabled = false;
            newRule.Day7Enabled = false;
            newRule.Day1DateStart = new TimeSpan(0, 0, 0);
            newRule.Day1DateStop = new TimeSpan(0, 0, 0);
            newRule.Day2DateStart = new TimeSpan(0, 0, 0);
            newRule.Day2DateStop = new TimeSpan(0, 0, 0);
            newRule.Day3DateStart = new TimeSpan(0, 0, 0);
            newRule.Day3DateStop = new TimeSpan(0, 0, 0);
            newRule.Day4DateStart = new TimeSpan(0, 0, 0);
            newRule.Day4DateStop = new TimeSpan(0, 0, 0);
            newRule.Day5DateStart = new TimeSpan(0, 0, 0);
            newRule.Day5DateStop = new TimeSpan(0, 0, 0);
            newRule.Day6DateStart = new TimeSpan(0, 0, 0);
            newRule.Day6DateStop = new TimeSpan(0, 0, 0);
            newRule.Day7DateStart = new TimeSpan(0, 0, 0);
            newRule.Day7DateStop = new TimeSpan(0, 0, 0);
            newRule.DefaultRule = false;
            newRule.CanBeIndividual = false;
            // Name values OB A to OB D here are reused as Name on the later rules (OB B, OB C, OB
            // D), so Alias and Priority are what tell the holiday rules apart from those.
            newRule.Name = "OB A";
            newRule.DateValidFrom = new DateTime(DateTime.Now.Year, 1, 1);
            newRule.DateValidTo = new DateTime(DateTime.Now.AddYears(15).Year, 12, 31);
            newRule.pkId = Guid.NewGuid().ToString();
            // OB A gets Priority 1, while the B, C and D holiday rules get 2; the three rules
            // after them use 0.
            newRule.Priority = 1;
            RulesDB.Instance.CreateRule(newRule, cmp.pkId, createdBy.pkId);

            tblRules newRuleB;
            newRuleB = new tblRules();
            newRuleB.Alias = "OB B för storhelg ";
            newRuleB.CalculateOrder = 0;
            newRuleB.Compensation = 45.5M;
            newRuleB.CompensationType = 0;
            newRuleB.Day1Enabled = false;
            newRuleB.Day2Enabled = false;
            newRuleB.Day3Enabled = false;
            newRuleB.Day4Enabled = false;
            newRuleB.Day5Enabled = false;
            newRuleB.Day6Enabled = false;
            newRuleB.Day7Enabled = false;
            newRuleB.Day1DateStart = new TimeSpan(0, 0, 0);
            newRuleB.Day1DateStop = new TimeSpan(0, 0, 0);
            newRuleB.Day2DateStart = new TimeSpan(0, 0, 0);
            newRuleB.Day2DateStop = new TimeSpan(0, 0, 0);
            newRuleB.Day3DateStart = new TimeSpan(0, 0, 0);
            newRuleB.Day3DateStop = new TimeSpan(0, 0, 0);
            newRuleB.Day4DateStart = new TimeSpan(0, 0, 0);
            newRuleB.Day4DateStop = new TimeSpan(0, 0, 0);
            newRuleB.Day5DateStart = new TimeSpan(0, 0, 0);
            newRuleB.Day5DateStop = new TimeSpan(0, 0, 0);
            newRuleB.Day6DateStart = new TimeSpan(0, 0, 0);
            newRuleB.Day6DateStop = new TimeSpan(0, 0, 0);
            newRuleB.Day7DateStart = new TimeSpan(0, 0, 0);
            newRuleB.Day7DateStop = new TimeSpan(0, 0, 0);
            newRuleB.DefaultRule = false;
            newRuleB.CanBeIndividual = false;
            newRuleB.Name = "OB B";
            newRuleB.DateValidFrom = new DateTime(DateTime.Now.Year, 1, 1);
            newRuleB.DateValidTo = new DateTime(DateTime.Now.AddYears(15).Year, 12, 31);
            newRuleB.pkId = Guid.NewGuid().ToString();
            newRuleB.Priority = 2;
            RulesDB.Instance.CreateRule(newRuleB, cmp.pkId, createdBy.pkId);

            tblRules newRule2;
            newRule2 = new tblRules();
            newRule2.Alias = "OB C för storhelg";
            newRule2.CalculateOrder = 0;
            // OB C and OB D both carry compensation 0.
            newRule2.Compensation = 0M;
            newRule2.CompensationType = 0;
            newRule2.Day1Enabled = false;
            newRule2.Day2Enabled = false;
            newRule2.Day3Enabled = false;
            newRule2.Day4Enabled = false;
            newRule2.Day5Enabled = false;
            newRule2.Day6Enabled = false;
            newRule2.Day7Enabled = false;
            newRule2.Day1DateStart = new TimeSpan(0, 0, 0);
            newRule2.Day1DateStop = new TimeSpan(0, 0, 0);
            newRule2.Day2DateStart = new TimeSpan(0, 0, 0);
            newRule2.Day2DateStop = new TimeSpan(0, 0, 0);
            newRule2.Day3DateStart = new TimeSpan(0, 0, 0);
            newRule2.Day3DateStop = new TimeSpan(0, 0, 0);
            newRule2.Day4DateStart = new TimeSpan(0, 0, 0);
            newRule2.Day4DateStop = new TimeSpan(0, 0, 0);
            newRule2.Day5DateStart = new TimeSpan(0, 0, 0);
            newRule2.Day5DateStop = new TimeSpan(0, 0, 0);
            newRule2.Day6DateStart = new TimeSpan(0, 0, 0);
            newRule2.Day6DateStop = new TimeSpan(0, 0, 0);
            newRule2.Day7DateStart = new TimeSpan(0, 0, 0);
            newRule2.Day7DateStop = new TimeSpan(0, 0, 0);
            newRule2.DefaultRule = false;
            newRule2.CanBeIndividual = false;
            newRule2.Name = "OB C";
            newRule2.DateValidFrom = new DateTime(DateTime.Now.Year, 1, 1);
            newRule2.DateValidTo = new DateTime(DateTime.Now.AddYears(15).Year, 12, 31);
            newRule2.pkId = Guid.NewGuid().ToString();
            newRule2.Priority = 2;
            RulesDB.Instance.CreateRule(newRule2, cmp.pkId, createdBy.pkId);

            tblRules newRuleD;
            newRuleD = new tblRules();
            newRuleD.Alias = "OB D för storhelg";
            newRuleD.CalculateOrder = 0;
            newRuleD.Compensation = 0M;
            newRuleD.CompensationType = 0;
            newRuleD.Day1Enabled = false;
            newRuleD.Day2Enabled = false;
            newRuleD.Day3Enabled = false;
            newRuleD.Day4Enabled = false;
            newRuleD.Day5Enabled = false;
            newRuleD.Day6Enabled = false;
            newRuleD.Day7Enabled = false;
            newRuleD.Day1DateStart = new TimeSpan(0, 0, 0);
            newRuleD.Day1DateStop = new TimeSpan(0, 0, 0);
            newRuleD.Day2DateStart = new TimeSpan(0, 0, 0);
            newRuleD.Day2DateStop = new TimeSpan(0, 0, 0);
            newRuleD.Day3DateStart = new TimeSpan(0, 0, 0);
            newRuleD.Day3DateStop = new TimeSpan(0, 0, 0);
            newRuleD.Day4DateStart = new TimeSpan(0, 0, 0);
            newRuleD.Day4DateStop = new TimeSpan(0, 0, 0);
            newRuleD.Day5DateStart = new TimeSpan(0, 0, 0);
            newRuleD.Day5DateStop = new TimeSpan(0, 0, 0);
            newRuleD.Day6DateStart = new TimeSpan(0, 0, 0);
            newRuleD.Day6DateStop = new TimeSpan(0, 0, 0);
            newRuleD.Day7DateStart = new TimeSpan(0, 0, 0);
            newRuleD.Day7DateStop = new TimeSpan(0, 0, 0);
            newRuleD.DefaultRule = false;
            newRuleD.CanBeIndividual = false;
            newRuleD.Name = "OB D";
            newRuleD.DateValidFrom = new DateTime(DateTime.Now.Year, 1, 1);
            newRuleD.DateValidTo = new DateTime(DateTime.Now.AddYears(15).Year, 12, 31);
            newRuleD.pkId = Guid.NewGuid().ToString();
            newRuleD.Priority = 2;
            RulesDB.Instance.CreateRule(newRuleD, cmp.pkId, createdBy.pkId);

            tblRules newRule3;
            newRule3 = new tblRules();
            newRule3.Alias = "OB Helg";
            newRule3.CalculateOrder = 0;
            newRule3.Compensation = 45.5M;
            newRule3.CompensationType = 0;
            newRule3.Day1Enabled = true;
            newRule3.Day2Enabled = false;
            newRule3.Day3Enabled = false;
            newRule3.Day4Enabled = false;
            newRule3.Day5Enabled = true;
            newRule3.Day6Enabled = true;
            newRule3.Day7Enabled = true;
            newRule3.Day1DateStart = new TimeSpan(0, 0, 0);
            // OB Helg applies on Day1 from 00:00 to 07:00, on Day5 from 19:00, and on Day6 and
            // Day7 with 00:00 times, at 45.5.
            newRule3.Day1DateStop = new TimeSpan(7, 0, 0);
            newRule3.Day2DateStart = new TimeSpan(0, 0, 0);
            newRule3.Day2DateStop = new TimeSpan(0, 0, 0);
            newRule3.Day3DateStart = new TimeSpan(0, 0, 0);
            newRule3.Day3DateStop = new TimeSpan(0, 0, 0);
            newRule3.Day4DateStart = new TimeSpan(0, 0, 0);
            newRule3.Day4DateStop = new TimeSpan(0, 0, 0);
            newRule3.Day5DateStart = new TimeSpan(19, 0, 0);
            newRule3.Day5DateStop = new TimeSpan(0, 0, 0);
            newRule3.Day6DateStart = new TimeSpan(0, 0, 0);
            newRule3.Day6DateStop = new TimeSpan(0, 0, 0);
            newRule3.Day7DateStart = new TimeSpan(0, 0, 0);
            newRule3.Day7DateStop = new TimeSpan(0, 0, 0);
            newRule3.DefaultRule = false;
            newRule3.Name = "OB B";
            newRule3.CanBeIndividual = false;
            newRule3.DateValidFrom = new DateTime(DateTime.Now.Year, 1, 1);
            newRule3.DateValidTo = new DateTime(DateTime.Now.AddYears(1).Year, 12, 31);
            newRule3.Priority = 0;
            newRule3.pkId = Guid.NewGuid().ToString();
            RulesDB.Instance.CreateRule(newRule3, cmp.pkId, createdBy.pkId);

            tblRules newRuleNight;
            newRuleNight = new tblRules();
            newRuleNight.Alias = "OB Vardag natt";
            newRuleNight.CalculateOrder = 0;
            newRuleNight.Compensation = 36.9M;
            newRuleNight.CompensationType = 0;
            newRuleNight.Day1Enabled = true;
            newRuleNight.Day2Enabled = true;
            newRuleNight.Day3Enabled = true;
            newRuleNight.Day4Enabled = true;
            newRuleNight.Day5Enabled = false;
            newRuleNight.Day6Enabled = false;
            newRuleNight.Day7Enabled = false;
            // The weekday night rule starts at 22:00 on Day1 to Day4 with compensation 36.9.
            newRuleNight.Day1DateStart = new TimeSpan(22, 0, 0);
            newRuleNight.Day1DateStop = new TimeSpan(0, 0, 0);
            newRuleNight.Day2DateStart = new TimeSpan(22, 0, 0);
            newRuleNight.Day2DateStop = new TimeSpan(6, 0, 0);
            newRuleNight.Day3DateStart = new TimeSpan(22, 0, 0);
            newRuleNight.Day3DateStop = new TimeSpan(6, 0, 0);
            newRuleNight.Day4DateStart = new TimeSpan(22, 0, 0);
            newRuleNight.Day4DateStop = new TimeSpan(6, 0, 0);
            newRuleNight.Day5DateStart = new TimeSpan(0, 0, 0);
            newRuleNight.Day5DateStop = new TimeSpan(0, 0, 0);
            newRuleNight.Day6DateStart = new TimeSpan(0, 0, 0);
            newRuleNight.Day6DateStop = new TimeSpan(0, 0, 0);
            newRuleNight.Day7DateStart = new TimeSpan(0, 0, 0);
            newRuleNight.Day7DateStop = new TimeSpan(0, 0, 0);
            newRuleNight.DefaultRule = false;
            newRuleNight.Name = "OB C";
            newRuleNight.CanBeIndividual = false;
            newRuleNight.DateValidFrom = new DateTime(DateTime.Now.Year, 1, 1);
            newRuleNight.DateValidTo = new DateTime(DateTime.Now.AddYears(1).Year, 12, 31);
            newRuleNight.pkId = Guid.NewGuid().ToString();
            newRuleNight.Priority = 0;
            RulesDB.Instance.CreateRule(newRuleNight, cmp.pkId, createdBy.pkId);

            tblRules newRule4;
            newRule4 = new tblRules();
            newRule4.Alias = "OB Vardag kväll";
            newRule4.CalculateOrder = 0;
            newRule4.Compensation = 18.3M;
            newRule4.CompensationType = 0;
            newRule4.Day1Enabled = true;
            newRule4.Day2Enabled = true;
            newRule4.Day3Enabled = true;
            newRule4.Day4Enabled = true;
            newRule4.Day5Enabled = false;
            newRule4.Day6Enabled = false;
            newRule4.Day7Enabled = false;
            // The weekday evening rule covers 19:00 to 22:00 on Day1 to Day4 at 18.3, ending where
            // the night rule starts.
            newRule4.Day1DateStart = new TimeSpan(19, 0, 0);
            newRule4.Day1DateStop = new TimeSpan(22, 0, 0);
            newRule4.Day2DateStart = new TimeSpan(19, 0, 0);
            newRule4.Day2DateStop = new TimeSpan(22, 0, 0);
            newRule4.Day3DateStart = new TimeSpan(19, 0, 0);
            newRule4.Day3DateStop = new TimeSpan(22, 0, 0);
            newRule4.Day4DateStart = new TimeSpan(19, 0, 0);
            newRule4.Day4DateStop = new TimeSpan(22, 0, 0);
            newRule4.Day5DateStart = new TimeSpan(0, 0, 0);
            newRule4.Day5DateStop = new TimeSpan(0, 0, 0);
            newRule4.Day6DateStart = new TimeSpan(0, 0, 0);
            newRule4.Day6DateStop = new TimeSpan(0, 0, 0);
            newRule4.Day7DateStart = new TimeSpan(0, 0, 0);
            newRule4.Day7DateStop = new TimeSpan(0, 0, 0);
            newRule4.DefaultRule = false;
            newRule4.Name = "OB D";
            newRule4.CanBeIndividual = false;
            newRule4.DateValidFrom = new DateTime(DateTime.Now.Year, 1, 1);
            newRule4.DateValidTo = new DateTime(DateTime.Now.AddYears(1).Year, 12, 31);
            newRule4.pkId = Guid.NewGuid().ToString();
            newRule4.Priority = 0;
            RulesDB.Instance.CreateRule(newRule4, cmp.pkId, createdBy.pkId);

            // Uses the same two-year, future-only pass as CreateHolidaysForRestOchHandels. Instead
            // of one generic holiday row, each recognised name goes to its own HolidaysDB method
            // together with the four holiday rule ids and the company id.
            for (int i = 0; i < 2; i++)
            {
                Dictionary<string, DateTime> holidaysFromOnlineSite = SwedishHolidays.GetHolidays(DateTime.Now.AddYears(i).Year);
                foreach (string key in holidaysFromOnlineSite.Keys)
                {
                    DateTime d = default(DateTime);
                    holidaysFromOnlineSite.TryGetValue(key, out d);
                    if (d > DateTime.Now)
                    {
                        // Cases must match the exact key strings from SwedishHolidays.GetHolidays;
                        // a spelling difference sends a holiday to the default branch, and no rows
                        // are created for it.
                        switch (key)
                        {
                            case "Nyårsdagen":
                                HolidaysDB.Instance.CreateHolidaysAndRuleMappingForNyar(newRule.pkId, newRuleB.pkId, newRule2.pkId, newRuleD.pkId, cmp.pkId, d);
                                break;
                            case "Trettondedag jul":
                                HolidaysDB.Instance.CreateHolidaysAndRuleMappingForTrettonDagen(newRule.pkId, newRuleB.pkId, newRule2.pkId, newRuleD.pkId, cmp.pkId, d);
                                break;
                            case "Långfredag":
                                // Långfredag passes the day before its date, d.AddDays(-1), so
                                // CreateHolidaysAndRuleMappingForPask receives the Thursday; every
                                // other case passes the holiday's own date.
                                HolidaysDB.Instance.CreateHolidaysAndRuleMappingForPask(newRule.pkId, newRuleB.pkId, newRule2.pkId, newRuleD.pkId, cmp.pkId, d.AddDays(-1));
                                break;
                            case "Första maj":
                                HolidaysDB.Instance.CreateHolidaysAndRuleMappingForForstaMaj(newRule.pkId, newRuleB.pkId, newRule2.pkId, newRuleD.pkId, cmp.pkId, d);
                                break;
                            case "Kristi himmelsfärdsdag":
                                HolidaysDB.Instance.CreateHolidaysAndRuleMappingForKristi(newRule.pkId, newRuleB.pkId, newRule2.pkId, newRuleD.pkId, cmp.pkId, d);
                                break;
                            case "Pingstdagen":
                                HolidaysDB.Instance.CreateHolidaysAndRuleMappingForPingst(newRule.pkId, newRuleB.pkId, newRule2.pkId, newRuleD.pkId, cmp.pkId, d);
                                break;
                            case "Sveriges nationaldag":
                                HolidaysDB.Instance.CreateHolidaysAndRuleMappingForNationalDay(newRule.pkId, newRuleB.pkId, newRule2.pkId, newRuleD.pkId, cmp.pkId, d);
                                break;
                            case "Midsommardagen":
                                HolidaysDB.Instance.CreateHolidaysAndRuleMappingForMidsommar(newRule.pkId, newRuleB.pkId, newRule2.pkId, newRuleD.pkId, cmp.pkId, d);
                                break;
                            case "Alla helgons dag":
                                HolidaysDB.Instance.CreateHolidaysAndRuleMappingForAllaHelgon(newRule.pkId, newRuleB.pkId, newRule2.pkId, newRuleD.pkId, cmp.pkId, d);
                                break;
                            case "Juldagen":
                                HolidaysDB.Instance.CreateHolidaysAndRuleMappingForJul(newRule.pkId, newRuleB.pkId, newRule2.pkId, newRuleD.pkId, cmp.pkId, d);
                                break;
                            default:
                                // the other dates are skipped since thay should be treeted as regualr dates
                                break;
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Cached under "GetAllCompanys" plus the optional suffix, so each suffix holds its own
        /// copy of the same list and ClearCache removes them all by prefix. A null result counts as
        /// a miss, so the database is queried again on the next call.
        /// </summary>
        public List<tblCompany> GetAllCompanys(string optinalCacheKey = "")
        {
            var key = "GetAllCompanys" + optinalCacheKey;
            var cache = CacheManager.RetriveCache(key) as List<tblCompany>;
            if (cache == null)
            {
                cache = CompanyDB.Instance.GetAllCompanys();
                CacheManager.CreateCache(key, cache);
            }
            return cache;

        }

        public bool UpdateCompany(tblCompany currComp)
        {
            // Clears the company caches before writing, so readers fetch fresh data afterwards
            // even if the update fails.
            ClearCache();
            return CompanyDB.Instance.UpdateCompany(currComp);
        }

        /// <summary>
        /// Writes the export flags and futureDaysToShow for one company after clearing the company
        /// caches; an exception is logged with every argument and returns false.
        /// </summary>
        public bool UpdateCompanyExport(string pkId, bool exportMonthlyWages, bool exportRegularHours, bool exportTimklasser, bool exportObRegularHours, bool exportObTimklasser, int futureDaysToShow)
        {
            try {
                ClearCache();
                return CompanyDB.Instance.UpdateCompanyExport(pkId, exportMonthlyWages, exportRegularHours, exportTimklasser, exportObRegularHours, exportObTimklasser, futureDaysToShow);
            }
            catch (Exception ex)
            {
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateCompanyExport", ex, new object[] { pkId, exportMonthlyWages, exportRegularHours, exportTimklasser, exportObRegularHours, exportObTimklasser, futureDaysToShow });
				return false;
			}
		}

        public bool ActivateCompany(string companyId)
        {
            // Sets the active-to date ten years from now, while DeactivateCompany sets it to
            // yesterday; both go through the same cache-clearing update.
            return UpdateCompanyActiveToDate(companyId, DateTime.Now.AddYears(10));
        }

        public bool DeactivateCompany(string companyId)
        {
            return UpdateCompanyActiveToDate(companyId, DateTime.Now.AddDays(-1));
        }

        private bool UpdateCompanyActiveToDate(string companyId, DateTime date)
        {
            // Clears every cached company entry before writing the date, because the change
            // affects both the company list and the single-company reads.
            ClearCache();
            return CompanyDB.Instance.UpdateCompanyActiveToDate(companyId, date);
        }

        public tblCompany GetCompanyAndBillingByCompanyId(string companyId)
        {
            return CompanyDB.Instance.GetCompanyAndBillingByCompanyId(companyId);
        }

        public tblCompany GetCompanyById(string companyId)
        {
            // Cached per company under "GetCompanyById_" + id, the key that SetCompanyUnionDealFk
            // and ClearCache delete. A miss returns the freshly read object, and a hit returns the
            // stored one.
            var key = "GetCompanyById_" + companyId;
            var cache = CacheManager.RetriveCache(key) as tblCompany;
            if (cache == null)
            {
                var resultCompany = CompanyDB.Instance.GetCompanyById(companyId);
                CacheManager.CreateCache(key, resultCompany);
                return resultCompany;
            }
            else
                return cache as tblCompany;
        }

        public tblCompany GetCompanyAndInvoiceInfoNoCacheByCompanyId(string companyId)
        {
            // Always reads from the database and decrypts the company email when it is not blank,
            // reversing the EncryptToString done when companies are created; a null company or
            // info row throws here.
            var cmp = CompanyDB.Instance.GetCompanyAndInvoiceInfoNoCacheByCompanyId(companyId);
            if (!String.IsNullOrWhiteSpace(cmp.tblCompanyInfo.email))
                cmp.tblCompanyInfo.email = TwoWay.TryToDecryptString(cmp.tblCompanyInfo.email);
            return cmp;
        }

        public tblCompany GetCompanyByName(string companyName)
        {

            return CompanyDB.Instance.GetCompanyByName(companyName);

        }

        public List<tblCompany> ListCompaniesByName(string companyName)
        {
            var companies = CompanyDB.Instance.ListCompaniesByName(companyName);
            return companies;
        }

        /// <summary>
        /// The staff-timer methods pass straight through to CompanyDB with no caching or catch, so
        /// their exceptions reach the caller.
        /// </summary>
        public bool UpdateStaffTimerInfo(tblCompanyStaffTimerInfo item)
        {
            return CompanyDB.Instance.UpdateStaffTimerInfo(item);
        }

        public bool CreateStaffTimerInfo(tblCompanyStaffTimerInfo item)
        {
            return CompanyDB.Instance.CreateStaffTimerInfo(item);
        }

        public tblCompanyStaffTimerInfo GetStaffTimerInfo(string companyId)
        {
            return CompanyDB.Instance.GetStaffTimerInfo(companyId);
        }

        #region Company Activity (Todo list items)

        /// <summary>
        /// Creates a sales activity entry in database, and also updates the Company data. 
        /// </summary>
        /// <param name="newItem"></param>
        /// <param name="companyId"></param>
        /// <returns></returns>
        public bool CreateCompanyActivity(tblCompanyActivity newItem, string companyId)
        {
            // Reads the company through the GetCompanyById cache; a null company throws when its
            // status is read below.
            tblCompany curComp = GetCompanyById(companyId);
            // Status changes only for an alert type above zero on a company whose status is not
            // 100. Types 1 to 4 set status 7, 6, 4 and 8. Example: AlertType 2 on a company at
            // status 3 sets status 6 and saves it, which also clears the company caches.
            if (newItem.AlertType > 0 && curComp.status != 100)
            {
                switch (newItem.AlertType)
                {
                    case 1:
                        // PHONE CALL
                        curComp.status = 7;
                        break;
                    case 2:
                        // MEETING
                        curComp.status = 6;
                        break;
                    case 3:
                        // EMAIL
                        curComp.status = 4;
                        break;
                    case 4:
                        // I WAS THERE
                        curComp.status = 8;
                        break;
                }
                UpdateCompany(curComp);
            }

            // The activity is stored whether or not the status changed, and the result is passed
            // with the company to CreateSalesContact; the method returns true whenever nothing
            // throws.
            var result = CompanyDB.Instance.CreateCompanyActivity(newItem, companyId);
            CompanyDB.Instance.CreateSalesContact(result, curComp);
            return true;
        }

        public bool DeleteCompanyActivity(int id)
        {
            // Deletes by the integer activity id and returns the data layer's flag; no cache is
            // involved.
            return CompanyDB.Instance.DeleteCompanyActivity(id);
        }

        public List<tblCompanyActivity> GetActivityFromCompanyId(string companyId)
        {
            return CompanyDB.Instance.GetActivityFromCompanyId(companyId);
        }

        #endregion

        public List<pLatestTermsAndConditionVSCompany> GetLatestTermsAndConditionVSCompany(string companyId)
        {
            return CompanyDB.Instance.GetLatestTermsAndConditionVSCompany(companyId);
        }

        public bool AcceptTermsAndCondition(string pkid = null)
        {
            tblUsers user = new tblUsers();
            
            // With no pkid the current web user's id is used; otherwise a new tblUsers holding
            // just the given pkId is built, so only the id reaches the data layer.
            if(string.IsNullOrEmpty(pkid))
            {
                user = Util.RetriveCurrentWebUser();
            } else {
                user.pkId = pkid;
            }
            
            return CompanyDB.Instance.AcceptTermsAndCondition(user.pkId);
        }


        public List<tblCompanyActivity> ListActivityFromDateAndStatuses(DateTime startDate, DateTime endDate, List<int> statuses)
        {
            return CompanyDB.Instance.ListActivityFromDateAndStatuses(startDate, endDate, statuses);
        }

        /// <summary>
        /// Report queries that pass through with no caching or catch.
        /// </summary>
        public List<ListLowActivityCompanies_Result> ListCompaniesWithLowActivity()
        {
            return CompanyDB.Instance.ListCompaniesWithLowActivity();
        }

        public List<ListCustomerSoonToBeInActive_Result> ListCustomerSoonToBeInActive()
        {
            return CompanyDB.Instance.ListCustomerSoonToBeInActive();
        }
        public List<ListCompaniesWithNoMaxUsers_Result> ListCompaniesWithNoMaxUsers()
        {
            return CompanyDB.Instance.ListCompaniesWithNoMaxUsers();
        }

        #region Payroll software
        public bool CreateNewPayrollSoftware(string payrollName, tblCompany company)
        {
            // Inserts a new active payroll software entry, then links the id the data layer
            // returns to the company. An exception here returns false without logging;
            // AddPayrollSoftwareToCompany does its own logging.
            try
            {
                tblPayrollSoftware newPayroll = new tblPayrollSoftware { name = payrollName, isActive = true };
                int result = CompanyDB.Instance.CreateNewPayrollSoftware(newPayroll);

                return AddPayrollSoftwareToCompany(result, company);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool AddPayrollSoftwareToCompany(int payrollId, tblCompany company)
        {
            try
            {
                // Sets fkPayrollSoftwareId on the caller's company object before the write, so the
                // object keeps the new id even when the write returns false.
                company.fkPayrollSoftwareId = payrollId;
                if (CompanyDB.Instance.AddPayrollSoftwareToCompany(company))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "AddPayrollSoftwareToCompany", ex, new object[] { payrollId, company});
				return false;

            }
        }

        public List<tblPayrollSoftware> GetAllPayrollSoftwares(string companyId)
        {
            try
            {
                // The key includes companyId, but the data-layer call lists every payroll
                // software, so each company's entry holds the same list; CreateNewPayrollSoftware
                // does not delete these entries.
                var key = "GetAllPayrollSoftwares_" + companyId;
                var cache = CacheManager.RetriveCache(key) as List<tblPayrollSoftware>;
                if (cache != null)
                    return cache;
                else
                {
                    var lst = CompanyDB.Instance.GetAllPayrollSoftwares();
                    CacheManager.CreateCache(key, lst);
                    return lst;
                }
            }
            catch (Exception ex)
            {
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetAllPayrollSoftwares", ex, new object[] { companyId });
				return null;
            }
        }

        public List<tblPayrollSoftware> ListActivePayrollSoftwares(string companyId)
        {
            try
            {
                // Filters the cached list to active entries in a new list, then appends an entry
                // with pkId 0 named "--Lägg till löneprogram--", so a successful result always
                // ends with an item whose id is 0. A null from GetAllPayrollSoftwares throws in
                // Where and returns null through the catch.
                var result = GetAllPayrollSoftwares(companyId).Where(p => p.isActive).ToList();
                result.Add(new tblPayrollSoftware { pkId = 0, name = "--Lägg till löneprogram--", isActive = true });
                return result;
            }
            catch (Exception ex)
            {
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListActivePayrollSoftwares", ex);
				return null;
            }

        }

        public tblPayrollSoftware GetPayrollSoftwareByCompany(int fkPayrollSoftwareId)
        {
            try
            {
                // Keyed by the payroll software id that is passed in, so companies using the same
                // software share one cached entry.
                var key = "GetPayrollSoftwareByCompany_" + fkPayrollSoftwareId;
                var cache = CacheManager.RetriveCache(key) as tblPayrollSoftware;
                if (cache != null)
                    return cache;
                else
                {
                    var res = CompanyDB.Instance.GetPayrollSoftwareByCompany(fkPayrollSoftwareId);
                    CacheManager.CreateCache(key, res);
                    return res;
                }

            }
            catch (Exception ex)
            {
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetPayrollSoftwareByCompany", ex, new object[] { fkPayrollSoftwareId});
				return null;
            }
        }

        #endregion

        #region ISettings
        // company settings refer to things that have a delimiter setting of companySettings
        // eg settings that affect both one user and the entire company, setting the
        // setting for the user automatically denies usage of the setting for the company.

        #region Functions

        public List<tblCompanySettingsMapping> ListCompanySettingsMappingsByCompanyId(string companyId)
        {
            // Caches each company's setting mappings under
            // "ListCompanySettingsMappingsByCompanyId_" + id; SaveOrUpdateCompanySettings deletes
            // the same key after a successful write, so the two strings must stay identical.
            try
            {
                // List of all the current companys product settings
                var key = "ListCompanySettingsMappingsByCompanyId_" + companyId;
                var cache = CacheManager.RetriveCache(key) as List<tblCompanySettingsMapping>;
                if (cache != null)
                    return cache;

                cache = CompanyDB.Instance.ListCompanySettingsMappingsByCompanyId(companyId).ToList();
                CacheManager.CreateCache(key, cache);
                return cache;
            }
            catch (Exception ex)
            {
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListCompanySettingsMappingsByCompanyId", ex);
				return null;
            }
        }
        public tblCompanySettingsMapping GetCompanySettingsMappingByCompanyIdAndSettingId(string companyId, int settingId)
        {
            try
            {
                // Current Company Settings Mapping
                var ccsm = ListCompanySettingsMappingsByCompanyId(companyId).SingleOrDefault(c => c.fkSettingsId == settingId);
                // SingleOrDefault gives null when the company has no mapping for the setting and
                // throws when it has two; the catch turns that throw, or a null list, into a null
                // result.
                return ccsm;
            }
            catch (Exception ex)
            {
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetCompanySettingsMappingByCompanyIdAndSettingId", ex);
				return null;
            }
        }

        public T GetCompanySettings<T>(string companyId, int settingId)
        {
            // The key joins company id, type name and setting id; for company "c1", T = bool and
            // setting 7 it is "c1&System.Boolean_7". On a miss the value is read from CompanyDB
            // and returned without being cached, so every miss goes to the database, and there is
            // no catch here.
            var key = companyId +"&" + typeof(T) + "_" + settingId;
			object cache = CacheManager.RetriveCache(key);
			if (cache == null)
			{
				cache = CompanyDB.GetCompanySetting<T>(companyId, settingId);
			}
			return (T)cache;
		}
		public bool SaveOrUpdateCompanySettings(string companyId, int settingsId, string userId, bool? valBool = null, int? valInt = null, string valString = null)
        {
            // Chooses update or insert by whether a mapping already exists, and deletes the cached
            // mapping list only when the write succeeded. Only the argument matching the setting's
            // declared value type is stored: an int setting saved with valInt 5 writes val_int = 5
            // whatever valBool holds.
            try
            {
                // List of all the current companys product settings
                var key = "ListCompanySettingsMappingsByCompanyId_" + companyId;

                bool res;
                // A lookup that hit duplicate mappings returns null and therefore sends this call
                // down the insert path.
                if (GetCompanySettingsMappingByCompanyIdAndSettingId(companyId, settingsId) != null)
                {
                    // Update
                    res = UpdateCompanySetting(companyId, settingsId, userId, valBool, valInt, valString);
                }
                else
                {
                    // Save
                    res = SaveCompanySetting(companyId, settingsId, userId, valBool, valInt, valString);
                }

                if (res)
                    CacheManager.DeleteCache(key);
                return res;

            }
            catch (Exception ex)
            {
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "SaveOrUpdateCompanySettings", ex);
				return false;
            }
        }

        public bool SaveCompanySetting(string companyId, int settingsId, string userId, bool? valBool = null, int? valInt = null, string valString = null)
        {
            try
            {
                // Sets creator and modifier to userId and both dates to now, then fills the value
                // field and stores the row. False comes back when the setting's value type is
                // unknown, because the typed helper then returns null. The cache is not touched
                // here; SaveOrUpdateCompanySettings handles that.
                var temp = new tblCompanySettingsMapping
                {
                    fkCompanyId = companyId,
                    fkSettingsId = settingsId,
                    createdBy = userId,
                    modifiedBy = userId,
                    createdDate = DateTime.Now,
                    modifiedDate = DateTime.Now
                };

                temp = CompanySettingsMappingValueType(temp, settingsId, valBool, valInt, valString);

                return temp != null && CompanyDB.Instance.SaveCompanySetting(temp);

            }
            catch (Exception ex)
            {
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "SaveCompanySetting", ex);
				return false;
            }
        }

        public bool UpdateCompanySetting(string companyId, int settingId, string userId, bool? valBool = null, int? valInt = null, string valString = null)
        {
            try
            {
                // Loads the existing mapping through the cached list and changes it before
                // writing; when no mapping exists, the first property access throws and the catch
                // returns false.
                var temp = GetCompanySettingsMappingByCompanyIdAndSettingId(companyId, settingId);
                temp.modifiedBy = userId;
                temp.modifiedDate = DateTime.Now;

                temp = CompanySettingsMappingValueType(temp, settingId, valBool, valInt, valString);

                return temp != null && CompanyDB.Instance.UpdateCompanySetting(temp);

            }
            catch (Exception ex)
            {
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateCompanySetting", ex);
				return false;
            }
        }

        public tblCompanySettingsMapping CompanySettingsMappingValueType(tblCompanySettingsMapping currentCompanySettingsMapping, int companySettingsId,
            bool? valBool, int? valInt, string valString)
        {
            try
            {
                // Copies only the value matching the setting's setting_val_type: "bool" sets
                // val_bool, "int" val_int and "string" val_string. The other value fields keep
                // what they had, and a null in the matching argument clears that field.
                switch (CompanyDB.Instance.GetCompanySettingById(companySettingsId).setting_val_type)
                {
                    case "bool":
                        currentCompanySettingsMapping.val_bool = valBool;
                        break;
                    case "int":
                        currentCompanySettingsMapping.val_int = valInt;
                        break;
                    case "string":
                        currentCompanySettingsMapping.val_string = valString;
                        break;
                    default:
                        // Any other type string returns null, which both SaveCompanySetting and
                        // UpdateCompanySetting treat as failure without writing.
                        return null;
                }

                return currentCompanySettingsMapping;
            }
            catch (Exception ex)
            {
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CompanySettingsMappingValueType", ex);
				return null;
            }
        }

        #endregion
        #endregion

        #region Config List
        public List<tblSchemaComponents> ListSchemaComponent(string companyId)
        {
            try
            {
                // One key serves every company, so all companies share the same component list;
                // companyId appears only in the error log.
                var key = "ListSchemaComponent";
                var cache = CacheManager.RetriveCache(key) as List<tblSchemaComponents>;

                if (cache == null)
                {
                    cache = CompanyDB.Instance.ListSchemaComponent();

                    CacheManager.CreateCache(key, cache);
                }

                return cache;
            }
            catch (Exception ex)
            {
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListSchemaComponent", ex, new object[] { companyId });
				return null;
            }
        }
        #endregion
        #region Config List Order
        public List<tblSchemaComponentOrder> ListComponentOrderByCompanyId(string companyId)
        {
            try
            {
                var key = "ListComponentOrderByCompanyId_" + companyId;
                var cache = CacheManager.RetriveCache(key) as List<tblSchemaComponentOrder>;

                // An empty cached list counts as a miss just like a missing one, so an empty
                // result is looked up again on every call.
                if (cache == null || !cache.Any())
				{

					cache = CompanyDB.Instance.ListComponentOrderByCompanyId(companyId);

					// When nothing is stored for the company, a default order is built from every
					// schema component using its DefaultOrder.
					if (cache == null || !cache.Any())
					{
						cache = new List<tblSchemaComponentOrder>();

						var schemaComp = ListSchemaComponent(companyId);

						int pkid = -1;

						foreach (var item in schemaComp)
						{
							// Built entries get pkIds -1, -2, -3 and so on, one per component,
							// which keeps them apart from stored rows; the full component entity
							// is attached to each.
							var comOrder = tblSchemaComponentOrder.CreatetblSchemaComponentOrder(pkid--, companyId, item.pkId, item.DefaultOrder);
							comOrder.tblSchemaComponents = item;
							cache.Add(comOrder);
						}
					}

					// Stored and built lists are cached under the same key, and no method in this
					// class deletes that key.
					CacheManager.CreateCache(key, cache);
                }
                return cache;
            }
            catch (Exception ex)
            {
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, new object[] { companyId});
				return null;
            }
        }

        public object SaveOrUpdateSchemaComponentOrder(Dictionary<int, int> componentSortOrder, string companyId)
        {
            try
            {
                // componentSortOrder maps component id to sort position, for example {3: 1, 5: 2}.
                // The result is whatever the data layer's save or update call returns, or false
                // after an exception.
                var listOrdered = ListComponentOrderByCompanyId(companyId);

                List<tblSchemaComponentOrder> tblSchemaComponentOrderList = new List<tblSchemaComponentOrder>();
                tblSchemaComponentOrder tmp = new tblSchemaComponentOrder();
                // Because ListComponentOrderByCompanyId fills in built defaults when nothing is
                // stored, this branch runs only when there are no schema components or that call
                // failed. Otherwise the update branch receives the built entries with their
                // negative pkIds.
                if (listOrdered == null || !listOrdered.Any())
                {
                    foreach (var item in componentSortOrder)
                    {
                        tmp = new tblSchemaComponentOrder();
                        tmp.fkSchemaComponentId = item.Key;
                        tmp.SortOrder = item.Value;
                        tmp.fkCompanyId = companyId;
                        tblSchemaComponentOrderList.Add(tmp);
                    }

                    return CompanyDB.Instance.SaveComponentOrderForCompany(tblSchemaComponentOrderList);
                }
                else
                {
                    foreach (var item in componentSortOrder)
                    {
                        // Ids with no matching row are skipped; SingleOrDefault throws if the list
                        // holds two rows for one component id, which ends in the catch and false.
                        tmp = listOrdered.SingleOrDefault(e => e.fkSchemaComponentId == item.Key);

                        if (tmp != null)
                        {
                            tmp.SortOrder = item.Value;
                            tblSchemaComponentOrderList.Add(tmp);
                        }
                    }
                    return CompanyDB.Instance.UpdateComponentOrderForCompany(tblSchemaComponentOrderList);
                }
            }
            catch (Exception ex)
            {
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "SaveOrUpdateSchemaComponentOrder", ex);
				return false;
            }
        }
        #endregion

        #region Branches
        public List<tblBranch> ListAllBranches()
        {
            try
            {
                // Lists branches with no caching; an exception is logged and null is returned.
                return CompanyDB.Instance.ListAllBranches();
            }
            catch (Exception ex)
            {
				DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListAllBranches", ex);
				return null;
            }
        }
        #endregion
    }


}
