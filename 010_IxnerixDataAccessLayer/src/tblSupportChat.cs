/*
 * Maps one row of the tblSupportChat table in the IxnerixModel model to an Entity Framework
 * EntityObject holding a chat entry: a user key, a sender name, a session string, message text and
 * a creation time, keyed by the integer pkId. The static factory fills every column through the
 * property setters, so those values get the same validation and change notification as any later
 * assignment. Each setter runs the same sequence: a partial Changing hook, ReportPropertyChanging,
 * StructuralObject.SetValidValue, ReportPropertyChanged, then a partial Changed hook. The hooks
 * are declared here and may be implemented in another part of this partial class.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [EdmEntityType(NamespaceName="IxnerixModel", Name="tblSupportChat")]
    [DataContract(IsReference=true)]
    public partial class tblSupportChat : EntityObject
    {
        /// <summary>
        /// All four strings map to non-nullable columns, so passing null for fkUserId, senderName,
        /// session or message makes that setter throw, and no object is returned. Example:
        /// CreatetblSupportChat(0, "u", "n", "s", "m", now) leaves pkId at 0 without any change
        /// notification, because the key setter skips a value equal to the field's default of 0.
        /// </summary>
        public static tblSupportChat CreatetblSupportChat(int pkId, string fkUserId, string senderName, string session, string message, global::System.DateTime createDate)
        {
            tblSupportChat tblSupportChat = new tblSupportChat();
            tblSupportChat.pkId = pkId;
            tblSupportChat.fkUserId = fkUserId;
            tblSupportChat.SenderName = senderName;
            tblSupportChat.session = session;
            tblSupportChat.message = message;
            tblSupportChat.createDate = createDate;
            return tblSupportChat;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int pkId
        {
            get
            {
                return _pkId;
            }
            // The equality check guards only the key. Assigning the current key raises no events
            // and calls no hooks, while every other setter here reports even an unchanged value.
            set
            {
                if (_pkId != value)
                {
                    OnpkIdChanging(value);
                    // This is reported before the field is written, so the change tracker can
                    // still see the old value; ReportPropertyChanged follows once the new value is
                    // stored.
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                    OnpkIdChanged();
                }
            }
        }
        private int _pkId;
        #region pkId Changed
        /// <summary>
        /// The Changing hook receives the incoming value before it is stored. If no part of the
        /// class implements these hooks, the compiler removes the calls.
        /// </summary>
        partial void OnpkIdChanging(int value);
        partial void OnpkIdChanged();
        #endregion

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string fkUserId
        {
            get
            {
                return _fkUserId;
            }
            // Passing false to SetValidValue marks the value as non-nullable, so null throws
            // before the field changes. By then the Changing hook and ReportPropertyChanging have
            // already run.
            set
            {
                OnfkUserIdChanging(value);
                ReportPropertyChanging("fkUserId");
                _fkUserId = StructuralObject.SetValidValue(value, false, "fkUserId");
                ReportPropertyChanged("fkUserId");
                OnfkUserIdChanged();
            }
        }
        private string _fkUserId;
        #region fkUserId Changed
        partial void OnfkUserIdChanging(string value);
        partial void OnfkUserIdChanged();
        #endregion

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string SenderName
        {
            get
            {
                return _SenderName;
            }
            // Same non-nullable rule as fkUserId: a null sender name throws and leaves the
            // previous value in place.
            set
            {
                OnSenderNameChanging(value);
                ReportPropertyChanging("SenderName");
                _SenderName = StructuralObject.SetValidValue(value, false, "SenderName");
                ReportPropertyChanged("SenderName");
                OnSenderNameChanged();
            }
        }
        private string _SenderName;
        #region SenderName Changed
        partial void OnSenderNameChanging(string value);
        partial void OnSenderNameChanged();
        #endregion

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string session
        {
            get
            {
                return _session;
            }
            // The session text is stored as given once it passes the null check; nothing here
            // checks its format or length.
            set
            {
                OnsessionChanging(value);
                ReportPropertyChanging("session");
                _session = StructuralObject.SetValidValue(value, false, "session");
                ReportPropertyChanged("session");
                OnsessionChanged();
            }
        }
        private string _session;
        #region session Changed
        partial void OnsessionChanging(string value);
        partial void OnsessionChanged();
        #endregion

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string message
        {
            get
            {
                return _message;
            }
            // A null message throws. An empty string is not null, so it passes and is stored.
            set
            {
                OnmessageChanging(value);
                ReportPropertyChanging("message");
                _message = StructuralObject.SetValidValue(value, false, "message");
                ReportPropertyChanged("message");
                OnmessageChanged();
            }
        }
        private string _message;
        #region message Changed
        partial void OnmessageChanging(string value);
        partial void OnmessageChanged();
        #endregion

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime createDate
        {
            get
            {
                return _createDate;
            }
            // DateTime is a value type, so this SetValidValue overload takes no nullability flag.
            // An unset field holds DateTime.MinValue, and that value is stored unchanged like any
            // other.
            set
            {
                OncreateDateChanging(value);
                ReportPropertyChanging("createDate");
                _createDate = StructuralObject.SetValidValue(value, "createDate");
                ReportPropertyChanged("createDate");
                OncreateDateChanged();
            }
        }
        private global::System.DateTime _createDate;
        #region createDate Changed
        partial void OncreateDateChanging(global::System.DateTime value);
        partial void OncreateDateChanged();
        #endregion

    
    }
}
