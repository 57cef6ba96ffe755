/*
 * Represents one row of a holiday listing as an Entity Framework complex type, a value object with
 * no key of its own. Entity Framework fills it, or code builds it through the static factory.
 * Every setter runs the same three steps: it reports the change as pending, validates the value
 * with StructuralObject.SetValidValue, then reports the change as done, so change tracking and
 * property-changed events see each assignment. The factory fills only the four non-nullable
 * members, so Alias, startDateTime, endDateTime, Compensation and CompensationType stay null until
 * assigned.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// The attribute ties the class to the AdmListAllHolidaysMapping complex type in IxnerixModel,
    /// so the class and property names must keep matching the model. IsReference = true makes the
    /// data contract serializer keep object identity rather than write duplicate copies.
    /// </summary>
    [EdmComplexTypeAttribute(NamespaceName = "IxnerixModel", Name = "AdmListAllHolidaysMapping")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public class AdmListAllHolidaysMapping : ComplexObject
    {
        /// <summary>
        /// Create a new AdmListAllHolidaysMapping object.
        /// </summary>
        /// <param name="name">Initial value of the name property.</param>
        /// <param name="tblRuleDayToUse">Initial value of the tblRuleDayToUse property.</param>
        /// <param name="dateValidFrom">Initial value of the DateValidFrom property.</param>
        /// <param name="dateValidTo">Initial value of the DateValidTo property.</param>
        public static AdmListAllHolidaysMapping CreateAdmListAllHolidaysMapping(global::System.String name, global::System.Byte tblRuleDayToUse, global::System.DateTime dateValidFrom, global::System.DateTime dateValidTo)
        {
            // The factory assigns through the public setters, so validation applies here too: a
            // null name throws a ConstraintException from the name setter before tblRuleDayToUse
            // or either date is set.
            AdmListAllHolidaysMapping admListAllHolidaysMapping = new AdmListAllHolidaysMapping();
            admListAllHolidaysMapping.name = name;
            admListAllHolidaysMapping.tblRuleDayToUse = tblRuleDayToUse;
            admListAllHolidaysMapping.DateValidFrom = dateValidFrom;
            admListAllHolidaysMapping.DateValidTo = dateValidTo;
            return admListAllHolidaysMapping;
        }
        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String name
        {
            get
            {
                return _name;
            }
            set
            {
                // The changing notification is raised before validation; if SetValidValue rejects
                // the value, _name keeps its old value and ReportPropertyChanged is never reached.
                ReportPropertyChanging("name");
                // Passing false marks the property as non-nullable, so null throws a
                // ConstraintException instead of being stored.
                _name = StructuralObject.SetValidValue(value, false, "name");
                ReportPropertyChanged("name");
            }
        }
        private global::System.String _name;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Alias
        {
            get
            {
                return _Alias;
            }
            set
            {
                ReportPropertyChanging("Alias");
                // Passing true allows null, so Alias can be cleared, and any string, null
                // included, is stored as given.
                _Alias = StructuralObject.SetValidValue(value, true, "Alias");
                ReportPropertyChanged("Alias");
            }
        }
        private global::System.String _Alias;
    
        /// <summary>
        /// For a nullable DateTime, null and any date both pass SetValidValue unchanged, and
        /// nothing here compares startDateTime with endDateTime.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> startDateTime
        {
            get
            {
                return _startDateTime;
            }
            set
            {
                // These setters have no equality check, so assigning the value already held still
                // raises both notifications.
                ReportPropertyChanging("startDateTime");
                _startDateTime = StructuralObject.SetValidValue(value, "startDateTime");
                ReportPropertyChanged("startDateTime");
            }
        }
        private Nullable<global::System.DateTime> _startDateTime;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> endDateTime
        {
            get
            {
                return _endDateTime;
            }
            set
            {
                ReportPropertyChanging("endDateTime");
                _endDateTime = StructuralObject.SetValidValue(value, "endDateTime");
                ReportPropertyChanged("endDateTime");
            }
        }
        private Nullable<global::System.DateTime> _endDateTime;
    
        /// <summary>
        /// A required byte: its type limits it to 0 through 255 and it can never be null. It is one
        /// of the four values the factory requires.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Byte tblRuleDayToUse
        {
            get
            {
                return _tblRuleDayToUse;
            }
            set
            {
                ReportPropertyChanging("tblRuleDayToUse");
                _tblRuleDayToUse = StructuralObject.SetValidValue(value, "tblRuleDayToUse");
                ReportPropertyChanged("tblRuleDayToUse");
            }
        }
        private global::System.Byte _tblRuleDayToUse;
    
        /// <summary>
        /// Compensation and CompensationType are each nullable and set on their own; neither setter
        /// requires the other value to be present.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> Compensation
        {
            get
            {
                return _Compensation;
            }
            set
            {
                ReportPropertyChanging("Compensation");
                _Compensation = StructuralObject.SetValidValue(value, "Compensation");
                ReportPropertyChanged("Compensation");
            }
        }
        private Nullable<global::System.Decimal> _Compensation;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> CompensationType
        {
            get
            {
                return _CompensationType;
            }
            set
            {
                ReportPropertyChanging("CompensationType");
                _CompensationType = StructuralObject.SetValidValue(value, "CompensationType");
                ReportPropertyChanged("CompensationType");
            }
        }
        private Nullable<global::System.Int32> _CompensationType;
    
        /// <summary>
        /// DateValidFrom and DateValidTo are required, but an instance made with new rather than
        /// the factory holds DateTime.MinValue in both until they are assigned. The setters do not
        /// compare the two dates.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime DateValidFrom
        {
            get
            {
                return _DateValidFrom;
            }
            set
            {
                ReportPropertyChanging("DateValidFrom");
                _DateValidFrom = StructuralObject.SetValidValue(value, "DateValidFrom");
                ReportPropertyChanged("DateValidFrom");
            }
        }
        private global::System.DateTime _DateValidFrom;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime DateValidTo
        {
            get
            {
                return _DateValidTo;
            }
            set
            {
                ReportPropertyChanging("DateValidTo");
                _DateValidTo = StructuralObject.SetValidValue(value, "DateValidTo");
                ReportPropertyChanged("DateValidTo");
            }
        }
        private global::System.DateTime _DateValidTo;

        #endregion
    }
}
