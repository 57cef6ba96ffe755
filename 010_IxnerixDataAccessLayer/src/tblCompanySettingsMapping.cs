/*
 * Represents a tblCompanySettingsMapping entity that links a tblCompanySettings entity with a
 * tblCompany entity, and carries three nullable typed value slots plus created and modified audit
 * fields. Scalar setters use the same hook and ReportPropertyChanging/ReportPropertyChanged
 * sequence as the other entities, and only the pkId setter skips work when the value is unchanged.
 * Navigation properties are thin wrappers over the relationship manager. Each related entity comes
 * in a pair: one property reads or writes the loaded Value, and a Reference property exposes the
 * EntityReference itself for loading or serialization. Two of the pairs are the two ends of one
 * self-referencing association between mapping entities.
 */
using System;

namespace Ixnerix.DataAccessLayer
{
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblCompanySettingsMapping")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class tblCompanySettingsMapping : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblCompanySettingsMapping object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="fkCompanyId">Initial value of the fkCompanyId property.</param>
        /// <param name="fkSettingsId">Initial value of the fkSettingsId property.</param>
        /// <param name="createdBy">Initial value of the createdBy property.</param>
        /// <param name="createdDate">Initial value of the createdDate property.</param>
        /// <param name="modifiedBy">Initial value of the modifiedBy property.</param>
        /// <param name="modifiedDate">Initial value of the modifiedDate property.</param>
        public static tblCompanySettingsMapping CreatetblCompanySettingsMapping(global::System.Int32 pkId, global::System.String fkCompanyId, global::System.Int32 fkSettingsId, global::System.String createdBy, global::System.DateTime createdDate, global::System.String modifiedBy, global::System.DateTime modifiedDate)
        {
            // Sets the seven non-nullable properties in order and returns a detached entity.
            // val_int, val_string and val_bool are not parameters, so they stay null. A null
            // fkCompanyId, createdBy or modifiedBy throws from SetValidValue, and the exception
            // propagates before anything is returned.
            tblCompanySettingsMapping tblCompanySettingsMapping = new tblCompanySettingsMapping();
            tblCompanySettingsMapping.pkId = pkId;
            tblCompanySettingsMapping.fkCompanyId = fkCompanyId;
            tblCompanySettingsMapping.fkSettingsId = fkSettingsId;
            tblCompanySettingsMapping.createdBy = createdBy;
            tblCompanySettingsMapping.createdDate = createdDate;
            tblCompanySettingsMapping.modifiedBy = modifiedBy;
            tblCompanySettingsMapping.modifiedDate = modifiedDate;
            return tblCompanySettingsMapping;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // Comparing first means that setting the same key again does nothing, for example
                // when values are copied onto an entity already tracked. The call therefore never
                // reaches ReportPropertyChanging, which rejects key changes on tracked entities.
                if (_pkId != value)
                {
                    OnpkIdChanging(value);
                    // ReportPropertyChanging must come before the field write and
                    // ReportPropertyChanged after it. The tracker records the original value at
                    // the first call and marks the property modified at the second, and it expects
                    // the two calls as a pair.
                    ReportPropertyChanging("pkId");
                    _pkId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                    OnpkIdChanged();
                }
            }
        }
        private global::System.Int32 _pkId;
        /// <summary>
        /// Optional hooks for another part of this partial class; the Changing hook receives the
        /// incoming value while the field still holds the old one.
        /// </summary>
        partial void OnpkIdChanging(global::System.Int32 value);
        partial void OnpkIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String fkCompanyId
        {
            get
            {
                return _fkCompanyId;
            }
            set
            {
                OnfkCompanyIdChanging(value);
                ReportPropertyChanging("fkCompanyId");
                // fkCompanyId is a string, unlike the integer fkSettingsId, and it is
                // non-nullable. False is passed as the nullability flag, so a null assignment
                // throws a ConstraintException before the field changes.
                _fkCompanyId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "fkCompanyId");
                ReportPropertyChanged("fkCompanyId");
                OnfkCompanyIdChanged();
            }
        }
        private global::System.String _fkCompanyId;
        partial void OnfkCompanyIdChanging(global::System.String value);
        partial void OnfkCompanyIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 fkSettingsId
        {
            get
            {
                return _fkSettingsId;
            }
            set
            {
                OnfkSettingsIdChanging(value);
                ReportPropertyChanging("fkSettingsId");
                // An integer cannot be null, so this SetValidValue overload takes no nullability
                // flag and returns the value as given; no range check on the id is made here.
                _fkSettingsId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "fkSettingsId");
                ReportPropertyChanged("fkSettingsId");
                OnfkSettingsIdChanged();
            }
        }
        private global::System.Int32 _fkSettingsId;
        partial void OnfkSettingsIdChanging(global::System.Int32 value);
        partial void OnfkSettingsIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> val_int
        {
            get
            {
                return _val_int;
            }
            set
            {
                // val_int, val_string and val_bool are the three nullable value slots. Nothing in
                // this class requires exactly one of them to be set or ties the choice to the
                // related setting, so any combination is accepted, including all three null.
                Onval_intChanging(value);
                ReportPropertyChanging("val_int");
                _val_int = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "val_int");
                ReportPropertyChanged("val_int");
                Onval_intChanged();
            }
        }
        private Nullable<global::System.Int32> _val_int;
        partial void Onval_intChanging(Nullable<global::System.Int32> value);
        partial void Onval_intChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String val_string
        {
            get
            {
                return _val_string;
            }
            set
            {
                Onval_stringChanging(value);
                ReportPropertyChanging("val_string");
                // Here true is passed as the nullability flag, so null is stored without error,
                // matching IsNullable=true; val_string is the only string property in this class
                // that accepts null.
                _val_string = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "val_string");
                ReportPropertyChanged("val_string");
                Onval_stringChanged();
            }
        }
        private global::System.String _val_string;
        partial void Onval_stringChanging(global::System.String value);
        partial void Onval_stringChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Boolean> val_bool
        {
            get
            {
                return _val_bool;
            }
            set
            {
                Onval_boolChanging(value);
                ReportPropertyChanging("val_bool");
                // Nullable<bool> has three states, so a null val_bool is distinct from false.
                // Readers must handle the missing case, for example with GetValueOrDefault(),
                // which yields false.
                _val_bool = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "val_bool");
                ReportPropertyChanged("val_bool");
                Onval_boolChanged();
            }
        }
        private Nullable<global::System.Boolean> _val_bool;
        partial void Onval_boolChanging(Nullable<global::System.Boolean> value);
        partial void Onval_boolChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String createdBy
        {
            get
            {
                return _createdBy;
            }
            set
            {
                OncreatedByChanging(value);
                ReportPropertyChanging("createdBy");
                // createdBy and modifiedBy both reject null. Nothing in this class updates the
                // audit fields when other properties change; they change only when assigned
                // directly.
                _createdBy = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "createdBy");
                ReportPropertyChanged("createdBy");
                OncreatedByChanged();
            }
        }
        private global::System.String _createdBy;
        partial void OncreatedByChanging(global::System.String value);
        partial void OncreatedByChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime createdDate
        {
            get
            {
                return _createdDate;
            }
            set
            {
                OncreatedDateChanging(value);
                ReportPropertyChanging("createdDate");
                // DateTime is a value type, so SetValidValue returns it unchanged; no null check
                // applies, and neither the Kind nor the range of the value is checked here.
                _createdDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "createdDate");
                ReportPropertyChanged("createdDate");
                OncreatedDateChanged();
            }
        }
        private global::System.DateTime _createdDate;
        partial void OncreatedDateChanging(global::System.DateTime value);
        partial void OncreatedDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String modifiedBy
        {
            get
            {
                return _modifiedBy;
            }
            set
            {
                OnmodifiedByChanging(value);
                ReportPropertyChanging("modifiedBy");
                // Like createdBy, modifiedBy must be supplied by the caller and throws on null.
                _modifiedBy = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "modifiedBy");
                ReportPropertyChanged("modifiedBy");
                OnmodifiedByChanged();
            }
        }
        private global::System.String _modifiedBy;
        partial void OnmodifiedByChanging(global::System.String value);
        partial void OnmodifiedByChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime modifiedDate
        {
            get
            {
                return _modifiedDate;
            }
            set
            {
                OnmodifiedDateChanging(value);
                ReportPropertyChanging("modifiedDate");
                // modifiedDate has no default of its own: a mapping created with new rather than
                // the factory holds DateTime.MinValue until assigned.
                _modifiedDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "modifiedDate");
                ReportPropertyChanged("modifiedDate");
                OnmodifiedDateChanged();
            }
        }
        private global::System.DateTime _modifiedDate;
        partial void OnmodifiedDateChanging(global::System.DateTime value);
        partial void OnmodifiedDateChanged();

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompanySettingsMapping_tblCompanySettingsMapping", "tblCompany")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Ixnerix.DataAccessLayer.tblCompany tblCompany
        {
            get
            {
                // Reads the related company through the association named
                // FK_tblCompanySettingsMapping_tblCompanySettingsMapping with the role tblCompany.
                // Both strings must match the model, or GetRelatedReference throws. Value is null
                // when no related company has been loaded or attached.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblCompanySettingsMapping_tblCompanySettingsMapping", "tblCompany").Value;
            }
            // Assigning a company relates this mapping to it, and assigning null removes the
            // relationship; while the entity is attached, the context tracks the change.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblCompanySettingsMapping_tblCompanySettingsMapping", "tblCompany").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Ixnerix.DataAccessLayer.tblCompany> tblCompanyReference
        {
            get
            {
                // Returns the EntityReference itself rather than its Value, which gives callers
                // Load and IsLoaded for explicit loading. It uses the same association and role
                // strings as tblCompany, so both properties view one relationship.
                // Browsable(false) hides it from design-time property grids.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblCompanySettingsMapping_tblCompanySettingsMapping", "tblCompany");
            }
            set
            {
                // A null assignment is ignored. A non-null reference goes to
                // InitializeRelatedReference, which is the path a deserialized reference takes to
                // join this entity's relationships.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblCompanySettingsMapping_tblCompanySettingsMapping", "tblCompany", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompanySettingsMapping_tblCompanySettings", "tblCompanySettings")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Ixnerix.DataAccessLayer.tblCompanySettings tblCompanySettings
        {
            get
            {
                // Reads the settings entity through
                // FK_tblCompanySettingsMapping_tblCompanySettings. The many side of that same
                // association is the tblCompanySettingsMapping collection on tblCompanySettings,
                // so adding this mapping to that collection and setting this property describe one
                // link.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompanySettings>("IxnerixModel.FK_tblCompanySettingsMapping_tblCompanySettings", "tblCompanySettings").Value;
            }
            // Setting a different settings entity moves this mapping out of the old entity's
            // collection and into the new one's, because the relationship manager maintains both
            // ends.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompanySettings>("IxnerixModel.FK_tblCompanySettingsMapping_tblCompanySettings", "tblCompanySettings").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Ixnerix.DataAccessLayer.tblCompanySettings> tblCompanySettingsReference
        {
            get
            {
                // Exposes the EntityReference for this link, for example to call Load when only
                // the mapping was queried.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompanySettings>("IxnerixModel.FK_tblCompanySettingsMapping_tblCompanySettings", "tblCompanySettings");
            }
            set
            {
                // As in the other Reference setters, null is ignored and the current reference
                // stays in place.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Ixnerix.DataAccessLayer.tblCompanySettings>("IxnerixModel.FK_tblCompanySettingsMapping_tblCompanySettings", "tblCompanySettings", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompanySettingsMapping_tblCompanySettingsMapping1", "tblCompanySettingsMapping1")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Ixnerix.DataAccessLayer.tblCompanySettingsMapping tblCompanySettingsMapping1
        {
            get
            {
                // Self-referencing association:
                // FK_tblCompanySettingsMapping_tblCompanySettingsMapping1 joins one mapping to
                // another, and this property reads the end whose role is
                // tblCompanySettingsMapping1. Its counterpart, tblCompanySettingsMapping2, reads
                // the opposite end. For mappings A and B, setting A.tblCompanySettingsMapping1 = B
                // makes B.tblCompanySettingsMapping2 return A.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompanySettingsMapping>("IxnerixModel.FK_tblCompanySettingsMapping_tblCompanySettingsMapping1", "tblCompanySettingsMapping1").Value;
            }
            // Assigning null breaks the link to the other mapping on both ends.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompanySettingsMapping>("IxnerixModel.FK_tblCompanySettingsMapping_tblCompanySettingsMapping1", "tblCompanySettingsMapping1").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Ixnerix.DataAccessLayer.tblCompanySettingsMapping> tblCompanySettingsMapping1Reference
        {
            get
            {
                // Reference wrapper for the tblCompanySettingsMapping1 end, used for explicit
                // loading or for attaching during deserialization.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompanySettingsMapping>("IxnerixModel.FK_tblCompanySettingsMapping_tblCompanySettingsMapping1", "tblCompanySettingsMapping1");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Ixnerix.DataAccessLayer.tblCompanySettingsMapping>("IxnerixModel.FK_tblCompanySettingsMapping_tblCompanySettingsMapping1", "tblCompanySettingsMapping1", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompanySettingsMapping_tblCompanySettingsMapping1", "tblCompanySettingsMapping")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Ixnerix.DataAccessLayer.tblCompanySettingsMapping tblCompanySettingsMapping2
        {
            get
            {
                // Reads the end with role tblCompanySettingsMapping of the same self-referencing
                // association. The property name ends in 2 while the role string has no suffix, so
                // the role string, not the property name, decides which end is read.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompanySettingsMapping>("IxnerixModel.FK_tblCompanySettingsMapping_tblCompanySettingsMapping1", "tblCompanySettingsMapping").Value;
            }
            // Assigning here sets the opposite end of the link made through
            // tblCompanySettingsMapping1: B.tblCompanySettingsMapping2 = A has the same effect as
            // A.tblCompanySettingsMapping1 = B.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompanySettingsMapping>("IxnerixModel.FK_tblCompanySettingsMapping_tblCompanySettingsMapping1", "tblCompanySettingsMapping").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Ixnerix.DataAccessLayer.tblCompanySettingsMapping> tblCompanySettingsMapping2Reference
        {
            get
            {
                // Reference wrapper for the tblCompanySettingsMapping end, sharing association and
                // role strings with tblCompanySettingsMapping2.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompanySettingsMapping>("IxnerixModel.FK_tblCompanySettingsMapping_tblCompanySettingsMapping1", "tblCompanySettingsMapping");
            }
            set
            {
                // Null is ignored; a non-null reference is initialized on this end only through
                // InitializeRelatedReference.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Ixnerix.DataAccessLayer.tblCompanySettingsMapping>("IxnerixModel.FK_tblCompanySettingsMapping_tblCompanySettingsMapping1", "tblCompanySettingsMapping", value);
                }
            }
        }

        #endregion
    }
}
