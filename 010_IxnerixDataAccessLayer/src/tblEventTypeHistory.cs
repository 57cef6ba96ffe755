/*
 * Holds a row of event type settings: alias, name, time unit, optional start and end times, break
 * length and colour. The row also carries a company key, a modification time and links to a user
 * and to an event type. The entity key here is named id rather than pkId. Scalars follow the same
 * pattern throughout: each setter validates its value with StructuralObject.SetValidValue and
 * reports the change before and after assigning. The two relationships are each exposed as an
 * object property plus an EntityReference property backed by the same RelationshipManager end.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    [Serializable]
    [EdmEntityType(NamespaceName="IxnerixModel", Name="tblEventTypeHistory")]
    [DataContract(IsReference=true)]
    public class tblEventTypeHistory : EntityObject
    {
        /// <summary>
        /// Sets only the four non-nullable members. Alias, Name and Color stay null, and TimeStart,
        /// TimeEnd and BreakInMinutes have no value. The lower-case timeUnit parameter feeds the
        /// TimeUnit property, and a null fkCompanyId throws.
        /// </summary>
        public static tblEventTypeHistory CreatetblEventTypeHistory(int id, string fkCompanyId, int timeUnit, global::System.DateTime modifiedDate)
        {
            tblEventTypeHistory tblEventTypeHistory = new tblEventTypeHistory();
            tblEventTypeHistory.id = id;
            tblEventTypeHistory.fkCompanyId = fkCompanyId;
            tblEventTypeHistory.TimeUnit = timeUnit;
            tblEventTypeHistory.modifiedDate = modifiedDate;
            return tblEventTypeHistory;
        }

        private int _id;

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int id
        {
            get
            {
                return _id;
            }
            set
            {
                // The key setter is the only one that compares before reporting, so assigning the
                // current id is a no-op. For example, the factory called with id 0 raises nothing
                // for it.
                if (_id != value)
                {
                    ReportPropertyChanging("id");
                    _id = StructuralObject.SetValidValue(value, "id");
                    ReportPropertyChanged("id");
                }
            }
        }

        private string _fkCompanyId;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string fkCompanyId
        {
            get
            {
                return _fkCompanyId;
            }
            set
            {
                ReportPropertyChanging("fkCompanyId");
                // Required string: null throws, and an empty string is accepted.
                _fkCompanyId = StructuralObject.SetValidValue(value, false, "fkCompanyId");
                ReportPropertyChanged("fkCompanyId");
            }
        }

        private string _Alias;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Alias
        {
            get
            {
                return _Alias;
            }
            set
            {
                ReportPropertyChanging("Alias");
                // The true flag allows null, so Alias, Name and Color can all be cleared by
                // assigning null.
                _Alias = StructuralObject.SetValidValue(value, true, "Alias");
                ReportPropertyChanged("Alias");
            }
        }

        private string _Name;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, true, "Name");
                ReportPropertyChanged("Name");
            }
        }

        private int _TimeUnit;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int TimeUnit
        {
            get
            {
                return _TimeUnit;
            }
            set
            {
                ReportPropertyChanging("TimeUnit");
                // A plain int that is never null. It reads 0 on an instance built without the
                // factory.
                _TimeUnit = StructuralObject.SetValidValue(value, "TimeUnit");
                ReportPropertyChanged("TimeUnit");
            }
        }

        private Nullable<global::System.TimeSpan> _TimeStart;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.TimeSpan> TimeStart
        {
            get
            {
                return _TimeStart;
            }
            set
            {
                ReportPropertyChanging("TimeStart");
                // Any TimeSpan, or no value, is accepted, so the order of TimeStart and TimeEnd is
                // left to callers.
                _TimeStart = StructuralObject.SetValidValue(value, "TimeStart");
                ReportPropertyChanged("TimeStart");
            }
        }

        private Nullable<global::System.TimeSpan> _TimeEnd;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.TimeSpan> TimeEnd
        {
            get
            {
                return _TimeEnd;
            }
            set
            {
                ReportPropertyChanging("TimeEnd");
                // Null and a zero TimeSpan are distinct here. HasValue tells whether an end time
                // was stored.
                _TimeEnd = StructuralObject.SetValidValue(value, "TimeEnd");
                ReportPropertyChanged("TimeEnd");
            }
        }

        private Nullable<int> _BreakInMinutes;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<int> BreakInMinutes
        {
            get
            {
                return _BreakInMinutes;
            }
            set
            {
                ReportPropertyChanging("BreakInMinutes");
                // Nullable int, so no value differs from a break of 0 minutes. Negative values are
                // stored as given.
                _BreakInMinutes = StructuralObject.SetValidValue(value, "BreakInMinutes");
                ReportPropertyChanged("BreakInMinutes");
            }
        }

        private string _Color;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Color
        {
            get
            {
                return _Color;
            }
            set
            {
                ReportPropertyChanging("Color");
                // Stored as given, null included. No format is checked.
                _Color = StructuralObject.SetValidValue(value, true, "Color");
                ReportPropertyChanged("Color");
            }
        }

        private global::System.DateTime _modifiedDate;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime modifiedDate
        {
            get
            {
                return _modifiedDate;
            }
            set
            {
                ReportPropertyChanging("modifiedDate");
                // Required, but stored as given. No setter in this class updates it when other
                // fields change.
                _modifiedDate = StructuralObject.SetValidValue(value, "modifiedDate");
                ReportPropertyChanged("modifiedDate");
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventTypeHistory_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                // Returns the Value of the user reference end under
                // FK_tblEventTypeHistory_tblUsers, which is null while no user is attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEventTypeHistory_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEventTypeHistory_tblUsers", "tblUsers").Value = value;
            }
        }

        /// <summary>
        /// Hidden from designers. It exposes the EntityReference itself, which is needed to load
        /// the user or read its EntityKey.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEventTypeHistory_tblUsers", "tblUsers");
            }
            set
            {
                // A null value is ignored and the current reference end is kept. Otherwise
                // InitializeRelatedReference installs the given EntityReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblEventTypeHistory_tblUsers", "tblUsers", value);
                }
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventTypeHistory_tblEventType", "tblEventType")]
        public tblEventType tblEventType
        {
            get
            {
                // Returns the Value of the event type end, which is null while nothing is
                // attached. Setting it relinks this row, and setting null removes the link.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventType>("IxnerixModel.FK_tblEventTypeHistory_tblEventType", "tblEventType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventType>("IxnerixModel.FK_tblEventTypeHistory_tblEventType", "tblEventType").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblEventType> tblEventTypeReference
        {
            get
            {
                // This is the same end that tblEventType reads, so a Load through it fills
                // tblEventType.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventType>("IxnerixModel.FK_tblEventTypeHistory_tblEventType", "tblEventType");
            }
            set
            {
                // A null assignment is ignored, as in tblUsersReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEventType>("IxnerixModel.FK_tblEventTypeHistory_tblEventType", "tblEventType", value);
                }
            }
        }
    }
}
