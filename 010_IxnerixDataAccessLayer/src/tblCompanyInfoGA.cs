/*
 * Maps a company-linked row onto an Entity Framework EntityObject. The row holds a string company
 * id, source_from, searchterm, adword and adword_id, all required, plus an optional dateclick.
 * Setters report every change to the tracker, and the string setters throw on null. The company is
 * reached through a relationship-managed reference that is set separately from the stored
 * fkCompanyId, and this class does not check that the two agree.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Ixnerix.DataAccessLayer
{
    #region Entitets

    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblCompanyInfoGA")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblCompanyInfoGA : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblCompanyInfoGA object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="fkCompanyId">Initial value of the fkCompanyId property.</param>
        /// <param name="source_from">Initial value of the source_from property.</param>
        /// <param name="searchterm">Initial value of the searchterm property.</param>
        /// <param name="adword">Initial value of the adword property.</param>
        /// <param name="adword_id">Initial value of the adword_id property.</param>
        public static tblCompanyInfoGA CreatetblCompanyInfoGA(global::System.Int32 pkId, global::System.String fkCompanyId, global::System.String source_from, global::System.String searchterm, global::System.String adword, global::System.String adword_id)
        {
            // The factory sets the six non-nullable members, so dateclick stays null until
            // assigned.
            tblCompanyInfoGA tblcompanyinfoga = new tblCompanyInfoGA();
            tblcompanyinfoga.pkId = pkId;
            tblcompanyinfoga.fkCompanyId = fkCompanyId;
            // The properties are assigned in order, so a null in any string argument throws at its
            // own assignment and no entity is returned.
            tblcompanyinfoga.source_from = source_from;
            tblcompanyinfoga.searchterm = searchterm;
            tblcompanyinfoga.adword = adword;
            tblcompanyinfoga.adword_id = adword_id;
            return tblcompanyinfoga;
        }
        #endregion
        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // Key setter: it reports only on a real change.
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.Int32 _pkId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String fkCompanyId
        {
            get
            {
                return _fkCompanyId;
            }
            set
            {
                ReportPropertyChanging("fkCompanyId");
                // fkCompanyId is a required string. It is independent of the tblCompany navigation
                // property, and nothing here keeps them matched.
                _fkCompanyId = StructuralObject.SetValidValue(value, false, "fkCompanyId");
                ReportPropertyChanged("fkCompanyId");
            }
        }
        private global::System.String _fkCompanyId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String source_from
        {
            get
            {
                return _source_from;
            }
            set
            {
                ReportPropertyChanging("source_from");
                // Passing false rejects null, while an empty string is accepted.
                _source_from = StructuralObject.SetValidValue(value, false, "source_from");
                ReportPropertyChanged("source_from");
            }
        }
        private global::System.String _source_from;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String searchterm
        {
            get
            {
                return _searchterm;
            }
            set
            {
                ReportPropertyChanging("searchterm");
                _searchterm = StructuralObject.SetValidValue(value, false, "searchterm");
                ReportPropertyChanged("searchterm");
            }
        }
        private global::System.String _searchterm;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String adword
        {
            get
            {
                return _adword;
            }
            set
            {
                ReportPropertyChanging("adword");
                // adword is required like the other strings, so a missing value must be passed as
                // an empty string rather than null.
                _adword = StructuralObject.SetValidValue(value, false, "adword");
                ReportPropertyChanged("adword");
            }
        }
        private global::System.String _adword;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String adword_id
        {
            get
            {
                return _adword_id;
            }
            set
            {
                ReportPropertyChanging("adword_id");
                // adword_id is stored as a string, so nothing here checks that it is numeric.
                _adword_id = StructuralObject.SetValidValue(value, false, "adword_id");
                ReportPropertyChanged("adword_id");
            }
        }
        private global::System.String _adword_id;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> dateclick
        {
            get
            {
                return _dateclick;
            }
            set
            {
                // dateclick is nullable, so null leaves the click time unset. For a non-null
                // value, no range is checked here.
                ReportPropertyChanging("dateclick");
                _dateclick = StructuralObject.SetValidValue(value, "dateclick");
                ReportPropertyChanged("dateclick");
            }
        }
        private Nullable<global::System.DateTime> _dateclick;
    
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Excluded from XML and SOAP serialization but carried by data-contract serialization.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompanyInfoGA_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                // Reads through the EntityReference, so it always agrees with tblCompanyReference.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblCompanyInfoGA_tblCompany", "tblCompany").Value;
            }
            // Assigning a company changes the relationship, and assigning null removes it.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblCompanyInfoGA_tblCompany", "tblCompany").Value = value;
            }
        }
        /// <summary>
        /// No XmlDoc available for member 'tblCompanyReference'.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                // Returns the reference object itself for loading or inspecting its key.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblCompanyInfoGA_tblCompany", "tblCompany");
            }
            set
            {
                // A null value is ignored and the existing reference is kept.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblCompanyInfoGA_tblCompany", "tblCompany", value);
                }
            }
        }

        #endregion
    }

    #endregion
}
