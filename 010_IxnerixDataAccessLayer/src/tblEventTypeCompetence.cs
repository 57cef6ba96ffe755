/*
 * Represents a row linking a competence to an event type, with a flag for whether the competence
 * is required and the creation and last-modification user and time. Every scalar setter validates
 * its value and reports the change to the Entity Framework state manager. Each of the two
 * relationships is exposed as a pair: a property returning the related object, and a Reference
 * property returning the EntityReference used to load or attach it. Both members of a pair go to
 * the same RelationshipManager end, so a change made through one is seen through the other.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    [Serializable]
    [EdmEntityType(NamespaceName="IxnerixModel", Name="tblEventTypeCompetence")]
    [DataContract(IsReference=true)]
    public class tblEventTypeCompetence : EntityObject
    {
        /// <summary>
        /// Fills every non-nullable scalar, so fkEventTypeId, createdBy and modifiedBy must be
        /// non-null or their setters throw. The tblCompetence and tblEventType navigation
        /// properties are not set here.
        /// </summary>
        public static tblEventTypeCompetence CreatetblEventTypeCompetence(int pkId, int fkCompetenceId, string fkEventTypeId, bool requiresCompetence, global::System.DateTime createdDate, string createdBy, global::System.DateTime modifiedDate, string modifiedBy)
        {
            tblEventTypeCompetence tblEventTypeCompetence = new tblEventTypeCompetence();
            tblEventTypeCompetence.pkId = pkId;
            tblEventTypeCompetence.fkCompetenceId = fkCompetenceId;
            tblEventTypeCompetence.fkEventTypeId = fkEventTypeId;
            tblEventTypeCompetence.requiresCompetence = requiresCompetence;
            tblEventTypeCompetence.createdDate = createdDate;
            tblEventTypeCompetence.createdBy = createdBy;
            tblEventTypeCompetence.modifiedDate = modifiedDate;
            tblEventTypeCompetence.modifiedBy = modifiedBy;
            return tblEventTypeCompetence;
        }

        private int _pkId;

        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // Comparing first means that reassigning the current key raises no change
                // notification. For a fresh object, pkId 0 matches the default field value, so it
                // is skipped.
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }

        private int _fkCompetenceId;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int fkCompetenceId
        {
            get
            {
                return _fkCompetenceId;
            }
            set
            {
                ReportPropertyChanging("fkCompetenceId");
                // An int cannot be null, so the overload without a nullability flag just passes
                // the value through.
                _fkCompetenceId = StructuralObject.SetValidValue(value, "fkCompetenceId");
                ReportPropertyChanged("fkCompetenceId");
            }
        }

        private string _fkEventTypeId;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string fkEventTypeId
        {
            get
            {
                return _fkEventTypeId;
            }
            set
            {
                ReportPropertyChanging("fkEventTypeId");
                // This foreign key is held as a string, unlike fkCompetenceId. The false flag
                // makes null throw, while an empty string is accepted.
                _fkEventTypeId = StructuralObject.SetValidValue(value, false, "fkEventTypeId");
                ReportPropertyChanged("fkEventTypeId");
            }
        }

        private bool _requiresCompetence;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public bool requiresCompetence
        {
            get
            {
                return _requiresCompetence;
            }
            set
            {
                ReportPropertyChanging("requiresCompetence");
                // Both true and false are stored. Because the field defaults to false, a row built
                // without the factory reads as not required until it is set.
                _requiresCompetence = StructuralObject.SetValidValue(value, "requiresCompetence");
                ReportPropertyChanged("requiresCompetence");
            }
        }

        private global::System.DateTime _createdDate;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime createdDate
        {
            get
            {
                return _createdDate;
            }
            set
            {
                ReportPropertyChanging("createdDate");
                // The value is stored exactly as given. Nothing here stamps the current time, so
                // callers supply createdDate and modifiedDate.
                _createdDate = StructuralObject.SetValidValue(value, "createdDate");
                ReportPropertyChanged("createdDate");
            }
        }

        private string _createdBy;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string createdBy
        {
            get
            {
                return _createdBy;
            }
            set
            {
                ReportPropertyChanging("createdBy");
                // Required: null throws. The same rule applies to modifiedBy below.
                _createdBy = StructuralObject.SetValidValue(value, false, "createdBy");
                ReportPropertyChanged("createdBy");
            }
        }

        private global::System.DateTime _modifiedDate;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime modifiedDate
        {
            get
            {
                return _modifiedDate;
            }
            set
            {
                ReportPropertyChanging("modifiedDate");
                // Nothing in this class links modifiedDate to edits of other properties, so
                // changing a field does not refresh it.
                _modifiedDate = StructuralObject.SetValidValue(value, "modifiedDate");
                ReportPropertyChanged("modifiedDate");
            }
        }

        private string _modifiedBy;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string modifiedBy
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

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventTypeCompetence_tblCompetence", "tblCompetence")]
        public tblCompetence tblCompetence
        {
            get
            {
                // Returns the Value of the competence reference end. This is null while no
                // competence is attached to this end.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompetence>("IxnerixModel.FK_tblEventTypeCompetence_tblCompetence", "tblCompetence").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompetence>("IxnerixModel.FK_tblEventTypeCompetence_tblCompetence", "tblCompetence").Value = value;
            }
        }

        /// <summary>
        /// Hidden from designers and property grids. The returned EntityReference gives access to
        /// Load, IsLoaded and EntityKey for the competence link.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblCompetence> tblCompetenceReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompetence>("IxnerixModel.FK_tblEventTypeCompetence_tblCompetence", "tblCompetence");
            }
            set
            {
                // A null value is ignored and the existing reference is kept. Otherwise the given
                // EntityReference is installed as this end of
                // FK_tblEventTypeCompetence_tblCompetence.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompetence>("IxnerixModel.FK_tblEventTypeCompetence_tblCompetence", "tblCompetence", value);
                }
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventTypeCompetence_tblEventType", "tblEventType")]
        public tblEventType tblEventType
        {
            get
            {
                // Reads the event type end the same way as tblCompetence, under
                // FK_tblEventTypeCompetence_tblEventType, and is null while nothing is attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventType>("IxnerixModel.FK_tblEventTypeCompetence_tblEventType", "tblEventType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventType>("IxnerixModel.FK_tblEventTypeCompetence_tblEventType", "tblEventType").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblEventType> tblEventTypeReference
        {
            get
            {
                // This returns the same reference end that tblEventType reads, so loading through
                // it makes tblEventType return the loaded object.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEventType>("IxnerixModel.FK_tblEventTypeCompetence_tblEventType", "tblEventType");
            }
            set
            {
                // As with tblCompetenceReference, a null assignment is ignored rather than
                // clearing the link.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEventType>("IxnerixModel.FK_tblEventTypeCompetence_tblEventType", "tblEventType", value);
                }
            }
        }
    }
}
