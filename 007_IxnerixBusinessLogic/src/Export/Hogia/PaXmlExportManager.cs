/*
 * Resolves PAXml codes for overtime names, absence types and event class types of the current web
 * user's company. Each Get...MappingByCompanyId method loads the company's full mapping list of
 * one kind through PaXmlExportDB, caches it under a key made from the mapping type and company id,
 * and returns the first matching row or null. The matching Get...Code method then falls back to a
 * default when that row is missing or its code is blank. The overtime list is cached even when
 * empty, while absence and event class lists are cached only when they contain rows.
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
    public class PaXmlExportManager
    {
        private PaXmlExportManager() { }

        /// <summary>
        /// Initialised once with the class; callers reach the single object only through Intsance,
        /// because the constructor is private.
        /// </summary>
        public static PaXmlExportManager Intsance { get; } = new PaXmlExportManager();

        public tblPaXmlObMap GetObMappingByCompanyId(string obName)
        {
            string cacheKey = CreateAllMappingCacheKey<tblPaXmlObMap>(obName);
            var icl = CacheManager.RetriveCache(cacheKey) as List<tblPaXmlObMap>;

            if (icl == null)
            {
                icl = PaXmlExportDB.Instance.GetAllObMappingsByCompanyId(Util.RetriveCurrentWebUser().CompanyId);
                CacheManager.CreateCache(cacheKey, icl);
            }

            if (icl.Any())
            {
                // When names repeat, the first row in the list's order wins.
                return icl.FirstOrDefault(x => x.obName == obName);
            }
            return null;
        }

        public string GetObCode(string obName)
        {
            tblPaXmlObMap obMap = GetObMappingByCompanyId(obName);
            // Starting from an empty string lets a missing map row and a blank code fall into the
            // same fallback below.
            string obCode = "";
            if (obMap != null)
            {
                obCode = obMap.paXmlObCode;
            }

            if (string.IsNullOrWhiteSpace(obCode))
            {
                // Without a mapped code the overtime name itself is exported as the code, so a
                // name with no row comes back unchanged.
                obCode = obName;
            }
            return obCode;
        }

        public tblPaXmlAbsenceMap GetAbsenceMappingByCompanyId(int absenceId)
        {
            string cacheKey = CreateAllMappingCacheKey<tblPaXmlAbsenceMap>(absenceId.ToString());
            var icl = CacheManager.RetriveCache(cacheKey) as List<tblPaXmlAbsenceMap>;

            if (icl == null)
            {
                icl = PaXmlExportDB.Instance.GetAllAbsenceMappingsByCompanyId(Util.RetriveCurrentWebUser().CompanyId);
            }

            if (icl.Any())
            {
                CacheManager.CreateCache(cacheKey, icl);
                return icl.FirstOrDefault(e => e.fkAbsenceId == absenceId);
            }
            return null;
        }

        public string GetAbsenceCode(EventAbsence absence)
        {           
            tblPaXmlAbsenceMap absenceMap = GetAbsenceMappingByCompanyId(absence.fkAbsenceType);
            string absenceCode = "";
            if (absenceMap != null)
            {
                absenceCode = absenceMap.paXmlAbsenceCode;
            }

            if (string.IsNullOrWhiteSpace(absenceCode))
            {
                // Falls back to the absence's own paXMLCode when the company has no usable mapping
                // for its fkAbsenceType.
                absenceCode = absence.paXMLCode;
            }
            return absenceCode;
        }

        public tblPaXmlEventClassTypeMap GetEventClassTypeMappingByCompanyId(int eventClassType)
        {
            string cacheKey = CreateAllMappingCacheKey<tblPaXmlEventClassTypeMap>(eventClassType.ToString());
            var icl = CacheManager.RetriveCache(cacheKey) as List<tblPaXmlEventClassTypeMap>;

            if (icl == null)
            {
                icl = PaXmlExportDB.Instance.GetAllEventClassTypeMappingsByCompanyId(Util.RetriveCurrentWebUser().CompanyId);
            }

            if (icl.Any())
            {
                CacheManager.CreateCache(cacheKey, icl);
                return icl.FirstOrDefault(x => x.fkEventClassTypeId == eventClassType);
            }
            return null;
        }

        /// <summary>
        /// The mapping is looked up by the eventClassType argument, while the fallback comes from
        /// eventHours, so both arguments should describe the same event class.
        /// </summary>
        public string GetEventClassCode(int eventClassType, EventHours eventHours)
        {          
            tblPaXmlEventClassTypeMap eventClassTypeMap = GetEventClassTypeMappingByCompanyId(eventClassType);
            string eventClassCode = "";
            if (eventClassTypeMap != null)
            {
                eventClassCode = eventClassTypeMap.paXmlEventClassTypeCode;
            }

            if (string.IsNullOrWhiteSpace(eventClassCode))
            {
                eventClassCode = eventHours.paXMLCode;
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
            return "PaXmlExport_GetAll" + typeof(T) + " MappingsByCompanyId_" + Util.RetriveCurrentWebUser().CompanyId;

        }
    }
}
