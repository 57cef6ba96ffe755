/*
 * Represents one event-class row as an Entity Framework ObjectContext entity. Scalar properties
 * hold column values and notify the context's change tracker before and after each write.
 * Navigation properties resolve the linked event-class type, event type and user through the
 * entity's RelationshipManager. The static factory builds a detached instance by routing every
 * required column through its setter, so the same null checks apply as for later edits.
 * FkEventClassTypeId returns the linked type's key as a string, taking it from the loaded entity
 * if there is one and otherwise from the reference's EntityKey.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Data.Objects;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// Binds the class by name to the tblEventClass entity type of the IxnerixModel conceptual
    /// model. IsReference=true on the data contract keeps object identity during DataContract
    /// serialization. That matters because tblEventClassType's tblEventClass collection points back
    /// at instances of this class, which forms a cycle.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblEventClass")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblEventClass : EntityObject
    {
        /// <summary>
        /// Only the nine non-nullable columns are parameters, and no relationship is set. The
        /// fkEventClassTypeId argument fills the scalar column only and does not populate the
        /// tblEventClassType reference.
        /// </summary>
        public static tblEventClass CreatetblEventClass(global::System.String pkId, global::System.String fkEventTypeId, global::System.Int32 fkEventClassTypeId, global::System.TimeSpan startTime, global::System.TimeSpan endTime, global::System.DateTime createDate, global::System.String createdById, global::System.Double factor, global::System.Boolean exportDespiteAbsence)
        {
            tblEventClass tblEventClass = new tblEventClass();
            // Assigning through the properties rather than the fields runs SetValidValue, so a
            // null pkId, fkEventTypeId or createdById is rejected here, before the object is
            // returned.
            tblEventClass.pkId = pkId;
            tblEventClass.fkEventTypeId = fkEventTypeId;
            tblEventClass.fkEventClassTypeId = fkEventClassTypeId;
            tblEventClass.StartTime = startTime;
            tblEventClass.EndTime = endTime;
            tblEventClass.createDate = createDate;
            tblEventClass.createdById = createdById;
            tblEventClass.factor = factor;
            tblEventClass.exportDespiteAbsence = exportDespiteAbsence;
            return tblEventClass;
        }
        /// <summary>
        /// Backing fields are written only inside setters that pair each write with
        /// ReportPropertyChanging and ReportPropertyChanged. A direct field write would change the
        /// value without the context's tracker seeing it.
        /// </summary>
        private String _pkId;
        /// <summary>
        /// EntityKeyProperty=true makes pkId the entity key of this type.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public String pkId
        {
            get
            {
                return this._pkId;
            }
            set
            {
                // Only the key setter skips an assignment equal to the current value, so
                // reassigning the same key raises no notifications. Every other setter in the
                // class notifies on each assignment, even when the value does not change.
                if (this._pkId != value)
                {
                    // The changing notice comes before the write so the tracker sees the state as
                    // it was before the value is replaced.
                    this.ReportPropertyChanging("pkId");
                    // Passing false declares the string non-nullable, so SetValidValue rejects a
                    // null value instead of storing it.
                    this._pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    this.ReportPropertyChanged("pkId");
                }
            }
        }
        private String _fkEventTypeId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public String fkEventTypeId
        {
            get
            {
                return this._fkEventTypeId;
            }
            set
            {
                this.ReportPropertyChanging("fkEventTypeId");
                this._fkEventTypeId = StructuralObject.SetValidValue(value, false, "fkEventTypeId");
                this.ReportPropertyChanged("fkEventTypeId");
            }
        }
        private Int32 _fkEventClassTypeId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Int32 fkEventClassTypeId
        {
            get
            {
                return this._fkEventClassTypeId;
            }
            set
            {
                this.ReportPropertyChanging("fkEventClassTypeId");
                // Value-type overloads of SetValidValue take no nullability flag, because an Int32
                // cannot be null.
                this._fkEventClassTypeId = StructuralObject.SetValidValue(value, "fkEventClassTypeId");
                this.ReportPropertyChanged("fkEventClassTypeId");
            }
        }
        private global::System.TimeSpan _StartTime;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.TimeSpan StartTime
        {
            get
            {
                return this._StartTime;
            }
            set
            {
                this.ReportPropertyChanging("StartTime");
                // StartTime and EndTime are stored independently, and neither setter compares them
                // with the other, so any pair of spans is accepted as given.
                this._StartTime = StructuralObject.SetValidValue(value, "StartTime");
                this.ReportPropertyChanged("StartTime");
            }
        }
        private global::System.TimeSpan _EndTime;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.TimeSpan EndTime
        {
            get
            {
                return this._EndTime;
            }
            set
            {
                this.ReportPropertyChanging("EndTime");
                this._EndTime = StructuralObject.SetValidValue(value, "EndTime");
                this.ReportPropertyChanged("EndTime");
            }
        }
        private global::System.DateTime _createDate;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime createDate
        {
            get
            {
                return this._createDate;
            }
            set
            {
                this.ReportPropertyChanging("createDate");
                this._createDate = StructuralObject.SetValidValue(value, "createDate");
                this.ReportPropertyChanged("createDate");
            }
        }
        private String _createdById;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public String createdById
        {
            get
            {
                return this._createdById;
            }
            set
            {
                this.ReportPropertyChanging("createdById");
                this._createdById = StructuralObject.SetValidValue(value, false, "createdById");
                this.ReportPropertyChanged("createdById");
            }
        }
        private Double _factor;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Double factor
        {
            get
            {
                return this._factor;
            }
            set
            {
                this.ReportPropertyChanging("factor");
                this._factor = StructuralObject.SetValidValue(value, "factor");
                this.ReportPropertyChanged("factor");
            }
        }
        private Boolean _exportDespiteAbsence;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean exportDespiteAbsence
        {
            get
            {
                return this._exportDespiteAbsence;
            }
            set
            {
                this.ReportPropertyChanging("exportDespiteAbsence");
                this._exportDespiteAbsence = StructuralObject.SetValidValue(value, "exportDespiteAbsence");
                this.ReportPropertyChanged("exportDespiteAbsence");
            }
        }
    
        /// <summary>
        /// Hidden from the XML and SOAP serializers but kept for DataContract serialization. The
        /// getter returns the reference's Value, which is null when the related row has been
        /// neither loaded nor attached.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEventClass_tblEventClassType", "tblEventClassType")]
        public tblEventClassType tblEventClassType
        {
            get
            {
                // The relationship name and role name must match the model; the
                // tblEventClassTypeReference property below uses the same pair and so works on the
                // same EntityReference.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventClassType>("IxnerixModel.FK_tblEventClass_tblEventClassType", "tblEventClassType").Value;
            }
            // Setting Value replaces the link in the relationship manager. When both entities are
            // tracked, the other end's tblEventClass collection follows.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventClassType>("IxnerixModel.FK_tblEventClass_tblEventClassType", "tblEventClassType").Value = value;
            }
        }
        /// <summary>
        /// Browsable(false) keeps the EntityReference out of designer property grids. The reference
        /// gives access to the link itself, such as its EntityKey and loading, without going
        /// through Value.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblEventClassType> tblEventClassTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventClassType>("IxnerixModel.FK_tblEventClass_tblEventClassType", "tblEventClassType");
            }
            set
            {
                // A null assignment is ignored and the current reference stays in place; a
                // non-null value is installed with InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEventClassType>("IxnerixModel.FK_tblEventClass_tblEventClassType", "tblEventClassType", value);
                }
            }
        }
    
        /// <summary>
        /// Same pattern as tblEventClassType, applied to relationship FK_tblEventClass_tblEventType
        /// with role tblEventType.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEventClass_tblEventType", "tblEventType")]
        public tblEventType tblEventType
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventType>("IxnerixModel.FK_tblEventClass_tblEventType", "tblEventType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventType>("IxnerixModel.FK_tblEventClass_tblEventType", "tblEventType").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblEventType> tblEventTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventType>("IxnerixModel.FK_tblEventClass_tblEventType", "tblEventType");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEventType>("IxnerixModel.FK_tblEventClass_tblEventType", "tblEventType", value);
                }
            }
        }
    
        /// <summary>
        /// Links to the user row through FK_tblEventClass_tblUsers; both the role and the returned
        /// entity class are named tblUsers.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEventClass_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEventClass_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEventClass_tblUsers", "tblUsers").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEventClass_tblUsers", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblEventClass_tblUsers", "tblUsers", value);
                }
            }
        }

        /// <summary>
        /// Gets the linked type's key as text without loading anything. If the tblEventClassType
        /// entity is present, its id is converted; for example, id 4 gives "4". Otherwise the first
        /// value of the reference's EntityKey is used, which is available when only the key of the
        /// related row is known. If there is neither, as on a new unattached instance, the result
        /// is null. The value comes from the relationship, not from the fkEventClassTypeId scalar
        /// column.
        /// </summary>
        public string FkEventClassTypeId { get { if(this.tblEventClassType != null) { return this.tblEventClassType.id.ToString(); } else if (tblEventClassTypeReference.EntityKey != null) { return (tblEventClassTypeReference.EntityKey.EntityKeyValues[0].Value.ToString()); } return null; } }
    }
    
}
