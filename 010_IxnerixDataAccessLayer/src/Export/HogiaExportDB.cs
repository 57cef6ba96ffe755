/*
 * Reads Hogia mapping rows (OB, absence and event class type) for one company. Each public method
 * builds a query that filters its table by company id and passes it to one generic helper, which
 * runs it in its own short-lived context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.Common;

namespace Ixnerix.DataAccessLayer.Export
{
    public class HogiaExportDB
    {
        /// <summary>
        /// Built by the static initializer; the private constructor leaves Instance as the only way
        /// to reach it.
        /// </summary>
        private static HogiaExportDB _instance = new HogiaExportDB();
        private HogiaExportDB() { }

        public static HogiaExportDB Instance
        {
            get { return _instance; }
        }

        public List<tblHogiaObMap> GetAllObMappingsByCompanyId(string cmpId)
        {
            return GetAllMappingsObjectsByCompanyId(ent => ent.tblHogiaObMap.Where(x => x.fkCompanyId == cmpId));
        }

        public List<tblHogiaAbsenceMap> GetAllAbsenceMappingsByCompanyId(string cmpId)
        {
            return GetAllMappingsObjectsByCompanyId(ent => ent.tblHogiaAbsenceMap.Where(x => x.fkCompanyId == cmpId));
        }
         
        public List<tblHogiaEventClassTypeMap> GetAllEventClassTypeMappingsByCompanyId(string cmpId)
        {
            return GetAllMappingsObjectsByCompanyId(ent => ent.tblHogiaEventClassTypeMap.Where(x => x.fkCompanyId == cmpId));
        }

        private List<T> GetAllMappingsObjectsByCompanyId<T>(Func<IxnerixEntities, IQueryable<T>> objectsExtractor)
        {
            List<T> mappings;
            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // ToList runs the query before the using block disposes the context, because a
                    // deferred query cannot run on a disposed context; no matching rows gives an
                    // empty list.
                    mappings = objectsExtractor(ent).ToList();
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with the current web user and company, and the plain throw
                // rethrows them with their original stack trace.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, Util.RetriveCurrentWebUser().CompanyId);
                throw;
            }
            return mappings;
        }
    }
}
