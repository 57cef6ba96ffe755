/*
 * Maps tblObjectType, a row with an integer key, a required name and an optional description, as a
 * change-tracked Entity Framework entity. Its only relationship is the tblObject collection for
 * FK_tblObject_tblObjectType, which the relationship manager holds and fills as related rows are
 * loaded or attached.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Ixnerix.DataAccessLayer
{
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblObjectType")]
    public class tblObjectType : EntityObject
    {
        /// <summary>
        /// Sets only the key and the non-nullable name. Description stays null because its column
        /// is nullable.
        /// </summary>
        public static tblObjectType CreatetblObjectType(global::System.Int32 pkId, global::System.String objectTypeName)
        {
            tblObjectType tblObjectType = new tblObjectType();
            tblObjectType.pkId = pkId;
            tblObjectType.objectTypeName = objectTypeName;
            return tblObjectType;
        }
        private global::System.Int32 _pkId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // Same-value assignments are skipped, so the tracker hears only of real key
                // changes.
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.String _objectTypeName;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String objectTypeName
        {
            get
            {
                return _objectTypeName;
            }
            set
            {
                ReportPropertyChanging("objectTypeName");
                // Passing false rejects null with a ConstraintException, whereas description below
                // passes true and accepts null.
                _objectTypeName = StructuralObject.SetValidValue(value, false, "objectTypeName");
                ReportPropertyChanged("objectTypeName");
            }
        }
        private global::System.String _description;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public global::System.String description
        {
            get
            {
                return _description;
            }
            set
            {
                ReportPropertyChanging("description");
                _description = StructuralObject.SetValidValue(value, true, "description");
                ReportPropertyChanged("description");
            }
        }
        /// <summary>
        /// Each tblObject whose FK_tblObject_tblObjectType link points at this type. The getter
        /// returns the manager's collection, which is empty rather than null when none are loaded.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblObject_tblObjectType", "tblObject")]
        public EntityCollection<tblObject> tblObject
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblObject>("IxnerixModel.FK_tblObject_tblObjectType", "tblObject");
            }
            set
            {
                // Null is ignored. A non-null collection, for example one set during data-contract
                // deserialization, is initialized into the manager.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblObject>("IxnerixModel.FK_tblObject_tblObjectType", "tblObject", value);
                }
            }
        }// End property
    }
}
