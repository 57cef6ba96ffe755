/*
 * Maps a row that links one company to one branch onto an Entity Framework EntityObject. The row
 * holds a key and two scalar ids, one a string and one an integer, plus two navigation properties
 * that reach tblCompany and tblBranch through the relationship manager. Every setter reports its
 * change to the tracker, and the key setter reports only when the value actually differs. The
 * scalar ids and the navigation links are set independently, and nothing in this class keeps them
 * in step.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Ixnerix.DataAccessLayer
{
    #region Entitets

    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblCompanyBranch")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblCompanyBranch : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblCompanyBranch object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="fkCompanyId">Initial value of the fkCompanyId property.</param>
        /// <param name="fkBranchId">Initial value of the fkBranchId property.</param>
        public static tblCompanyBranch CreatetblCompanyBranch(global::System.Int32 pkId, global::System.String fkCompanyId, global::System.Int32 fkBranchId)
        {
            // All three members are required, so the factory sets each one. A null fkCompanyId
            // throws from SetValidValue before the entity is returned.
            tblCompanyBranch tblcompanybranch = new tblCompanyBranch();
            tblcompanybranch.pkId = pkId;
            tblcompanybranch.fkCompanyId = fkCompanyId;
            tblcompanybranch.fkBranchId = fkBranchId;
            return tblcompanybranch;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// Key setter: it reports only when the value differs, whereas the other setters report on
        /// every assignment.
        /// </summary>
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
                // Passing false rejects null, so fkCompanyId cannot be cleared, though it can
                // still hold an empty string.
                _fkCompanyId = StructuralObject.SetValidValue(value, false, "fkCompanyId");
                ReportPropertyChanged("fkCompanyId");
            }
        }
        private global::System.String _fkCompanyId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 fkBranchId
        {
            get
            {
                return _fkBranchId;
            }
            set
            {
                ReportPropertyChanging("fkBranchId");
                // An Int32 has no null to reject, so this call has no nullability flag.
                _fkBranchId = StructuralObject.SetValidValue(value, "fkBranchId");
                ReportPropertyChanged("fkBranchId");
            }
        }
        private global::System.Int32 _fkBranchId;
    
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// The relationship name is looked up as a string at runtime and must match the association
        /// in the attribute, including the IxnerixModel prefix. A typo still compiles and only
        /// fails when the property is used.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompanyBranch_tblCompanyBranch", "tblBranch")]
        public tblBranch tblBranch
        {
            get
            {
                // Reads the branch through its EntityReference, so this property and
                // tblBranchReference always agree.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblBranch>("IxnerixModel.FK_tblCompanyBranch_tblCompanyBranch", "tblBranch").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblBranch>("IxnerixModel.FK_tblCompanyBranch_tblCompanyBranch", "tblBranch").Value = value;
            }
        }
        /// <summary>
        /// No XmlDoc available for member 'tblBranchReference'.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblBranch> tblBranchReference
        {
            get
            {
                // Exposes the reference object itself for its Load, IsLoaded and EntityKey
                // members.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblBranch>("IxnerixModel.FK_tblCompanyBranch_tblCompanyBranch", "tblBranch");
            }
            set
            {
                // A null value is ignored and the current branch reference is kept.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblBranch>("IxnerixModel.FK_tblCompanyBranch_tblCompanyBranch", "tblBranch", value);
                }
            }
        }
    
        /// <summary>
        /// This is a second, separate association, to the company, so setting the company leaves
        /// the branch link untouched and the reverse also holds.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompanyBranch_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                // Reads the company through the same EntityReference that tblCompanyReference
                // returns.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblCompanyBranch_tblCompany", "tblCompany").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblCompanyBranch_tblCompany", "tblCompany").Value = value;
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
                // Returns the reference itself so callers can load it or inspect its key.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblCompanyBranch_tblCompany", "tblCompany");
            }
            set
            {
                // A null value is ignored and the current company reference is kept.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblCompanyBranch_tblCompany", "tblCompany", value);
                }
            }
        }

        #endregion
    }
    #endregion
}
