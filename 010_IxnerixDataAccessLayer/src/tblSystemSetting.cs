/*
 * Represents one row of the tblSystemSetting table as an Entity Framework entity, keyed by a
 * 16-bit integer, with an optional name and three optional value columns typed bool, string and
 * int. Only the key is required, so the factory sets the key alone and every other property starts
 * out null. Each setter runs a partial Changing hook, ReportPropertyChanging, SetValidValue,
 * ReportPropertyChanged and a partial Changed hook, in that order, so change tracking sees the old
 * value before the new one is stored.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [EdmEntityType(NamespaceName="IxnerixModel", Name="tblSystemSetting")]
    [DataContract(IsReference=true)]
    public partial class tblSystemSetting : EntityObject
    {
        /// <summary>
        /// Example: CreatetblSystemSetting(5) sets the key and leaves system_setting_name,
        /// val_bool, val_string and val_int null, which their columns allow. Passing 0 raises no
        /// change events, since the field already holds 0.
        /// </summary>
        public static tblSystemSetting CreatetblSystemSetting(global::System.Int16 system_settings_id)
        {
            tblSystemSetting tblSystemSetting = new tblSystemSetting();
            tblSystemSetting.system_settings_id = system_settings_id;
            return tblSystemSetting;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int16 system_settings_id
        {
            get
            {
                return _system_settings_id;
            }
            // Only this key setter compares against the current value first, so reassigning the
            // same id is silent. The nullable setters below always report, even when the value is
            // unchanged.
            set
            {
                if (_system_settings_id != value)
                {
                    Onsystem_settings_idChanging(value);
                    ReportPropertyChanging("system_settings_id");
                    _system_settings_id = StructuralObject.SetValidValue(value, "system_settings_id");
                    ReportPropertyChanged("system_settings_id");
                    Onsystem_settings_idChanged();
                }
            }
        }
        /// <summary>
        /// Int16 limits keys to the range -32768 to 32767. A larger int has to be cast before the
        /// factory or setter will accept it.
        /// </summary>
        private global::System.Int16 _system_settings_id;
        /// <summary>
        /// These hooks run only if another part of the partial class implements them; otherwise
        /// their calls are compiled away.
        /// </summary>
        partial void Onsystem_settings_idChanging(global::System.Int16 value);
        partial void Onsystem_settings_idChanged();

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string system_setting_name
        {
            get
            {
                return _system_setting_name;
            }
            // Passing true for the nullability flag lets null through, so clearing the name is a
            // valid assignment.
            set
            {
                Onsystem_setting_nameChanging(value);
                ReportPropertyChanging("system_setting_name");
                _system_setting_name = StructuralObject.SetValidValue(value, true, "system_setting_name");
                ReportPropertyChanged("system_setting_name");
                Onsystem_setting_nameChanged();
            }
        }
        private string _system_setting_name;
        partial void Onsystem_setting_nameChanging(string value);
        partial void Onsystem_setting_nameChanged();

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Boolean> val_bool
        {
            get
            {
                return _val_bool;
            }
            // Null is a legal state here, separate from false. Readers must check HasValue before
            // taking Value, or they get an exception.
            set
            {
                Onval_boolChanging(value);
                ReportPropertyChanging("val_bool");
                _val_bool = StructuralObject.SetValidValue(value, "val_bool");
                ReportPropertyChanged("val_bool");
                Onval_boolChanged();
            }
        }
        private Nullable<global::System.Boolean> _val_bool;
        partial void Onval_boolChanging(Nullable<global::System.Boolean> value);
        partial void Onval_boolChanged();

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string val_string
        {
            get
            {
                return _val_string;
            }
            // Like the name, this string accepts null because the flag passed to SetValidValue is
            // true.
            set
            {
                Onval_stringChanging(value);
                ReportPropertyChanging("val_string");
                _val_string = StructuralObject.SetValidValue(value, true, "val_string");
                ReportPropertyChanged("val_string");
                Onval_stringChanged();
            }
        }
        private string _val_string;
        partial void Onval_stringChanging(string value);
        partial void Onval_stringChanged();

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.Int32> val_int
        {
            get
            {
                return _val_int;
            }
            // Nullable<int> stores null or any Int32. Nothing here ties this column to val_bool or
            // val_string, so any mix of the three can be set at once.
            set
            {
                Onval_intChanging(value);
                ReportPropertyChanging("val_int");
                _val_int = StructuralObject.SetValidValue(value, "val_int");
                ReportPropertyChanged("val_int");
                Onval_intChanged();
            }
        }
        private Nullable<global::System.Int32> _val_int;
        partial void Onval_intChanging(Nullable<global::System.Int32> value);
        partial void Onval_intChanged();
    
    }
}
