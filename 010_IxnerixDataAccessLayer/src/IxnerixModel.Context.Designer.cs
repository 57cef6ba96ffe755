namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters;
    using System.Data;
    using System.Data.Common;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Data.EntityClient;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <summary>
    /// There are no comments for IxnerixModel.tblEmployeeGroupUserAdmins in the schema.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblEmployeeGroupUserAdmins")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblEmployeeGroupUserAdmins : EntityObject
    {
        /// <summary>
        /// Create a new tblEmployeeGroupUserAdmins object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="canEditSalary">Initial value of the CanEditSalary property.</param>
        public static tblEmployeeGroupUserAdmins CreatetblEmployeeGroupUserAdmins(global::System.String pkId, global::System.Boolean canEditSalary)
        {
            tblEmployeeGroupUserAdmins tblEmployeeGroupUserAdmins = new tblEmployeeGroupUserAdmins();
            tblEmployeeGroupUserAdmins.pkId = pkId;
            tblEmployeeGroupUserAdmins.CanEditSalary = canEditSalary;
            return tblEmployeeGroupUserAdmins;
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
                if (this._pkId != value)
                {
                    this.ReportPropertyChanging("pkId");
                    this._pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    this.ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.String _pkId;

        /// <summary>
        /// There are no comments for CanEditSalary in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean CanEditSalary
        {
            get
            {
                return this._CanEditSalary;
            }
            set
            {
                this.ReportPropertyChanging("CanEditSalary");
                this._CanEditSalary = StructuralObject.SetValidValue(value, "CanEditSalary");
                this.ReportPropertyChanged("CanEditSalary");
            }
        }
        private global::System.Boolean _CanEditSalary;
    
    	#region Navigation Properties
    
        /// <summary>
        /// There are no comments for tblEmployeeGroup in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEmployeeGroupUserAdmins_tblEmployeeGroup", "tblEmployeeGroup")]
        public tblEmployeeGroup tblEmployeeGroup
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEmployeeGroup>("IxnerixModel.FK_tblEmployeeGroupUserAdmins_tblEmployeeGroup", "tblEmployeeGroup").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEmployeeGroup>("IxnerixModel.FK_tblEmployeeGroupUserAdmins_tblEmployeeGroup", "tblEmployeeGroup").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEmployeeGroup>("IxnerixModel.FK_tblEmployeeGroupUserAdmins_tblEmployeeGroup", "tblEmployeeGroup");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEmployeeGroup>("IxnerixModel.FK_tblEmployeeGroupUserAdmins_tblEmployeeGroup", "tblEmployeeGroup", value);
                }
            }
        }

        /// <summary>
        /// There are no comments for tblUsers in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEmployeeGroupUserAdmins_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEmployeeGroupUserAdmins_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEmployeeGroupUserAdmins_tblUsers", "tblUsers").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEmployeeGroupUserAdmins_tblUsers", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblEmployeeGroupUserAdmins_tblUsers", "tblUsers", value);
                }
            }
        }
    	#endregion
        #region ForeignKey Properties
    
        public string FkUserId
        {
            get
            {
                if (this.tblUsers != null)
                {
                    return this.tblUsers.pkId;
                }
                else if (tblUsersReference.EntityKey == null)
                {
                    return null;
                }
                else
                {
                    return tblUsersReference.EntityKey.EntityKeyValues[0].Value.ToString();
                }
            }
            set
            {	
            }
        }
    
        public string FkEmployeeGroupId
        {
            get
            {
                if (this.tblEmployeeGroup != null)
                {
                    return this.tblEmployeeGroup.pkId;
                }
                else if (tblEmployeeGroupReference.EntityKey == null)
                {
                    return null;
                }
                else
                {
                    return tblEmployeeGroupReference.EntityKey.EntityKeyValues[0].Value.ToString();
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
        public tblEmployeeGroupUserAdmins()
        {
        }
    }

}
