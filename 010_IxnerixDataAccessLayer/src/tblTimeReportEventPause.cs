/*
 * Defines the tracked entity for one pause inside a time report event, holding a start and end
 * time plus links to a company, its parent event and a user. Its scalar setters raise the same
 * change notifications as the event's, so the change tracker records edits. The parent link shares
 * its association with the event's pause collection, so the relationship manager sees one link
 * from both sides.
 */
using System;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixnerix.DataAccessLayer
{
    [Serializable]
    [EdmEntityType(NamespaceName = "IxnerixModel", Name = "tblTimeReportEventPause")]
    [DataContract(IsReference = true)]
    public partial class tblTimeReportEventPause : EntityObject
    {
        /// <summary>
        /// Create a new tblTimeReportEventPause object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        public static tblTimeReportEventPause CreatetblTimeReportEventPause(string pkId)
        {
            // Only the key is set. Both times stay null and no company, event or user link exists
            // until assigned.
            tblTimeReportEventPause tblTimeReportEventPause = new tblTimeReportEventPause();
            tblTimeReportEventPause.pkId = pkId;
            return tblTimeReportEventPause;
        }
        #region Primitive Properties
    
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public string pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // Assigning the same key again raises no notifications, and SetValidValue with
                // false rejects a null key.
                if (_pkId != value)
                {
                    OnpkIdChanging(value);
                    // The changing call must come before the field update and the changed call
                    // after it, so the tracker keeps the old value and marks the property
                    // modified.
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                    OnpkIdChanged();
                }
            }
        }
        private string _pkId;
        partial void OnpkIdChanging(string value);
        partial void OnpkIdChanged();
    
        /// <summary>
        /// Both times are nullable, and this entity has no duration field. Any pause length has to
        /// be computed from the two times, and nothing here checks that endTime follows startTime.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<System.DateTime> startTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                // There is no equality check, so every assignment, even of the same value, raises
                // the hooks and reports a change; endTime behaves the same.
                OnstartTimeChanging(value);
                ReportPropertyChanging("startTime");
                _startTime = StructuralObject.SetValidValue(value, "startTime");
                ReportPropertyChanged("startTime");
                OnstartTimeChanged();
            }
        }
        private Nullable<System.DateTime> _startTime;
        partial void OnstartTimeChanging(Nullable<System.DateTime> value);
        partial void OnstartTimeChanged();
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<System.DateTime> endTime
        {
            get
            {
                return _endTime;
            }
            set
            {
                OnendTimeChanging(value);
                ReportPropertyChanging("endTime");
                _endTime = StructuralObject.SetValidValue(value, "endTime");
                ReportPropertyChanged("endTime");
                OnendTimeChanged();
            }
        }
        private Nullable<System.DateTime> _endTime;
        partial void OnendTimeChanging(Nullable<System.DateTime> value);
        partial void OnendTimeChanged();

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// The pause's company uses its own association, separate from the event's company link.
        /// This code does not copy the company from the parent event.
        /// </summary>
        [XmlIgnore, SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblTimeReportEventPause_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblTimeReportEventPause_tblCompany", "tblCompany").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblTimeReportEventPause_tblCompany", "tblCompany").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblTimeReportEventPause_tblCompany", "tblCompany");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblTimeReportEventPause_tblCompany", "tblCompany", value);
                }
            }
        }
    
        /// <summary>
        /// This is the other end of the event's tblTimeReportEventPause collection. Setting it
        /// links the pause to that event, and the relationship manager keeps both sides in step.
        /// The getter gives null when the event is not loaded.
        /// </summary>
        [XmlIgnore, SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblTimeReportEventPause_tblTimeReportEvent", "tblTimeReportEvent")]
        public tblTimeReportEvent tblTimeReportEvent
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblTimeReportEvent>("IxnerixModel.FK_tblTimeReportEventPause_tblTimeReportEvent", "tblTimeReportEvent").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblTimeReportEvent>("IxnerixModel.FK_tblTimeReportEventPause_tblTimeReportEvent", "tblTimeReportEvent").Value = value;
            }
        }
        /// <summary>
        /// The setter ignores null and passes any other reference to InitializeRelatedReference,
        /// which attaches a deserialized reference to this pause. Its EntityKey can identify the
        /// parent without loading it.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblTimeReportEvent> tblTimeReportEventReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblTimeReportEvent>("IxnerixModel.FK_tblTimeReportEventPause_tblTimeReportEvent", "tblTimeReportEvent");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblTimeReportEvent>("IxnerixModel.FK_tblTimeReportEventPause_tblTimeReportEvent", "tblTimeReportEvent", value);
                }
            }
        }
    
        /// <summary>
        /// The user link is independent of the parent event's user. Nothing here checks that the
        /// two match.
        /// </summary>
        [XmlIgnore, SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblTimeReportEventPause_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblTimeReportEventPause_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblTimeReportEventPause_tblUsers", "tblUsers").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblTimeReportEventPause_tblUsers", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblTimeReportEventPause_tblUsers", "tblUsers", value);
                }
            }
        }

        #endregion
    }
}
