/*
 * Maps one classification row of the IxnerixModel onto an Entity Framework change-tracked object.
 * The row has an int key, a required classification text, an optional description and the
 * collection of event types linked to it. Each scalar setter puts its assignment between
 * ReportPropertyChanging and ReportPropertyChanged so that the object context records the edit.
 * The navigation property reads and writes through this entity's RelationshipManager under the
 * FK_tblEventType_tblEventTypeClassification relationship.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    [Serializable]
    [EdmEntityType(NamespaceName="IxnerixModel", Name="tblEventTypeClassification")]
    [DataContract(IsReference=true)]
    public class tblEventTypeClassification : EntityObject
    {
        /// <summary>
        /// Builds a detached instance with only the non-nullable members filled in. The description
        /// stays null and no event types are linked. A null classification throws from that
        /// setter's validation before the object is returned.
        /// </summary>
        public static tblEventTypeClassification CreatetblEventTypeClassification(int pkId, string classification)
        {
            tblEventTypeClassification tblEventTypeClassification = new tblEventTypeClassification();
            tblEventTypeClassification.pkId = pkId;
            tblEventTypeClassification.classification = classification;
            return tblEventTypeClassification;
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
                // Only the key setter skips equal values. For example,
                // CreatetblEventTypeClassification(0, "x") raises no change events for pkId
                // because the field already holds 0.
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }

        private string _classification;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string classification
        {
            get
            {
                return _classification;
            }
            set
            {
                ReportPropertyChanging("classification");
                // The false argument marks the value as non-nullable, so assigning null throws
                // instead of storing it. An empty string is stored as given.
                _classification = StructuralObject.SetValidValue(value, false, "classification");
                ReportPropertyChanged("classification");
            }
        }

        private string _description;

        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string description
        {
            get
            {
                return _description;
            }
            set
            {
                ReportPropertyChanging("description");
                // The true argument lets null through, so a missing description is kept as null.
                _description = StructuralObject.SetValidValue(value, true, "description");
                ReportPropertyChanged("description");
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblEventType_tblEventTypeClassification", "tblEventType")]
        public EntityCollection<tblEventType> tblEventType
        {
            get
            {
                // Returns the related collection that the relationship manager keeps for this end.
                // The same collection object serves reads and Add or Remove calls.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEventType>("IxnerixModel.FK_tblEventType_tblEventTypeClassification", "tblEventType");
            }
            set
            {
                // A null value is ignored and the current related collection stays in place. Any
                // other collection is passed to InitializeRelatedCollection as this end.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEventType>("IxnerixModel.FK_tblEventType_tblEventTypeClassification", "tblEventType", value);
                }
            }
        }
    }
}
