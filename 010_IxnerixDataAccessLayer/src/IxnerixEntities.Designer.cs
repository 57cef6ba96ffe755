using System;
using System.Data.Objects;
namespace Ixnerix.DataAccessLayer
{
	public partial class IxnerixEntities : ObjectContext
	{
		public ObjectResult<tblReturnValue> pRemoveEventAbsence(string eventId)
		{
			ObjectParameter objectParameter;
			if (eventId != null)
			{
				objectParameter = new ObjectParameter("eventId", eventId);
			}
			else
			{
				objectParameter = new ObjectParameter("eventId", typeof(string));
			}
			return ExecuteFunction<tblReturnValue>("pRemoveEventAbsence", objectParameter);
		}
		public ObjectResult<tblReturnValue> pRemoveEventAbsence(string eventId, MergeOption mergeOption)
		{
			ObjectParameter objectParameter;
			if (eventId != null)
			{
				objectParameter = new ObjectParameter("eventId", eventId);
			}
			else
			{
				objectParameter = new ObjectParameter("eventId", typeof(string));
			}
			return ExecuteFunction<tblReturnValue>("pRemoveEventAbsence", mergeOption, objectParameter);
		}
		public ObjectResult<tblReturnValue> pAllowTimeOff(string requestCode)
		{
			ObjectParameter objectParameter;
			if (requestCode != null)
			{
				objectParameter = new ObjectParameter("requestCode", requestCode);
			}
			else
			{
				objectParameter = new ObjectParameter("requestCode", typeof(string));
			}
			return ExecuteFunction<tblReturnValue>("pAllowTimeOff", objectParameter);
		}
		public ObjectResult<tblReturnValue> pAllowTimeOff(string requestCode, MergeOption mergeOption)
		{
			ObjectParameter objectParameter;
			if (requestCode != null)
			{
				objectParameter = new ObjectParameter("requestCode", requestCode);
			}
			else
			{
				objectParameter = new ObjectParameter("requestCode", typeof(string));
			}
			return ExecuteFunction<tblReturnValue>("pAllowTimeOff", mergeOption, objectParameter);
		}
		public ObjectResult<tblReturnValue> pEventChangeEventTypeOnAllUpcoming(string newEventTypeId, string oldEventTypeId, DateTime? date)
		{
			ObjectParameter objectParameter;
			if (newEventTypeId != null)
			{
				objectParameter = new ObjectParameter("newEventTypeId", newEventTypeId);
			}
			else
			{
				objectParameter = new ObjectParameter("newEventTypeId", typeof(string));
			}
			ObjectParameter objectParameter2;
			if (oldEventTypeId != null)
			{
				objectParameter2 = new ObjectParameter("oldEventTypeId", oldEventTypeId);
			}
			else
			{
				objectParameter2 = new ObjectParameter("oldEventTypeId", typeof(string));
			}
			ObjectParameter objectParameter3;
			if (date.HasValue)
			{
				objectParameter3 = new ObjectParameter("date", date);
			}
			else
			{
				objectParameter3 = new ObjectParameter("date", typeof(DateTime));
			}
			return ExecuteFunction<tblReturnValue>("pEventChangeEventTypeOnAllUpcoming", objectParameter, objectParameter2, objectParameter3);
		}
		public ObjectResult<tblReturnValue> pEventChangeEventTypeOnAllUpcoming(string newEventTypeId, string oldEventTypeId, DateTime? date, MergeOption mergeOption)
		{
			ObjectParameter objectParameter;
			if (newEventTypeId != null)
			{
				objectParameter = new ObjectParameter("newEventTypeId", newEventTypeId);
			}
			else
			{
				objectParameter = new ObjectParameter("newEventTypeId", typeof(string));
			}
			ObjectParameter objectParameter2;
			if (oldEventTypeId != null)
			{
				objectParameter2 = new ObjectParameter("oldEventTypeId", oldEventTypeId);
			}
			else
			{
				objectParameter2 = new ObjectParameter("oldEventTypeId", typeof(string));
			}
			ObjectParameter objectParameter3;
			if (date.HasValue)
			{
				objectParameter3 = new ObjectParameter("date", date);
			}
			else
			{
				objectParameter3 = new ObjectParameter("date", typeof(DateTime));
			}
			return ExecuteFunction<tblReturnValue>("pEventChangeEventTypeOnAllUpcoming", mergeOption, objectParameter, objectParameter2, objectParameter3);
		}
		public ObjectResult<tblReturnValue> pUpdateStaffTimeEventFK(string eventId, string pkId)
		{
			ObjectParameter objectParameter;
			if (eventId != null)
			{
				objectParameter = new ObjectParameter("eventId", eventId);
			}
			else
			{
				objectParameter = new ObjectParameter("eventId", typeof(string));
			}
			ObjectParameter objectParameter2;
			if (pkId != null)
			{
				objectParameter2 = new ObjectParameter("pkId", pkId);
			}
			else
			{
				objectParameter2 = new ObjectParameter("pkId", typeof(string));
			}
			return ExecuteFunction<tblReturnValue>("pUpdateStaffTimeEventFK", objectParameter, objectParameter2);
		}
		public ObjectResult<tblReturnValue> pUpdateStaffTimeEventFK(string eventId, string pkId, MergeOption mergeOption)
		{
			ObjectParameter objectParameter;
			if (eventId != null)
			{
				objectParameter = new ObjectParameter("eventId", eventId);
			}
			else
			{
				objectParameter = new ObjectParameter("eventId", typeof(string));
			}
			ObjectParameter objectParameter2;
			if (pkId != null)
			{
				objectParameter2 = new ObjectParameter("pkId", pkId);
			}
			else
			{
				objectParameter2 = new ObjectParameter("pkId", typeof(string));
			}
			return ExecuteFunction<tblReturnValue>("pUpdateStaffTimeEventFK", mergeOption, objectParameter, objectParameter2);
		}
		public ObjectResult<tblReturnValue> pDeleteEventFKFromStaffTimer(string eventId)
		{
			ObjectParameter objectParameter;
			if (eventId != null)
			{
				objectParameter = new ObjectParameter("eventId", eventId);
			}
			else
			{
				objectParameter = new ObjectParameter("eventId", typeof(string));
			}
			return ExecuteFunction<tblReturnValue>("pDeleteEventFKFromStaffTimer", objectParameter);
		}
		public ObjectResult<tblReturnValue> pDeleteEventFKFromStaffTimer(string eventId, MergeOption mergeOption)
		{
			ObjectParameter objectParameter;
			if (eventId != null)
			{
				objectParameter = new ObjectParameter("eventId", eventId);
			}
			else
			{
				objectParameter = new ObjectParameter("eventId", typeof(string));
			}
			return ExecuteFunction<tblReturnValue>("pDeleteEventFKFromStaffTimer", mergeOption, objectParameter);
		}
		public ObjectResult<AdmListAllHolidaysMapping> pAdmListAllHolidaysMapping(string companyId)
		{
			ObjectParameter objectParameter;
			if (companyId != null)
			{
				objectParameter = new ObjectParameter("companyId", companyId);
			}
			else
			{
				objectParameter = new ObjectParameter("companyId", typeof(string));
			}
			return ExecuteFunction<AdmListAllHolidaysMapping>("pAdmListAllHolidaysMapping", objectParameter);
		}
		public int pCreateHolidaysAndRulesFor1Maj(string idOBA_RULE, string idOBB, string idOBC, string idOBD, string fkCompanyId, DateTime? forstamaj)
		{
			ObjectParameter objectParameter;
			if (idOBA_RULE != null)
			{
				objectParameter = new ObjectParameter("idOBA_RULE", idOBA_RULE);
			}
			else
			{
				objectParameter = new ObjectParameter("idOBA_RULE", typeof(string));
			}
			ObjectParameter objectParameter2;
			if (idOBB != null)
			{
				objectParameter2 = new ObjectParameter("idOBB", idOBB);
			}
			else
			{
				objectParameter2 = new ObjectParameter("idOBB", typeof(string));
			}
			ObjectParameter objectParameter3;
			if (idOBC != null)
			{
				objectParameter3 = new ObjectParameter("idOBC", idOBC);
			}
			else
			{
				objectParameter3 = new ObjectParameter("idOBC", typeof(string));
			}
			ObjectParameter objectParameter4;
			if (idOBD != null)
			{
				objectParameter4 = new ObjectParameter("idOBD", idOBD);
			}
			else
			{
				objectParameter4 = new ObjectParameter("idOBD", typeof(string));
			}
			ObjectParameter objectParameter5;
			if (fkCompanyId != null)
			{
				objectParameter5 = new ObjectParameter("fkCompanyId", fkCompanyId);
			}
			else
			{
				objectParameter5 = new ObjectParameter("fkCompanyId", typeof(string));
			}
			ObjectParameter objectParameter6;
			if (forstamaj.HasValue)
			{
				objectParameter6 = new ObjectParameter("forstamaj", forstamaj);
			}
			else
			{
				objectParameter6 = new ObjectParameter("forstamaj", typeof(DateTime));
			}
			return base.ExecuteFunction("pCreateHolidaysAndRulesFor1Maj", objectParameter, objectParameter2, objectParameter3, objectParameter4, objectParameter5, objectParameter6);
		}
		public int pCreateHolidaysAndRulesForAllaHelgon(string idOBA_RULE, string idOBB, string idOBC, string idOBD, string fkCompanyId, DateTime? allahelgonday)
		{
			ObjectParameter objectParameter;
			if (idOBA_RULE != null)
			{
				objectParameter = new ObjectParameter("idOBA_RULE", idOBA_RULE);
			}
			else
			{
				objectParameter = new ObjectParameter("idOBA_RULE", typeof(string));
			}
			ObjectParameter objectParameter2;
			if (idOBB != null)
			{
				objectParameter2 = new ObjectParameter("idOBB", idOBB);
			}
			else
			{
				objectParameter2 = new ObjectParameter("idOBB", typeof(string));
			}
			ObjectParameter objectParameter3;
			if (idOBC != null)
			{
				objectParameter3 = new ObjectParameter("idOBC", idOBC);
			}
			else
			{
				objectParameter3 = new ObjectParameter("idOBC", typeof(string));
			}
			ObjectParameter objectParameter4;
			if (idOBD != null)
			{
				objectParameter4 = new ObjectParameter("idOBD", idOBD);
			}
			else
			{
				objectParameter4 = new ObjectParameter("idOBD", typeof(string));
			}
			ObjectParameter objectParameter5;
			if (fkCompanyId != null)
			{
				objectParameter5 = new ObjectParameter("fkCompanyId", fkCompanyId);
			}
			else
			{
				objectParameter5 = new ObjectParameter("fkCompanyId", typeof(string));
			}
			ObjectParameter objectParameter6;
			if (allahelgonday.HasValue)
			{
				objectParameter6 = new ObjectParameter("allahelgonday", allahelgonday);
			}
			else
			{
				objectParameter6 = new ObjectParameter("allahelgonday", typeof(DateTime));
			}
			return base.ExecuteFunction("pCreateHolidaysAndRulesForAllaHelgon", objectParameter, objectParameter2, objectParameter3, objectParameter4, objectParameter5, objectParameter6);
		}
		public int pCreateHolidaysAndRulesForEaster(string idOBA_RULE, string idOBB, string idOBC, string idOBD, string fkCompanyId, DateTime? skarsTorsdag)
		{
			ObjectParameter objectParameter;
			if (idOBA_RULE != null)
			{
				objectParameter = new ObjectParameter("idOBA_RULE", idOBA_RULE);
			}
			else
			{
				objectParameter = new ObjectParameter("idOBA_RULE", typeof(string));
			}
			ObjectParameter objectParameter2;
			if (idOBB != null)
			{
				objectParameter2 = new ObjectParameter("idOBB", idOBB);
			}
			else
			{
				objectParameter2 = new ObjectParameter("idOBB", typeof(string));
			}
			ObjectParameter objectParameter3;
			if (idOBC != null)
			{
				objectParameter3 = new ObjectParameter("idOBC", idOBC);
			}
			else
			{
				objectParameter3 = new ObjectParameter("idOBC", typeof(string));
			}
			ObjectParameter objectParameter4;
			if (idOBD != null)
			{
				objectParameter4 = new ObjectParameter("idOBD", idOBD);
			}
			else
			{
				objectParameter4 = new ObjectParameter("idOBD", typeof(string));
			}
			ObjectParameter objectParameter5;
			if (fkCompanyId != null)
			{
				objectParameter5 = new ObjectParameter("fkCompanyId", fkCompanyId);
			}
			else
			{
				objectParameter5 = new ObjectParameter("fkCompanyId", typeof(string));
			}
			ObjectParameter objectParameter6;
			if (skarsTorsdag.HasValue)
			{
				objectParameter6 = new ObjectParameter("skarsTorsdag", skarsTorsdag);
			}
			else
			{
				objectParameter6 = new ObjectParameter("skarsTorsdag", typeof(DateTime));
			}
			return base.ExecuteFunction("pCreateHolidaysAndRulesForEaster", objectParameter, objectParameter2, objectParameter3, objectParameter4, objectParameter5, objectParameter6);
		}
		public int pCreateHolidaysAndRulesForJul(string idOBA_RULE, string idOBB, string idOBC, string idOBD, string fkCompanyId, DateTime? juldagen)
		{
			ObjectParameter objectParameter;
			if (idOBA_RULE != null)
			{
				objectParameter = new ObjectParameter("idOBA_RULE", idOBA_RULE);
			}
			else
			{
				objectParameter = new ObjectParameter("idOBA_RULE", typeof(string));
			}
			ObjectParameter objectParameter2;
			if (idOBB != null)
			{
				objectParameter2 = new ObjectParameter("idOBB", idOBB);
			}
			else
			{
				objectParameter2 = new ObjectParameter("idOBB", typeof(string));
			}
			ObjectParameter objectParameter3;
			if (idOBC != null)
			{
				objectParameter3 = new ObjectParameter("idOBC", idOBC);
			}
			else
			{
				objectParameter3 = new ObjectParameter("idOBC", typeof(string));
			}
			ObjectParameter objectParameter4;
			if (idOBD != null)
			{
				objectParameter4 = new ObjectParameter("idOBD", idOBD);
			}
			else
			{
				objectParameter4 = new ObjectParameter("idOBD", typeof(string));
			}
			ObjectParameter objectParameter5;
			if (fkCompanyId != null)
			{
				objectParameter5 = new ObjectParameter("fkCompanyId", fkCompanyId);
			}
			else
			{
				objectParameter5 = new ObjectParameter("fkCompanyId", typeof(string));
			}
			ObjectParameter objectParameter6;
			if (juldagen.HasValue)
			{
				objectParameter6 = new ObjectParameter("juldagen", juldagen);
			}
			else
			{
				objectParameter6 = new ObjectParameter("juldagen", typeof(DateTime));
			}
			return base.ExecuteFunction("pCreateHolidaysAndRulesForJul", objectParameter, objectParameter2, objectParameter3, objectParameter4, objectParameter5, objectParameter6);
		}
		public int pCreateHolidaysAndRulesForKrist(string idOBA_RULE, string idOBB, string idOBC, string idOBD, string fkCompanyId, DateTime? kristiDay)
		{
			ObjectParameter objectParameter;
			if (idOBA_RULE != null)
			{
				objectParameter = new ObjectParameter("idOBA_RULE", idOBA_RULE);
			}
			else
			{
				objectParameter = new ObjectParameter("idOBA_RULE", typeof(string));
			}
			ObjectParameter objectParameter2;
			if (idOBB != null)
			{
				objectParameter2 = new ObjectParameter("idOBB", idOBB);
			}
			else
			{
				objectParameter2 = new ObjectParameter("idOBB", typeof(string));
			}
			ObjectParameter objectParameter3;
			if (idOBC != null)
			{
				objectParameter3 = new ObjectParameter("idOBC", idOBC);
			}
			else
			{
				objectParameter3 = new ObjectParameter("idOBC", typeof(string));
			}
			ObjectParameter objectParameter4;
			if (idOBD != null)
			{
				objectParameter4 = new ObjectParameter("idOBD", idOBD);
			}
			else
			{
				objectParameter4 = new ObjectParameter("idOBD", typeof(string));
			}
			ObjectParameter objectParameter5;
			if (fkCompanyId != null)
			{
				objectParameter5 = new ObjectParameter("fkCompanyId", fkCompanyId);
			}
			else
			{
				objectParameter5 = new ObjectParameter("fkCompanyId", typeof(string));
			}
			ObjectParameter objectParameter6;
			if (kristiDay.HasValue)
			{
				objectParameter6 = new ObjectParameter("kristiDay", kristiDay);
			}
			else
			{
				objectParameter6 = new ObjectParameter("kristiDay", typeof(DateTime));
			}
			return base.ExecuteFunction("pCreateHolidaysAndRulesForKrist", objectParameter, objectParameter2, objectParameter3, objectParameter4, objectParameter5, objectParameter6);
		}
		public int pCreateHolidaysAndRulesForMidsommar(string idOBA_RULE, string idOBB, string idOBC, string idOBD, string fkCompanyId, DateTime? midsommarDay)
		{
			ObjectParameter objectParameter;
			if (idOBA_RULE != null)
			{
				objectParameter = new ObjectParameter("idOBA_RULE", idOBA_RULE);
			}
			else
			{
				objectParameter = new ObjectParameter("idOBA_RULE", typeof(string));
			}
			ObjectParameter objectParameter2;
			if (idOBB != null)
			{
				objectParameter2 = new ObjectParameter("idOBB", idOBB);
			}
			else
			{
				objectParameter2 = new ObjectParameter("idOBB", typeof(string));
			}
			ObjectParameter objectParameter3;
			if (idOBC != null)
			{
				objectParameter3 = new ObjectParameter("idOBC", idOBC);
			}
			else
			{
				objectParameter3 = new ObjectParameter("idOBC", typeof(string));
			}
			ObjectParameter objectParameter4;
			if (idOBD != null)
			{
				objectParameter4 = new ObjectParameter("idOBD", idOBD);
			}
			else
			{
				objectParameter4 = new ObjectParameter("idOBD", typeof(string));
			}
			ObjectParameter objectParameter5;
			if (fkCompanyId != null)
			{
				objectParameter5 = new ObjectParameter("fkCompanyId", fkCompanyId);
			}
			else
			{
				objectParameter5 = new ObjectParameter("fkCompanyId", typeof(string));
			}
			ObjectParameter objectParameter6;
			if (midsommarDay.HasValue)
			{
				objectParameter6 = new ObjectParameter("midsommarDay", midsommarDay);
			}
			else
			{
				objectParameter6 = new ObjectParameter("midsommarDay", typeof(DateTime));
			}
			return base.ExecuteFunction("pCreateHolidaysAndRulesForMidsommar", objectParameter, objectParameter2, objectParameter3, objectParameter4, objectParameter5, objectParameter6);
		}
		public int pCreateHolidaysAndRulesForNationaldagen(string idOBA_RULE, string idOBB, string idOBC, string idOBD, string fkCompanyId, DateTime? nationaldagen)
		{
			ObjectParameter objectParameter;
			if (idOBA_RULE != null)
			{
				objectParameter = new ObjectParameter("idOBA_RULE", idOBA_RULE);
			}
			else
			{
				objectParameter = new ObjectParameter("idOBA_RULE", typeof(string));
			}
			ObjectParameter objectParameter2;
			if (idOBB != null)
			{
				objectParameter2 = new ObjectParameter("idOBB", idOBB);
			}
			else
			{
				objectParameter2 = new ObjectParameter("idOBB", typeof(string));
			}
			ObjectParameter objectParameter3;
			if (idOBC != null)
			{
				objectParameter3 = new ObjectParameter("idOBC", idOBC);
			}
			else
			{
				objectParameter3 = new ObjectParameter("idOBC", typeof(string));
			}
			ObjectParameter objectParameter4;
			if (idOBD != null)
			{
				objectParameter4 = new ObjectParameter("idOBD", idOBD);
			}
			else
			{
				objectParameter4 = new ObjectParameter("idOBD", typeof(string));
			}
			ObjectParameter objectParameter5;
			if (fkCompanyId != null)
			{
				objectParameter5 = new ObjectParameter("fkCompanyId", fkCompanyId);
			}
			else
			{
				objectParameter5 = new ObjectParameter("fkCompanyId", typeof(string));
			}
			ObjectParameter objectParameter6;
			if (nationaldagen.HasValue)
			{
				objectParameter6 = new ObjectParameter("nationaldagen", nationaldagen);
			}
			else
			{
				objectParameter6 = new ObjectParameter("nationaldagen", typeof(DateTime));
			}
			return base.ExecuteFunction("pCreateHolidaysAndRulesForNationaldagen", objectParameter, objectParameter2, objectParameter3, objectParameter4, objectParameter5, objectParameter6);
		}
		public int pCreateHolidaysAndRulesForNyar(string idOBA_RULE, string idOBB, string idOBC, string idOBD, string fkCompanyId, DateTime? nyarsdagen)
		{
			ObjectParameter objectParameter;
			if (idOBA_RULE != null)
			{
				objectParameter = new ObjectParameter("idOBA_RULE", idOBA_RULE);
			}
			else
			{
				objectParameter = new ObjectParameter("idOBA_RULE", typeof(string));
			}
			ObjectParameter objectParameter2;
			if (idOBB != null)
			{
				objectParameter2 = new ObjectParameter("idOBB", idOBB);
			}
			else
			{
				objectParameter2 = new ObjectParameter("idOBB", typeof(string));
			}
			ObjectParameter objectParameter3;
			if (idOBC != null)
			{
				objectParameter3 = new ObjectParameter("idOBC", idOBC);
			}
			else
			{
				objectParameter3 = new ObjectParameter("idOBC", typeof(string));
			}
			ObjectParameter objectParameter4;
			if (idOBD != null)
			{
				objectParameter4 = new ObjectParameter("idOBD", idOBD);
			}
			else
			{
				objectParameter4 = new ObjectParameter("idOBD", typeof(string));
			}
			ObjectParameter objectParameter5;
			if (fkCompanyId != null)
			{
				objectParameter5 = new ObjectParameter("fkCompanyId", fkCompanyId);
			}
			else
			{
				objectParameter5 = new ObjectParameter("fkCompanyId", typeof(string));
			}
			ObjectParameter objectParameter6;
			if (nyarsdagen.HasValue)
			{
				objectParameter6 = new ObjectParameter("nyarsdagen", nyarsdagen);
			}
			else
			{
				objectParameter6 = new ObjectParameter("nyarsdagen", typeof(DateTime));
			}
			return base.ExecuteFunction("pCreateHolidaysAndRulesForNyar", objectParameter, objectParameter2, objectParameter3, objectParameter4, objectParameter5, objectParameter6);
		}
		public int pCreateHolidaysAndRulesForPingst(string idOBA_RULE, string idOBB, string idOBC, string idOBD, string fkCompanyId, DateTime? pingstDay)
		{
			ObjectParameter objectParameter;
			if (idOBA_RULE != null)
			{
				objectParameter = new ObjectParameter("idOBA_RULE", idOBA_RULE);
			}
			else
			{
				objectParameter = new ObjectParameter("idOBA_RULE", typeof(string));
			}
			ObjectParameter objectParameter2;
			if (idOBB != null)
			{
				objectParameter2 = new ObjectParameter("idOBB", idOBB);
			}
			else
			{
				objectParameter2 = new ObjectParameter("idOBB", typeof(string));
			}
			ObjectParameter objectParameter3;
			if (idOBC != null)
			{
				objectParameter3 = new ObjectParameter("idOBC", idOBC);
			}
			else
			{
				objectParameter3 = new ObjectParameter("idOBC", typeof(string));
			}
			ObjectParameter objectParameter4;
			if (idOBD != null)
			{
				objectParameter4 = new ObjectParameter("idOBD", idOBD);
			}
			else
			{
				objectParameter4 = new ObjectParameter("idOBD", typeof(string));
			}
			ObjectParameter objectParameter5;
			if (fkCompanyId != null)
			{
				objectParameter5 = new ObjectParameter("fkCompanyId", fkCompanyId);
			}
			else
			{
				objectParameter5 = new ObjectParameter("fkCompanyId", typeof(string));
			}
			ObjectParameter objectParameter6;
			if (pingstDay.HasValue)
			{
				objectParameter6 = new ObjectParameter("pingstDay", pingstDay);
			}
			else
			{
				objectParameter6 = new ObjectParameter("pingstDay", typeof(DateTime));
			}
			return base.ExecuteFunction("pCreateHolidaysAndRulesForPingst", objectParameter, objectParameter2, objectParameter3, objectParameter4, objectParameter5, objectParameter6);
		}
		public int pCreateHolidaysAndRulesForTrettondagen(string idOBA_RULE, string idOBB, string idOBC, string idOBD, string fkCompanyId, DateTime? trettondagen)
		{
			ObjectParameter objectParameter;
			if (idOBA_RULE != null)
			{
				objectParameter = new ObjectParameter("idOBA_RULE", idOBA_RULE);
			}
			else
			{
				objectParameter = new ObjectParameter("idOBA_RULE", typeof(string));
			}
			ObjectParameter objectParameter2;
			if (idOBB != null)
			{
				objectParameter2 = new ObjectParameter("idOBB", idOBB);
			}
			else
			{
				objectParameter2 = new ObjectParameter("idOBB", typeof(string));
			}
			ObjectParameter objectParameter3;
			if (idOBC != null)
			{
				objectParameter3 = new ObjectParameter("idOBC", idOBC);
			}
			else
			{
				objectParameter3 = new ObjectParameter("idOBC", typeof(string));
			}
			ObjectParameter objectParameter4;
			if (idOBD != null)
			{
				objectParameter4 = new ObjectParameter("idOBD", idOBD);
			}
			else
			{
				objectParameter4 = new ObjectParameter("idOBD", typeof(string));
			}
			ObjectParameter objectParameter5;
			if (fkCompanyId != null)
			{
				objectParameter5 = new ObjectParameter("fkCompanyId", fkCompanyId);
			}
			else
			{
				objectParameter5 = new ObjectParameter("fkCompanyId", typeof(string));
			}
			ObjectParameter objectParameter6;
			if (trettondagen.HasValue)
			{
				objectParameter6 = new ObjectParameter("trettondagen", trettondagen);
			}
			else
			{
				objectParameter6 = new ObjectParameter("trettondagen", typeof(DateTime));
			}
			return base.ExecuteFunction("pCreateHolidaysAndRulesForTrettondagen", objectParameter, objectParameter2, objectParameter3, objectParameter4, objectParameter5, objectParameter6);
		}
		public int pUpdateRepeaterIdOnEvent(string oldRepeaterId, string newRepeaterId)
		{
			ObjectParameter objectParameter;
			if (oldRepeaterId != null)
			{
				objectParameter = new ObjectParameter("oldRepeaterId", oldRepeaterId);
			}
			else
			{
				objectParameter = new ObjectParameter("oldRepeaterId", typeof(string));
			}
			ObjectParameter objectParameter2;
			if (newRepeaterId != null)
			{
				objectParameter2 = new ObjectParameter("newRepeaterId", newRepeaterId);
			}
			else
			{
				objectParameter2 = new ObjectParameter("newRepeaterId", typeof(string));
			}
			return base.ExecuteFunction("pUpdateRepeaterIdOnEvent", objectParameter, objectParameter2);
		}
		public int pResetRepeatersEvent(string fkSchemaRepeaterTemplateId, DateTime? dateStart)
		{
			ObjectParameter objectParameter;
			if (fkSchemaRepeaterTemplateId != null)
			{
				objectParameter = new ObjectParameter("fkSchemaRepeaterTemplateId", fkSchemaRepeaterTemplateId);
			}
			else
			{
				objectParameter = new ObjectParameter("fkSchemaRepeaterTemplateId", typeof(string));
			}
			ObjectParameter objectParameter2;
			if (dateStart.HasValue)
			{
				objectParameter2 = new ObjectParameter("dateStart", dateStart);
			}
			else
			{
				objectParameter2 = new ObjectParameter("dateStart", typeof(DateTime));
			}
			return base.ExecuteFunction("pResetRepeatersEvent", objectParameter, objectParameter2);
		}
		public ObjectResult<tblReturnValue> pProjectUpdateFKIds(string pkId, string fkCustomerId)
		{
			ObjectParameter objectParameter;
			if (pkId != null)
			{
				objectParameter = new ObjectParameter("pkId", pkId);
			}
			else
			{
				objectParameter = new ObjectParameter("pkId", typeof(string));
			}
			ObjectParameter objectParameter2;
			if (fkCustomerId != null)
			{
				objectParameter2 = new ObjectParameter("fkCustomerId", fkCustomerId);
			}
			else
			{
				objectParameter2 = new ObjectParameter("fkCustomerId", typeof(string));
			}
			return ExecuteFunction<tblReturnValue>("pProjectUpdateFKIds", objectParameter, objectParameter2);
		}
		public ObjectResult<tblReturnValue> pProjectUpdateFKIds(string pkId, string fkCustomerId, MergeOption mergeOption)
		{
			ObjectParameter objectParameter;
			if (pkId != null)
			{
				objectParameter = new ObjectParameter("pkId", pkId);
			}
			else
			{
				objectParameter = new ObjectParameter("pkId", typeof(string));
			}
			ObjectParameter objectParameter2;
			if (fkCustomerId != null)
			{
				objectParameter2 = new ObjectParameter("fkCustomerId", fkCustomerId);
			}
			else
			{
				objectParameter2 = new ObjectParameter("fkCustomerId", typeof(string));
			}
			return ExecuteFunction<tblReturnValue>("pProjectUpdateFKIds", mergeOption, objectParameter, objectParameter2);
		}
	}
}
