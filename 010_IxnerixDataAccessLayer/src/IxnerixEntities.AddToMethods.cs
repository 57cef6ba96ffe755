/*
 * Queues new entity objects for insertion through the Entity Framework ObjectContext that this
 * class extends. Each public method takes one typed row object and hands it to the inherited
 * AddObject together with a fixed entity set name. That marks the object as Added in the context's
 * state manager, and no database command runs until SaveChanges is called on the same context
 * instance. All methods share that context's tracking state, so everything added between two
 * SaveChanges calls is written by one save, and a failed save leaves those objects pending. The
 * methods return nothing and do no checking of their own.
 */
namespace Ixnerix.DataAccessLayer
{
    using System.Data.Common;
    using System.Data.Objects;
    using System.Data.EntityClient;
    
    public partial class IxnerixEntities : ObjectContext
    {
    	/// <summary>
    	/// Typed wrapper for one entity set: the parameter type fixes which CLR entity may be
    	/// passed, while the string picks the set it is tracked under. Callers follow it with
    	/// SaveChanges on this same IxnerixEntities instance; saving through a different context
    	/// would not include the added object.
    	/// </summary>
    	public void AddTotblCompany(tblCompany tblCompany)
        {
            // The set name is a plain string matched only at run time against the container's
            // entity sets. If a set is renamed in the model without changing this literal, the
            // code still compiles and fails on the first call.
            base.AddObject("tblCompany", tblCompany);
        }
    
    	public void AddTotblEvent(tblEvent tblEvent)
        {
            base.AddObject("tblEvent", tblEvent);
        }
    
    	public void AddTotblRules(tblRules tblRules)
        {
            // AddObject also adds any untracked objects reachable from this one through navigation
            // properties, so one call can queue a whole graph of new rows; only the root needs an
            // explicit call.
            base.AddObject("tblRules", tblRules);
        }
    
    	public void AddTotblSchema(tblSchema tblSchema)
        {
            base.AddObject("tblSchema", tblSchema);
        }
    
    	public void AddTotblSchemaRepaterActivation(tblSchemaRepaterActivation tblSchemaRepaterActivation)
        {
            // This literal names a set distinct from tblSchemaRepeater below; each string is
            // matched exactly against the model, so neither may be respelled unless the model
            // changes too.
            base.AddObject("tblSchemaRepaterActivation", tblSchemaRepaterActivation);
        }
    
    	public void AddTotblSchemaRepeater(tblSchemaRepeater tblSchemaRepeater)
        {
            base.AddObject("tblSchemaRepeater", tblSchemaRepeater);
        }
    
    	public void AddTotblUsers(tblUsers tblUsers)
        {
            // Adding a tblUsers row does not add a tblUsersExtended row by itself; the extended
            // row is inserted only if it goes through its own method or is reachable from this
            // object's navigation properties.
            base.AddObject("tblUsers", tblUsers);
        }
    
    	public void AddTotblUserSchemaRepeaterMapping(tblUserSchemaRepeaterMapping tblUserSchemaRepeaterMapping)
        {
            base.AddObject("tblUserSchemaRepeaterMapping", tblUserSchemaRepeaterMapping);
        }
    
    	public void AddTotblUsersExtended(tblUsersExtended tblUsersExtended)
        {
            base.AddObject("tblUsersExtended", tblUsersExtended);
        }
    
    	public void AddTotblLog(tblLog tblLog)
        {
            // The passed object becomes tracked by this context, and an EF entity can be tracked
            // by only one ObjectContext at a time, so an object still attached to another context
            // is refused rather than copied.
            base.AddObject("tblLog", tblLog);
        }
    
    	public void AddTotblLogType(tblLogType tblLogType)
        {
            base.AddObject("tblLogType", tblLogType);
        }
    
    	public void AddTotblSchemaUserGroups(tblSchemaUserGroups tblSchemaUserGroups)
        {
            base.AddObject("tblSchemaUserGroups", tblSchemaUserGroups);
        }
    
    	public void AddTotblReturnValue(tblReturnValue tblReturnValue)
        {
            base.AddObject("tblReturnValue", tblReturnValue);
        }
    
    	public void AddTotblUsersExtendedHistory(tblUsersExtendedHistory tblUsersExtendedHistory)
        {
            // History rows are inserted exactly as passed; this method copies nothing from the
            // current tblUsersExtended row, so the caller must fill the history object before
            // adding it.
            base.AddObject("tblUsersExtendedHistory", tblUsersExtendedHistory);
        }
    
    	public void AddTotblEventTypeHistory(tblEventTypeHistory tblEventTypeHistory)
        {
            base.AddObject("tblEventTypeHistory", tblEventTypeHistory);
        }
    
    	public void AddTotblRulesHistory(tblRulesHistory tblRulesHistory)
        {
            base.AddObject("tblRulesHistory", tblRulesHistory);
        }
    
    	public void AddTotblMessageType(tblMessageType tblMessageType)
        {
            base.AddObject("tblMessageType", tblMessageType);
        }
    
    	public void AddTotblSmsFailedItems(tblSmsFailedItems tblSmsFailedItems)
        {
            // Failed, sent and received SMS items are three distinct entity types and sets, so
            // each object can go only through its own method; the compiler rejects passing one
            // kind to another's method.
            base.AddObject("tblSmsFailedItems", tblSmsFailedItems);
        }
    
    	public void AddTotblSmsSentItems(tblSmsSentItems tblSmsSentItems)
        {
            base.AddObject("tblSmsSentItems", tblSmsSentItems);
        }
    
    	public void AddTotblSmsReceivedItems(tblSmsReceivedItems tblSmsReceivedItems)
        {
            base.AddObject("tblSmsReceivedItems", tblSmsReceivedItems);
        }
    
    	public void AddTotblRequestEventMapping(tblRequestEventMapping tblRequestEventMapping)
        {
            base.AddObject("tblRequestEventMapping", tblRequestEventMapping);
        }
    
    	public void AddTotblRequestCode(tblRequestCode tblRequestCode)
        {
            base.AddObject("tblRequestCode", tblRequestCode);
        }
    
    	public void AddTotblWeekTurnoverSchema(tblWeekTurnoverSchema tblWeekTurnoverSchema)
        {
            base.AddObject("tblWeekTurnoverSchema", tblWeekTurnoverSchema);
        }
    
    	public void AddTotblRuleCostSchema(tblRuleCostSchema tblRuleCostSchema)
        {
            base.AddObject("tblRuleCostSchema", tblRuleCostSchema);
        }
    
    	public void AddTotblCompanyInfo(tblCompanyInfo tblCompanyInfo)
        {
            base.AddObject("tblCompanyInfo", tblCompanyInfo);
        }
    
    	public void AddTotblCompanyInvoiceInfo(tblCompanyInvoiceInfo tblCompanyInvoiceInfo)
        {
            base.AddObject("tblCompanyInvoiceInfo", tblCompanyInvoiceInfo);
        }
    
    	public void AddTotblStation(tblStation tblStation)
        {
            base.AddObject("tblStation", tblStation);
        }
    
    	public void AddTotblUnit(tblUnit tblUnit)
        {
            base.AddObject("tblUnit", tblUnit);
        }
    
    	public void AddTotblErrorLog(tblErrorLog tblErrorLog)
        {
            // SaveChanges writes every pending change in the context, so logging an error on a
            // context whose earlier save failed retries those failed objects as well; a separate
            // context keeps the log insert independent of them.
            base.AddObject("tblErrorLog", tblErrorLog);
        }
    
    	public void AddTotblEmployeeGroup(tblEmployeeGroup tblEmployeeGroup)
        {
            base.AddObject("tblEmployeeGroup", tblEmployeeGroup);
        }
    
    	public void AddTotblSchemaRepeatingType(tblSchemaRepeatingType tblSchemaRepeatingType)
        {
            base.AddObject("tblSchemaRepeatingType", tblSchemaRepeatingType);
        }
    
    	public void AddTotblRequestEventMappingType(tblRequestEventMappingType tblRequestEventMappingType)
        {
            base.AddObject("tblRequestEventMappingType", tblRequestEventMappingType);
        }
    
    	public void AddTotblUserJobWarnings(tblUserJobWarnings tblUserJobWarnings)
        {
            base.AddObject("tblUserJobWarnings", tblUserJobWarnings);
        }
    
    	public void AddTotblStationUnitMapping(tblStationUnitMapping tblStationUnitMapping)
        {
            // When the mapping is linked to a new station or unit through navigation properties,
            // SaveChanges orders the inserts by those relationships, so the order of these Add
            // calls does not matter.
            base.AddObject("tblStationUnitMapping", tblStationUnitMapping);
        }
    
    	public void AddTotblSupportChat(tblSupportChat tblSupportChat)
        {
            base.AddObject("tblSupportChat", tblSupportChat);
        }
    
    	public void AddTotblDictionary(tblDictionary tblDictionary)
        {
            base.AddObject("tblDictionary", tblDictionary);
        }
    
    	public void AddTotblFaq(tblFaq tblFaq)
        {
            base.AddObject("tblFaq", tblFaq);
        }
    
    	public void AddTotblHolidays(tblHolidays tblHolidays)
        {
            base.AddObject("tblHolidays", tblHolidays);
        }
    
    	public void AddTotblHolidayRule(tblHolidayRule tblHolidayRule)
        {
            base.AddObject("tblHolidayRule", tblHolidayRule);
        }
    
    	public void AddTotblProduct(tblProduct tblProduct)
        {
            base.AddObject("tblProduct", tblProduct);
        }
    
    	public void AddTotblProductMapping(tblProductMapping tblProductMapping)
        {
            // If the product key is store-generated, its value is not known after AddTotblProduct
            // returns; the added object holds a temporary key until SaveChanges. Code that needs
            // the product's id must read it after the save or link this mapping through a
            // navigation property.
            base.AddObject("tblProductMapping", tblProductMapping);
        }
    
    	public void AddTotblAbsence(tblAbsence tblAbsence)
        {
            base.AddObject("tblAbsence", tblAbsence);
        }
    
    	public void AddTotblEventAbsence(tblEventAbsence tblEventAbsence)
        {
            base.AddObject("tblEventAbsence", tblEventAbsence);
        }
    
    	public void AddTotblEmployeeGroupUserAdmins(tblEmployeeGroupUserAdmins tblEmployeeGroupUserAdmins)
        {
            base.AddObject("tblEmployeeGroupUserAdmins", tblEmployeeGroupUserAdmins);
        }
    
    	public void AddTotblStaffTimeLoginOutReason(tblStaffTimeLoginOutReason tblStaffTimeLoginOutReason)
        {
            base.AddObject("tblStaffTimeLoginOutReason", tblStaffTimeLoginOutReason);
        }
    
    	public void AddTotblStaffTime(tblStaffTime tblStaffTime)
        {
            base.AddObject("tblStaffTime", tblStaffTime);
        }
    
    	public void AddTotblEventTypeClassification(tblEventTypeClassification tblEventTypeClassification)
        {
            base.AddObject("tblEventTypeClassification", tblEventTypeClassification);
        }
    
    	public void AddTotblAttestedTimes(tblAttestedTimes tblAttestedTimes)
        {
            base.AddObject("tblAttestedTimes", tblAttestedTimes);
        }
    
    	public void AddTotblAttestedTimesHist(tblAttestedTimesHist tblAttestedTimesHist)
        {
            // Adding to tblAttestedTimesHist leaves tblAttestedTimes untouched. To keep both in
            // step, add both objects before a single SaveChanges, which writes them in one
            // transaction.
            base.AddObject("tblAttestedTimesHist", tblAttestedTimesHist);
        }
    
    	public void AddTotblMsg(tblMsg tblMsg)
        {
            base.AddObject("tblMsg", tblMsg);
        }
    
   	 	public void AddTotblCompanyStaffTimerInfo(tblCompanyStaffTimerInfo tblCompanyStaffTimerInfo)
        {
            base.AddObject("tblCompanyStaffTimerInfo", tblCompanyStaffTimerInfo);
        }
    
    	public void AddTotblEmployeeNotInSchema(tblEmployeeNotInSchema tblEmployeeNotInSchema)
        {
            base.AddObject("tblEmployeeNotInSchema", tblEmployeeNotInSchema);
        }
    
    	public void AddTotblCompanyActivity(tblCompanyActivity tblCompanyActivity)
        {
            base.AddObject("tblCompanyActivity", tblCompanyActivity);
        }
    
    	public void AddTotblUsersSalary(tblUsersSalary tblUsersSalary)
        {
            base.AddObject("tblUsersSalary", tblUsersSalary);
        }
    
    	public void AddTotblCustomer(tblCustomer tblCustomer)
        {
            base.AddObject("tblCustomer", tblCustomer);
        }
    
    	public void AddTotblCustomerContact(tblCustomerContact tblCustomerContact)
        {
            base.AddObject("tblCustomerContact", tblCustomerContact);
        }
    
    	public void AddTotblProject(tblProject tblProject)
        {
            base.AddObject("tblProject", tblProject);
        }
    
    	public void AddTotblProjectActivity(tblProjectActivity tblProjectActivity)
        {
            base.AddObject("tblProjectActivity", tblProjectActivity);
        }
    
    	public void AddTotblTimeReportCompanyConfig(tblTimeReportCompanyConfig tblTimeReportCompanyConfig)
        {
            base.AddObject("tblTimeReportCompanyConfig", tblTimeReportCompanyConfig);
        }
    
    	public void AddTotblTimeReportEvent(tblTimeReportEvent tblTimeReportEvent)
        {
            base.AddObject("tblTimeReportEvent", tblTimeReportEvent);
        }
    
    	public void AddTotblTimeReportEventPause(tblTimeReportEventPause tblTimeReportEventPause)
        {
            base.AddObject("tblTimeReportEventPause", tblTimeReportEventPause);
        }
    
    	public void AddTotblTimeReportUserConfig(tblTimeReportUserConfig tblTimeReportUserConfig)
        {
            base.AddObject("tblTimeReportUserConfig", tblTimeReportUserConfig);
        }
    
    	public void AddTotblObject(tblObject tblObject)
        {
            base.AddObject("tblObject", tblObject);
        }
    
    	public void AddTotblObjectGroup(tblObjectGroup tblObjectGroup)
        {
            base.AddObject("tblObjectGroup", tblObjectGroup);
        }
    
    	public void AddTotblObjectGroupUserAdmins(tblObjectGroupUserAdmins tblObjectGroupUserAdmins)
        {
            base.AddObject("tblObjectGroupUserAdmins", tblObjectGroupUserAdmins);
        }
    
    	public void AddTotblObjectType(tblObjectType tblObjectType)
        {
            base.AddObject("tblObjectType", tblObjectType);
        }
    
    	public void AddTotblSchemaType(tblSchemaType tblSchemaType)
        {
            base.AddObject("tblSchemaType", tblSchemaType);
        }
    
    	/// <summary>
    	/// Nothing here deduplicates: adding two new mapping objects for the same event and user
    	/// produces two inserts, and any uniqueness rule is enforced only by the store at
    	/// SaveChanges.
    	/// </summary>
    	public void AddTotblEventUserMapping(tblEventUserMapping tblEventUserMapping)
        {
            base.AddObject("tblEventUserMapping", tblEventUserMapping);
        }
    
    	public void AddTotblOBValues(tblOBValues tblOBValues)
        {
            base.AddObject("tblOBValues", tblOBValues);
        }
    
    	public void AddTotblUnionDeal(tblUnionDeal tblUnionDeal)
        {
            base.AddObject("tblUnionDeal", tblUnionDeal);
        }
    
    	public void AddTotblUnionDealOBType(tblUnionDealOBType tblUnionDealOBType)
        {
            base.AddObject("tblUnionDealOBType", tblUnionDealOBType);
        }
    
    	public void AddTotblEventType(tblEventType tblEventType)
        {
            base.AddObject("tblEventType", tblEventType);
        }
    
    	public void AddTotblUserSchemaViewMapping(tblUserSchemaViewMapping tblUserSchemaViewMapping)
        {
            base.AddObject("tblUserSchemaViewMapping", tblUserSchemaViewMapping);
        }
    
    	public void AddTotblBilling(tblBilling tblBilling)
        {
            base.AddObject("tblBilling", tblBilling);
        }
    
    	public void AddTotblInvoice(tblInvoice tblInvoice)
        {
            base.AddObject("tblInvoice", tblInvoice);
        }
    
    	public void AddTotblInvoiceDetails(tblInvoiceDetails tblInvoiceDetails)
        {
            // An invoice and its detail rows are inserted atomically only when they are added to
            // the same context and saved together; a SaveChanges call in between commits the
            // invoice alone.
            base.AddObject("tblInvoiceDetails", tblInvoiceDetails);
        }
    
    	public void AddTotblBillingExtraCompanyMapping(tblBillingExtraCompanyMapping tblBillingExtraCompanyMapping)
        {
            base.AddObject("tblBillingExtraCompanyMapping", tblBillingExtraCompanyMapping);
        }
    
    	public void AddTotblUsersTimebankHistory(tblUsersTimebankHistory tblUsersTimebankHistory)
        {
            base.AddObject("tblUsersTimebankHistory", tblUsersTimebankHistory);
        }
    
    	public void AddTotblEventClassType(tblEventClassType tblEventClassType)
        {
            base.AddObject("tblEventClassType", tblEventClassType);
        }
    
    	public void AddTotblSchemaUsers(tblSchemaUsers tblSchemaUsers)
        {
            // These methods must not be called on a shared instance from several threads at once,
            // because ObjectContext is not thread-safe and its state manager would be modified
            // concurrently.
            base.AddObject("tblSchemaUsers", tblSchemaUsers);
        }
    }
}
