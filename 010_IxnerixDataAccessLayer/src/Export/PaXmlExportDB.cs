/*
 * Reads PaXml mapping rows (OB, absence and event class type) for one company. The public methods
 * each pass a company-filtered query to a shared generic helper, which opens a fresh context, runs
 * the query and returns the rows as a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.Common;

namespace Ixnerix.DataAccessLayer.Export
{
    public class PaXmlExportDB
    {
        /// <summary>
        /// Built once by the static initializer; with the constructor private, every caller shares
        /// this instance through Instance.
        /// </summary>
        private static PaXmlExportDB _instance = new PaXmlExportDB();
        private PaXmlExportDB() { }

        public static PaXmlExportDB Instance
        {
            get { return _instance; }
        }

        public List<tblPaXmlObMap> GetAllObMappingsByCompanyId(string cmpId)
        {
            return GetAllMappingsObjectsByCompanyId(ent => ent.tblPaXmlObMap.Where(x => x.fkCompanyId == cmpId));
        }    

        public List<tblPaXmlAbsenceMap> GetAllAbsenceMappingsByCompanyId(string cmpId)
        {
            return GetAllMappingsObjectsByCompanyId(ent => ent.tblPaXmlAbsenceMap.Where(x => x.fkCompanyId == cmpId));
        }

        public List<tblPaXmlEventClassTypeMap> GetAllEventClassTypeMappingsByCompanyId(string cmpId)
        {
            return GetAllMappingsObjectsByCompanyId(ent => ent.tblPaXmlEventClassTypeMap.Where(x => x.fkCompanyId == cmpId));
        }

        private List<T> GetAllMappingsObjectsByCompanyId<T>(Func<IxnerixEntities, IQueryable<T>> objectsExtractor)
        {
            List<T> mappings;
            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The query is materialized while the context is still open, since a deferred
                    // query cannot run once the context is disposed; an unknown company yields an
                    // empty list.
                    mappings = objectsExtractor(ent).ToList();
                }
            }
            catch (Exception ex)
            {
                // The error is logged with the current web user and company and then rethrown
                // unchanged, so callers still see the failure.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, Util.RetriveCurrentWebUser().CompanyId);
                throw;
            }
            return mappings;
        }
    }
}
