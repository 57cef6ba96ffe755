/*
 * Records one sent SMS as a new row, reached through the single shared instance with a fresh
 * entity context per call; failures are logged and reported as false rather than thrown.
 */
using System;
using System.Net.Mail;
using Ixnerix.Common;
using System.Data;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Data.SqlClient;
using System.Web;

namespace Ixnerix.DataAccessLayer
{
   #region SmsSentItemsDB Single Ton

    public class SmsSentItemsDB
    {
        /// <summary>
        /// Created once when the type is initialized; the private constructor leaves this as the
        /// only instance.
        /// </summary>
        private static SmsSentItemsDB _instance = new SmsSentItemsDB();

        private SmsSentItemsDB()
        {
        }

        public static SmsSentItemsDB Instance  //singleton
        {
            get
            {
                return _instance;
            }
        }
        
        public bool CreateSmsSentItems(string text, DateTime? dateSent, string telenumber,
         int messageTypeId, int responseCode, string companyId)
        {
            bool isSucess = true;
            try
            {
                using (IxnerixEntities objDataBase = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    long providedNumber=-1;
                    // If the text is not a whole number that fits in a long, TryParse sets
                    // providedNumber to 0 and overwrites the -1, so a number such as "12-34" is
                    // stored as 0.
                    long.TryParse(telenumber,out providedNumber);
                    // A null dateSent falls back to the current local time.
                    DateTime d = System.DateTime.Now;
                    if (dateSent.HasValue)
                    {
                        d = dateSent.Value;
                    }

                    
                    tblSmsSentItems newMessage = tblSmsSentItems.CreatetblSmsSentItems(0,text,d,
                    providedNumber, responseCode, companyId);
                    
                    // The message type is linked by its key alone, without loading the
                    // tblMessageType row.
                    newMessage.tblMessageTypeReference.EntityKey
                    = new System.Data.EntityKey("IxnerixEntities.tblMessageType", "pkId",messageTypeId);

                    objDataBase.AddTotblSmsSentItems(newMessage);
                    objDataBase.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                isSucess = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, 
                    "CreateSmsSentItemsDB", ex, new object[] { text, dateSent, telenumber, messageTypeId });
            }
            return isSucess;
        }
      
    }

    #endregion
}
