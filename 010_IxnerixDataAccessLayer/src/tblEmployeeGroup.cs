/*
 * Maps one employee-group row to an Entity Framework EntityObject with four scalar columns and
 * navigation properties to a company, a union deal, users, user admins, employees not in schema
 * and schema view mappings. Every scalar setter wraps its write in ReportPropertyChanging and
 * ReportPropertyChanged so the object context records the edit, and passes the value through
 * StructuralObject.SetValidValue. Navigation properties hold no fields of their own: each call
 * looks up the related end in the RelationshipManager by relationship and role name. The read-only
 * Fk properties derive a foreign key from the loaded related entity, or else from the key held by
 * its EntityReference, so they can answer before the related row is loaded.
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
    /// There are no comments for IxnerixModel.tblEmployeeGroup in the schema.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblEmployeeGroup")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblEmployeeGroup : EntityObject
    {
        /// <summary>
        /// Create a new tblEmployeeGroup object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="name">Initial value of the name property.</param>
        /// <param name="alias">Initial value of the alias property.</param>
        /// <param name="isInternal">Initial value of the isInternal property.</param>
        public static tblEmployeeGroup CreatetblEmployeeGroup(global::System.String pkId, global::System.String name, global::System.String alias, global::System.Boolean isInternal)
        {
            // The values go through the property setters, not the backing fields, so a null name
            // or alias is rejected by SetValidValue here; a null pkId on a fresh object, whose
            // _pkId already starts as null, is skipped by the equality guard in the pkId setter
            // and leaves the key null without any check.
            tblEmployeeGroup tblEmployeeGroup = new tblEmployeeGroup();
            tblEmployeeGroup.pkId = pkId;
            tblEmployeeGroup.name = name;
            tblEmployeeGroup.alias = alias;
            tblEmployeeGroup.isInternal = isInternal;
            return tblEmployeeGroup;
        }

        /// <summary>
        /// There are no comments for pkId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String pkId
        {
            get
            {
                return this._pkId;
            }
            set
            {
                // The guard means assigning the current key again raises no change notifications
                // and skips validation; any different value, including the first non-null key on a
                // new object, is reported.
                if (this._pkId != value)
                {
                    this.ReportPropertyChanging("pkId");
                    // The false argument marks the column as non-nullable, so SetValidValue
                    // rejects a null that gets past the guard.
                    this._pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    this.ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.String _pkId;

        /// <summary>
        /// There are no comments for name in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String name
        {
            get
            {
                return this._name;
            }
            set
            {
                // Unlike pkId, this setter has no equality guard, so assigning the name it already
                // holds still raises both notifications and marks the property as changed.
                this.ReportPropertyChanging("name");
                this._name = StructuralObject.SetValidValue(value, false, "name");
                this.ReportPropertyChanged("name");
            }
        }
        private global::System.String _name;

        /// <summary>
        /// There are no comments for alias in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String alias
        {
            get
            {
                return this._alias;
            }
            set
            {
                this.ReportPropertyChanging("alias");
                // Same pattern as name: unguarded, and non-nullable through the false argument.
                this._alias = StructuralObject.SetValidValue(value, false, "alias");
                this.ReportPropertyChanged("alias");
            }
        }
        private global::System.String _alias;

        /// <summary>
        /// There are no comments for isInternal in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean isInternal
        {
            get
            {
                return this._isInternal;
            }
            set
            {
                this.ReportPropertyChanging("isInternal");
                // The Boolean overload of SetValidValue takes no nullable flag because a bool
                // value can never be null.
                this._isInternal = StructuralObject.SetValidValue(value, "isInternal");
                this.ReportPropertyChanged("isInternal");
            }
        }
        private global::System.Boolean _isInternal;
    
    	#region Navigation Properties
    
        /// <summary>
        /// There are no comments for tblCompany in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEmployeeGroup_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                // The relationship name and role string must match the
                // EdmRelationshipNavigationPropertyAttribute above; a mismatch shows up only at
                // run time. Value is null when no company is loaded or attached, even if the
                // reference already holds the company's key.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblEmployeeGroup_tblCompany", "tblCompany").Value;
            }
            // Assigning an entity replaces the related company; assigning null removes the
            // relationship.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblEmployeeGroup_tblCompany", "tblCompany").Value = value;
            }
        }
        /// <summary>
        /// There are no comments for tblCompany in the schema.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblEmployeeGroup_tblCompany", "tblCompany");
            }
            set
            {
                // A null assignment is ignored, so this setter can install a reference but cannot
                // clear one; clearing goes through the tblCompany setter.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblEmployeeGroup_tblCompany", "tblCompany", value);
                }
            }
        }

        /// <summary>
        /// There are no comments for tblUsers in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUsers_tblEmployeeGroup", "tblUsers")]
        public EntityCollection<tblUsers> tblUsers
        {
            get
            {
                // Returns the live collection for the users end of FK_tblUsers_tblEmployeeGroup;
                // adding or removing items changes the relationship itself, not a copy.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblUsers>("IxnerixModel.FK_tblUsers_tblEmployeeGroup", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblUsers>("IxnerixModel.FK_tblUsers_tblEmployeeGroup", "tblUsers", value);
                }
            }
        }

        /// <summary>
        /// There are no comments for tblEmployeeGroupUserAdmins in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEmployeeGroupUserAdmins_tblEmployeeGroup", "tblEmployeeGroupUserAdmins")]
        public EntityCollection<tblEmployeeGroupUserAdmins> tblEmployeeGroupUserAdmins
        {
            get
            {
                // This uses the same relationship name as the tblEmployeeGroup reference on
                // tblEmployeeGroupUserAdmins, so this collection and that reference are the two
                // ends of one association.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEmployeeGroupUserAdmins>("IxnerixModel.FK_tblEmployeeGroupUserAdmins_tblEmployeeGroup", "tblEmployeeGroupUserAdmins");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEmployeeGroupUserAdmins>("IxnerixModel.FK_tblEmployeeGroupUserAdmins_tblEmployeeGroup", "tblEmployeeGroupUserAdmins", value);
                }
            }
        }

        /// <summary>
        /// There are no comments for tblEmployeeNotInSchema in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEmployeeNotInSchema_tblEmployeeGroup", "tblEmployeeNotInSchema")]
        public EntityCollection<tblEmployeeNotInSchema> tblEmployeeNotInSchema
        {
            get
            {
                // Same collection pattern; a null assignment in the setter below is ignored, like
                // the other collections.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEmployeeNotInSchema>("IxnerixModel.FK_tblEmployeeNotInSchema_tblEmployeeGroup", "tblEmployeeNotInSchema");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEmployeeNotInSchema>("IxnerixModel.FK_tblEmployeeNotInSchema_tblEmployeeGroup", "tblEmployeeNotInSchema", value);
                }
            }
        }

        /// <summary>
        /// There are no comments for tblUnionDeal in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEmployeeGroup_tblUnionDeal", "tblUnionDeal")]
        public tblUnionDeal tblUnionDeal
        {
            get
            {
                // Null until a union deal is loaded or attached; FkUnionDealId below falls back to
                // the reference's key in that case.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDeal>("IxnerixModel.FK_tblEmployeeGroup_tblUnionDeal", "tblUnionDeal").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDeal>("IxnerixModel.FK_tblEmployeeGroup_tblUnionDeal", "tblUnionDeal").Value = value;
            }
        }
        /// <summary>
        /// There are no comments for tblUnionDeal in the schema.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblUnionDeal> tblUnionDealReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDeal>("IxnerixModel.FK_tblEmployeeGroup_tblUnionDeal", "tblUnionDeal");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUnionDeal>("IxnerixModel.FK_tblEmployeeGroup_tblUnionDeal", "tblUnionDeal", value);
                }
            }
        }

        /// <summary>
        /// There are no comments for tblEmployeeGroupSchemaViewMapping in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEmployeeGroupSchemaViewMapping_tblEmployeeGroup", "tblEmployeeGroupSchemaViewMapping")]
        public EntityCollection<tblEmployeeGroupSchemaViewMapping> tblEmployeeGroupSchemaViewMapping
        {
            get
            {
                // Many end of the association whose single end is
                // tblEmployeeGroupSchemaViewMapping.tblEmployeeGroup.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEmployeeGroupSchemaViewMapping>("IxnerixModel.FK_tblEmployeeGroupSchemaViewMapping_tblEmployeeGroup", "tblEmployeeGroupSchemaViewMapping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEmployeeGroupSchemaViewMapping>("IxnerixModel.FK_tblEmployeeGroupSchemaViewMapping_tblEmployeeGroup", "tblEmployeeGroupSchemaViewMapping", value);
                }
            }
        }
    	#endregion
        #region ForeignKey Properties
    
        /// <summary>
        /// Resolves the company key in three steps: the loaded company's pkId if present, else the
        /// key stored in tblCompanyReference, else null. For a group whose company is not loaded
        /// but whose reference key is "C7", the first test fails and the third branch returns "C7".
        /// </summary>
        public string FkCompanyId
        {
            get
            {
                if (this.tblCompany != null)
                {
                    return this.tblCompany.pkId;
                }
                else if (tblCompanyReference.EntityKey == null)
                {
                    // Neither a related entity nor a key is known, so the group has no company to
                    // report.
                    return null;
                }
                else
                {
                    // Only the first key member is read and turned into a string, so this assumes
                    // the company key has a single column.
                    return tblCompanyReference.EntityKey.EntityKeyValues[0].Value.ToString();
                }
            }
        }
    
        /// <summary>
        /// Same three-step lookup as FkCompanyId, typed as Nullable&lt;int&gt; so the no-key branch
        /// yields a value-less nullable.
        /// </summary>
        public Nullable<int> FkUnionDealId
        {
            get
            {
                if (this.tblUnionDeal != null)
                {
                    return this.tblUnionDeal.pkId;
                }
                else if (tblUnionDealReference.EntityKey == null)
                {
                    return null;
                }
                else
                {
                    // The boxed key value is unboxed with an int cast, which only succeeds when
                    // the stored key is an Int32.
                    return (int)tblUnionDealReference.EntityKey.EntityKeyValues[0].Value;
                }
            }
        }
        #endregion
    
        /// <summary>
        /// Returns a string representation of this employee group.
        /// </summary>
        /// <returns>A string representation of this instance.</returns>
        public override string ToString()
        {
            // Returns "Pkid: G1" for a group keyed "G1", and the literal text "Pkid: null" when no
            // key has been set.
            if (((this) != null) && (this.pkId != null))
            {
                return string.Format("Pkid: {0}", this.pkId);
            }
            else
            {
                return string.Format("Pkid: {0}", "null");
            }
        }
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        public tblEmployeeGroup()
        {
        }
    }

}
