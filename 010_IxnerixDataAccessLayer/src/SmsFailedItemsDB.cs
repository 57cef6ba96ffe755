/*
 * Stores one SMS that could not be sent, with its text, send time, number, message type and error
 * description, as a single insert per call. The shared Instance keeps no state; failures are
 * logged with all arguments and returned as false.
 */
using System;

namespace Ixnerix.DataAccessLayer
{
    public class SmsFailedItemsDB
    {
        private static SmsFailedItemsDB _instance = new SmsFailedItemsDB();

        private SmsFailedItemsDB()
        {
        }

        public static SmsFailedItemsDB Instance
        {
            get
            {
                return _instance;
            }
        }

        public bool CreateSmsFailedItems(string text, DateTime dateSent, string telenumber, int messageTypeId, string errorDesc)
        {
            bool result = true;

            try
            {
                using (IxnerixEntities ixnerixEntities = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // The row is built by the generated factory with 0 as its first argument, and
                    // the error description is set separately afterwards.
                    tblSmsFailedItems sms = tblSmsFailedItems.CreatetblSmsFailedItems(0, text, dateSent, telenumber);
                    sms.errorDescription = errorDesc;
                    //Gets the NOT NULL field
                    sms.tblMessageTypeReference.EntityKey = new System.Data.EntityKey("IxnerixEntities.tblMessageType", "pkId", messageTypeId);
                    // The new row is added to this call's context and written by the SaveChanges
                    // that follows; any exception from either step lands in the catch below.
                    ixnerixEntities.AddTotblSmsFailedItems(sms);
                    ixnerixEntities.SaveChanges();
                }
            }
            catch (Exception e)
            {
                result = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), this.GetType().FullName, "CreateSmsFailedItems", e, text, dateSent, telenumber, messageTypeId, errorDesc);
            }
            return result;
        }
    }
}
