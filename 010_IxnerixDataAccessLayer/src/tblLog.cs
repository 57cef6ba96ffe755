/*
 * Maps one row of the IxnerixModel tblLog entity for Entity Framework's ObjectContext change
 * tracking. The row holds a nullable subject, body, creation date, event id, extended info and
 * creator. Each scalar setter wraps its write in ReportPropertyChanging and ReportPropertyChanged
 * so the tracker records the edit. The log type and company links are reached through the
 * RelationshipManager under fixed relationship names. Two read-only key accessors expose the
 * linked company and log type ids whether the related entity is loaded or only its EntityKey is
 * known.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixnerix.DataAccessLayer {
    /// <summary>
    /// IsReference=true keeps object identity during data-contract serialization, so the two-way
    /// link between a log and its tblLogType can be serialized without looping.
    /// </summary>
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblLog")]
    [DataContractAttribute(IsReference=true)]
    public class tblLog : EntityObject {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblLog object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        public static tblLog CreatetblLog(int pkId) {
            // Only the key is required here; every other scalar stays null until set, which the
            // model allows since all of them are declared nullable.
            tblLog tblLog = new tblLog();
            tblLog.pkId = pkId;
            return tblLog;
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
                // The key setter skips notification when the value is unchanged, so reassigning
                // the same id to a tracked entity does not register a key edit.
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Subject {
            get {
                return _Subject;
            }
            set {
                // Unlike pkId, the remaining setters notify on every assignment, even when the new
                // value equals the old one.
                ReportPropertyChanging("Subject");
                // The true argument lets SetValidValue accept null, matching IsNullable=true on
                // the attribute; the same pattern repeats for Body, fkEventId, eventExtendedInfo
                // and createdBy.
                _Subject = StructuralObject.SetValidValue(value, true, "Subject");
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
                _Body = StructuralObject.SetValidValue(value, true, "Body");
                ReportPropertyChanged("Body");
            }
        }
        private string _Body;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> CreateDate {
            get {
                return _CreateDate;
            }
            set {
                ReportPropertyChanging("CreateDate");
                _CreateDate = StructuralObject.SetValidValue(value, "CreateDate");
                ReportPropertyChanged("CreateDate");
            }
        }
        private Nullable<global::System.DateTime> _CreateDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string fkEventId {
            get {
                return _fkEventId;
            }
            set {
                ReportPropertyChanging("fkEventId");
                // fkEventId is a plain string column, not a navigation property, so nothing here
                // checks that it names an existing event.
                _fkEventId = StructuralObject.SetValidValue(value, true, "fkEventId");
                ReportPropertyChanged("fkEventId");
            }
        }
        private string _fkEventId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string eventExtendedInfo {
            get {
                return _eventExtendedInfo;
            }
            set {
                ReportPropertyChanging("eventExtendedInfo");
                _eventExtendedInfo = StructuralObject.SetValidValue(value, true, "eventExtendedInfo");
                ReportPropertyChanged("eventExtendedInfo");
            }
        }
        private string _eventExtendedInfo;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string createdBy {
            get {
                return _createdBy;
            }
            set {
                ReportPropertyChanging("createdBy");
                _createdBy = StructuralObject.SetValidValue(value, true, "createdBy");
                ReportPropertyChanged("createdBy");
            }
        }
        private string _createdBy;
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblLog_tblLogType", "tblLogType")]
        public tblLogType tblLogType {
            get {
                // Value is the related tblLogType when it is attached to this entity, otherwise
                // null. The relationship and role names must match the IxnerixModel strings
                // exactly or the RelationshipManager lookup fails.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblLogType>("IxnerixModel.FK_tblLog_tblLogType", "tblLogType").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblLogType>("IxnerixModel.FK_tblLog_tblLogType", "tblLogType").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblLogType> tblLogTypeReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblLogType>("IxnerixModel.FK_tblLog_tblLogType", "tblLogType");
            }
            set {
                // Assigning null is ignored, so the existing reference stays in place; a non-null
                // EntityReference is attached through InitializeRelatedReference.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblLogType>("IxnerixModel.FK_tblLog_tblLogType", "tblLogType", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblLog_tblCompany", "tblCompany")]
        public tblCompany tblCompany {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblLog_tblCompany", "tblCompany").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblLog_tblCompany", "tblCompany").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCompany> tblCompanyReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblLog_tblCompany", "tblCompany");
            }
            set {
                // Same rule as tblLogTypeReference: a null assignment leaves the company reference
                // untouched.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblLog_tblCompany", "tblCompany", value);
                }
            }
        }

        #endregion

        #region virtual properties
        public string FkCompanyId 
        {
            get
            {
                // Prefers the loaded tblCompany; when it is not loaded, the foreign key is read
                // from the reference's EntityKey instead, so the id is available without fetching
                // the company.
                if (this.tblCompany != null)
                    return this.tblCompany.pkId;
                else
                {
                    // A null EntityKey means no company is linked, so null is returned. Otherwise
                    // the first key member is stringified: a key value of 42 yields "42".
                    if (this.tblCompanyReference.EntityKey == null)
                        return null;
                    else
                        return this.tblCompanyReference.EntityKey.EntityKeyValues[0].Value.ToString();
                }
            }

            // The setter discards its value, so assignments have no effect; the property is
            // derived only from tblCompany or its reference.
            set { }
        }

        public int? FkLogTypeId
        {
            get
            {
                // Same fallback as FkCompanyId, but typed int?: a loaded tblLogType gives its
                // pkId, an unloaded one with EntityKey value 5 gives 5, and no key gives null.
                if (this.tblLogType != null)
                    return this.tblLogType.pkId;
                else
                {
                    // The (int) cast unboxes the first EntityKey value, so the key's stored type
                    // must be int, as tblLogType.pkId is.
                    if (this.tblLogTypeReference.EntityKey == null)
                        return null;
                    else
                        return (int)this.tblLogTypeReference.EntityKey.EntityKeyValues[0].Value;
                }
            }

            // Assignments are discarded; the value comes only from the log type relationship.
            set { }
        }

        #endregion

        public override string ToString()
        {
            // Formats just the key, so a log with pkId 7 prints as "Log id: 7".
            return string.Format("Log id: {0}", this.pkId);
        }
    
    }
}
