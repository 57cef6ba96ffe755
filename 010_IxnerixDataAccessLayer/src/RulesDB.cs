/*
 * Reads and writes rule rows, their history rows and holiday links for one company. Each public
 * method opens its own short-lived IxnerixEntities context from IxnerixEntitiesFactory, so
 * entities passed in or returned are detached between calls. Updates therefore attach a key-only
 * object and copy the new values onto it. Create and update both call CreateHistory, which adds a
 * history row to the same context, so one SaveChanges writes the rule and its history together.
 * Failures are logged through DBErrorLog and turned into a null or false result instead of being
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;


namespace Ixnerix.DataAccessLayer
{
    public class RulesDB
    {
        /// <summary>
        /// Initialize singlton instance when class is instanced
        /// </summary>
        private static RulesDB _instance = new RulesDB();

        /// <summary>
        /// Default constructor
        /// </summary>
        private RulesDB()
        {
        }

        /// <summary>
        /// Gets the singelton instance the DAL
        /// </summary>
        public static RulesDB Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Gets the rules
        /// </summary>
        /// <param name="companyId">The pkid of the company</param>
        /// <returns>Rules list</returns>
        public List<tblRules> GetRulesFromCompanyId(string companyId)
        {
            // Left null on failure, so a caller can tell an error (null) from a company with no
            // rules (empty list).
            List<tblRules> rules = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // ToList runs the query while the context is still open, so the returned list
                    // can be used after the using block disposes it. The filter follows the
                    // tblCompany navigation property rather than a foreign-key column.
                    rules = ixnerixEntities.tblRules.Where(r => r.tblCompany.pkId == companyId).ToList();
                }
            }
            catch (Exception exc)
            {
                rules = null;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "GetRulesFromCompanyId", exc, companyId);
            }

            return rules;
        }

        /// <summary>
        /// Saves the scalar values of a detached rule plus a history snapshot in one SaveChanges;
        /// logs and returns false if any step throws.
        /// </summary>
        public bool UpdateRule(tblRules ruleToUpdate, string companyId, string modifiedBy)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // A rule loaded elsewhere may keep its EntityKey; one built by hand has none,
                    // so a key is made from pkId, which must already be set.
                    if (ruleToUpdate.EntityKey == null)
                    {
                        ruleToUpdate.EntityKey 
                            = new System.Data.EntityKey("IxnerixEntities.tblRules", "pkId", ruleToUpdate.pkId);
                    }

                    tblCompany company = ixnerixEntities.tblCompany.FirstOrDefault();

                    if (company != null && company.EntityKey == null)
                    {
                        company.EntityKey
                            = new System.Data.EntityKey("IxnerixEntities.tblCompany", "pkId", companyId);
                    }

                    // Attaching an object that holds only the key lets the row be updated without
                    // reading it first; ApplyPropertyChanges then copies the scalar values of
                    // ruleToUpdate onto that tracked object.
                    ixnerixEntities.Attach(
                        new tblRules
                            {
                                pkId = ruleToUpdate.pkId,
                                EntityKey = ruleToUpdate.EntityKey
                            });

                    ixnerixEntities.ApplyPropertyChanges(ruleToUpdate.EntityKey.EntitySetName, ruleToUpdate);

                    // Passing false makes CreateHistory link the history row to the rule by key
                    // only, so the detached ruleToUpdate is not added to the context as a new
                    // rule.
                    CreateHistory(ixnerixEntities, false, ruleToUpdate, modifiedBy, companyId);
                    // The rule update and the history row are written by this single SaveChanges.
                    ixnerixEntities.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "UpdateRule", exc, ruleToUpdate, companyId, modifiedBy);
            }

            return success;
        }

        /// <summary>
        /// Gives the rule a new Guid key and links it to the company by key only, so no company row
        /// has to be loaded.
        /// </summary>
        public bool CreateRule(tblRules newRule, string companyId, string modifiedBy)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    newRule.pkId = Guid.NewGuid().ToString();
                    newRule.tblCompanyReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblCompany", "pkId", companyId);

                    // CreateHistory sets ruleHistory.tblRules to newRule, and adding the history
                    // row adds that related rule with it. AddTotblRules is therefore called only
                    // when CreateHistory returned false and nothing was added.
                    if (!this.CreateHistory(ixnerixEntities, true, newRule, modifiedBy, companyId))
                    {
                        ixnerixEntities.AddTotblRules(newRule);
                    }

                    // When history creation failed, the rule is still saved, just without a
                    // history row.
                    ixnerixEntities.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateRule", exc, newRule, companyId, modifiedBy);
            }

            return success;
        }

        /// <summary>
        /// Loads the rule by pkId in this context and deletes it; companyId is only passed to the
        /// error log. First throws when no row matches, which ends in the catch and a false result.
        /// </summary>
        public bool DeleteRule(tblRules deleteRule, string companyId)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblRules ruleToDelete = ixnerixEntities.tblRules.First(r => r.pkId == deleteRule.pkId);

                    if (ruleToDelete != null)
                    {
                        ixnerixEntities.DeleteObject(ruleToDelete);
                        ixnerixEntities.SaveChanges();
                    }
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "DeleteRule", exc, deleteRule, companyId);
            }

            return success;
        }

        /// <summary>
        /// Builds a snapshot of a rule's values, stamped with DateTime.Now and linked to the
        /// modifying user by key, and adds it to the caller's context without saving. The caller's
        /// SaveChanges persists it. Errors are logged and reported as false, so callers can go on
        /// without history.
        /// </summary>
        private bool CreateHistory(IxnerixEntities ent, bool isCreate, tblRules originalObject, string modifiedBy, string companyId)
        {
            try
            {
                tblRulesHistory ruleHistory = tblRulesHistory.CreatetblRulesHistory(0, companyId, DateTime.Now, originalObject.CanBeIndividual);
                ruleHistory.tblUsersReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUsers", "pkId", modifiedBy);

                // A new rule is linked as an object so it is added together with the history row.
                // An existing rule is linked only by its key, so it is not tracked as new.
                if (isCreate)
                {
                    ruleHistory.tblRules = originalObject;
                }
                else
                {
                    ruleHistory.tblRulesReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblRules", "pkId", originalObject.pkId);
                }

                ruleHistory.Alias = originalObject.Alias;
                ruleHistory.Compensation = originalObject.Compensation;
                ruleHistory.CompensationType = originalObject.CompensationType;

                ruleHistory.Day1DateStart = originalObject.Day1DateStart;
                ruleHistory.Day2DateStart = originalObject.Day2DateStart;
                ruleHistory.Day3DateStart = originalObject.Day3DateStart;
                ruleHistory.Day4DateStart = originalObject.Day4DateStart;
                ruleHistory.Day5DateStart = originalObject.Day5DateStart;
                ruleHistory.Day6DateStart = originalObject.Day6DateStart;
                ruleHistory.Day7DateStart = originalObject.Day7DateStart;

                ruleHistory.Day1DateStop = originalObject.Day1DateStop;
                ruleHistory.Day2DateStop = originalObject.Day2DateStop;
                ruleHistory.Day3DateStop = originalObject.Day3DateStop;
                ruleHistory.Day4DateStop = originalObject.Day4DateStop;
                ruleHistory.Day5DateStop = originalObject.Day5DateStop;
                ruleHistory.Day6DateStop = originalObject.Day6DateStop;
                ruleHistory.Day7DateStop = originalObject.Day7DateStop;

                ruleHistory.Day1Enabled = originalObject.Day1Enabled;
                ruleHistory.Day2Enabled = originalObject.Day2Enabled;
                ruleHistory.Day3Enabled = originalObject.Day3Enabled;
                ruleHistory.Day4Enabled = originalObject.Day4Enabled;
                ruleHistory.Day5Enabled = originalObject.Day5Enabled;
                ruleHistory.Day6Enabled = originalObject.Day6Enabled;
                ruleHistory.Day7Enabled = originalObject.Day7Enabled;

                ruleHistory.DefaultRule = originalObject.DefaultRule;
                ruleHistory.fkCompanyId = companyId;
                ruleHistory.Name = originalObject.Name;
                // Only adds the row to the context; nothing is written until the caller runs
                // SaveChanges.
                ent.AddTotblRulesHistory(ruleHistory);
                return true;
            }
            catch (Exception exc)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateHistory", exc, ent, isCreate, originalObject, modifiedBy, companyId);
                return false;
            }            
        }

        /// <summary>
        /// Adds one link row between a holiday and a rule, both referenced by key, under a new Guid
        /// key. This code does not look for an existing link with the same pair before adding.
        /// </summary>
        public bool CreateRuleHolidayMapping(string holidayPkid, string rulePkid)
        {
            bool success = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblHolidayRule newRuleHoliday = new tblHolidayRule();

                    newRuleHoliday.pkId = Guid.NewGuid().ToString();
                    newRuleHoliday.tblHolidaysReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblHolidays", "pkId", holidayPkid);
                    newRuleHoliday.tblRulesReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblRules", "pkId", rulePkid);

                    ixnerixEntities.AddTotblHolidayRule(newRuleHoliday);
                    ixnerixEntities.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                success = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateRuleHolidayMapping", exc, holidayPkid, rulePkid);
            }

            return success;
        }
    }
}
