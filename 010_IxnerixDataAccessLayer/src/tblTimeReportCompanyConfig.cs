/*
 * Represents one row of the tblTimeReportCompanyConfig table as an Entity Framework entity keyed
 * by a string pkId, holding an integer reportType and a navigation link to a tblCompany row
 * through the FK_tblTimeReportCompanyConfig_tblCompany association. The scalar setters follow the
 * usual hook, ReportPropertyChanging, SetValidValue, ReportPropertyChanged, hook order. Both
 * navigation members resolve the same EntityReference through the RelationshipManager by
 * association and role name. One exposes the related company, the other the reference object
 * itself.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using System.ComponentModel;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [EdmEntityType(NamespaceName="IxnerixModel", Name="tblTimeReportCompanyConfig")]
    [DataContract(IsReference=true)]
    public partial class tblTimeReportCompanyConfig : EntityObject
    {
        /// <summary>
        /// Only the key and reportType are set; the company link stays empty until assigned or
        /// loaded. Example: CreatetblTimeReportCompanyConfig("A", 2) stores "A" and 2 and fires
        /// notifications for both.
        /// </summary>
        public static tblTimeReportCompanyConfig CreatetblTimeReportCompanyConfig(global::System.String pkId, global::System.Int32 reportType)
        {
            tblTimeReportCompanyConfig tblTimeReportCompanyConfig = new tblTimeReportCompanyConfig();
            tblTimeReportCompanyConfig.pkId = pkId;
            tblTimeReportCompanyConfig.reportType = reportType;
            return tblTimeReportCompanyConfig;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.String pkId
        {
            get
            {
                return _pkId;
            }
            // String != compares by value, so assigning an equal string is silent. On a new object
            // the field is null, so passing null skips the body, SetValidValue never runs and no
            // exception is raised; pkId stays null.
            set
            {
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
        private global::System.String _pkId;
        partial void OnpkIdChanging(global::System.String value);
        partial void OnpkIdChanged();

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 reportType
        {
            get
            {
                return _reportType;
            }
            set
            {
                // Any Int32 is stored; this setter does not restrict reportType to particular
                // values.
                OnreportTypeChanging(value);
                ReportPropertyChanging("reportType");
                _reportType = StructuralObject.SetValidValue(value, "reportType");
                ReportPropertyChanged("reportType");
                OnreportTypeChanged();
            }
        }
        private global::System.Int32 _reportType;
        partial void OnreportTypeChanging(global::System.Int32 value);
        partial void OnreportTypeChanged();

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("IxnerixModel", "FK_tblTimeReportCompanyConfig_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                // The qualified association name and the role name must both match the model. A
                // mismatch makes GetRelatedReference throw instead of returning a reference.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblTimeReportCompanyConfig_tblCompany", "tblCompany").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblTimeReportCompanyConfig_tblCompany", "tblCompany").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [Browsable(false)]
        [DataMember()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                // Returns the same EntityReference the tblCompany property reads, so loading
                // through it fills that property. [XmlIgnore] and [SoapIgnore] hide tblCompany
                // from XML and SOAP serialization, but [DataMember] keeps it in data contract
                // serialization.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblTimeReportCompanyConfig_tblCompany", "tblCompany");
            }
            set
            {
                // A null assignment is ignored, so the existing reference is left in place; only a
                // non-null reference is passed to InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblTimeReportCompanyConfig_tblCompany", "tblCompany", value);
                }
            }
        }

        #endregion

    }
}
