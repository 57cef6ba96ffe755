using System;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblUnionDeal")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblUnionDeal : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblUnionDeal object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="dealName">Initial value of the dealName property.</param>
        /// <param name="isActive">Initial value of the isActive property.</param>
        public static tblUnionDeal CreatetblUnionDeal(global::System.Int32 pkId, global::System.String dealName, global::System.Boolean isActive)
        {
            tblUnionDeal tblUnionDeal = new tblUnionDeal();
            tblUnionDeal.pkId = pkId;
            tblUnionDeal.dealName = dealName;
            tblUnionDeal.isActive = isActive;
            return tblUnionDeal;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.Int32 _pkId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String dealName
        {
            get
            {
                return _dealName;
            }
            set
            {
                ReportPropertyChanging("dealName");
                _dealName = StructuralObject.SetValidValue(value, false, "dealName");
                ReportPropertyChanged("dealName");
            }
        }
        private global::System.String _dealName;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean isActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                ReportPropertyChanging("isActive");
                _isActive = StructuralObject.SetValidValue(value, "isActive");
                ReportPropertyChanged("isActive");
            }
        }
        private global::System.Boolean _isActive;

        #endregion


        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUnionDealOBType_tblUnionDeal", "tblUnionDealOBType")]
        public EntityCollection<tblUnionDealOBType> tblUnionDealOBType
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblUnionDealOBType>("IxnerixModel.FK_tblUnionDealOBType_tblUnionDeal", "tblUnionDealOBType");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblUnionDealOBType>("IxnerixModel.FK_tblUnionDealOBType_tblUnionDeal", "tblUnionDealOBType", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEmployeeGroup_tblUnionDeal", "tblEmployeeGroup")]
        public EntityCollection<tblEmployeeGroup> tblEmployeeGroup
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEmployeeGroup>("IxnerixModel.FK_tblEmployeeGroup_tblUnionDeal", "tblEmployeeGroup");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEmployeeGroup>("IxnerixModel.FK_tblEmployeeGroup_tblUnionDeal", "tblEmployeeGroup", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchema_tblUnionDeal", "tblSchema")]
        public EntityCollection<tblSchema> tblSchema
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSchema>("IxnerixModel.FK_tblSchema_tblUnionDeal", "tblSchema");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSchema>("IxnerixModel.FK_tblSchema_tblUnionDeal", "tblSchema", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblStation_tblUnionDeal", "tblStation")]
        public EntityCollection<tblStation> tblStation
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblStation>("IxnerixModel.FK_tblStation_tblUnionDeal", "tblStation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblStation>("IxnerixModel.FK_tblStation_tblUnionDeal", "tblStation", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUsers_tblUnionDeal", "tblUsers")]
        public EntityCollection<tblUsers> tblUsers
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblUsers>("IxnerixModel.FK_tblUsers_tblUnionDeal", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblUsers>("IxnerixModel.FK_tblUsers_tblUnionDeal", "tblUsers", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompany_tblUnionDeal", "tblCompany")]
        public EntityCollection<tblCompany> tblCompany
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblCompany>("IxnerixModel.FK_tblCompany_tblUnionDeal", "tblCompany");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblCompany>("IxnerixModel.FK_tblCompany_tblUnionDeal", "tblCompany", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblUnionDealOBType")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblUnionDealOBType : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblUnionDealOBType object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="obName">Initial value of the obName property.</param>
        /// <param name="hogiaName">Initial value of the hogiaName property.</param>
        /// <param name="personecName">Initial value of the personecName property.</param>
        public static tblUnionDealOBType CreatetblUnionDealOBType(global::System.Int32 pkId, global::System.String obName, global::System.Int32 hogiaName, global::System.String personecName)
        {
            tblUnionDealOBType tblUnionDealOBType = new tblUnionDealOBType();
            tblUnionDealOBType.pkId = pkId;
            tblUnionDealOBType.obName = obName;
            tblUnionDealOBType.hogiaName = hogiaName;
            tblUnionDealOBType.personecName = personecName;
            return tblUnionDealOBType;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.Int32 _pkId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String obName
        {
            get
            {
                return _obName;
            }
            set
            {
                ReportPropertyChanging("obName");
                _obName = StructuralObject.SetValidValue(value, false, "obName");
                ReportPropertyChanged("obName");
            }
        }
        private global::System.String _obName;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String paXMLName
        {
            get
            {
                return _paXMLName;
            }
            set
            {
                ReportPropertyChanging("paXMLName");
                _paXMLName = StructuralObject.SetValidValue(value, true, "paXMLName");
                ReportPropertyChanged("paXMLName");
            }
        }
        private global::System.String _paXMLName;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String vismaName
        {
            get
            {
                return _vismaName;
            }
            set
            {
                ReportPropertyChanging("vismaName");
                _vismaName = StructuralObject.SetValidValue(value, true, "vismaName");
                ReportPropertyChanged("vismaName");
            }
        }
        private global::System.String _vismaName;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 hogiaName
        {
            get
            {
                return _hogiaName;
            }
            set
            {
                ReportPropertyChanging("hogiaName");
                _hogiaName = StructuralObject.SetValidValue(value, "hogiaName");
                ReportPropertyChanged("hogiaName");
            }
        }
        private global::System.Int32 _hogiaName;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String personecName
        {
            get
            {
                return _personecName;
            }
            set
            {
                ReportPropertyChanging("personecName");
                _personecName = StructuralObject.SetValidValue(value, false, "personecName");
                ReportPropertyChanged("personecName");
            }
        }
        private global::System.String _personecName;

        #endregion


        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblOBValues_tblUnionDealOBType", "tblOBValues")]
        public EntityCollection<tblOBValues> tblOBValues
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblOBValues>("IxnerixModel.FK_tblOBValues_tblUnionDealOBType", "tblOBValues");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblOBValues>("IxnerixModel.FK_tblOBValues_tblUnionDealOBType", "tblOBValues", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUnionDealOBType_tblUnionDeal", "tblUnionDeal")]
        public tblUnionDeal tblUnionDeal
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDeal>("IxnerixModel.FK_tblUnionDealOBType_tblUnionDeal", "tblUnionDeal").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDeal>("IxnerixModel.FK_tblUnionDealOBType_tblUnionDeal", "tblUnionDeal").Value = value;
            }
        }
        /// <summary>
        /// Browsable(false) to hide this from the programmer, and DataMember so that the serialiser knows about it
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblUnionDeal> tblUnionDealReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDeal>("IxnerixModel.FK_tblUnionDealOBType_tblUnionDeal", "tblUnionDeal");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUnionDeal>("IxnerixModel.FK_tblUnionDealOBType_tblUnionDeal", "tblUnionDeal", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblPersonecObMap_tblUnionDealOBType", "tblPersonecObMap")]
        public EntityCollection<tblPersonecObMap> tblPersonecObMap
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblPersonecObMap>("IxnerixModel.FK_tblPersonecObMap_tblUnionDealOBType", "tblPersonecObMap");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblPersonecObMap>("IxnerixModel.FK_tblPersonecObMap_tblUnionDealOBType", "tblPersonecObMap", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblUnit")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblUnit : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblUnit object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="name">Initial value of the name property.</param>
        /// <param name="alias">Initial value of the alias property.</param>
        /// <param name="dateStart">Initial value of the DateStart property.</param>
        /// <param name="dateEnd">Initial value of the DateEnd property.</param>
        public static tblUnit CreatetblUnit(global::System.String pkId, global::System.String name, global::System.String alias, global::System.TimeSpan dateStart, global::System.TimeSpan dateEnd)
        {
            tblUnit tblUnit = new tblUnit();
            tblUnit.pkId = pkId;
            tblUnit.name = name;
            tblUnit.alias = alias;
            tblUnit.DateStart = dateStart;
            tblUnit.DateEnd = dateEnd;
            return tblUnit;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.String _pkId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String name
        {
            get
            {
                return _name;
            }
            set
            {
                ReportPropertyChanging("name");
                _name = StructuralObject.SetValidValue(value, false, "name");
                ReportPropertyChanged("name");
            }
        }
        private global::System.String _name;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String alias
        {
            get
            {
                return _alias;
            }
            set
            {
                ReportPropertyChanging("alias");
                _alias = StructuralObject.SetValidValue(value, false, "alias");
                ReportPropertyChanged("alias");
            }
        }
        private global::System.String _alias;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.TimeSpan DateStart
        {
            get
            {
                return _DateStart;
            }
            set
            {
                ReportPropertyChanging("DateStart");
                _DateStart = StructuralObject.SetValidValue(value, "DateStart");
                ReportPropertyChanged("DateStart");
            }
        }
        private global::System.TimeSpan _DateStart;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.TimeSpan DateEnd
        {
            get
            {
                return _DateEnd;
            }
            set
            {
                ReportPropertyChanging("DateEnd");
                _DateEnd = StructuralObject.SetValidValue(value, "DateEnd");
                ReportPropertyChanged("DateEnd");
            }
        }
        private global::System.TimeSpan _DateEnd;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> sortOrder
        {
            get
            {
                return _sortOrder;
            }
            set
            {
                ReportPropertyChanging("sortOrder");
                _sortOrder = StructuralObject.SetValidValue(value, "sortOrder");
                ReportPropertyChanged("sortOrder");
            }
        }
        private Nullable<global::System.Int32> _sortOrder;

        #endregion


        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUnit_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblUnit_tblCompany", "tblCompany").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblUnit_tblCompany", "tblCompany").Value = value;
            }
        }
        /// <summary>
        /// Browsable(false) to hide this from the programmer, and DataMember so that the serialiser knows about it
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblUnit_tblCompany", "tblCompany");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblUnit_tblCompany", "tblCompany", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblStationUnitMapping_tblUnit", "tblStationUnitMapping")]
        public EntityCollection<tblStationUnitMapping> tblStationUnitMapping
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblStationUnitMapping>("IxnerixModel.FK_tblStationUnitMapping_tblUnit", "tblStationUnitMapping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblStationUnitMapping>("IxnerixModel.FK_tblStationUnitMapping_tblUnit", "tblStationUnitMapping", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblWeekTurnoverSchema_tblUnit", "tblWeekTurnoverSchema")]
        public EntityCollection<tblWeekTurnoverSchema> tblWeekTurnoverSchema
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblWeekTurnoverSchema>("IxnerixModel.FK_tblWeekTurnoverSchema_tblUnit", "tblWeekTurnoverSchema");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblWeekTurnoverSchema>("IxnerixModel.FK_tblWeekTurnoverSchema_tblUnit", "tblWeekTurnoverSchema", value);
                }
            }
        }

        #endregion

        public string FkCompanyId
        {
            get
            {
                if (tblCompany != null)
                {
                    return tblCompany.pkId;
                }

                if(tblCompanyReference.EntityKey == null)
                {
                    return null;
                }

                return tblCompanyReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
        }

        /// <summary>
        /// Overrides the built in ToString() method.
        /// </summary>
        /// <returns>Returns a text with the pk of object.</returns>
        public override string ToString()
        {
            if (this != null && pkId != null)
            {
                return string.Format("Unit id: {0}", pkId);
            }

            return string.Format("Unit id: {0}", "null");
        }
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblUserCompetence")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblUserCompetence : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblUserCompetence object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="fkCompetenceId">Initial value of the fkCompetenceId property.</param>
        /// <param name="fkUserId">Initial value of the fkUserId property.</param>
        /// <param name="hasCompetence">Initial value of the hasCompetence property.</param>
        /// <param name="createdDate">Initial value of the createdDate property.</param>
        /// <param name="createdBy">Initial value of the createdBy property.</param>
        /// <param name="modifiedDate">Initial value of the modifiedDate property.</param>
        /// <param name="modifiedBy">Initial value of the modifiedBy property.</param>
        public static tblUserCompetence CreatetblUserCompetence(global::System.Int32 pkId, global::System.Int32 fkCompetenceId, global::System.String fkUserId, global::System.Boolean hasCompetence, global::System.DateTime createdDate, global::System.String createdBy, global::System.DateTime modifiedDate, global::System.String modifiedBy)
        {
            tblUserCompetence tblUserCompetence = new tblUserCompetence();
            tblUserCompetence.pkId = pkId;
            tblUserCompetence.fkCompetenceId = fkCompetenceId;
            tblUserCompetence.fkUserId = fkUserId;
            tblUserCompetence.hasCompetence = hasCompetence;
            tblUserCompetence.createdDate = createdDate;
            tblUserCompetence.createdBy = createdBy;
            tblUserCompetence.modifiedDate = modifiedDate;
            tblUserCompetence.modifiedBy = modifiedBy;
            return tblUserCompetence;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.Int32 _pkId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 fkCompetenceId
        {
            get
            {
                return _fkCompetenceId;
            }
            set
            {
                ReportPropertyChanging("fkCompetenceId");
                _fkCompetenceId = StructuralObject.SetValidValue(value, "fkCompetenceId");
                ReportPropertyChanged("fkCompetenceId");
            }
        }
        private global::System.Int32 _fkCompetenceId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String fkUserId
        {
            get
            {
                return _fkUserId;
            }
            set
            {
                ReportPropertyChanging("fkUserId");
                _fkUserId = StructuralObject.SetValidValue(value, false, "fkUserId");
                ReportPropertyChanged("fkUserId");
            }
        }
        private global::System.String _fkUserId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean hasCompetence
        {
            get
            {
                return _hasCompetence;
            }
            set
            {
                ReportPropertyChanging("hasCompetence");
                _hasCompetence = StructuralObject.SetValidValue(value, "hasCompetence");
                ReportPropertyChanged("hasCompetence");
            }
        }
        private global::System.Boolean _hasCompetence;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime createdDate
        {
            get
            {
                return _createdDate;
            }
            set
            {
                ReportPropertyChanging("createdDate");
                _createdDate = StructuralObject.SetValidValue(value, "createdDate");
                ReportPropertyChanged("createdDate");
            }
        }
        private global::System.DateTime _createdDate;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String createdBy
        {
            get
            {
                return _createdBy;
            }
            set
            {
                ReportPropertyChanging("createdBy");
                _createdBy = StructuralObject.SetValidValue(value, false, "createdBy");
                ReportPropertyChanged("createdBy");
            }
        }
        private global::System.String _createdBy;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime modifiedDate
        {
            get
            {
                return _modifiedDate;
            }
            set
            {
                ReportPropertyChanging("modifiedDate");
                _modifiedDate = StructuralObject.SetValidValue(value, "modifiedDate");
                ReportPropertyChanged("modifiedDate");
            }
        }
        private global::System.DateTime _modifiedDate;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String modifiedBy
        {
            get
            {
                return _modifiedBy;
            }
            set
            {
                ReportPropertyChanging("modifiedBy");
                _modifiedBy = StructuralObject.SetValidValue(value, false, "modifiedBy");
                ReportPropertyChanged("modifiedBy");
            }
        }
        private global::System.String _modifiedBy;

        #endregion


        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUserCompetence_tblCompetence", "tblCompetence")]
        public tblCompetence tblCompetence
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompetence>("IxnerixModel.FK_tblUserCompetence_tblCompetence", "tblCompetence").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompetence>("IxnerixModel.FK_tblUserCompetence_tblCompetence", "tblCompetence").Value = value;
            }
        }
        /// <summary>
        /// Browsable(false) to hide this from the programmer, and DataMember so that the serialiser knows about it
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCompetence> tblCompetenceReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompetence>("IxnerixModel.FK_tblUserCompetence_tblCompetence", "tblCompetence");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompetence>("IxnerixModel.FK_tblUserCompetence_tblCompetence", "tblCompetence", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUserCompetence_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUserCompetence_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUserCompetence_tblUsers", "tblUsers").Value = value;
            }
        }
        /// <summary>
        /// Browsable(false) to hide this from the programmer, and DataMember so that the serialiser knows about it
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUserCompetence_tblUsers", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblUserCompetence_tblUsers", "tblUsers", value);
                }
            }
        }

        #endregion

    }

}
