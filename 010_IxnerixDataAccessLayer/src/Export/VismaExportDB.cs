/*
 * Reads Visma mapping rows (OB, absence and event class type) for one company. The public methods
 * pass company-filtered queries to one generic helper, which creates a context, runs the query to
 * a list and disposes the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.Common;

namespace Ixnerix.DataAccessLayer.Export
{
    public class VismaExportDB
    {
        /// <summary>
        /// Built once by the static initializer; the private constructor makes Instance the only
        /// way to get it.
        /// </summary>
        private static VismaExportDB _instance = new VismaExportDB();
        private VismaExportDB() { }

        public static VismaExportDB Instance
        {
            get { return _instance; }
        }

        public List<tblVismaObMap> GetAllObMappingsByCompanyId(string cmpId)
        {
            return GetAllMappingsObjectsByCompanyId(ent => ent.tblVismaObMap.Where(x => x.fkCompanyId == cmpId));
        }

        public List<tblVismaAbsenceMap> GetAllAbsenceMappingsByCompanyId(string cmpId)
        {
            return GetAllMappingsObjectsByCompanyId(ent => ent.tblVismaAbsenceMap.Where(x => x.fkCompanyId == cmpId));
        }

        public List<tblVismaEventClassTypeMap> GetAllEventClassTypeMappingsByCompanyId(string cmpId)
        {
            return GetAllMappingsObjectsByCompanyId(ent => ent.tblVismaEventClassTypeMap.Where(x => x.fkCompanyId == cmpId));
        }

        private List<T> GetAllMappingsObjectsByCompanyId<T>(Func<IxnerixEntities, IQueryable<T>> objectsExtractor)
        {
            List<T> mappings;
            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // ToList executes while the context is open, because a deferred query cannot
                    // run after the context is disposed; when no row matches, an empty list comes
                    // back.
                    mappings = objectsExtractor(ent).ToList();
                }
            }
            catch (Exception ex)
            {
                // After logging with the current web user and company, the exception is rethrown
                // so the caller still sees it.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, Util.RetriveCurrentWebUser().CompanyId);
                throw;
            }
            return mappings;
        }
    }
}
