/*
 * Defines a data holder mapped to an IxnerixModel complex type that joins a user to a competence.
 * It holds an integer record id, a competence id, a string user id, a yes/no flag and
 * created/modified audit stamps. All eight properties are non-nullable in the model, so the
 * factory takes a value for each one. Each setter reports the change, validates through
 * SetValidValue and reports again.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// The complex type name in this attribute must match the model. IsReference=true keeps shared
    /// references intact in data contract serialization.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="ListUserCompetences_Result")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class ListUserCompetences_Result : ComplexObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new ListUserCompetences_Result Object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="fkCompetenceId">Initial value of the fkCompetenceId property.</param>
        /// <param name="fkUserId">Initial value of the fkUserId property.</param>
        /// <param name="hasCompetence">Initial value of the hasCompetence property.</param>
        /// <param name="createdDate">Initial value of the createdDate property.</param>
        /// <param name="createdBy">Initial value of the createdBy property.</param>
        /// <param name="modifiedDate">Initial value of the modifiedDate property.</param>
        /// <param name="modifiedBy">Initial value of the modifiedBy property.</param>
        public static ListUserCompetences_Result CreateListUserCompetences_Result(global::System.Int32 pkId, global::System.Int32 fkCompetenceId, global::System.String fkUserId, global::System.Boolean hasCompetence, global::System.DateTime createdDate, global::System.String createdBy, global::System.DateTime modifiedDate, global::System.String modifiedBy)
        {
            // Because every property is required, the factory assigns all eight. A null fkUserId,
            // createdBy or modifiedBy throws ConstraintException partway through, and no object is
            // returned.
            ListUserCompetences_Result listUserCompetences_Result = new ListUserCompetences_Result();
            listUserCompetences_Result.pkId = pkId;
            listUserCompetences_Result.fkCompetenceId = fkCompetenceId;
            listUserCompetences_Result.fkUserId = fkUserId;
            listUserCompetences_Result.hasCompetence = hasCompetence;
            listUserCompetences_Result.createdDate = createdDate;
            listUserCompetences_Result.createdBy = createdBy;
            listUserCompetences_Result.modifiedDate = modifiedDate;
            listUserCompetences_Result.modifiedBy = modifiedBy;
            return listUserCompetences_Result;
        }
        #endregion
        #region Complex Type Properties
        /// <summary>
        /// pkId is an Int32 rather than a string. An instance built with new and not assigned holds
        /// 0.
        /// </summary>
        private global::System.Int32 _pkId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                ReportPropertyChanging("pkId");
                _pkId = StructuralObject.SetValidValue(value, "pkId");
                ReportPropertyChanged("pkId");
            }
        }
        
        private global::System.Int32 _fkCompetenceId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 fkCompetenceId
        {
            get
            {
                return _fkCompetenceId;
            }
            set
            {
                ReportPropertyChanging("fkCompetenceId");
                _fkCompetenceId = StructuralObject.SetValidValue(value, "fkCompetenceId");
                ReportPropertyChanged("fkCompetenceId");
            }
        }
        
        private global::System.String _fkUserId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String fkUserId
        {
            get
            {
                return _fkUserId;
            }
            set
            {
                ReportPropertyChanging("fkUserId");
                // Passing false makes a null user id throw ConstraintException. The field keeps
                // its earlier value, after the changing report has already been raised.
                _fkUserId = StructuralObject.SetValidValue(value, false, "fkUserId");
                ReportPropertyChanged("fkUserId");
            }
        }
        
        /// <summary>
        /// hasCompetence is a plain bool, not nullable, so it can't hold an unknown state. It
        /// defaults to false.
        /// </summary>
        private global::System.Boolean _hasCompetence;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean hasCompetence
        {
            get
            {
                return _hasCompetence;
            }
            set
            {
                ReportPropertyChanging("hasCompetence");
                _hasCompetence = StructuralObject.SetValidValue(value, "hasCompetence");
                ReportPropertyChanged("hasCompetence");
            }
        }
        
        /// <summary>
        /// createdDate is a non-nullable DateTime. Left unassigned, it holds DateTime.MinValue
        /// instead of null.
        /// </summary>
        private global::System.DateTime _createdDate;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime createdDate
        {
            get
            {
                return _createdDate;
            }
            set
            {
                ReportPropertyChanging("createdDate");
                _createdDate = StructuralObject.SetValidValue(value, "createdDate");
                ReportPropertyChanged("createdDate");
            }
        }
        
        private global::System.String _createdBy;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String createdBy
        {
            get
            {
                return _createdBy;
            }
            set
            {
                ReportPropertyChanging("createdBy");
                // createdBy is required, like fkUserId. An empty string passes validation, and
                // only null is rejected.
                _createdBy = StructuralObject.SetValidValue(value, false, "createdBy");
                ReportPropertyChanged("createdBy");
            }
        }
        
        private global::System.DateTime _modifiedDate;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime modifiedDate
        {
            get
            {
                return _modifiedDate;
            }
            set
            {
                ReportPropertyChanging("modifiedDate");
                // modifiedDate is not compared with createdDate here, so a modified stamp earlier
                // than the created stamp is stored without complaint.
                _modifiedDate = StructuralObject.SetValidValue(value, "modifiedDate");
                ReportPropertyChanged("modifiedDate");
            }
        }
        
        private global::System.String _modifiedBy;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String modifiedBy
        {
            get
            {
                return _modifiedBy;
            }
            set
            {
                ReportPropertyChanging("modifiedBy");
                // modifiedBy follows the same required-string rule. This is the last property
                // reported for this type.
                _modifiedBy = StructuralObject.SetValidValue(value, false, "modifiedBy");
                ReportPropertyChanged("modifiedBy");
            }
        }
        #endregion
    }
}
