/*
 * Holds one row returned by the RetriveOvertimeByUserId function import of the Entity Framework
 * model: an int pkId, a fkUserId string, an int saldo and a DateTime latestUpdate, all declared
 * non-nullable. It derives from ComplexObject, so it is a value shape inside the model rather than
 * a standalone entity. Every property setter runs the same sequence: a partial Changing hook,
 * ReportPropertyChanging, StructuralObject.SetValidValue, ReportPropertyChanged, then a partial
 * Changed hook. The factory method fills all four properties through those setters.
 */
#pragma warning disable 1591

using System.Data.Objects.DataClasses;

namespace Ixnerix.DataAccessLayer
{
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmComplexTypeAttribute(NamespaceName="IxnerixModel", Name="RetriveOvertimeByUserId_Result")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class RetriveOvertimeByUserId_Result : global::System.Data.Objects.DataClasses.ComplexObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new RetriveOvertimeByUserId_Result object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="fkUserId">Initial value of the fkUserId property.</param>
        /// <param name="saldo">Initial value of the saldo property.</param>
        /// <param name="latestUpdate">Initial value of the latestUpdate property.</param>
        public static RetriveOvertimeByUserId_Result CreateRetriveOvertimeByUserId_Result(int pkId, string fkUserId, int saldo, global::System.DateTime latestUpdate)
        {
            // Sets all four required values through their property setters, so each assignment
            // raises the same change notifications as a later set would.
            RetriveOvertimeByUserId_Result retriveOvertimeByUserId_Result = new RetriveOvertimeByUserId_Result();
            retriveOvertimeByUserId_Result.pkId = pkId;
            retriveOvertimeByUserId_Result.fkUserId = fkUserId;
            retriveOvertimeByUserId_Result.saldo = saldo;
            retriveOvertimeByUserId_Result.latestUpdate = latestUpdate;
            return retriveOvertimeByUserId_Result;
        }
        #endregion
        #region Simple Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // The partial hooks do nothing unless another part of this partial class
                // implements them. The Changing hook receives the new value before it is stored.
                OnpkIdChanging(value);
                // Notifies change tracking before and after the stored value changes; the two
                // calls bracket the assignment.
                ReportPropertyChanging("pkId");
                // For a value type, SetValidValue returns the value as given.
                _pkId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("pkId");
                OnpkIdChanged();
            }
        }
        /// <summary>
        /// Backing field; holds zero until the setter or the factory assigns it.
        /// </summary>
        private int _pkId;
        partial void OnpkIdChanging(int value);
        partial void OnpkIdChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string fkUserId
        {
            get
            {
                return _fkUserId;
            }
            set
            {
                OnfkUserIdChanging(value);
                ReportPropertyChanging("fkUserId");
                // The false argument marks the string as not nullable, so SetValidValue rejects
                // null with an exception instead of storing it.
                _fkUserId = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("fkUserId");
                OnfkUserIdChanged();
            }
        }
        private string _fkUserId;
        partial void OnfkUserIdChanging(string value);
        partial void OnfkUserIdChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int saldo
        {
            get
            {
                return _saldo;
            }
            set
            {
                OnsaldoChanging(value);
                ReportPropertyChanging("saldo");
                // saldo is a plain int with no range check here, so negative values are stored as
                // given.
                _saldo = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("saldo");
                OnsaldoChanged();
            }
        }
        private int _saldo;
        partial void OnsaldoChanging(int value);
        partial void OnsaldoChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime latestUpdate
        {
            get
            {
                return _latestUpdate;
            }
            set
            {
                OnlatestUpdateChanging(value);
                ReportPropertyChanging("latestUpdate");
                // Stores latestUpdate exactly as given, including its DateTimeKind; no conversion
                // to or from UTC happens here.
                _latestUpdate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("latestUpdate");
                OnlatestUpdateChanged();
            }
        }
        /// <summary>
        /// Holds DateTime.MinValue until set, since the field is a non-nullable struct.
        /// </summary>
        private global::System.DateTime _latestUpdate;
        partial void OnlatestUpdateChanging(global::System.DateTime value);
        partial void OnlatestUpdateChanged();

        #endregion

    }
}
