/*
 * Defines the tracked entity for a per-user time report configuration row, holding only its key
 * and a link to one user. The key setter raises change notifications for the change tracker, and
 * the user link is read and written through the relationship manager.
 */
using System;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixnerix.DataAccessLayer
{
    [Serializable]
    [EdmEntityType(NamespaceName = "IxnerixModel", Name = "tblTimeReportUserConfig")]
    [DataContract(IsReference = true)]
    public partial class tblTimeReportUserConfig : EntityObject
    {
        /// <summary>
        /// Create a new tblTimeReportUserConfig object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        public static tblTimeReportUserConfig CreatetblTimeReportUserConfig(string pkId)
        {
            // The factory sets only the key, so the user link stays empty until tblUsers or
            // tblUsersReference is assigned.
            tblTimeReportUserConfig tblTimeReportUserConfig = new tblTimeReportUserConfig();
            tblTimeReportUserConfig.pkId = pkId;
            return tblTimeReportUserConfig;
        }
        #region Primitive Properties
    
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public string pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // The equality check skips notifications for an unchanged key. SetValidValue with
                // false rejects null, matching IsNullable=false.
                if (_pkId != value)
                {
                    OnpkIdChanging(value);
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                    OnpkIdChanged();
                }
            }
        }
        private string _pkId;
        partial void OnpkIdChanging(string value);
        partial void OnpkIdChanged();

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// The getter returns the user only when it is loaded or attached, and null otherwise.
        /// tblUsersReference still carries the key in that case.
        /// </summary>
        [XmlIgnore, SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblTimeReportUserConfig_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblTimeReportUserConfig_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblTimeReportUserConfig_tblUsers", "tblUsers").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblTimeReportUserConfig_tblUsers", "tblUsers");
            }
            set
            {
                // Null is ignored so the existing reference stays. Any other reference goes to
                // InitializeRelatedReference, which attaches a deserialized reference to this row.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblTimeReportUserConfig_tblUsers", "tblUsers", value);
                }
            }
        }

        #endregion
    }
}
