/*
 * Mail holds one message's fields. The constructor builds it from a stored tblMsg row, and
 * ConvertToTblMail turns it back into a new tblMsg; MessageManager uses both for its reads and
 * inserts. The tblMsg row has no deletion flags, so the constructor reads them from the same
 * record through a separate IxnerixEntities context.
 */
using System;
using System.Linq;
using Ixnerix.DataAccessLayer;

namespace Ixnerix.MessageSystem
{
    public class Mail
    {
        public string pkId { get; set; }
        public string fkUserIdFrom { get; set; }
        public string fkUserIdTo { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string MapId { get; set; }
        public bool IsRead { get; set; }
        public DateTime SendDate { get; set; }

        public bool IsDeletedSender { get; set; }
        public bool IsDeletedReceiver { get; set; }

        public Mail()
        {
        }

        public Mail(tblMsg m)
        {
            // A null row leaves every field at its default (null strings, false flags,
            // DateTime.MinValue), so GetMail yields an empty Mail rather than null when no row
            // matches.
            if (m == null)
                return;

            this.pkId = m.pkId;

            // A null IsRead in the database stays false here.
            if (m.IsRead.HasValue)
                this.IsRead = m.IsRead.Value;

            this.MapId = m.requestMapId;
            this.Body = m.Body;
            this.Subject = m.Subject;
            this.fkUserIdFrom = m.fkUserIdFrom;
            this.fkUserIdTo = m.fkUserIdTo;

            IsDeletedSender = false;
            IsDeletedReceiver = false;

            using(IxnerixEntities db = IxnerixEntitiesFactory.CreateIxnerixEntities())
            {
                var msg = db.tblMsg.FirstOrDefault(l => l.pkId == pkId);
                IsDeletedSender = msg.IsDeletedSender;
                IsDeletedReceiver = msg.IsDeletedReceiver;
            }

            if (m.SendDate.HasValue)
                this.SendDate = m.SendDate.Value;
        }

        public tblMsg ConvertToTblMail()
        {
            tblMsg m = new tblMsg();
            m.Body = this.Body;
            m.fkUserIdFrom = this.fkUserIdFrom;
            m.fkUserIdTo = this.fkUserIdTo;
            m.IsRead = this.IsRead;
            m.SendDate = this.SendDate;
            m.requestMapId = this.MapId;

            // An existing id keeps the row's key, while a Mail made with the parameterless
            // constructor gets a new 36-character GUID string that fits the NVarChar(36) key.
            if (this.pkId != null)
                m.pkId = this.pkId;
            else
                m.pkId = Guid.NewGuid().ToString();

            m.Subject = this.Subject;

            return m;
        }
    }
}
