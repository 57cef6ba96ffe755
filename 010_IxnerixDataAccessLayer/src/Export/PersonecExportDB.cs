/*
 * Reads Personec mapping rows (OB, absence and event class type) for one company. Each public
 * method hands a query filtered on company id to one generic helper, which runs it in a new
 * context and returns a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixnerix.Common;

namespace Ixnerix.DataAccessLayer.Export
{
    /// <summary>
    /// No access modifier, so the class is internal and can be used only inside this assembly.
    /// </summary>
    class PersonecExportDB
    {
        /// <summary>
        /// Built by the static initializer; the private constructor leaves Instance as the single
        /// access point.
        /// </summary>
        private static PersonecExportDB _instance = new PersonecExportDB();
        private PersonecExportDB() { }

        public static PersonecExportDB Instance
        {
            get { return _instance; }
        }

        public List<tblPersonecObMap> GetAllObMappingsByCompanyId(string cmpId)
        {
            return GetAllMappingsObjectsByCompanyId(ent => ent.tblPersonecObMap.Where(x => x.fkCompanyId == cmpId));
        }

        public List<tblPersonecAbsenceMap> GetAllAbsenceMappingsByCompanyId(string cmpId)
        {
            return GetAllMappingsObjectsByCompanyId(ent => ent.tblPersonecAbsenceMap.Where(x => x.fkCompanyId == cmpId));
        }

        public List<tblPersonecEventClassTypeMap> GetAllEventClassTypeMappingsByCompanyId(string cmpId)
        {
            return GetAllMappingsObjectsByCompanyId(ent => ent.tblPersonecEventClassTypeMap.Where(x => x.fkCompanyId == cmpId));
        }

        private List<T> GetAllMappingsObjectsByCompanyId<T>(Func<IxnerixEntities, IQueryable<T>> objectsExtractor)
        {
            List<T> mappings;
            try
            {
                using (IxnerixEntities ent = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // ToList runs the query before the context is disposed at the end of the using
                    // block, because a deferred query cannot run on a disposed context; no rows
                    // gives an empty list.
                    mappings = objectsExtractor(ent).ToList();
                }
            }
            catch (Exception ex)
            {
                // Logs the failure with the current web user and company, then rethrows it with
                // its stack trace intact.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, Util.RetriveCurrentWebUser().CompanyId);
                throw;
            }
            return mappings;
        }
    }
}
