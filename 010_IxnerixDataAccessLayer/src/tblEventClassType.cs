/*
 * Models an event-class-type lookup row as an Entity Framework ObjectContext entity with an
 * integer key, required text, flag and code columns, and two optional code columns. Scalar setters
 * report each write to the context's change tracker and check strings for null according to each
 * column's nullability. Five collection properties reach dependent rows through the
 * RelationshipManager. Four of them are mapping tables, and the fifth is the set of event classes,
 * the other end of the relationship that tblEventClass.tblEventClassType reads. The static factory
 * fills only the required columns, so the optional codes start null and every collection starts
 * empty.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Data.Objects;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// IsReference=true lets DataContract serialization write the cycle between this type's
    /// tblEventClass collection and each event class's tblEventClassType reference as references
    /// rather than copies.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblEventClassType")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblEventClassType : EntityObject
    {
        /// <summary>
        /// The two nullable code properties are not parameters and stay null until assigned. Every
        /// string parameter is non-nullable, so a null one is rejected while its setter runs.
        /// </summary>
        public static tblEventClassType CreatetblEventClassType(global::System.Int32 id, global::System.String name, global::System.String acronym, global::System.String description, global::System.Boolean isActive, global::System.Boolean hasFactor, global::System.Int32 hogiaCode, global::System.String personecCode)
        {
            tblEventClassType tblEventClassType = new tblEventClassType();
            // Setting id runs the key setter's equality guard. The field starts at 0 on a new
            // instance, so passing 0 raises no change notifications, while any other value does.
            tblEventClassType.id = id;
            tblEventClassType.name = name;
            tblEventClassType.acronym = acronym;
            tblEventClassType.description = description;
            tblEventClassType.isActive = isActive;
            tblEventClassType.hasFactor = hasFactor;
            tblEventClassType.hogiaCode = hogiaCode;
            tblEventClassType.personecCode = personecCode;
            return tblEventClassType;
        }
        /// <summary>
        /// Integer entity key; tblEventClass.FkEventClassTypeId converts this value to text when
        /// the related entity is loaded.
        /// </summary>
        private Int32 _id;
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public Int32 id
        {
            get
            {
                return this._id;
            }
            set
            {
                // As the key property, only this setter ignores an assignment equal to the current
                // value; every other setter here notifies on each write.
                if (this._id != value)
                {
                    this.ReportPropertyChanging("id");
                    this._id = StructuralObject.SetValidValue(value, "id");
                    this.ReportPropertyChanged("id");
                }
            }
        }
        private String _name;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public String name
        {
            get
            {
                return this._name;
            }
            set
            {
                this.ReportPropertyChanging("name");
                // Passing false marks the column as required, so SetValidValue rejects a null
                // name; the same flag guards acronym and description below.
                this._name = StructuralObject.SetValidValue(value, false, "name");
                this.ReportPropertyChanged("name");
            }
        }
        private String _acronym;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public String acronym
        {
            get
            {
                return this._acronym;
            }
            set
            {
                this.ReportPropertyChanging("acronym");
                this._acronym = StructuralObject.SetValidValue(value, false, "acronym");
                this.ReportPropertyChanged("acronym");
            }
        }
        private String _description;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public String description
        {
            get
            {
                return this._description;
            }
            set
            {
                this.ReportPropertyChanging("description");
                this._description = StructuralObject.SetValidValue(value, false, "description");
                this.ReportPropertyChanged("description");
            }
        }
        private Boolean _isActive;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean isActive
        {
            get
            {
                return this._isActive;
            }
            set
            {
                this.ReportPropertyChanging("isActive");
                // Boolean columns go through the value-type SetValidValue overload, which has no
                // nullability argument.
                this._isActive = StructuralObject.SetValidValue(value, "isActive");
                this.ReportPropertyChanged("isActive");
            }
        }
        private Boolean _hasFactor;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean hasFactor
        {
            get
            {
                return this._hasFactor;
            }
            set
            {
                this.ReportPropertyChanging("hasFactor");
                this._hasFactor = StructuralObject.SetValidValue(value, "hasFactor");
                this.ReportPropertyChanged("hasFactor");
            }
        }
        /// <summary>
        /// Both the attribute's IsNullable=true and the true passed to SetValidValue allow null
        /// here. The factory never assigns this property, so a new instance holds null until it is
        /// set.
        /// </summary>
        private String _paXMLCode;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public String paXMLCode
        {
            get
            {
                return this._paXMLCode;
            }
            set
            {
                this.ReportPropertyChanging("paXMLCode");
                this._paXMLCode = StructuralObject.SetValidValue(value, true, "paXMLCode");
                this.ReportPropertyChanged("paXMLCode");
            }
        }
        /// <summary>
        /// Another nullable code column. The attribute flag and the SetValidValue argument are both
        /// true, and the two are kept in step.
        /// </summary>
        private String _vismaCode;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public String vismaCode
        {
            get
            {
                return this._vismaCode;
            }
            set
            {
                this.ReportPropertyChanging("vismaCode");
                this._vismaCode = StructuralObject.SetValidValue(value, true, "vismaCode");
                this.ReportPropertyChanged("vismaCode");
            }
        }
        /// <summary>
        /// A non-nullable Int32 and a factory parameter, so unlike the two nullable codes it always
        /// holds a number, 0 if 0 is passed.
        /// </summary>
        private Int32 _hogiaCode;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Int32 hogiaCode
        {
            get
            {
                return this._hogiaCode;
            }
            set
            {
                this.ReportPropertyChanging("hogiaCode");
                this._hogiaCode = StructuralObject.SetValidValue(value, "hogiaCode");
                this.ReportPropertyChanged("hogiaCode");
            }
        }
        private String _personecCode;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public String personecCode
        {
            get
            {
                return this._personecCode;
            }
            set
            {
                this.ReportPropertyChanging("personecCode");
                // Required string code, checked for null like the other non-nullable strings; it
                // is also a factory parameter.
                this._personecCode = StructuralObject.SetValidValue(value, false, "personecCode");
                this.ReportPropertyChanged("personecCode");
            }
        }
    
        /// <summary>
        /// Each collection getter returns the EntityCollection the relationship manager keeps for
        /// the named relationship and role. It contains only the rows loaded or added so far.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblHogiaEventClassTypeMap_tblEventClassType", "tblHogiaEventClassTypeMap")]
        public EntityCollection<tblHogiaEventClassTypeMap> tblHogiaEventClassTypeMap
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblHogiaEventClassTypeMap>("IxnerixModel.FK_tblHogiaEventClassTypeMap_tblEventClassType", "tblHogiaEventClassTypeMap");
            }
            set
            {
                // Assigning null is ignored; a non-null collection is installed with
                // InitializeRelatedCollection instead of being stored in a field.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblHogiaEventClassTypeMap>("IxnerixModel.FK_tblHogiaEventClassTypeMap_tblEventClassType", "tblHogiaEventClassTypeMap", value);
                }
            }
        }
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblVismaEventClassTypeMap_tblEventClassType", "tblVismaEventClassTypeMap")]
        public EntityCollection<tblVismaEventClassTypeMap> tblVismaEventClassTypeMap
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblVismaEventClassTypeMap>("IxnerixModel.FK_tblVismaEventClassTypeMap_tblEventClassType", "tblVismaEventClassTypeMap");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblVismaEventClassTypeMap>("IxnerixModel.FK_tblVismaEventClassTypeMap_tblEventClassType", "tblVismaEventClassTypeMap", value);
                }
            }
        }
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblPaXmlEventClassTypeMap_tblEventClassType", "tblPaXmlEventClassTypeMap")]
        public EntityCollection<tblPaXmlEventClassTypeMap> tblPaXmlEventClassTypeMap
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblPaXmlEventClassTypeMap>("IxnerixModel.FK_tblPaXmlEventClassTypeMap_tblEventClassType", "tblPaXmlEventClassTypeMap");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblPaXmlEventClassTypeMap>("IxnerixModel.FK_tblPaXmlEventClassTypeMap_tblEventClassType", "tblPaXmlEventClassTypeMap", value);
                }
            }
        }
    
        /// <summary>
        /// Uses the same relationship name, FK_tblEventClass_tblEventClassType, as
        /// tblEventClass.tblEventClassType. For tracked entities, adding an event class here and
        /// setting that event class's reference describe the same link.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEventClass_tblEventClassType", "tblEventClass")]
        public EntityCollection<tblEventClass> tblEventClass
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEventClass>("IxnerixModel.FK_tblEventClass_tblEventClassType", "tblEventClass");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEventClass>("IxnerixModel.FK_tblEventClass_tblEventClassType", "tblEventClass", value);
                }
            }
        }
    
        /// <summary>
        /// Last of the mapping collections, with the same getter and the same null-ignoring setter
        /// as the others.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblPersonecEventClassTypeMap_tblEventClassType", "tblPersonecEventClassTypeMap")]
        public EntityCollection<tblPersonecEventClassTypeMap> tblPersonecEventClassTypeMap
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblPersonecEventClassTypeMap>("IxnerixModel.FK_tblPersonecEventClassTypeMap_tblEventClassType", "tblPersonecEventClassTypeMap");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblPersonecEventClassTypeMap>("IxnerixModel.FK_tblPersonecEventClassTypeMap_tblEventClassType", "tblPersonecEventClassTypeMap", value);
                }
            }
        }
    }
    
}
