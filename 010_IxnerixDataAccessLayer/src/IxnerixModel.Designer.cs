using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixnerix.DataAccessLayer
{
    [Serializable]
    [EdmEntityType(NamespaceName = "IxnerixModel", Name = "tblEventAbsence")]
    [DataContract(IsReference = true)]
    public partial class tblEventAbsence : EntityObject
    {
        private int _pkId;
        private bool _isWholeEvent;
        private Nullable<TimeSpan> _startTime;
        private Nullable<TimeSpan> _stopTime;
        private bool _hadOriginEvent;
        private int _timeInMinutes;

        public static tblEventAbsence CreatetblEventAbsence(int pkId, bool isWholeEvent, bool hadOriginEvent, int timeInMinutes)
        {
            tblEventAbsence entity = new tblEventAbsence();
            entity.pkId = pkId;
            entity.isWholeEvent = isWholeEvent;
            entity.hadOriginEvent = hadOriginEvent;
            entity.timeInMinutes = timeInMinutes;
            return entity;
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int pkId
        {
            get { return _pkId; }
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool isWholeEvent
        {
            get { return _isWholeEvent; }
            set
            {
                ReportPropertyChanging("isWholeEvent");
                _isWholeEvent = StructuralObject.SetValidValue(value, "isWholeEvent");
                ReportPropertyChanged("isWholeEvent");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<TimeSpan> startTime
        {
            get { return _startTime; }
            set
            {
                ReportPropertyChanging("startTime");
                _startTime = StructuralObject.SetValidValue(value, "startTime");
                ReportPropertyChanged("startTime");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<TimeSpan> stopTime
        {
            get { return _stopTime; }
            set
            {
                ReportPropertyChanging("stopTime");
                _stopTime = StructuralObject.SetValidValue(value, "stopTime");
                ReportPropertyChanged("stopTime");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool hadOriginEvent
        {
            get { return _hadOriginEvent; }
            set
            {
                ReportPropertyChanging("hadOriginEvent");
                _hadOriginEvent = StructuralObject.SetValidValue(value, "hadOriginEvent");
                ReportPropertyChanged("hadOriginEvent");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int timeInMinutes
        {
            get { return _timeInMinutes; }
            set
            {
                ReportPropertyChanging("timeInMinutes");
                _timeInMinutes = StructuralObject.SetValidValue(value, "timeInMinutes");
                ReportPropertyChanged("timeInMinutes");
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventAbsence_tblAbsence", "tblAbsence")]
        public tblAbsence tblAbsence
        {
            get { return tblAbsenceReference.Value; }
            set { tblAbsenceReference.Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<tblAbsence> tblAbsenceReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblAbsence>("IxnerixModel.FK_tblEventAbsence_tblAbsence", "tblAbsence");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblAbsence>("IxnerixModel.FK_tblEventAbsence_tblAbsence", "tblAbsence", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventAbsence_tblEvent", "tblEvent")]
        public tblEvent tblEvent
        {
            get { return tblEventReference.Value; }
            set { tblEventReference.Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<tblEvent> tblEventReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblEventAbsence_tblEvent", "tblEvent");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEvent>("IxnerixModel.FK_tblEventAbsence_tblEvent", "tblEvent", value);
                }
            }
        }
    }

    [Serializable]
    [EdmEntityType(NamespaceName = "IxnerixModel", Name = "tblEventAddon")]
    [DataContract(IsReference = true)]
    public partial class tblEventAddon : EntityObject
    {
        private int _pkId;
        private string _fkEventTypeId;
        private int _fkEventAddonTypeId;
        private decimal _val_decimal;
        private DateTime _createDate;
        private string _createdById;

        public static tblEventAddon CreatetblEventAddon(int pkId, string fkEventTypeId, int fkEventAddonTypeId, decimal val_decimal, DateTime createDate, string createdById)
        {
            tblEventAddon entity = new tblEventAddon();
            entity.pkId = pkId;
            entity.fkEventTypeId = fkEventTypeId;
            entity.fkEventAddonTypeId = fkEventAddonTypeId;
            entity.val_decimal = val_decimal;
            entity.createDate = createDate;
            entity.createdById = createdById;
            return entity;
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int pkId
        {
            get { return _pkId; }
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string fkEventTypeId
        {
            get { return _fkEventTypeId; }
            set
            {
                ReportPropertyChanging("fkEventTypeId");
                _fkEventTypeId = StructuralObject.SetValidValue(value, false, "fkEventTypeId");
                ReportPropertyChanged("fkEventTypeId");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int fkEventAddonTypeId
        {
            get { return _fkEventAddonTypeId; }
            set
            {
                ReportPropertyChanging("fkEventAddonTypeId");
                _fkEventAddonTypeId = StructuralObject.SetValidValue(value, "fkEventAddonTypeId");
                ReportPropertyChanged("fkEventAddonTypeId");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal val_decimal
        {
            get { return _val_decimal; }
            set
            {
                ReportPropertyChanging("val_decimal");
                _val_decimal = StructuralObject.SetValidValue(value, "val_decimal");
                ReportPropertyChanged("val_decimal");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime createDate
        {
            get { return _createDate; }
            set
            {
                ReportPropertyChanging("createDate");
                _createDate = StructuralObject.SetValidValue(value, "createDate");
                ReportPropertyChanged("createDate");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string createdById
        {
            get { return _createdById; }
            set
            {
                ReportPropertyChanging("createdById");
                _createdById = StructuralObject.SetValidValue(value, false, "createdById");
                ReportPropertyChanged("createdById");
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventAddon_tblEventAddonType", "tblEventAddonType")]
        public tblEventAddonType tblEventAddonType
        {
            get { return tblEventAddonTypeReference.Value; }
            set { tblEventAddonTypeReference.Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<tblEventAddonType> tblEventAddonTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventAddonType>("IxnerixModel.FK_tblEventAddon_tblEventAddonType", "tblEventAddonType");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEventAddonType>("IxnerixModel.FK_tblEventAddon_tblEventAddonType", "tblEventAddonType", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventAddon_tblEventType", "tblEventType")]
        public tblEventType tblEventType
        {
            get { return tblEventTypeReference.Value; }
            set { tblEventTypeReference.Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<tblEventType> tblEventTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventType>("IxnerixModel.FK_tblEventAddon_tblEventType", "tblEventType");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEventType>("IxnerixModel.FK_tblEventAddon_tblEventType", "tblEventType", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventAddon_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get { return tblUsersReference.Value; }
            set { tblUsersReference.Value = value; }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblEventAddon_tblUsers", "tblUsers");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblEventAddon_tblUsers", "tblUsers", value);
                }
            }
        }
    }

    [Serializable]
    [EdmEntityType(NamespaceName = "IxnerixModel", Name = "tblEventAddonType")]
    [DataContract(IsReference = true)]
    public partial class tblEventAddonType : EntityObject
    {
        private int _id;
        private string _name;
        private string _acronym;
        private string _description;
        private bool _isActive;
        private string _paXMLCode;
        private string _vismaCode;
        private Nullable<int> _hogiaCode;
        private string _personecCode;

        public static tblEventAddonType CreatetblEventAddonType(int id, string name, string acronym, string description, bool isActive)
        {
            tblEventAddonType entity = new tblEventAddonType();
            entity.id = id;
            entity.name = name;
            entity.acronym = acronym;
            entity.description = description;
            entity.isActive = isActive;
            return entity;
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    ReportPropertyChanging("id");
                    _id = StructuralObject.SetValidValue(value, "id");
                    ReportPropertyChanged("id");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string name
        {
            get { return _name; }
            set
            {
                ReportPropertyChanging("name");
                _name = StructuralObject.SetValidValue(value, false, "name");
                ReportPropertyChanged("name");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string acronym
        {
            get { return _acronym; }
            set
            {
                ReportPropertyChanging("acronym");
                _acronym = StructuralObject.SetValidValue(value, false, "acronym");
                ReportPropertyChanged("acronym");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string description
        {
            get { return _description; }
            set
            {
                ReportPropertyChanging("description");
                _description = StructuralObject.SetValidValue(value, false, "description");
                ReportPropertyChanged("description");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool isActive
        {
            get { return _isActive; }
            set
            {
                ReportPropertyChanging("isActive");
                _isActive = StructuralObject.SetValidValue(value, "isActive");
                ReportPropertyChanged("isActive");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string paXMLCode
        {
            get { return _paXMLCode; }
            set
            {
                ReportPropertyChanging("paXMLCode");
                _paXMLCode = StructuralObject.SetValidValue(value, true, "paXMLCode");
                ReportPropertyChanged("paXMLCode");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string vismaCode
        {
            get { return _vismaCode; }
            set
            {
                ReportPropertyChanging("vismaCode");
                _vismaCode = StructuralObject.SetValidValue(value, true, "vismaCode");
                ReportPropertyChanged("vismaCode");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<int> hogiaCode
        {
            get { return _hogiaCode; }
            set
            {
                ReportPropertyChanging("hogiaCode");
                _hogiaCode = StructuralObject.SetValidValue(value, "hogiaCode");
                ReportPropertyChanged("hogiaCode");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string personecCode
        {
            get { return _personecCode; }
            set
            {
                ReportPropertyChanging("personecCode");
                _personecCode = StructuralObject.SetValidValue(value, true, "personecCode");
                ReportPropertyChanged("personecCode");
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventAddon_tblEventAddonType", "tblEventAddon")]
        public EntityCollection<tblEventAddon> tblEventAddon
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEventAddon>("IxnerixModel.FK_tblEventAddon_tblEventAddonType", "tblEventAddon");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEventAddon>("IxnerixModel.FK_tblEventAddon_tblEventAddonType", "tblEventAddon", value);
                }
            }
        }
    }
}
