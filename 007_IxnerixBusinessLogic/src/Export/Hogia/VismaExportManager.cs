/*
 * Looks up Visma codes for overtime names, absence types and event class types of the current web
 * user's company. Each mapping lookup reads the company's complete list of one mapping kind from
 * the cache, loads it from VismaExportDB on a miss, and returns the first matching row or null.
 * Each code method then uses the mapped code unless the row is absent or its code is blank, in
 * which case it uses the caller's default. Overtime mappings are cached on first load even if
 * empty, but absence and event class lists are cached only when non-empty, so empty ones are
 * queried on every call.
 */
using System.Collections.Generic; 
using System.Linq; 
using System.Data.Objects;

using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using Ixnerix.DataAccessLayer.Export;
using Ixnerix.DataAccessLayer.Salary;
using System.Data.Objects.DataClasses;

namespace Ixnerix.BusinessLogic.Export.Hogia
{
    public class VismaExportManager
    {
        private VismaExportManager() { }

        private static VismaExportManager _instance = new VismaExportManager();
        public static VismaExportManager Instance { get { return _instance; } }

        public tblVismaObMap GetObMappingByCompanyId(string obName)
        {
            string cacheKey = CreateAllMappingCacheKey<tblVismaObMap>(obName);
            // The key has no item part, so one cached list per mapping type and company serves
            // every name looked up.
            var icl = CacheManager.RetriveCache(cacheKey) as List<tblVismaObMap>;

            if (icl == null)
            {
                icl = VismaExportDB.Instance.GetAllObMappingsByCompanyId(Util.RetriveCurrentWebUser().CompanyId);
                CacheManager.CreateCache(cacheKey, icl);
            }

            if (icl.Any())
            {
                return icl.FirstOrDefault(x => x.obName == obName);
            }
            return null;
        }

        public string GetObCode(string obName, string obCode, bool isSick)
        {
            tblVismaObMap obMap = GetObMappingByCompanyId(obName);
            string obCodeMapped = "";
            if (obMap != null)
            {
                // vismaObCode is turned into text so it can be checked for blankness and returned
                // like the string default.
                obCodeMapped = obMap.vismaObCode.ToString();
            }

            if (string.IsNullOrWhiteSpace(obCodeMapped))
            {
                // When there is no map row or the mapped code is blank, the obCode argument is
                // returned as given.
                obCodeMapped = obCode;
            }
            return obCodeMapped;
        }

        public tblVismaAbsenceMap GetAbsenceMappingByCompanyId(int absenceId)
        {
            string cacheKey = CreateAllMappingCacheKey<tblVismaAbsenceMap>(absenceId.ToString());
            var icl = CacheManager.RetriveCache(cacheKey) as List<tblVismaAbsenceMap>;

            if (icl == null)
            {
                icl = VismaExportDB.Instance.GetAllAbsenceMappingsByCompanyId(Util.RetriveCurrentWebUser().CompanyId);
            }

            if (icl.Any())
            {
                // The list is cached only after the check for rows, so a company with no absence
                // mappings reaches the database on each call.
                CacheManager.CreateCache(cacheKey, icl);
                return icl.FirstOrDefault(e => e.fkAbsenceId == absenceId);
            }
            return null;
        }

        /// <summary>
        /// absenceId selects the mapping row, and absence supplies only the fallback vismaCode.
        /// </summary>
        public string GetAbsenceCode(int absenceId, EventAbsence absence)
        {
            tblVismaAbsenceMap absenceMap = GetAbsenceMappingByCompanyId(absenceId);
            string absenceCode = "";
            if (absenceMap != null)
            {
                absenceCode = absenceMap.vismaAbsenceCode;
            }

            if (string.IsNullOrWhiteSpace(absenceCode))
            {
                absenceCode = absence.vismaCode;
            }
            return absenceCode;
        }

        public tblVismaEventClassTypeMap GetEventClassTypeMappingByCompanyId(int eventClassType)
        {
            string cacheKey = CreateAllMappingCacheKey<tblVismaEventClassTypeMap>(eventClassType.ToString());
            var icl = CacheManager.RetriveCache(cacheKey) as List<tblVismaEventClassTypeMap>;

            if (icl == null)
            {
                icl = VismaExportDB.Instance.GetAllEventClassTypeMappingsByCompanyId(Util.RetriveCurrentWebUser().CompanyId);
            }

            if (icl.Any())
            {
                CacheManager.CreateCache(cacheKey, icl);
                return icl.FirstOrDefault(x => x.fkEventClassTypeId == eventClassType);
            }
            return null;
        }

        public string GetEventClassCode(int eventClassType, EventHours eventClass)
        {           
            // Example: with eventClassType 3 and a row for 3 holding a non-blank code, that code
            // is returned; with no row for 3, the eventClass argument's vismaCode is used.
            tblVismaEventClassTypeMap eventClassTypeMap = GetEventClassTypeMappingByCompanyId(eventClassType);
            string eventClassCode = "";
            if (eventClassTypeMap != null)
            {
                eventClassCode = eventClassTypeMap.vismaEventClassTypeCode;
            }

            if (string.IsNullOrWhiteSpace(eventClassCode))
            {
                eventClassCode = eventClass.vismaCode;
            }
            return eventClassCode;
        }


        /// <summary>
        /// Creates all mapping cache key.
        /// </summary>
        /// <typeparam name="T"> The mapping type. </typeparam>
        /// <param name="obName">  The name of the mapped item; not part of the key. </param>
        /// <returns> A string. </returns>
        private string CreateAllMappingCacheKey<T>(string obName)
        {
            return "VismaExport_GetAll" + typeof(T) + " MappingsByCompanyId_" + Util.RetriveCurrentWebUser().CompanyId;

        }
    }
}
