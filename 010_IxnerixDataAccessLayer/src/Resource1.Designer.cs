namespace Ixnerix.DataAccessLayer {
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblPaXmlEventClassTypeMap")]
    public class tblPaXmlEventClassTypeMap : global::System.Data.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new tblPaXmlEventClassTypeMap object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="fkCompanyId">Initial value of the fkCompanyId property.</param>
        /// <param name="fkEventClassTypeId">Initial value of the fkEventClassTypeId property.</param>
        /// <param name="paXmlEventClassTypeCode">Initial value of the paXmlEventClassTypeCode property.</param>
        public static tblPaXmlEventClassTypeMap CreatetblPaXmlEventClassTypeMap(int pkId, string fkCompanyId, int fkEventClassTypeId, string paXmlEventClassTypeCode) {
            return new tblPaXmlEventClassTypeMap {
                pkId = pkId, 
                fkCompanyId = fkCompanyId, 
                fkEventClassTypeId = fkEventClassTypeId, 
                paXmlEventClassTypeCode = paXmlEventClassTypeCode
            };
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int pkId {
            get {
                return this._pkId;
            }
            set {
                if ((this._pkId != value)) {
                    this.ReportPropertyChanging("pkId");
                    this._pkId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "pkId");
                    this.ReportPropertyChanged("pkId");
                }
            }
        }
        private int _pkId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string fkCompanyId {
            get {
                return this._fkCompanyId;
            }
            set {
                this.ReportPropertyChanging("fkCompanyId");
                this._fkCompanyId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "fkCompanyId");
                this.ReportPropertyChanged("fkCompanyId");
            }
        }
        private string _fkCompanyId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int fkEventClassTypeId {
            get {
                return this._fkEventClassTypeId;
            }
            set {
                this.ReportPropertyChanging("fkEventClassTypeId");
                this._fkEventClassTypeId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "fkEventClassTypeId");
                this.ReportPropertyChanged("fkEventClassTypeId");
            }
        }
        private int _fkEventClassTypeId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string paXmlEventClassTypeCode {
            get {
                return this._paXmlEventClassTypeCode;
            }
            set {
                this.ReportPropertyChanging("paXmlEventClassTypeCode");
                this._paXmlEventClassTypeCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "paXmlEventClassTypeCode");
                this.ReportPropertyChanged("paXmlEventClassTypeCode");
            }
        }
        private string _paXmlEventClassTypeCode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblPaXmlEventClassTypeMap_tblCompany", "tblCompany")]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public global::Ixnerix.DataAccessLayer.tblCompany tblCompany {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblPaXmlEventClassTypeMap_tblCompany", "tblCompany").Value;
            }
            set {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblPaXmlEventClassTypeMap_tblCompany", "tblCompany").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Ixnerix.DataAccessLayer.tblCompany> tblCompanyReference {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblPaXmlEventClassTypeMap_tblCompany", "tblCompany");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblPaXmlEventClassTypeMap_tblCompany", "tblCompany", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblPaXmlEventClassTypeMap_tblEventClassType", "tblEventClassType")]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public global::Ixnerix.DataAccessLayer.tblEventClassType tblEventClassType {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblEventClassType>("IxnerixModel.FK_tblPaXmlEventClassTypeMap_tblEventClassType", "tblEventClassType").Value;
            }
            set {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblEventClassType>("IxnerixModel.FK_tblPaXmlEventClassTypeMap_tblEventClassType", "tblEventClassType").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Ixnerix.DataAccessLayer.tblEventClassType> tblEventClassTypeReference {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblEventClassType>("IxnerixModel.FK_tblPaXmlEventClassTypeMap_tblEventClassType", "tblEventClassType");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<global::Ixnerix.DataAccessLayer.tblEventClassType>("IxnerixModel.FK_tblPaXmlEventClassTypeMap_tblEventClassType", "tblEventClassType", value);
                }
            }
        }
    }
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblPaXmlObMap")]
    public class tblPaXmlObMap : global::System.Data.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new tblPaXmlObMap object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="fkCompanyId">Initial value of the fkCompanyId property.</param>
        /// <param name="obName">Initial value of the obName property.</param>
        /// <param name="paXmlObCode">Initial value of the paXmlObCode property.</param>
        public static tblPaXmlObMap CreatetblPaXmlObMap(int pkId, string fkCompanyId, string obName, string paXmlObCode) {
            return new tblPaXmlObMap {
                pkId = pkId, 
                fkCompanyId = fkCompanyId, 
                obName = obName, 
                paXmlObCode = paXmlObCode
            };
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int pkId {
            get {
                return this._pkId;
            }
            set {
                if ((this._pkId != value)) {
                    this.ReportPropertyChanging("pkId");
                    this._pkId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "pkId");
                    this.ReportPropertyChanged("pkId");
                }
            }
        }
        private int _pkId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string fkCompanyId {
            get {
                return this._fkCompanyId;
            }
            set {
                this.ReportPropertyChanging("fkCompanyId");
                this._fkCompanyId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "fkCompanyId");
                this.ReportPropertyChanged("fkCompanyId");
            }
        }
        private string _fkCompanyId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string obName {
            get {
                return this._obName;
            }
            set {
                this.ReportPropertyChanging("obName");
                this._obName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "obName");
                this.ReportPropertyChanged("obName");
            }
        }
        private string _obName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string paXmlObCode {
            get {
                return this._paXmlObCode;
            }
            set {
                this.ReportPropertyChanging("paXmlObCode");
                this._paXmlObCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "paXmlObCode");
                this.ReportPropertyChanged("paXmlObCode");
            }
        }
        private string _paXmlObCode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblPaXmlObMap_tblCompany", "tblCompany")]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public global::Ixnerix.DataAccessLayer.tblCompany tblCompany {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblPaXmlObMap_tblCompany", "tblCompany").Value;
            }
            set {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblPaXmlObMap_tblCompany", "tblCompany").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Ixnerix.DataAccessLayer.tblCompany> tblCompanyReference {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblPaXmlObMap_tblCompany", "tblCompany");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblPaXmlObMap_tblCompany", "tblCompany", value);
                }
            }
        }
    }
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblPayrollSoftware")]
    public class tblPayrollSoftware : global::System.Data.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new tblPayrollSoftware object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="name">Initial value of the name property.</param>
        /// <param name="isActive">Initial value of the isActive property.</param>
        public static tblPayrollSoftware CreatetblPayrollSoftware(int pkId, string name, bool isActive) {
            return new tblPayrollSoftware {
                pkId = pkId, 
                name = name, 
                isActive = isActive
            };
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int pkId {
            get {
                return this._pkId;
            }
            set {
                if ((this._pkId != value)) {
                    this.ReportPropertyChanging("pkId");
                    this._pkId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "pkId");
                    this.ReportPropertyChanged("pkId");
                }
            }
        }
        private int _pkId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string name {
            get {
                return this._name;
            }
            set {
                this.ReportPropertyChanging("name");
                this._name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "name");
                this.ReportPropertyChanged("name");
            }
        }
        private string _name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool isActive {
            get {
                return this._isActive;
            }
            set {
                this.ReportPropertyChanging("isActive");
                this._isActive = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "isActive");
                this.ReportPropertyChanged("isActive");
            }
        }
        private bool _isActive;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompany_tblPayrollSoftware", "tblCompany")]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<global::Ixnerix.DataAccessLayer.tblCompany> tblCompany {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblCompany_tblPayrollSoftware", "tblCompany");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblCompany_tblPayrollSoftware", "tblCompany", value);
                }
            }
        }
    }
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblPersonecAbsenceMap")]
    public class tblPersonecAbsenceMap : global::System.Data.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new tblPersonecAbsenceMap object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="fkCompanyId">Initial value of the fkCompanyId property.</param>
        /// <param name="fkAbsenceId">Initial value of the fkAbsenceId property.</param>
        /// <param name="personecCode">Initial value of the personecCode property.</param>
        public static tblPersonecAbsenceMap CreatetblPersonecAbsenceMap(int pkId, string fkCompanyId, int fkAbsenceId, string personecCode) {
            return new tblPersonecAbsenceMap {
                pkId = pkId, 
                fkCompanyId = fkCompanyId, 
                fkAbsenceId = fkAbsenceId, 
                personecCode = personecCode
            };
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int pkId {
            get {
                return this._pkId;
            }
            set {
                if ((this._pkId != value)) {
                    this.ReportPropertyChanging("pkId");
                    this._pkId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "pkId");
                    this.ReportPropertyChanged("pkId");
                }
            }
        }
        private int _pkId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string fkCompanyId {
            get {
                return this._fkCompanyId;
            }
            set {
                this.ReportPropertyChanging("fkCompanyId");
                this._fkCompanyId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "fkCompanyId");
                this.ReportPropertyChanged("fkCompanyId");
            }
        }
        private string _fkCompanyId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int fkAbsenceId {
            get {
                return this._fkAbsenceId;
            }
            set {
                this.ReportPropertyChanging("fkAbsenceId");
                this._fkAbsenceId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "fkAbsenceId");
                this.ReportPropertyChanged("fkAbsenceId");
            }
        }
        private int _fkAbsenceId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string personecCode {
            get {
                return this._personecCode;
            }
            set {
                this.ReportPropertyChanging("personecCode");
                this._personecCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "personecCode");
                this.ReportPropertyChanged("personecCode");
            }
        }
        private string _personecCode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblPersonecAbsenceMap_tblAbsence", "tblAbsence")]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public global::Ixnerix.DataAccessLayer.tblAbsence tblAbsence {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblAbsence>("IxnerixModel.FK_tblPersonecAbsenceMap_tblAbsence", "tblAbsence").Value;
            }
            set {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblAbsence>("IxnerixModel.FK_tblPersonecAbsenceMap_tblAbsence", "tblAbsence").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Ixnerix.DataAccessLayer.tblAbsence> tblAbsenceReference {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblAbsence>("IxnerixModel.FK_tblPersonecAbsenceMap_tblAbsence", "tblAbsence");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<global::Ixnerix.DataAccessLayer.tblAbsence>("IxnerixModel.FK_tblPersonecAbsenceMap_tblAbsence", "tblAbsence", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblPersonecAbsenceMap_tblCompany", "tblCompany")]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public global::Ixnerix.DataAccessLayer.tblCompany tblCompany {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblPersonecAbsenceMap_tblCompany", "tblCompany").Value;
            }
            set {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblPersonecAbsenceMap_tblCompany", "tblCompany").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Ixnerix.DataAccessLayer.tblCompany> tblCompanyReference {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblPersonecAbsenceMap_tblCompany", "tblCompany");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblPersonecAbsenceMap_tblCompany", "tblCompany", value);
                }
            }
        }
    }
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblPersonecEventClassTypeMap")]
    public class tblPersonecEventClassTypeMap : global::System.Data.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new tblPersonecEventClassTypeMap object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="fkCompanyId">Initial value of the fkCompanyId property.</param>
        /// <param name="fkEventClassTypeId">Initial value of the fkEventClassTypeId property.</param>
        /// <param name="personecEventClassTypeCode">Initial value of the personecEventClassTypeCode property.</param>
        public static tblPersonecEventClassTypeMap CreatetblPersonecEventClassTypeMap(int pkId, string fkCompanyId, int fkEventClassTypeId, string personecEventClassTypeCode) {
            return new tblPersonecEventClassTypeMap {
                pkId = pkId, 
                fkCompanyId = fkCompanyId, 
                fkEventClassTypeId = fkEventClassTypeId, 
                personecEventClassTypeCode = personecEventClassTypeCode
            };
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int pkId {
            get {
                return this._pkId;
            }
            set {
                if ((this._pkId != value)) {
                    this.ReportPropertyChanging("pkId");
                    this._pkId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "pkId");
                    this.ReportPropertyChanged("pkId");
                }
            }
        }
        private int _pkId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string fkCompanyId {
            get {
                return this._fkCompanyId;
            }
            set {
                this.ReportPropertyChanging("fkCompanyId");
                this._fkCompanyId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "fkCompanyId");
                this.ReportPropertyChanged("fkCompanyId");
            }
        }
        private string _fkCompanyId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int fkEventClassTypeId {
            get {
                return this._fkEventClassTypeId;
            }
            set {
                this.ReportPropertyChanging("fkEventClassTypeId");
                this._fkEventClassTypeId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "fkEventClassTypeId");
                this.ReportPropertyChanged("fkEventClassTypeId");
            }
        }
        private int _fkEventClassTypeId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string personecEventClassTypeCode {
            get {
                return this._personecEventClassTypeCode;
            }
            set {
                this.ReportPropertyChanging("personecEventClassTypeCode");
                this._personecEventClassTypeCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "personecEventClassTypeCode");
                this.ReportPropertyChanged("personecEventClassTypeCode");
            }
        }
        private string _personecEventClassTypeCode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblPersonecEventClassTypeMap_tblCompany", "tblCompany")]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public global::Ixnerix.DataAccessLayer.tblCompany tblCompany {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblPersonecEventClassTypeMap_tblCompany", "tblCompany").Value;
            }
            set {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblPersonecEventClassTypeMap_tblCompany", "tblCompany").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Ixnerix.DataAccessLayer.tblCompany> tblCompanyReference {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblPersonecEventClassTypeMap_tblCompany", "tblCompany");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblPersonecEventClassTypeMap_tblCompany", "tblCompany", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblPersonecEventClassTypeMap_tblEventClassType", "tblEventClassType")]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public global::Ixnerix.DataAccessLayer.tblEventClassType tblEventClassType {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblEventClassType>("IxnerixModel.FK_tblPersonecEventClassTypeMap_tblEventClassType", "tblEventClassType").Value;
            }
            set {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblEventClassType>("IxnerixModel.FK_tblPersonecEventClassTypeMap_tblEventClassType", "tblEventClassType").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Ixnerix.DataAccessLayer.tblEventClassType> tblEventClassTypeReference {
            get {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblEventClassType>("IxnerixModel.FK_tblPersonecEventClassTypeMap_tblEventClassType", "tblEventClassType");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<global::Ixnerix.DataAccessLayer.tblEventClassType>("IxnerixModel.FK_tblPersonecEventClassTypeMap_tblEventClassType", "tblEventClassType", value);
                }
            }
        }
    }
}
