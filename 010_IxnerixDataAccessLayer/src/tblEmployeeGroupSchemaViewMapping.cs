/*
 * Maps one row linking an employee group to a user as an Entity Framework EntityObject with an
 * integer key. The row carries its links twice: as the plain string columns fkEmployeeGroupId and
 * fkUserId, and as navigation references to tblEmployeeGroup and tblUsers resolved through the
 * RelationshipManager. The scalar setters write only their own backing fields and the navigation
 * properties read only the RelationshipManager, so no code here copies a value from one to the
 * other. Scalar setters follow the ReportPropertyChanging, SetValidValue, ReportPropertyChanged
 * sequence.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.ComponentModel;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// There are no comments for IxnerixModel.tblEmployeeGroupSchemaViewMapping in the schema.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblEmployeeGroupSchemaViewMapping")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblEmployeeGroupSchemaViewMapping : EntityObject
    {
        /// <summary>
        /// Create a new tblEmployeeGroupSchemaViewMapping object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="fkEmployeeGroupId">Initial value of the fkEmployeeGroupId property.</param>
        /// <param name="fkUserId">Initial value of the fkUserId property.</param>
        public static tblEmployeeGroupSchemaViewMapping CreatetblEmployeeGroupSchemaViewMapping(global::System.Int32 pkId, global::System.String fkEmployeeGroupId, global::System.String fkUserId)
        {
            // Values go through the setters: a null group or user id is rejected by SetValidValue,
            // while a pkId of 0 equals the field's default, so that assignment is skipped and
            // raises no notification.
            tblEmployeeGroupSchemaViewMapping tblEmployeeGroupSchemaViewMapping = new tblEmployeeGroupSchemaViewMapping();
            tblEmployeeGroupSchemaViewMapping.pkId = pkId;
            tblEmployeeGroupSchemaViewMapping.fkEmployeeGroupId = fkEmployeeGroupId;
            tblEmployeeGroupSchemaViewMapping.fkUserId = fkUserId;
            return tblEmployeeGroupSchemaViewMapping;
        }

        /// <summary>
        /// There are no comments for pkId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 pkId
        {
            get
            {
                return this._pkId;
            }
            set
            {
                // Re-assigning the current key is a no-op; the Int32 overload of SetValidValue has
                // no nullable flag since an int cannot be null.
                if (this._pkId != value)
                {
                    this.ReportPropertyChanging("pkId");
                    this._pkId = StructuralObject.SetValidValue(value, "pkId");
                    this.ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.Int32 _pkId;

        /// <summary>
        /// There are no comments for fkEmployeeGroupId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String fkEmployeeGroupId
        {
            get
            {
                return this._fkEmployeeGroupId;
            }
            set
            {
                // No equality guard, so assigning the same group id still reports a change.
                this.ReportPropertyChanging("fkEmployeeGroupId");
                // Writes only _fkEmployeeGroupId; the tblEmployeeGroup navigation below is not
                // updated by this assignment.
                this._fkEmployeeGroupId = StructuralObject.SetValidValue(value, false, "fkEmployeeGroupId");
                this.ReportPropertyChanged("fkEmployeeGroupId");
            }
        }
        private global::System.String _fkEmployeeGroupId;

        /// <summary>
        /// There are no comments for fkUserId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String fkUserId
        {
            get
            {
                return this._fkUserId;
            }
            set
            {
                this.ReportPropertyChanging("fkUserId");
                // Non-nullable through the false argument; like the group id, this writes only its
                // field and leaves tblUsersReference as it is.
                this._fkUserId = StructuralObject.SetValidValue(value, false, "fkUserId");
                this.ReportPropertyChanged("fkUserId");
            }
        }
        private global::System.String _fkUserId;
    
    	#region Navigation Properties
    
        /// <summary>
        /// There are no comments for tblEmployeeGroup in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEmployeeGroupSchemaViewMapping_tblEmployeeGroup", "tblEmployeeGroup")]
        public tblEmployeeGroup tblEmployeeGroup
        {
            get
            {
                // Single end of the association whose many end is
                // tblEmployeeGroup.tblEmployeeGroupSchemaViewMapping; Value is null until the
                // group is loaded or attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEmployeeGroup>("IxnerixModel.FK_tblEmployeeGroupSchemaViewMapping_tblEmployeeGroup", "tblEmployeeGroup").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEmployeeGroup>("IxnerixModel.FK_tblEmployeeGroupSchemaViewMapping_tblEmployeeGroup", "tblEmployeeGroup").Value = value;
            }
        }
        /// <summary>
        /// There are no comments for tblEmployeeGroup in the schema.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblEmployeeGroup> tblEmployeeGroupReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEmployeeGroup>("IxnerixModel.FK_tblEmployeeGroupSchemaViewMapping_tblEmployeeGroup", "tblEmployeeGroup");
            }
            set
            {
                // A null reference is ignored here, so removing the link has to go through the
                // tblEmployeeGroup setter instead.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEmployeeGroup>("IxnerixModel.FK_tblEmployeeGroupSchemaViewMapping_tblEmployeeGroup", "tblEmployeeGroup", value);
                }
            }
        }

        /// <summary>
        /// There are no comments for tblUsers in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEmployeeGroupSchemaViewMapping_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                // The relationship name and role must match the attribute above, since the string
                // is only checked against the model at run time.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEmployeeGroupSchemaViewMapping_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEmployeeGroupSchemaViewMapping_tblUsers", "tblUsers").Value = value;
            }
        }
        /// <summary>
        /// There are no comments for tblUsers in the schema.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEmployeeGroupSchemaViewMapping_tblUsers", "tblUsers");
            }
            set
            {
                // Same null rule as the group reference: this setter can install a reference but
                // never clear it.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblEmployeeGroupSchemaViewMapping_tblUsers", "tblUsers", value);
                }
            }
        }
    	#endregion
        /// <summary>
        /// Default constructor.
        /// </summary>
        public tblEmployeeGroupSchemaViewMapping()
        {
        }
    }

}
