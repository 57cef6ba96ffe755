/*
 * Defines the tracked entity for one time report event and lets callers work with its links by
 * key, without loading the related rows. The scalar setters raise change notifications so the
 * change tracker records edits. The navigation properties read and write the company, customer,
 * project, activity, user and absence links, plus the event's pauses, through the relationship
 * manager. The hand-written Fk properties get and set each link's EntityKey directly.
 * AccountableId builds on three of them to pick the most specific target this time is booked to.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixnerix.DataAccessLayer
{
    [Serializable]
    [EdmEntityType(NamespaceName = "IxnerixModel", Name = "tblTimeReportEvent")]
    [DataContract(IsReference = true)]
    public partial class tblTimeReportEvent : EntityObject
    {
        /// <summary>
        /// Create a new tblTimeReportEvent object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        public static tblTimeReportEvent CreatetblTimeReportEvent(string pkId)
        {
            // The factory fills in only the key. Every nullable scalar stays null, isAttested
            // stays false and no relationship key is set, so callers assign FkUserId, FkCompanyId
            // and the others afterwards.
            tblTimeReportEvent tblTimeReportEvent = new tblTimeReportEvent();
            tblTimeReportEvent.pkId = pkId;
            return tblTimeReportEvent;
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
                // The equality check skips all notifications when the same key is assigned again.
                // Passing false as the nullable flag to SetValidValue makes it reject a null key,
                // matching IsNullable=false on the attribute.
                if (_pkId != value)
                {
                    OnpkIdChanging(value);
                    // ReportPropertyChanging must run before the field changes and
                    // ReportPropertyChanged after it, so the change tracker can capture the old
                    // value and then mark the property modified. Swapping or dropping either call
                    // leaves the edit untracked.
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
        /// All three DateTime values may be null, so an event can exist before its start, end or
        /// date is known. Nothing in these setters compares them or checks that endTime follows
        /// startTime.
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
                // Unlike pkId, this setter has no equality check. Every assignment, even of the
                // current value, runs both partial hooks and reports the property as changed; the
                // same holds for every other scalar setter below.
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
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<System.DateTime> date
        {
            get
            {
                return _date;
            }
            set
            {
                OndateChanging(value);
                ReportPropertyChanging("date");
                _date = StructuralObject.SetValidValue(value, "date");
                ReportPropertyChanged("date");
                OndateChanged();
            }
        }
        private Nullable<System.DateTime> _date;
        partial void OndateChanging(Nullable<System.DateTime> value);
        partial void OndateChanged();
    
        /// <summary>
        /// totalHours is a nullable whole number stored beside the times. No setter here derives it
        /// from startTime and endTime, so it only changes when assigned.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<int> totalHours
        {
            get
            {
                return _totalHours;
            }
            set
            {
                OntotalHoursChanging(value);
                ReportPropertyChanging("totalHours");
                _totalHours = StructuralObject.SetValidValue(value, "totalHours");
                ReportPropertyChanged("totalHours");
                OntotalHoursChanged();
            }
        }
        private Nullable<int> _totalHours;
        partial void OntotalHoursChanging(Nullable<int> value);
        partial void OntotalHoursChanged();
    
        /// <summary>
        /// isAttested is the only non-nullable scalar apart from the key, and a new entity starts
        /// with it set to false.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public bool isAttested
        {
            get
            {
                return _isAttested;
            }
            set
            {
                OnisAttestedChanging(value);
                ReportPropertyChanging("isAttested");
                _isAttested = StructuralObject.SetValidValue(value, "isAttested");
                ReportPropertyChanged("isAttested");
                OnisAttestedChanged();
            }
        }
        private bool _isAttested;
        partial void OnisAttestedChanging(bool value);
        partial void OnisAttestedChanged();
    
        /// <summary>
        /// The attest fields form a second set of start, end and hour values stored next to the
        /// reported ones. None of these setters copies values between the two sets or compares
        /// them.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<System.DateTime> attestStartTime
        {
            get
            {
                return _attestStartTime;
            }
            set
            {
                OnattestStartTimeChanging(value);
                ReportPropertyChanging("attestStartTime");
                _attestStartTime = StructuralObject.SetValidValue(value, "attestStartTime");
                ReportPropertyChanged("attestStartTime");
                OnattestStartTimeChanged();
            }
        }
        private Nullable<System.DateTime> _attestStartTime;
        partial void OnattestStartTimeChanging(Nullable<System.DateTime> value);
        partial void OnattestStartTimeChanged();
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<System.DateTime> attestEndTime
        {
            get
            {
                return _attestEndTime;
            }
            set
            {
                OnattestEndTimeChanging(value);
                ReportPropertyChanging("attestEndTime");
                _attestEndTime = StructuralObject.SetValidValue(value, "attestEndTime");
                ReportPropertyChanged("attestEndTime");
                OnattestEndTimeChanged();
            }
        }
        private Nullable<System.DateTime> _attestEndTime;
        partial void OnattestEndTimeChanging(Nullable<System.DateTime> value);
        partial void OnattestEndTimeChanged();
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<int> attestTotalHours
        {
            get
            {
                return _attestTotalHours;
            }
            set
            {
                OnattestTotalHoursChanging(value);
                ReportPropertyChanging("attestTotalHours");
                _attestTotalHours = StructuralObject.SetValidValue(value, "attestTotalHours");
                ReportPropertyChanged("attestTotalHours");
                OnattestTotalHoursChanged();
            }
        }
        private Nullable<int> _attestTotalHours;
        partial void OnattestTotalHoursChanging(Nullable<int> value);
        partial void OnattestTotalHoursChanged();

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Navigation properties are left out of XML and SOAP serialization but kept as data
        /// members. With DataContract IsReference=true, the cycle from an event to its pauses and
        /// back is written as references instead of recursing.
        /// </summary>
        [XmlIgnore, SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblTimeReportEvent_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                // The getter returns the related company only when it is loaded or attached, and
                // null otherwise, even when tblCompanyReference already holds a key. That is why
                // the Fk properties below fall back to the key.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblTimeReportEvent_tblCompany", "tblCompany").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblTimeReportEvent_tblCompany", "tblCompany").Value = value;
            }
        }
        /// <summary>
        /// This exposes the EntityReference itself, whose EntityKey can be read or set without
        /// loading the company. The setter ignores null and passes any other reference to
        /// InitializeRelatedReference, which attaches a deserialized reference to this entity.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblTimeReportEvent_tblCompany", "tblCompany");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblTimeReportEvent_tblCompany", "tblCompany", value);
                }
            }
        }
    
        [XmlIgnore, SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblTimeReportEvent_tblCustomer", "tblCustomer")]
        public tblCustomer tblCustomer
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCustomer>("IxnerixModel.FK_tblTimeReportEvent_tblCustomer", "tblCustomer").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCustomer>("IxnerixModel.FK_tblTimeReportEvent_tblCustomer", "tblCustomer").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblCustomer> tblCustomerReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCustomer>("IxnerixModel.FK_tblTimeReportEvent_tblCustomer", "tblCustomer");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCustomer>("IxnerixModel.FK_tblTimeReportEvent_tblCustomer", "tblCustomer", value);
                }
            }
        }
    
        [XmlIgnore, SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblTimeReportEvent_tblProject", "tblProject")]
        public tblProject tblProject
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblProject>("IxnerixModel.FK_tblTimeReportEvent_tblProject", "tblProject").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblProject>("IxnerixModel.FK_tblTimeReportEvent_tblProject", "tblProject").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblProject> tblProjectReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblProject>("IxnerixModel.FK_tblTimeReportEvent_tblProject", "tblProject");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblProject>("IxnerixModel.FK_tblTimeReportEvent_tblProject", "tblProject", value);
                }
            }
        }
    
        [XmlIgnore, SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblTimeReportEvent_tblProjectActivity", "tblProjectActivity")]
        public tblProjectActivity tblProjectActivity
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblProjectActivity>("IxnerixModel.FK_tblTimeReportEvent_tblProjectActivity", "tblProjectActivity").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblProjectActivity>("IxnerixModel.FK_tblTimeReportEvent_tblProjectActivity", "tblProjectActivity").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblProjectActivity> tblProjectActivityReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblProjectActivity>("IxnerixModel.FK_tblTimeReportEvent_tblProjectActivity", "tblProjectActivity");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblProjectActivity>("IxnerixModel.FK_tblTimeReportEvent_tblProjectActivity", "tblProjectActivity", value);
                }
            }
        }
    
        /// <summary>
        /// One event holds many pauses through the same association that
        /// tblTimeReportEventPause.tblTimeReportEvent uses, so adding a pause here and setting the
        /// pause's parent are two sides of one link. Assigning null is ignored and keeps the
        /// current collection.
        /// </summary>
        [XmlIgnore, SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblTimeReportEventPause_tblTimeReportEvent", "tblTimeReportEventPause")]
        public EntityCollection<tblTimeReportEventPause> tblTimeReportEventPause
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblTimeReportEventPause>("IxnerixModel.FK_tblTimeReportEventPause_tblTimeReportEvent", "tblTimeReportEventPause");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblTimeReportEventPause>("IxnerixModel.FK_tblTimeReportEventPause_tblTimeReportEvent", "tblTimeReportEventPause", value);
                }
            }
        }
    
        [XmlIgnore, SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblTimeReportEvent_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblTimeReportEvent_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblTimeReportEvent_tblUsers", "tblUsers").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblTimeReportEvent_tblUsers", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblTimeReportEvent_tblUsers", "tblUsers", value);
                }
            }
        }
    
        /// <summary>
        /// Unlike the other links, the absence has an integer key, which FkAbsenceId converts to
        /// and from int?.
        /// </summary>
        [XmlIgnore, SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblTimeReportEvent_tblAbsence", "tblAbsence")]
        public tblAbsence tblAbsence
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblAbsence>("IxnerixModel.FK_tblTimeReportEvent_tblAbsence", "tblAbsence").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblAbsence>("IxnerixModel.FK_tblTimeReportEvent_tblAbsence", "tblAbsence").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblAbsence> tblAbsenceReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblAbsence>("IxnerixModel.FK_tblTimeReportEvent_tblAbsence", "tblAbsence");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblAbsence>("IxnerixModel.FK_tblTimeReportEvent_tblAbsence", "tblAbsence", value);
                }
            }
        }

        #endregion


        /// <summary>
        /// Picks the most specific accounting target and tags its kind with a prefix: an activity
        /// wins over a project, and a project over a customer. An activity counts only while a
        /// project is also set. Example: customer "12", project "7" and no activity give "P_7";
        /// adding activity "3" gives "A_3"; activity "3" with no project gives "C_12".
        /// </summary>
        public string AccountableId
        {
            get
            {
                string prefix = "C_";
                string accountableId = FkCustomerId;

                if (FkProjectId != null)
                {
                    prefix = "P_";
                    accountableId = FkProjectId;

                    if (FkProjectActivityId != null)
                    {
                        accountableId = FkProjectActivityId;
                        prefix = "A_";
                    }
                }

                // With no project and a null customer key, the result is null rather than a bare
                // "C_".
                return accountableId == null ? null : prefix + accountableId;
            }
        }

        /// <summary>
        /// Reads and writes the project foreign key through the reference's EntityKey, so the
        /// project never has to be loaded. Null clears the key, and any other value replaces it
        /// with a key on the IxnerixEntities.tblProject set whose single member is pkId.
        /// </summary>
        public string FkProjectId
        {
            set
            {
                if (value == null)
                {
                    tblProjectReference.EntityKey = null;
                    return;
                }
                tblProjectReference.EntityKey = new EntityKey("IxnerixEntities.tblProject", "pkId", value);
            }
            get
            {
                // A loaded project takes precedence over the stored key, and the result is null
                // when neither exists. The key has one member, pkId, so index 0 holds its value.
                if (tblProject != null)
                    return tblProject.pkId;
                if (tblProjectReference.EntityKey == null)
                    return null;

                return tblProjectReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
        }

        /// <summary>
        /// Unlike FkProjectId, this setter writes only when no company key exists yet. The first
        /// company assigned stays, and later assignments leave it unchanged.
        /// </summary>
        public string FkCompanyId
        {
            set
            {
                if (tblCompanyReference.EntityKey == null)
                    tblCompanyReference.EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", value);
            }
            get
            {
                if (tblCompany != null)
                    return tblCompany.pkId;
                if (tblCompanyReference.EntityKey == null)
                    return null;

                return tblCompanyReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
        }

        /// <summary>
        /// Follows the same first-write rule as FkCompanyId: once a user key exists, further
        /// assignments do not replace it.
        /// </summary>
        public string FkUserId
        {
            set
            {
                if (tblUsersReference.EntityKey == null)
                    tblUsersReference.EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", value);
            }
            get
            {
                if (tblUsers != null)
                    return tblUsers.pkId;
                if (tblUsersReference.EntityKey == null)
                    return null;

                return tblUsersReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
        }

        /// <summary>
        /// Null always clears the absence key, but a non-null value is stored only when no key
        /// exists. Example: with key 4, assigning 9 keeps 4; assigning null and then 9 gives 9.
        /// </summary>
        public int? FkAbsenceId
        {
            set
            {
                if (value == null)
                    tblAbsenceReference.EntityKey = null;
                else if (tblAbsenceReference.EntityKey == null)
                    tblAbsenceReference.EntityKey = new EntityKey("IxnerixEntities.tblAbsence", "pkId", value);
            }
            get
            {
                if (tblAbsence != null)
                    return tblAbsence.pkId;
                if (tblAbsenceReference.EntityKey == null)
                    return null;

                // The key value is turned into text and parsed back to an int, so a key holding 4
                // returns 4.
                return int.Parse(tblAbsenceReference.EntityKey.EntityKeyValues[0].Value.ToString());
            }
        }

        /// <summary>
        /// Behaves like FkProjectId: null clears the key and any other value replaces it.
        /// AccountableId falls back to this id when no project is set.
        /// </summary>
        public string FkCustomerId
        {
            set
            {
                if (value == null)
                {
                    tblCustomerReference.EntityKey = null;
                    return;
                }
                tblCustomerReference.EntityKey = new EntityKey("IxnerixEntities.tblCustomer", "pkId", value);
            }
            get
            {
                if (tblCustomer != null)
                    return tblCustomer.pkId;
                if (tblCustomerReference.EntityKey == null)
                    return null;

                return tblCustomerReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
        }

        /// <summary>
        /// Null clears the key and any other value replaces it. The activity affects AccountableId
        /// only while FkProjectId is also non-null.
        /// </summary>
        public string FkProjectActivityId
        {
            set
            {
                if (value == null)
                {
                    tblProjectActivityReference.EntityKey = null;
                    return;
                }
                tblProjectActivityReference.EntityKey = new EntityKey("IxnerixEntities.tblProjectActivity", "pkId", value);
            }
            get
            {
                if (tblProjectActivity != null)
                    return tblProjectActivity.pkId;
                if (tblProjectActivityReference.EntityKey == null)
                    return null;

                return tblProjectActivityReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
        }
    }
}
