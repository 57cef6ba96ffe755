/*
 * Represents one row of the tblTermsAndCondition table as an Entity Framework entity: an integer
 * key, a non-nullable name, a creation date and a boolean flag. The factory assigns all four
 * through the setters. Every setter raises the partial Changing hook and ReportPropertyChanging
 * before storing through SetValidValue, then ReportPropertyChanged and the partial Changed hook.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [EdmEntityType(NamespaceName="IxnerixModel", Name="tblTermsAndCondition")]
    [DataContract(IsReference=true)]
    public partial class tblTermsAndCondition : EntityObject
    {
        /// <summary>
        /// A null name throws inside the name setter, so the factory returns only objects whose
        /// name is set. Passing id 0 or mustAcceptDirect false matches the field defaults; the key
        /// setter stays silent for 0, while the bool setter still reports.
        /// </summary>
        public static tblTermsAndCondition CreatetblTermsAndCondition(int id, string name, global::System.DateTime createdDate, bool mustAcceptDirect)
        {
            tblTermsAndCondition tblTermsAndCondition = new tblTermsAndCondition();
            tblTermsAndCondition.id = id;
            tblTermsAndCondition.name = name;
            tblTermsAndCondition.createdDate = createdDate;
            tblTermsAndCondition.mustAcceptDirect = mustAcceptDirect;
            return tblTermsAndCondition;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int id
        {
            get
            {
                return _id;
            }
            // The inequality test makes reassigning the same id a no-op with no notifications; the
            // non-key setters have no such check.
            set
            {
                if (_id != value)
                {
                    OnidChanging(value);
                    ReportPropertyChanging("id");
                    _id = StructuralObject.SetValidValue(value, "id");
                    ReportPropertyChanged("id");
                    OnidChanged();
                }
            }
        }
        private int _id;
        /// <summary>
        /// These hooks are partial methods; their calls disappear when no implementation exists.
        /// </summary>
        partial void OnidChanging(int value);
        partial void OnidChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string name
        {
            get
            {
                return _name;
            }
            // SetValidValue with false rejects null by throwing after ReportPropertyChanging has
            // already been raised.
            set
            {
                OnnameChanging(value);
                ReportPropertyChanging("name");
                _name = StructuralObject.SetValidValue(value, false, "name");
                ReportPropertyChanged("name");
                OnnameChanged();
            }
        }
        private string _name;
        partial void OnnameChanging(string value);
        partial void OnnameChanged();

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime createdDate
        {
            get
            {
                return _createdDate;
            }
            // A value-type column: the SetValidValue overload has no nullability flag, and
            // default(DateTime) is stored as is.
            set
            {
                OncreatedDateChanging(value);
                ReportPropertyChanging("createdDate");
                _createdDate = StructuralObject.SetValidValue(value, "createdDate");
                ReportPropertyChanged("createdDate");
                OncreatedDateChanged();
            }
        }
        private global::System.DateTime _createdDate;
        partial void OncreatedDateChanging(global::System.DateTime value);
        partial void OncreatedDateChanged();

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public bool mustAcceptDirect
        {
            get
            {
                return _mustAcceptDirect;
            }
            // Both true and false are stored and reported. Assigning the current value still
            // raises both change events, because no equality check guards this setter.
            set
            {
                OnmustAcceptDirectChanging(value);
                ReportPropertyChanging("mustAcceptDirect");
                _mustAcceptDirect = StructuralObject.SetValidValue(value, "mustAcceptDirect");
                ReportPropertyChanged("mustAcceptDirect");
                OnmustAcceptDirectChanged();
            }
        }
        private bool _mustAcceptDirect;
        partial void OnmustAcceptDirectChanging(bool value);
        partial void OnmustAcceptDirectChanged();
    }
}
