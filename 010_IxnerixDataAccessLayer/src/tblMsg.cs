/*
 * Maps the IxnerixModel tblMsg entity, a message between two users. It holds a string key,
 * subject, optional body, read flag, send date and request map id, plus separate deletion flags
 * for sender and receiver. Sender and recipient are held as plain string ids rather than
 * navigation properties, so no related user entity is loaded or checked here. Every setter reports
 * the change to the change tracker, and non-nullable strings are rejected when null.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixnerix.DataAccessLayer {
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblMsg")]
    [DataContractAttribute(IsReference=true)]
    public class tblMsg : EntityObject {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblMsg object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="subject">Initial value of the Subject property.</param>
        /// <param name="fkUserIdTo">Initial value of the fkUserIdTo property.</param>
        /// <param name="fkUserIdFrom">Initial value of the fkUserIdFrom property.</param>
        /// <param name="isDeletedSender">Initial value of the IsDeletedSender property.</param>
        /// <param name="isDeletedReceiver">Initial value of the IsDeletedReceiver property.</param>
        public static tblMsg CreatetblMsg(string pkId, global::System.String subject, string fkUserIdTo, string fkUserIdFrom, global::System.Boolean isDeletedSender, global::System.Boolean isDeletedReceiver) {
            // Sets the key, subject, both user ids and both deletion flags, which are the members
            // declared non-nullable; Body, IsRead, SendDate and requestMapId stay null.
            // Assignments run in order, so a null pkId throws before the rest are set, and a null
            // subject or user id throws at its own step.
            tblMsg tblMsg = new tblMsg();
            tblMsg.pkId = pkId;
            tblMsg.Subject = subject;
            tblMsg.fkUserIdTo = fkUserIdTo;
            tblMsg.fkUserIdFrom = fkUserIdFrom;
            tblMsg.IsDeletedSender = isDeletedSender;
            tblMsg.IsDeletedReceiver = isDeletedReceiver;
            return tblMsg;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string pkId {
            get {
                return _pkId;
            }
            set {
                // String != compares by value, so assigning an equal key string skips
                // notification.
                if (_pkId != value) {
                    ReportPropertyChanging("pkId");
                    // Unlike the int keys of the other entities, this key is a string, so
                    // SetValidValue with false is what rejects a null id.
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private string _pkId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Subject {
            get {
                return _Subject;
            }
            set {
                ReportPropertyChanging("Subject");
                // Subject is required here, unlike tblLog.Subject, so null throws.
                _Subject = StructuralObject.SetValidValue(value, false, "Subject");
                ReportPropertyChanged("Subject");
            }
        }
        private string _Subject;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Body {
            get {
                return _Body;
            }
            set {
                ReportPropertyChanging("Body");
                // Body may be null.
                _Body = StructuralObject.SetValidValue(value, true, "Body");
                ReportPropertyChanged("Body");
            }
        }
        private string _Body;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string fkUserIdTo {
            get {
                return _fkUserIdTo;
            }
            set {
                ReportPropertyChanging("fkUserIdTo");
                // Both user ids are required: false makes null throw for fkUserIdTo and
                // fkUserIdFrom alike.
                _fkUserIdTo = StructuralObject.SetValidValue(value, false, "fkUserIdTo");
                ReportPropertyChanged("fkUserIdTo");
            }
        }
        private string _fkUserIdTo;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string fkUserIdFrom {
            get {
                return _fkUserIdFrom;
            }
            set {
                ReportPropertyChanging("fkUserIdFrom");
                _fkUserIdFrom = StructuralObject.SetValidValue(value, false, "fkUserIdFrom");
                ReportPropertyChanged("fkUserIdFrom");
            }
        }
        private string _fkUserIdFrom;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> IsRead {
            get {
                return _IsRead;
            }
            set {
                ReportPropertyChanging("IsRead");
                // IsRead has three states, null, false or true, and a message built by the factory
                // starts at null.
                _IsRead = StructuralObject.SetValidValue(value, "IsRead");
                ReportPropertyChanged("IsRead");
            }
        }
        private Nullable<global::System.Boolean> _IsRead;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> SendDate {
            get {
                return _SendDate;
            }
            set {
                ReportPropertyChanging("SendDate");
                // Nullable, so a message can exist without a send date.
                _SendDate = StructuralObject.SetValidValue(value, "SendDate");
                ReportPropertyChanged("SendDate");
            }
        }
        private Nullable<global::System.DateTime> _SendDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string requestMapId {
            get {
                return _requestMapId;
            }
            set {
                ReportPropertyChanging("requestMapId");
                // requestMapId is a free string column with no relationship attached.
                _requestMapId = StructuralObject.SetValidValue(value, true, "requestMapId");
                ReportPropertyChanged("requestMapId");
            }
        }
        private string _requestMapId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsDeletedSender {
            get {
                return _IsDeletedSender;
            }
            set {
                ReportPropertyChanging("IsDeletedSender");
                // The two deletion flags are independent: setting one leaves the other unchanged,
                // so each side's deletion is recorded on the same row.
                _IsDeletedSender = StructuralObject.SetValidValue(value, "IsDeletedSender");
                ReportPropertyChanged("IsDeletedSender");
            }
        }
        private global::System.Boolean _IsDeletedSender;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsDeletedReceiver {
            get {
                return _IsDeletedReceiver;
            }
            set {
                ReportPropertyChanging("IsDeletedReceiver");
                // Non-nullable bool, so the factory must be given a value; it is false on an
                // instance made with new until set.
                _IsDeletedReceiver = StructuralObject.SetValidValue(value, "IsDeletedReceiver");
                ReportPropertyChanged("IsDeletedReceiver");
            }
        }
        private global::System.Boolean _IsDeletedReceiver;
        #endregion
    
    }
}
