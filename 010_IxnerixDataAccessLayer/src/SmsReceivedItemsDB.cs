/*
 * Stores one incoming SMS per call with its text, number, send date, message type and company. The
 * shared Instance holds no state; each call uses its own entity context, and failures are logged
 * and returned as false.
 */
using System;

namespace Ixnerix.DataAccessLayer
{
    public class SmsReceivedItemsDB
    {
        private static SmsReceivedItemsDB _instance = new SmsReceivedItemsDB();

        private SmsReceivedItemsDB()
        {
        }

        public static SmsReceivedItemsDB Instance
        {
            get
            {
                return _instance;
            }
        }


        public bool CreateSmsReceivedItems(string text, DateTime dateSent, string telenumber, int messageTypeId, string companyId)
        {
            bool result = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // This factory takes the number before the date, the reverse of the order used
                    // for failed items.
                    tblSmsReceivedItems sms = tblSmsReceivedItems.CreatetblSmsReceivedItems(0, text, telenumber, dateSent);
                    //Gets the NOT NULL field
                    sms.tblMessageTypeReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblMessageType", "pkId", messageTypeId);
                    // The company is set directly through the foreign-key column, while the
                    // message type is linked through its reference key.
                    sms.fkCompanyId = companyId;
                    ixnerixEntities.AddTotblSmsReceivedItems(sms);
                    ixnerixEntities.SaveChanges();
                }
            }
            catch (Exception e)
            {
                result = false;
                // The log arguments leave out companyId, so a failed insert's record does not show
                // which company it was for.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateSmsReceivedItems", e, text, dateSent, telenumber, messageTypeId);
            }
            return result;
        }
    }
}
