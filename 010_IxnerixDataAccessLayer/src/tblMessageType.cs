/*
 * Maps the IxnerixModel tblMessageType entity: an int key, a required messageType name, an
 * optional description and a required active flag. It is the one side of three relationships,
 * exposing the failed, sent and received SMS item collections through the RelationshipManager.
 * Each of these collections is keyed by a relationship name that must match the model. Scalar
 * setters bracket every write with ReportPropertyChanging and ReportPropertyChanged for change
 * tracking, and collection setters ignore null.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixnerix.DataAccessLayer {
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblMessageType")]
    [DataContractAttribute(IsReference=true)]
    public class tblMessageType : EntityObject {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblMessageType object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="messageType">Initial value of the messageType property.</param>
        /// <param name="active">Initial value of the active property.</param>
        public static tblMessageType CreatetblMessageType(int pkId, global::System.String messageType, global::System.Boolean active) {
            // Sets every non-nullable member, leaving the nullable description null. A null
            // messageType throws from its setter before the object is returned.
            tblMessageType tblMessageType = new tblMessageType();
            tblMessageType.pkId = pkId;
            tblMessageType.messageType = messageType;
            tblMessageType.active = active;
            return tblMessageType;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int pkId {
            get {
                return _pkId;
            }
            set {
                // The key notifies only on a real change, unlike the other setters, which notify
                // on every assignment.
                if (_pkId != value) {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private int _pkId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string messageType {
            get {
                return _messageType;
            }
            set {
                ReportPropertyChanging("messageType");
                // false makes SetValidValue reject null, as IsNullable=false requires.
                _messageType = StructuralObject.SetValidValue(value, false, "messageType");
                ReportPropertyChanged("messageType");
            }
        }
        private string _messageType;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string description {
            get {
                return _description;
            }
            set {
                ReportPropertyChanging("description");
                // true lets description be cleared to null.
                _description = StructuralObject.SetValidValue(value, true, "description");
                ReportPropertyChanged("description");
            }
        }
        private string _description;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool active {
            get {
                return _active;
            }
            set {
                ReportPropertyChanging("active");
                // A bool can't be null, so SetValidValue has nothing to reject here; active is
                // false on an instance made with new until it is set.
                _active = StructuralObject.SetValidValue(value, "active");
                ReportPropertyChanged("active");
            }
        }
        private bool _active;
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSmsFailedItems_tblMessageType", "tblSmsFailedItems")]
        public EntityCollection<tblSmsFailedItems> tblSmsFailedItems {
            get {
                // Live collection of tblSmsFailedItems rows on
                // FK_tblSmsFailedItems_tblMessageType; it holds the items loaded or attached
                // through the context.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSmsFailedItems>("IxnerixModel.FK_tblSmsFailedItems_tblMessageType", "tblSmsFailedItems");
            }
            set {
                // Null is ignored, leaving the current collection; a non-null collection is
                // attached through InitializeRelatedCollection. The same rule holds for the sent
                // and received collections below.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSmsFailedItems>("IxnerixModel.FK_tblSmsFailedItems_tblMessageType", "tblSmsFailedItems", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSmsSentItems_tblMessageType", "tblSmsSentItems")]
        public EntityCollection<tblSmsSentItems> tblSmsSentItems {
            get {
                // Sent items use their own relationship, FK_tblSmsSentItems_tblMessageType, so a
                // message type's sent and failed collections are tracked separately.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSmsSentItems>("IxnerixModel.FK_tblSmsSentItems_tblMessageType", "tblSmsSentItems");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSmsSentItems>("IxnerixModel.FK_tblSmsSentItems_tblMessageType", "tblSmsSentItems", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSmsRecievedItems_tblMessageType1", "tblSmsReceivedItems")]
        public EntityCollection<tblSmsReceivedItems> tblSmsReceivedItems {
            get {
                // The relationship name is tblSmsRecievedItems ending in 1, while the role is
                // tblSmsReceivedItems; both strings must stay exactly as the model declares them
                // or the lookup fails.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSmsReceivedItems>("IxnerixModel.FK_tblSmsRecievedItems_tblMessageType1", "tblSmsReceivedItems");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSmsReceivedItems>("IxnerixModel.FK_tblSmsRecievedItems_tblMessageType1", "tblSmsReceivedItems", value);
                }
            }
        }

        #endregion
    }
}
