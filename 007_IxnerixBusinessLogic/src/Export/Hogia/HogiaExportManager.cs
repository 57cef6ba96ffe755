/*
 * Translates overtime names, absence types and event class types into Hogia codes for the current
 * web user's company. Each lookup takes that company's full mapping list of one kind from the
 * cache or, on a miss, from HogiaExportDB, and caches the list only if it has rows. It then
 * searches the list, and a missing row or a code of 0 falls back to the caller's default code.
 */
using System.Collections.Generic; 
using System.Linq; 
using System.Data.Objects;

using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using Ixnerix.DataAccessLayer.Salary;
using System.Data.Objects.DataClasses;


namespace Ixnerix.BusinessLogic.Export.Hogia
{
    public class HogiaExportManager
    {
        private HogiaExportManager() { }
        
        private static HogiaExportManager _instance = new HogiaExportManager();
        public static HogiaExportManager Instance { get { return _instance; } }

        

        #region HogiaExport

        public int GetObMappingByCompanyId(string obName, int obCode, bool isSick)
        {
            string cacheKey = CreateAllMappingCacheKey<tblHogiaObMap>(obName);
            // The as cast yields null both when nothing is cached and when the cached value has
            // another type; either case reloads the list from the database.
            var icl = CacheManager.RetriveCache(cacheKey) as List<tblHogiaObMap>;
            var obMapping = 0;

            if (icl == null)
            {
                icl = Ixnerix.DataAccessLayer.Export.HogiaExportDB.Instance.GetAllObMappingsByCompanyId(Util.RetriveCurrentWebUser().CompanyId);
            }

            if (icl.Any())
            {
                CacheManager.CreateCache(cacheKey, icl);
                // A name with no row and a row whose code is 0 both leave obMapping at 0, which
                // the next step treats as unmapped.
                obMapping = icl.FirstOrDefault(x => x.obName == obName)?.hogiaObCode ?? 0;
            }
            if (obMapping == 0)
            {
                obMapping = obCode;
            }
            // Sick time is shifted by 100: a mapped code of 310 with isSick true gives 410, and no
            // mapping with obCode 20 and isSick true gives 120.
            return obMapping + (isSick ? 100 : 0);
        }

        public int GetAbsenceMappingByCompanyId(EventAbsence absence)
        {
            string cacheKey = CreateAllMappingCacheKey<tblHogiaAbsenceMap>(absence.fkAbsenceType.ToString());
            var icl = CacheManager.RetriveCache(cacheKey) as List<tblHogiaAbsenceMap>;

            var absenceMapping = 0;

            if (icl == null)
            {
                icl = Ixnerix.DataAccessLayer.Export.HogiaExportDB.Instance.GetAllAbsenceMappingsByCompanyId(Util.RetriveCurrentWebUser().CompanyId);
            }

            if (icl.Any())
            {
                CacheManager.CreateCache(cacheKey, icl);
                // Only the first row with a matching fkAbsenceId counts.
                absenceMapping = icl.FirstOrDefault(x => x.fkAbsenceId == absence.fkAbsenceType)?.hogiaAbsenceCode ?? 0;
            }
            if (absenceMapping == 0)
            {
                absenceMapping = absence.hogiaCode;
            }
            return absenceMapping;
        }

        public int GetEventClassTypeMappingByCompanyId(EventHours eventHours)
        {
            string cacheKey = CreateAllMappingCacheKey<tblHogiaEventClassTypeMap>(eventHours.fkEventClassTypeId.ToString());
            var icl = CacheManager.RetriveCache(cacheKey) as List<tblHogiaEventClassTypeMap>;

            var eventClassTypeMapping = 0;

            if (icl == null)
            {
                icl = Ixnerix.DataAccessLayer.Export.HogiaExportDB.Instance.GetAllEventClassTypeMappingsByCompanyId(Util.RetriveCurrentWebUser().CompanyId);
            }

            if (icl.Any())
            {
                CacheManager.CreateCache(cacheKey, icl);
                // fkEventClassTypeId is a string here but an int in the mapping rows, so it is
                // parsed; int.Parse throws a FormatException if the string is not a whole number.
                int eventClassTypeId = int.Parse(eventHours.fkEventClassTypeId);

                eventClassTypeMapping = icl.FirstOrDefault(x => x.fkEventClassTypeId == eventClassTypeId)?.hogiaEventClassTypeCode ?? 0;
            }
            if (eventClassTypeMapping == 0)
            {
                eventClassTypeMapping = eventHours.hogiaCode;
            }
            return eventClassTypeMapping;
        }

        /// <summary>
        /// Creates all mapping cache key.
        /// </summary>
        /// <typeparam name="T"> The mapping type. </typeparam>
        /// <param name="obName">  The name of the mapped item; not part of the key. </param>
        /// <returns> A string. </returns>
        private string CreateAllMappingCacheKey<T>(string obName)
        {
            return "HogiaExport_GetAll" + typeof(T) + " MappingsByCompanyId_" + Util.RetriveCurrentWebUser().CompanyId;

        }
        #endregion
    }
}
