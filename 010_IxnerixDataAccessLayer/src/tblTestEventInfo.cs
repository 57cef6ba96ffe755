/*
 * Represents one row of the tblTestEventInfo table as an Entity Framework entity: an integer key,
 * a non-nullable string fkEventId and eleven non-nullable decimal columns. The factory takes all
 * thirteen values positionally and assigns each through its setter, so every assignment gets
 * change notification. The setters store each decimal as passed, with no arithmetic or cross-check
 * between columns. Each setter calls a partial Changing hook, ReportPropertyChanging,
 * SetValidValue, ReportPropertyChanged and a partial Changed hook, in that order.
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
    [EdmEntityType(NamespaceName="IxnerixModel", Name="tblTestEventInfo")]
    [DataContract(IsReference=true)]
    public partial class tblTestEventInfo : EntityObject
    {
        /// <summary>
        /// Eleven of the parameters share the decimal type, so swapping two arguments, for example
        /// ob1 and ob2, compiles and is stored without complaint; the parameter order above is the
        /// only guide. A null fkEventId throws from its setter before the decimals are assigned.
        /// </summary>
        public static tblTestEventInfo CreatetblTestEventInfo(int id, string fkEventId, global::System.Decimal breakInHours, global::System.Decimal absence, global::System.Decimal ob1, global::System.Decimal ob2, global::System.Decimal ob3, global::System.Decimal eventhour1, global::System.Decimal eventhour2, global::System.Decimal eventhour3, global::System.Decimal notOb, global::System.Decimal workedHours, global::System.Decimal totalHours)
        {
            tblTestEventInfo tblTestEventInfo = new tblTestEventInfo();
            tblTestEventInfo.id = id;
            tblTestEventInfo.fkEventId = fkEventId;
            tblTestEventInfo.breakInHours = breakInHours;
            tblTestEventInfo.absence = absence;
            tblTestEventInfo.ob1 = ob1;
            tblTestEventInfo.ob2 = ob2;
            tblTestEventInfo.ob3 = ob3;
            tblTestEventInfo.eventhour1 = eventhour1;
            tblTestEventInfo.eventhour2 = eventhour2;
            tblTestEventInfo.eventhour3 = eventhour3;
            tblTestEventInfo.notOb = notOb;
            tblTestEventInfo.workedHours = workedHours;
            tblTestEventInfo.totalHours = totalHours;
            return tblTestEventInfo;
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
            // The key setter alone skips assignments equal to the current value. With the default
            // 0, CreatetblTestEventInfo(0, ...) raises no notification for id.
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
        /// The hook receives the new id before the field changes; without an implementation the
        /// compiler removes the call.
        /// </summary>
        partial void OnidChanging(int value);
        partial void OnidChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string fkEventId
        {
            get
            {
                return _fkEventId;
            }
            // The false flag makes null throw. The string is otherwise stored as given, with no
            // check that it matches an existing row.
            set
            {
                OnfkEventIdChanging(value);
                ReportPropertyChanging("fkEventId");
                _fkEventId = StructuralObject.SetValidValue(value, false, "fkEventId");
                ReportPropertyChanged("fkEventId");
                OnfkEventIdChanged();
            }
        }
        private string _fkEventId;
        partial void OnfkEventIdChanging(string value);
        partial void OnfkEventIdChanged();

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Decimal breakInHours
        {
            get
            {
                return _breakInHours;
            }
            // Decimal is a value type, so SetValidValue takes no nullability flag. Negative values
            // and zero are stored exactly as passed.
            set
            {
                OnbreakInHoursChanging(value);
                ReportPropertyChanging("breakInHours");
                _breakInHours = StructuralObject.SetValidValue(value, "breakInHours");
                ReportPropertyChanged("breakInHours");
                OnbreakInHoursChanged();
            }
        }
        private global::System.Decimal _breakInHours;
        partial void OnbreakInHoursChanging(global::System.Decimal value);
        partial void OnbreakInHoursChanged();

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Decimal absence
        {
            get
            {
                return _absence;
            }
            // Reported and stored even when equal to the current value, since there is no equality
            // check here.
            set
            {
                OnabsenceChanging(value);
                ReportPropertyChanging("absence");
                _absence = StructuralObject.SetValidValue(value, "absence");
                ReportPropertyChanged("absence");
                OnabsenceChanged();
            }
        }
        private global::System.Decimal _absence;
        partial void OnabsenceChanging(global::System.Decimal value);
        partial void OnabsenceChanged();

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Decimal ob1
        {
            get
            {
                return _ob1;
            }
            // The three ob columns are independent fields. Setting one never changes the others or
            // any total.
            set
            {
                Onob1Changing(value);
                ReportPropertyChanging("ob1");
                _ob1 = StructuralObject.SetValidValue(value, "ob1");
                ReportPropertyChanged("ob1");
                Onob1Changed();
            }
        }
        private global::System.Decimal _ob1;
        partial void Onob1Changing(global::System.Decimal value);
        partial void Onob1Changed();

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Decimal ob2
        {
            get
            {
                return _ob2;
            }
            // Follows the same hook, report, store, report, hook order as ob1; a Changing hook
            // implemented elsewhere sees the new value before it is stored.
            set
            {
                Onob2Changing(value);
                ReportPropertyChanging("ob2");
                _ob2 = StructuralObject.SetValidValue(value, "ob2");
                ReportPropertyChanged("ob2");
                Onob2Changed();
            }
        }
        private global::System.Decimal _ob2;
        partial void Onob2Changing(global::System.Decimal value);
        partial void Onob2Changed();

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Decimal ob3
        {
            get
            {
                return _ob3;
            }
            // Stored unchanged; decimal keeps the caller's scale, so 1.5m and 1.50m are kept as
            // written.
            set
            {
                Onob3Changing(value);
                ReportPropertyChanging("ob3");
                _ob3 = StructuralObject.SetValidValue(value, "ob3");
                ReportPropertyChanged("ob3");
                Onob3Changed();
            }
        }
        private global::System.Decimal _ob3;
        partial void Onob3Changing(global::System.Decimal value);
        partial void Onob3Changed();

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Decimal eventhour1
        {
            get
            {
                return _eventhour1;
            }
            // The three eventhour columns are separate values. Nothing here sums them or compares
            // them with workedHours or totalHours.
            set
            {
                Oneventhour1Changing(value);
                ReportPropertyChanging("eventhour1");
                _eventhour1 = StructuralObject.SetValidValue(value, "eventhour1");
                ReportPropertyChanged("eventhour1");
                Oneventhour1Changed();
            }
        }
        private global::System.Decimal _eventhour1;
        partial void Oneventhour1Changing(global::System.Decimal value);
        partial void Oneventhour1Changed();

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Decimal eventhour2
        {
            get
            {
                return _eventhour2;
            }
            // The same non-guarded pattern as the other decimals: every assignment raises
            // PropertyChanging and PropertyChanged through ReportPropertyChanging and
            // ReportPropertyChanged.
            set
            {
                Oneventhour2Changing(value);
                ReportPropertyChanging("eventhour2");
                _eventhour2 = StructuralObject.SetValidValue(value, "eventhour2");
                ReportPropertyChanged("eventhour2");
                Oneventhour2Changed();
            }
        }
        private global::System.Decimal _eventhour2;
        partial void Oneventhour2Changing(global::System.Decimal value);
        partial void Oneventhour2Changed();

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Decimal eventhour3
        {
            get
            {
                return _eventhour3;
            }
            // Stored as passed. A default-constructed object holds 0m here until set.
            set
            {
                Oneventhour3Changing(value);
                ReportPropertyChanging("eventhour3");
                _eventhour3 = StructuralObject.SetValidValue(value, "eventhour3");
                ReportPropertyChanged("eventhour3");
                Oneventhour3Changed();
            }
        }
        private global::System.Decimal _eventhour3;
        partial void Oneventhour3Changing(global::System.Decimal value);
        partial void Oneventhour3Changed();

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Decimal notOb
        {
            get
            {
                return _notOb;
            }
            // Independent of ob1 to ob3: assigning here leaves them untouched, so keeping the
            // columns consistent is the caller's job.
            set
            {
                OnnotObChanging(value);
                ReportPropertyChanging("notOb");
                _notOb = StructuralObject.SetValidValue(value, "notOb");
                ReportPropertyChanged("notOb");
                OnnotObChanged();
            }
        }
        private global::System.Decimal _notOb;
        partial void OnnotObChanging(global::System.Decimal value);
        partial void OnnotObChanged();

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Decimal workedHours
        {
            get
            {
                return _workedHours;
            }
            // Stored as given, not computed from breakInHours, absence or any other column.
            // Example: setting workedHours to 8m while totalHours stays 0m is accepted.
            set
            {
                OnworkedHoursChanging(value);
                ReportPropertyChanging("workedHours");
                _workedHours = StructuralObject.SetValidValue(value, "workedHours");
                ReportPropertyChanged("workedHours");
                OnworkedHoursChanged();
            }
        }
        private global::System.Decimal _workedHours;
        partial void OnworkedHoursChanging(global::System.Decimal value);
        partial void OnworkedHoursChanged();

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Decimal totalHours
        {
            get
            {
                return _totalHours;
            }
            // The last decimal column: stored exactly as assigned, with the same notifications as
            // the others and no validation beyond SetValidValue.
            set
            {
                OntotalHoursChanging(value);
                ReportPropertyChanging("totalHours");
                _totalHours = StructuralObject.SetValidValue(value, "totalHours");
                ReportPropertyChanged("totalHours");
                OntotalHoursChanged();
            }
        }
        private global::System.Decimal _totalHours;
        partial void OntotalHoursChanging(global::System.Decimal value);
        partial void OntotalHoursChanged();
    
    }
}
