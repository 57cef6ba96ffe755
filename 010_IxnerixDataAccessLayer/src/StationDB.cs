/*
 * Creates, reads, updates and deletes stations and reads the schemas that belong to them, all
 * through one shared instance reached via Instance. The instance holds no fields, so the singleton
 * only fixes how callers reach the methods, and each method opens and disposes its own entity
 * context. New stations get a fresh GUID string as key and both timestamps set to local time. When
 * no company is linked yet, the company comes from the current web user or from an explicit
 * companyId. Errors are logged through DBErrorLog with the type name and the argument, and turn
 * into null or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.EntityClient;
using System.Data.SqlClient;
using System.Data.Objects;
using Ixnerix.DataAccessLayer;

namespace Ixnerix.DataAccessLayer
{
    public class StationDB
    {
        /// <summary>
        /// Created once when the class is initialised; the private constructor below keeps any
        /// other instance from being made.
        /// </summary>
        private static StationDB _instance = new StationDB();

        private StationDB()
        {
        }

        public static StationDB Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// pkId is assigned before the try block, so the caller receives the generated GUID even
        /// when null is returned because the insert failed. The company link is filled only when
        /// the station has none and a current web user exists; otherwise it is left as it is.
        /// </summary>
        public tblStation CreateStation(tblStation currStation, out string pkId)
        {
            pkId = System.Guid.NewGuid().ToString();
            try
            {
                using(var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    currStation.pkId = pkId;
                    if (currStation.tblCompanyReference.EntityKey == null && Util.RetriveCurrentWebUser() != null)
                        currStation.tblCompanyReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblCompany", "pkId", Util.RetriveCurrentWebUser().CompanyId);
                    currStation.ModifyDate = DateTime.Now;
                    currStation.CreateDate = DateTime.Now;
                    entities.AddTotblStation(currStation);
                    entities.SaveChanges();
                }

            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, e, new object[] { currStation });
                return null;
            }

            return currStation;
        }

        /// <summary>
        /// Works like CreateStation, but the company key comes from companyId instead of the
        /// current web user, so it needs no web user; a company reference that is already set is
        /// kept.
        /// </summary>
        public tblStation CreateStationWithCompanyId(tblStation currStation, string companyId, out string pkId)
        {
            pkId = System.Guid.NewGuid().ToString();
            try
            {
                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    currStation.pkId = pkId;
                    if (currStation.tblCompanyReference.EntityKey == null)
                        currStation.tblCompanyReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblCompany", "pkId", companyId);
                    currStation.ModifyDate = DateTime.Now;
                    currStation.CreateDate = DateTime.Now;
                    entities.AddTotblStation(currStation);
                    entities.SaveChanges();
                }

            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, e, new object[] { currStation });
                return null;
            }

            return currStation;
        }

        public tblStation GetStationById(string pkId)
        {
            tblStation retVal = null;
            try
            {
                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Include loads the related tblUnionDeal in the same query, so it is available
                    // once the context is gone; First throws when no station has that key, and the
                    // catch turns that into a logged null.
                    retVal = entities.tblStation.Include("tblUnionDeal").Where(u => u.pkId == pkId).First();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, e, new object[] { pkId });
                return null;
            }
            return retVal;
        }

        public List<tblSchema> ListSchemasByStationId(string stationId)
        {
            List<tblSchema> retVal = null;
            try
            {
                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Filters through the navigation property, so the comparison is made against
                    // the station's key in the database.
                    retVal = entities.tblSchema.Where(s => s.tblStation.pkId == stationId).ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, e, new object[] { stationId });
                return null;
            }
            return retVal;
        }

        public List<tblStation> ListAllStationsByCompanyId(string companyId)
        {
            List<tblStation> retVal = null;
            try
            {
                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    retVal = entities.tblStation.Where(u => u.tblCompany.pkId == companyId && u.isInternal == false).ToList();
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, e, new object[] { companyId });
                return null;
            }
            return retVal;
        }

        /// <summary>
        /// Sets the station's union deal reference through a stored procedure; an empty or null
        /// stationId skips the call but still reports true, and only an exception gives false.
        /// </summary>
        public bool SetStationUnionDealFk(string stationId, string fkUnionDealId)
        {
            bool bSuccsess = true;
            try
            {
                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    if (!string.IsNullOrEmpty(stationId))
                        entities.pStationUpdateFkUnionDealId(stationId, fkUnionDealId);
                }
            }
            catch (Exception e)
            {
                bSuccsess = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, e, new object[] { stationId });
            }

            return bSuccsess;
        }

        /// <summary>
        /// Saves currStation over the stored row without loading it first. The EntityKey and
        /// company fallbacks used during creation apply here too. ModifyDate is refreshed before
        /// the values are copied onto the attached stub, so the new date is part of the update.
        /// </summary>
        public bool UpdateStation(tblStation currStation)
        {
            bool bSuccsess = true;
            try
            {
                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Force an EntityKey if it's null
                    if (currStation.EntityKey == null)
                    {
                        currStation.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblStation", "pkId", currStation.pkId);
                    }
                    if (currStation.tblCompanyReference.EntityKey == null && Util.RetriveCurrentWebUser() != null)
                        currStation.tblCompanyReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblCompany", "pkId", Util.RetriveCurrentWebUser().CompanyId);

                    currStation.ModifyDate = DateTime.Now;

                    entities.Attach(new tblStation { pkId = currStation.pkId, EntityKey = currStation.EntityKey });
                    entities.ApplyPropertyChanges(currStation.EntityKey.EntitySetName, currStation);
                    entities.SaveChanges();
                }
            }
            catch (Exception e)
            {
                bSuccsess = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, e, new object[] { currStation });
            }
            return bSuccsess;
        }

        /// <summary>
        /// Loads the station by key and deletes it; First throws when no row matches, so a missing
        /// station ends in the catch block, is logged and gives false.
        /// </summary>
        public bool DeleteStation(tblStation currStation)
        {
            bool bSuccsess = false;
            try
            {
                using (var entities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    tblStation station = entities.tblStation.Where(r => r.pkId == currStation.pkId).First();
                    if (station != null)
                    {
                        entities.DeleteObject(station);
                        entities.SaveChanges();
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, e, new object[] { currStation });
            }
            return bSuccsess;
        }
    }
}
