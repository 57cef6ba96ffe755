/*
 * Maps a tblObjectGroup row, keyed by a string pkId, as a change-tracked Entity Framework entity.
 * Scalar setters notify the tracker around each assignment, and the non-nullable string columns
 * reject null through SetValidValue. Relationship properties link the group to one tblCompany and
 * to collections of tblObject and tblObjectGroupUserAdmins rows, all held by the relationship
 * manager. FkCompanyId reads the company key either from the loaded company or from the
 * reference's EntityKey, so it works whether or not the company has been loaded.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Ixnerix.DataAccessLayer
{
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblObjectGroup")]
    public class tblObjectGroup : EntityObject
    {
        /// <summary>
        /// Every column here is non-nullable, so description is a required argument. Passing null
        /// for any of the strings throws from its setter before the object is returned.
        /// </summary>
        public static tblObjectGroup CreatetblObjectGroup(global::System.String pkId, global::System.String name, global::System.String description, global::System.Boolean isInternal)
        {
            tblObjectGroup tblObjectGroup = new tblObjectGroup();
            tblObjectGroup.pkId = pkId;
            tblObjectGroup.name = name;
            tblObjectGroup.description = description;
            tblObjectGroup.isInternal = isInternal;
            return tblObjectGroup;
        }
        private global::System.String _pkId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.String pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // For strings != compares text, so assigning an equal key string raises no change
                // notification.
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.String _name;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String name
        {
            get
            {
                return _name;
            }
            set
            {
                ReportPropertyChanging("name");
                // Passing false means a null name throws a ConstraintException immediately, before
                // any save.
                _name = StructuralObject.SetValidValue(value, false, "name");
                ReportPropertyChanged("name");
            }
        }
        private global::System.String _description;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                _description = StructuralObject.SetValidValue(value, false, "description");
                ReportPropertyChanged("description");
            }
        }
        private global::System.Boolean _isInternal;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Boolean isInternal
        {
            get
            {
                return _isInternal;
            }
            set
            {
                ReportPropertyChanging("isInternal");
                _isInternal = StructuralObject.SetValidValue(value, "isInternal");
                ReportPropertyChanged("isInternal");
            }
        }

        /// <summary>
        /// The one related tblCompany, held by the relationship manager and null until that row is
        /// loaded or attached.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblObjectGroup_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblObjectGroup_tblCompany", "tblCompany").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblObjectGroup_tblCompany", "tblCompany").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblObjectGroup_tblCompany", "tblCompany");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblObjectGroup_tblCompany", "tblCompany", value);
                }
            }
        }


        /// <summary>
        /// Collection side of FK_tblObject_tblObjectGroup, holding the tblObject rows that point at
        /// this group. The getter returns the manager's collection, which is empty rather than null
        /// when nothing is loaded.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblObject_tblObjectGroup", "tblObject")]
        public EntityCollection<tblObject> tblObject
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblObject>("IxnerixModel.FK_tblObject_tblObjectGroup", "tblObject");
            }
            set
            {
                // Null is ignored. A non-null collection, such as one rebuilt by deserialization,
                // is initialized into the manager.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblObject>("IxnerixModel.FK_tblObject_tblObjectGroup", "tblObject", value);
                }
            }
        }// End property


        /// <summary>
        /// The tblObjectGroupUserAdmins rows linked to this group. Like tblObject, it lives in the
        /// relationship manager and stays empty until loaded or attached.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblObjectGroupUserAdmins_tblObjectGroup", "tblObjectGroupUserAdmins")]
        public EntityCollection<tblObjectGroupUserAdmins> tblObjectGroupUserAdmins
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblObjectGroupUserAdmins>("IxnerixModel.FK_tblObjectGroupUserAdmins_tblObjectGroup", "tblObjectGroupUserAdmins");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblObjectGroupUserAdmins>("IxnerixModel.FK_tblObjectGroupUserAdmins_tblObjectGroup", "tblObjectGroupUserAdmins", value);
                }
            }
        }// End property

        /// <summary>
        /// Read-only company id that works without loading the company. If only the reference key
        /// with value "C01" is set, tblCompany is null, so the EntityKey branch returns "C01". With
        /// neither the entity nor the key present, the result is null.
        /// </summary>
        public string FkCompanyId
        {
            get
            {
                // A loaded company wins and its pkId is returned as is. Otherwise
                // EntityKeyValues[0] reads the first key member, and ToString turns its value into
                // text.
                if (this.tblCompany != null)
                {
                    return this.tblCompany.pkId;
                }
                // No data in _tblCompany fiels, see if is set in relationship            
                if (this.tblCompanyReference.EntityKey == null)
                    return null;
                else
                    return this.tblCompanyReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
        }
    }
}
