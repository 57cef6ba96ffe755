/*
 * Singleton data-access class for units and for the station-unit mapping rows that tie a unit to a
 * station for a date range. Each method opens and disposes its own IxnerixEntities context from
 * IxnerixEntitiesFactory, so nothing is tracked across calls and returned entities are detached.
 * On failure, reads return null and writes return false or null. Every failure is logged to
 * DBErrorLog with the current web user and the method's arguments, except a duplicate-key insert
 * in the two create methods. CreateUnit and UpdateUnit fall back to the current web user's company
 * when a unit has no company key, so they depend on Util.RetriveCurrentWebUser supplying a user.
 */
#region system namespace

using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Security;
using System.Security.Permissions;
using System.Security.Principal;

#endregion system namespace

#region application namespace

using Ixnerix.Common;

#endregion application namespace

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// This class use to Handle Units
    /// </summary>
    public class UnitDB
    {
        /// <summary>
        /// Created once when the type is initialized. The private constructor keeps callers on this
        /// shared instance, which holds no other state.
        /// </summary>
        private static UnitDB _instance = new UnitDB();

        private UnitDB()
        {

        }

        public static UnitDB Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Get Stations Unit Mappings based on unit id passed
        /// </summary>
        /// <param name="unitId"></param>
        /// <returns>List of tblStationUnitMapping</returns>
        public List<tblStationUnitMapping> GetStationUnitsMappingsFromUnitId(string unitId)
        {
            List<tblStationUnitMapping> listStationUnitMapping = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Filters on the related unit's key. No Include is used, so the related unit
                    // and station objects are not loaded on the results. On failure the error is
                    // logged and null is returned, so callers must check for null as well as for
                    // an empty list.
                    listStationUnitMapping = ixnerixEntities.tblStationUnitMapping.Where(um => um.tblUnit.pkId == unitId).ToList();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, unitId);
            }

            return listStationUnitMapping;
        }


        /// <summary>
        /// Get Stations Unit Mappings based on station id passed
        /// </summary>
        /// <param name="stationId"></param>
        /// <returns>List of tblStationUnitMapping</returns>
        public List<tblStationUnitMapping> GetStationUnitsMappingsFromStationId(string stationId)
        {
            List<tblStationUnitMapping> listStationUnitMapping = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Same shape as the unit-id lookup above, but filtered by the related
                    // station's key.
                    listStationUnitMapping = ixnerixEntities.tblStationUnitMapping.Where(um => um.tblStation.pkId == stationId).ToList();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, stationId);
            }

            return listStationUnitMapping;
        }


        /// <summary>
        /// Create station unit mappings for the station and the list of units passed.
        /// </summary>
        /// <param name="stationId"></param>
        /// <param name="unitId"></param>
        /// <returns>bool</returns>
        public bool CreateStationUnitsMappingsFromStationIdArray(string stationId, List<tblUnit> unitId)
        {
            bool returnBool = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Each unit adds one mapping, and its date range is copied from the unit's own
                    // DateStart and DateEnd. Only pkId and those two dates are read from each
                    // tblUnit. An empty list adds nothing, and the method still returns true.
                    foreach (tblUnit currUnit in unitId)
                    {
                        tblStationUnitMapping newStationUnitMapping = new tblStationUnitMapping();
                        newStationUnitMapping.tblStationReference.EntityKey = new EntityKey("IxnerixEntities.tblStation", "pkId", stationId);
                        newStationUnitMapping.tblUnitReference.EntityKey = new EntityKey("IxnerixEntities.tblUnit", "pkId", currUnit.pkId);
                        newStationUnitMapping.DateStart = currUnit.DateStart;
                        newStationUnitMapping.DateEnd = currUnit.DateEnd;
                        ixnerixEntities.AddTotblStationUnitMapping(newStationUnitMapping);
                    }
                    // A single SaveChanges for the whole list writes all mappings in one
                    // transaction, so either every mapping is stored or none is. If any insert
                    // fails, the error is logged and false is returned.
                    ixnerixEntities.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, stationId, unitId);
                returnBool = false;
            }

            return returnBool;
        }


        /// <summary>
        /// Delete all unit records associated with a station
        /// </summary>
        /// <param name="stationId"></param>
        public void DeleteAllStationUnitsMappingsFromStationId(string stationId)
        {
            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Removal goes through the context's pDeleteStationUnitsMappingByStationId
                    // call instead of loading and deleting entities. Failures are logged but not
                    // reported to the caller, because the method returns void.
                    ixnerixEntities.pDeleteStationUnitsMappingByStationId(stationId);
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, stationId);
            }
        }

        /// <summary>
        /// Create a unit, assigned to the current user's company when no company is set
        /// </summary>
        /// <param name="currUnit"></param>
        /// <param name="pkId"></param>
        /// <returns>tblUnit</returns>
        public tblUnit CreateUnit(tblUnit currUnit, out string pkId)
        {
            // pkId is set even when the insert fails, and it is the same value written to
            // currUnit.pkId below.
            pkId = Guid.NewGuid().ToString();

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    currUnit.pkId = pkId;

                    // A unit with no company key is assigned to the current web user's company.
                    // When there is no current user, the unit is saved without a company key.
                    if (currUnit.tblCompanyReference.EntityKey == null && Util.RetriveCurrentWebUser() != null)
                    {
                        currUnit.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", Util.RetriveCurrentWebUser().CompanyId);
                    }

                    ixnerixEntities.AddTotblUnit(currUnit);
                    ixnerixEntities.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // A duplicate-key error from the database, whose message begins with "Cannot
                // insert duplicate key row", returns null without logging. Every other failure is
                // logged first. Both paths return null, so callers cannot tell them apart from the
                // return value.
                if (ex != null && ex.InnerException != null && ex.InnerException.Message != null && ex.InnerException.Message.StartsWith("Cannot insert duplicate key row"))
                {
                    return null;
                }
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, currUnit);
                return null;
            }

            // Returns the same object that was passed in, now carrying the new pkId.
            return currUnit;

        }


        /// <summary>
        /// Create a unit with a company assigned
        /// </summary>
        /// <param name="currUnit"></param>
        /// <param name="companyId"></param>
        /// <param name="pkId"></param>
        /// <returns>tblUnit</returns>
        public tblUnit CreateUnitFromCompanyId(tblUnit currUnit, string companyId, out string pkId)
        {
            pkId = Guid.NewGuid().ToString();

            try
            {

                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    currUnit.pkId = pkId;

                    // Same as CreateUnit, but the fallback company is the companyId argument, so
                    // no current web user is needed.
                    if (currUnit.tblCompanyReference.EntityKey == null)
                    {
                        currUnit.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", companyId);
                    }

                    ixnerixEntities.AddTotblUnit(currUnit);
                    ixnerixEntities.SaveChanges();
                }

            }
            catch (Exception ex)
            {
                // Duplicate-key failures return null without logging, as in CreateUnit.
                if (ex != null && ex.InnerException != null && ex.InnerException.Message != null && ex.InnerException.Message.StartsWith("Cannot insert duplicate key row"))
                {
                    return null;
                }
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, currUnit);
                return null;
            }

            return currUnit;
        }


        /// <summary>
        /// Get a unit based on the unit id passed
        /// </summary>
        /// <param name="pkId"></param>
        /// <returns>tblUnit</returns>
        public tblUnit GetUnitById(string pkId)
        {
            tblUnit currUnit = null;
            try
            {

                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // First throws when no unit has this id. A missing unit is therefore logged as
                    // an error and returns null, the same as a failed query.
                    currUnit = ixnerixEntities.tblUnit.Where(u => u.pkId == pkId).First();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, pkId);
                return null;
            }

            return currUnit;
        }


        /// <summary>
        /// Method return a list of station units of a company, whose station is not assigned to the schema
        /// </summary>
        /// <param name="schemaId"></param>
        /// <returns>List of tblStationUnitMapping</returns>
        public List<tblStationUnitMapping> ListAllStationUnitsNotBySchemaId(string schemaId, string companyId)
        {
            List<tblStationUnitMapping> unitTitlesList = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Keeps mappings whose station belongs to companyId and is linked to no schema
                    // with this schemaId. For example, a station linked to schemas S1 and S2 is
                    // excluded for schemaId S2 and kept for S3. Unit and station are both included
                    // so callers can read them after the context is disposed.
                    unitTitlesList = ixnerixEntities.tblStationUnitMapping
                                    .Include("tblUnit")
                                    .Include("tblStation")
                                    .Where(u => u.tblStation.tblSchema.Count(dd => dd.pkId == schemaId) == 0 && u.tblStation.tblCompany.pkId == companyId)
                                    .ToList();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, schemaId, companyId);
                return null;
            }

            return unitTitlesList;
        }


        /// <summary>
        /// These function returns list of all the unit/stations associated with some Schema
        /// </summary>
        /// <param name="schemaId"></param>
        /// <returns>List of tblStationUnitMapping</returns>
        public List<tblStationUnitMapping> ListAllStationUnitsBySchemaId(string schemaId)
        {
            List<tblStationUnitMapping> unitTitlesList = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The complement of ListAllStationUnitsNotBySchemaId, without its company
                    // filter: mappings whose station is linked to this schema, for any company.
                    // Only tblUnit is included, so the station is not loaded on the results.
                    unitTitlesList = ixnerixEntities.tblStationUnitMapping.Include("tblUnit")
                                    .Where(u => u.tblStation.tblSchema.Count(dd => dd.pkId == schemaId) > 0)
                                    .ToList();
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, schemaId);
                return null;
            }

            return unitTitlesList;
        }


        /// <summary>
        /// List all units for a company
        /// </summary>
        /// <param name="companyId"></param>
        /// <returns>List of tblUnit</returns>
        public List<tblUnit> ListAllUnitsByCompanyId(string companyId)
        {
            List<tblUnit> unitTitlesList = null;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Units are returned in ascending sortOrder.
                    unitTitlesList = ixnerixEntities.tblUnit
                                        .Where(u => u.tblCompany.pkId == companyId)
                                        .OrderBy(u => u.sortOrder)
                                        .ToList();

                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, companyId);
                return null;
            }

            return unitTitlesList;
        }


        /// <summary>
        /// Update unit data
        /// </summary>
        /// <param name="currUnit"></param>
        /// <returns>bool</returns>
        public bool UpdateUnit(tblUnit currUnit)
        {
            bool returnBool = true;

            // A current web user is required up front because it may supply the company key below.
            // Without one, nothing is saved and false is returned.
            if (Util.RetriveCurrentWebUser() == null)
            {
                return false;
            }

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // A unit built outside a context may lack an EntityKey. One is built from its
                    // pkId so that Attach can match the unit to the existing row.
                    if (currUnit.EntityKey == null)
                    {
                        currUnit.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblUnit", "pkId", currUnit.pkId);
                    }

                    if (currUnit.tblCompanyReference.EntityKey == null)
                    {
                        currUnit.tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", Util.RetriveCurrentWebUser().CompanyId);
                    }

                    // Attaching and then marking the entity Modified makes SaveChanges update all
                    // of its properties, not only the changed ones. Every field on currUnit must
                    // therefore hold the value to be stored.
                    ixnerixEntities.CreateObjectSet<tblUnit>().Attach(currUnit);
                    ixnerixEntities.ObjectStateManager.ChangeObjectState(currUnit, EntityState.Modified);
                    ixnerixEntities.ApplyCurrentValues(currUnit.EntityKey.EntitySetName, currUnit);
                    ixnerixEntities.SaveChanges();
                }

            }
            catch (Exception ex)
            {
                returnBool = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, currUnit);
            }

            return returnBool;
        }

        /// <summary>
        /// Delete unit
        /// </summary>
        /// <param name="currUnit"></param>
        /// <returns>bool</returns>
        public bool DeleteUnit(tblUnit currUnit)
        {
            // Starts as false, so false is returned unless the early return true after a
            // successful delete is reached.
            bool returnBool = false;

            try
            {

                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Only currUnit.pkId is used to find the row. First throws when no unit has
                    // that id, so a missing unit is logged and reported as false.
                    tblUnit unitToDelete = ixnerixEntities.tblUnit.Where(r => r.pkId == currUnit.pkId).First();

                    if (unitToDelete != null)
                    {
                        ixnerixEntities.DeleteObject(unitToDelete);
                        ixnerixEntities.SaveChanges();

                        return true;
                    }

                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, currUnit);
            }

            return returnBool;
        }

    }
}
