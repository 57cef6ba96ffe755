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
    /// There are no comments for IxnerixModel.tblEmployeeNotInSchema in the schema.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblEmployeeNotInSchema")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblEmployeeNotInSchema : EntityObject
    {
        /// <summary>
        /// Create a new tblEmployeeNotInSchema object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        public static tblEmployeeNotInSchema CreatetblEmployeeNotInSchema(global::System.Int32 pkId)
        {
            tblEmployeeNotInSchema tblEmployeeNotInSchema = new tblEmployeeNotInSchema();
            tblEmployeeNotInSchema.pkId = pkId;
            return tblEmployeeNotInSchema;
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
                if (this._pkId != value)
                {
                    this.ReportPropertyChanging("pkId");
                    this._pkId = StructuralObject.SetValidValue(value, "pkId");
                    this.ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.Int32 _pkId;
    
    	#region Navigation Properties
    
        /// <summary>
        /// There are no comments for tblEmployeeGroup in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEmployeeNotInSchema_tblEmployeeGroup", "tblEmployeeGroup")]
        public tblEmployeeGroup tblEmployeeGroup
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEmployeeGroup>("IxnerixModel.FK_tblEmployeeNotInSchema_tblEmployeeGroup", "tblEmployeeGroup").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEmployeeGroup>("IxnerixModel.FK_tblEmployeeNotInSchema_tblEmployeeGroup", "tblEmployeeGroup").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEmployeeGroup>("IxnerixModel.FK_tblEmployeeNotInSchema_tblEmployeeGroup", "tblEmployeeGroup");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEmployeeGroup>("IxnerixModel.FK_tblEmployeeNotInSchema_tblEmployeeGroup", "tblEmployeeGroup", value);
                }
            }
        }

        /// <summary>
        /// There are no comments for tblSchema in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEmployeeNotInSchema_tblSchema", "tblSchema")]
        public tblSchema tblSchema
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblEmployeeNotInSchema_tblSchema", "tblSchema").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblEmployeeNotInSchema_tblSchema", "tblSchema").Value = value;
            }
        }
        /// <summary>
        /// There are no comments for tblSchema in the schema.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblSchema> tblSchemaReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblEmployeeNotInSchema_tblSchema", "tblSchema");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblSchema>("IxnerixModel.FK_tblEmployeeNotInSchema_tblSchema", "tblSchema", value);
                }
            }
        }
    	#endregion
        #region ForeignKey Properties
    
        public string FkSchemaId
        {
            get
            {
                if (this.tblSchema != null)
                {
                    return this.tblSchema.pkId;
                }
                else if (tblSchemaReference.EntityKey == null)
                {
                    return null;
                }
                else
                {
                    return tblSchemaReference.EntityKey.EntityKeyValues[0].Value.ToString();
                }
            }
            set
            {
            }
        }
        #endregion
        /// <summary>
        /// Default constructor.
        /// </summary>
        public tblEmployeeNotInSchema()
        {
        }
    }

}
