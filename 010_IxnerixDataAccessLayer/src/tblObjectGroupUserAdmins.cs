/*
 * Maps tblObjectGroupUserAdmins, a row keyed by a string pkId that links one tblObjectGroup to one
 * tblUsers, as a change-tracked Entity Framework entity. Its two navigation pairs keep the related
 * rows in the relationship manager. FkUserId and FkObjectGroupId read each related key either from
 * the loaded entity or from the reference's EntityKey. Their setters accept a value and discard
 * it, so the links change only through the navigation or reference properties.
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
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblObjectGroupUserAdmins")]
    public class tblObjectGroupUserAdmins : EntityObject
    {
        /// <summary>
        /// Only the key is set. Both relationships are left empty, so the Fk properties of the new
        /// object return null until a user and a group are assigned.
        /// </summary>
        public static tblObjectGroupUserAdmins CreatetblObjectGroupUserAdmins(global::System.String pkId)
        {
            tblObjectGroupUserAdmins tblObjectGroupUserAdmins = new tblObjectGroupUserAdmins();
            tblObjectGroupUserAdmins.pkId = pkId;
            return tblObjectGroupUserAdmins;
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
                // String != compares text, so reassigning an equal key raises no change
                // notification.
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }

        /// <summary>
        /// The group this link row refers to, read from the relationship manager and null while
        /// only its key is known.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblObjectGroupUserAdmins_tblObjectGroup", "tblObjectGroup")]
        public tblObjectGroup tblObjectGroup
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblObjectGroup>("IxnerixModel.FK_tblObjectGroupUserAdmins_tblObjectGroup", "tblObjectGroup").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblObjectGroup>("IxnerixModel.FK_tblObjectGroupUserAdmins_tblObjectGroup", "tblObjectGroup").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblObjectGroup> tblObjectGroupReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblObjectGroup>("IxnerixModel.FK_tblObjectGroupUserAdmins_tblObjectGroup", "tblObjectGroup");
            }
            set
            {
                // Null is ignored and the existing reference is kept. A non-null reference is
                // initialized into this entity's manager.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblObjectGroup>("IxnerixModel.FK_tblObjectGroupUserAdmins_tblObjectGroup", "tblObjectGroup", value);
                }
            }
        }


        /// <summary>
        /// The user side of the link. Like tblObjectGroup, it reads through the manager and is null
        /// until loaded or attached.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblObjectGroupUserAdmins_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblObjectGroupUserAdmins_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblObjectGroupUserAdmins_tblUsers", "tblUsers").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblObjectGroupUserAdmins_tblUsers", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblObjectGroupUserAdmins_tblUsers", "tblUsers", value);
                }
            }
        }

        /// <summary>
        /// Returns the user key without loading the user. A loaded tblUsers gives its pkId.
        /// Otherwise the first value of the reference's EntityKey is returned as text, so a key
        /// value 7 becomes "7". With neither present, the result is null.
        /// </summary>
        public string FkUserId
        {
            get
            {
                if (this.tblUsers != null)
                {
                    return this.tblUsers.pkId;
                }
                // No data in _tblUsers fiels, see if is set in relationship            
                if (this.tblUsersReference.EntityKey == null)
                    return null;
                else
                    return this.tblUsersReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            // Assigning has no effect. To change the user, set tblUsers or the EntityKey of
            // tblUsersReference.
            set
            { }
        }

        /// <summary>
        /// Uses the same lookup as FkUserId, but for the group: the loaded entity first, then the
        /// reference key, then null.
        /// </summary>
        public string FkObjectGroupId
        {
            get
            {
                if (this.tblObjectGroup != null)
                {
                    return this.tblObjectGroup.pkId;
                }
                // No data in _tblObjectGroup fiels, see if is set in relationship            
                if (this.tblObjectGroupReference.EntityKey == null)
                    return null;
                else
                    return this.tblObjectGroupReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            // Ignores any assigned value, as the FkUserId setter does.
            set
            { }
        }
    }
}
