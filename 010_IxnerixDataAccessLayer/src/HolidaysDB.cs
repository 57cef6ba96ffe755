/*
 * Reads and writes holiday rows and their rule mappings for a company through the Entity Framework
 * context. A single shared instance is reached through Instance and holds no state. Each method
 * opens its own context from IxnerixEntitiesFactory and disposes it before returning, so the
 * entities it returns are detached. The list and create methods catch every exception, log it
 * through DBErrorLog with the current web user and the arguments, and report failure as null or
 * false. The mapping-creation methods instead pass a company id, four ids and a date straight to a
 * stored procedure and let any exception reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Transactions; 
using Ixnerix.Common; 

namespace Ixnerix.DataAccessLayer
{
    public class HolidaysDB
    {
        /// <summary>
        /// Built once when the type is initialized. Because the constructor is private, this is the
        /// only instance, and Instance always returns it.
        /// </summary>
        private static HolidaysDB _instance = new HolidaysDB();
        
        /// <summary>
        /// Private so that callers go through Instance instead of creating their own.
        /// </summary>
        private HolidaysDB()
		{
		}
        
        public static HolidaysDB Instance
        {
            get
            {
                return _instance;
            }
        }

        //*************************
        // HOLIDAYS
        //*************************
        #region HOLIDAYS
        public List<tblHolidays> ListHolidaysFromCompanyId(String companyId)
        {
            // Stays null on failure, so callers must tell null (an error, already logged) apart
            // from an empty list (the company has no holidays).
            List<tblHolidays> retVal = null;
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Include eager-loads tblHolidayRule so the rule can still be read after the
                    // context is disposed. ToList runs the query while the context is still open.
                    retVal = context.tblHolidays.Include("tblHolidayRule").Where(r => r.tblCompany.pkId == companyId).ToList();                    
                }
            }
            catch (Exception ex)
            {
                retVal = null;                
                // Logs the method name and the company id so the failing call can be traced; the
                // exception is not rethrown.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "ListHolidaysFromCompanyId", ex, new object[] { companyId });
            }  
            return retVal;
        }

        /// <summary>
        /// Returns true both when a holiday is saved and when a row with newHoliday.pkId already
        /// exists. In that second case nothing is written and pkid keeps the value the caller
        /// passed. Returns false only after a logged exception.
        /// </summary>
        public bool CreateHoliday(tblHolidays newHoliday, ref string pkid)
        {
            bool retVal = true;
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Looks up the incoming pkId only to avoid creating a duplicate; the saved row
                    // gets a fresh key below, not newHoliday.pkId.
                    if (context.tblHolidays.FirstOrDefault(e => e.pkId == newHoliday.pkId) == null)
                    {
                        // Written to the ref parameter before saving, so the caller sees the new
                        // key even if SaveChanges later throws.
                        pkid = Guid.NewGuid().ToString();
                        // Only name, tblRuleDayToUse, the start and end times and the company key
                        // are taken from newHoliday.
                        tblHolidays holiday = tblHolidays.CreatetblHolidays(pkid, newHoliday.name, newHoliday.tblRuleDayToUse, false);
                        holiday.startDateTime = newHoliday.startDateTime;
                        holiday.endDateTime = newHoliday.endDateTime;
                        if (newHoliday.FkCompanyId != null)
                        {
                            // Setting the reference's EntityKey links the company by key without
                            // loading it. When FkCompanyId is null, the holiday is saved with no
                            // company reference set.
                            holiday.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", newHoliday.FkCompanyId);
                        }
                        context.AddTotblHolidays(holiday);

                        // Inserts the holiday; any failure here lands in the catch and turns the
                        // result into false.
                        context.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                retVal = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateHoliday", ex, new object[] { newHoliday, pkid });
            }
            return retVal;
        }

        #endregion HOLIDAYS

        //*************************
        // Mapping Holidays And Rules
        //*************************
        #region Mapping Holidays And Rules
        #region LIST

        public List<AdmListAllHolidaysMapping> AdmListAllHolidaysMapping(String companyId)
        {
            // Returns the rows of the pAdmListAllHolidaysMapping function import for the company,
            // materialized with ToList before the context is disposed. Returns null after a logged
            // exception.
            try
            {
                using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    List<AdmListAllHolidaysMapping> retVal = context.pAdmListAllHolidaysMapping(companyId).ToList();
                    return retVal;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "AdmListAllHolidaysMapping", ex, new object[] { companyId });
            }
            return null;
        }
        #endregion LIST
        #region CREATE
        /// <summary>
        /// Each CreateHolidaysAndRuleMappingFor method here runs its own stored procedure with the
        /// four ids, the company id and one date, in the same order as its parameters, and returns
        /// nothing. With no try/catch, database errors propagate to the caller without being
        /// logged.
        /// </summary>
        public void CreateHolidaysAndRuleMappingForNyar(String OBA_pkId, String OBB_StorHelg_pkId, String OBC_StorHelg_pkId, String OBD_StorHelg_pkId, String fkCompanyId, DateTime nyarsdagen)
        {
            using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {   
                context.pCreateHolidaysAndRulesForNyar(OBA_pkId, OBB_StorHelg_pkId, OBC_StorHelg_pkId, OBD_StorHelg_pkId, fkCompanyId, nyarsdagen);
            }
        }

        public void CreateHolidaysAndRuleMappingForTrettonDagen(String OBA_pkId, String OBB_StorHelg_pkId, String OBC_StorHelg_pkId, String OBD_StorHelg_pkId, String fkCompanyId, DateTime trettondagen)
        {
            using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {   
                context.pCreateHolidaysAndRulesForTrettondagen(OBA_pkId, OBB_StorHelg_pkId, OBC_StorHelg_pkId, OBD_StorHelg_pkId, fkCompanyId, trettondagen);
            }
        }
        /// <summary>
        /// Same pattern as the methods above; only the procedure called and the date passed differ.
        /// </summary>
        public void CreateHolidaysAndRuleMappingForPask(String OBA_pkId, String OBB_StorHelg_pkId, String OBC_StorHelg_pkId, String OBD_StorHelg_pkId, String fkCompanyId, DateTime skartorsdag)
        {
            using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                context.pCreateHolidaysAndRulesForEaster(OBA_pkId, OBB_StorHelg_pkId, OBC_StorHelg_pkId, OBD_StorHelg_pkId, fkCompanyId, skartorsdag);                
            }
        }
        public void CreateHolidaysAndRuleMappingForForstaMaj(String OBA_pkId, String OBB_StorHelg_pkId, String OBC_StorHelg_pkId, String OBD_StorHelg_pkId, String fkCompanyId, DateTime forstamaj)
        {
            using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                context.pCreateHolidaysAndRulesFor1Maj(OBA_pkId, OBB_StorHelg_pkId, OBC_StorHelg_pkId, OBD_StorHelg_pkId, fkCompanyId, forstamaj);
            }
        }
        public void CreateHolidaysAndRuleMappingForKristi(String OBA_pkId, String OBB_StorHelg_pkId, String OBC_StorHelg_pkId, String OBD_StorHelg_pkId, String fkCompanyId, DateTime kristiDay)
        {
            using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                context.pCreateHolidaysAndRulesForKrist(OBA_pkId, OBB_StorHelg_pkId, OBC_StorHelg_pkId, OBD_StorHelg_pkId, fkCompanyId, kristiDay);                
            }
        }

        public void CreateHolidaysAndRuleMappingForPingst(String OBA_pkId, String OBB_StorHelg_pkId, String OBC_StorHelg_pkId, String OBD_StorHelg_pkId, String fkCompanyId, DateTime pingstDay)
        {
            using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                context.pCreateHolidaysAndRulesForPingst(OBA_pkId, OBB_StorHelg_pkId, OBC_StorHelg_pkId, OBD_StorHelg_pkId, fkCompanyId, pingstDay);
            }
        }

        public void CreateHolidaysAndRuleMappingForNationalDay(String OBA_pkId, String OBB_StorHelg_pkId, String OBC_StorHelg_pkId, String OBD_StorHelg_pkId, String fkCompanyId, DateTime nationalDay)
        {
            using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                context.pCreateHolidaysAndRulesForNationaldagen(OBA_pkId, OBB_StorHelg_pkId, OBC_StorHelg_pkId, OBD_StorHelg_pkId, fkCompanyId, nationalDay);
            }
        }

        public void CreateHolidaysAndRuleMappingForMidsommar(String OBA_pkId, String OBB_StorHelg_pkId, String OBC_StorHelg_pkId, String OBD_StorHelg_pkId, String fkCompanyId, DateTime midsommarDay)
        {
            using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                context.pCreateHolidaysAndRulesForMidsommar(OBA_pkId, OBB_StorHelg_pkId, OBC_StorHelg_pkId, OBD_StorHelg_pkId, fkCompanyId, midsommarDay);
            }
        }
        public void CreateHolidaysAndRuleMappingForAllaHelgon(String OBA_pkId, String OBB_StorHelg_pkId, String OBC_StorHelg_pkId, String OBD_StorHelg_pkId, String fkCompanyId, DateTime allhelgonDay)
        {
            using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                context.pCreateHolidaysAndRulesForAllaHelgon(OBA_pkId, OBB_StorHelg_pkId, OBC_StorHelg_pkId, OBD_StorHelg_pkId, fkCompanyId, allhelgonDay);
            }
        }
        /// <summary>
        /// Passes its arguments through unchanged; what gets created for the date is decided by the
        /// stored procedure.
        /// </summary>
        public void CreateHolidaysAndRuleMappingForJul(String OBA_pkId, String OBB_StorHelg_pkId, String OBC_StorHelg_pkId, String OBD_StorHelg_pkId, String fkCompanyId, DateTime julDay)
        {
            using (IxnerixEntities context = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                context.pCreateHolidaysAndRulesForJul(OBA_pkId, OBB_StorHelg_pkId, OBC_StorHelg_pkId, OBD_StorHelg_pkId, fkCompanyId, julDay);
            }
        }

        #endregion CREATE
        #endregion Mapping Holidays And Rules
    }
}
