/*
 * Represents one tblCompanySettings entity of the IxnerixModel model as an Entity Framework
 * EntityObject, holding an integer key, a setting name and a value-type string. Every property
 * setter runs the same sequence: a partial Changing hook, ReportPropertyChanging, a validated
 * field write, ReportPropertyChanged, then a partial Changed hook, so an attached ObjectContext
 * can track the edit. The tblCompanySettingsMapping collection is the many side of the
 * FK_tblCompanySettingsMapping_tblCompanySettings association; its other end is the
 * tblCompanySettings reference on tblCompanySettingsMapping. DataContract with IsReference=true
 * lets object graphs that loop back through that association be serialized.
 */
using System;

namespace Ixnerix.DataAccessLayer
{
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblCompanySettings")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class tblCompanySettings : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblCompanySettings object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="setting_name">Initial value of the setting_name property.</param>
        /// <param name="setting_val_type">Initial value of the setting_val_type property.</param>
        public static tblCompanySettings CreatetblCompanySettings(global::System.Int32 pkId, global::System.String setting_name, global::System.String setting_val_type)
        {
            // Builds a detached instance with only the non-nullable properties set; it is not
            // added to any context. Each assignment goes through the public setter, so a null
            // setting_name or setting_val_type throws from SetValidValue. A pkId of 0 equals the
            // field's default, so the key setter's guard skips its body entirely.
            tblCompanySettings tblCompanySetting = new tblCompanySettings();
            tblCompanySetting.pkId = pkId;
            tblCompanySetting.setting_name = setting_name;
            tblCompanySetting.setting_val_type = setting_val_type;
            return tblCompanySetting;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                // Only the key setter compares before writing. Reassigning the current key is
                // therefore a no-op. This matters because changing the key of an entity already
                // tracked by an ObjectContext is rejected, and copying values back onto a tracked
                // entity would otherwise fail even when the key is the same.
                if (_pkId != value)
                {
                    // The order is required. The Changing hook and ReportPropertyChanging run
                    // while the field still holds the old value, so the tracker can record it as
                    // the original. ReportPropertyChanged runs only after the new value is stored.
                    // An exception from the Changing hook leaves the field untouched.
                    OnpkIdChanging(value);
                    ReportPropertyChanging("pkId");
                    _pkId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                    OnpkIdChanged();
                }
            }
        }
        private global::System.Int32 _pkId;
        /// <summary>
        /// Partial method hooks that another part of this partial class may implement to react to a
        /// change; without an implementation the calls do nothing.
        /// </summary>
        partial void OnpkIdChanging(global::System.Int32 value);
        partial void OnpkIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String setting_name
        {
            get
            {
                return _setting_name;
            }
            set
            {
                OnsettingnameChanging(value);
                ReportPropertyChanging("setting_name");
                // Passing false as the nullability flag makes SetValidValue throw a
                // ConstraintException for null, in line with IsNullable=false on the attribute.
                _setting_name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "setting_name");
                ReportPropertyChanged("setting_name");
                OnsettingnameChanged();
            }
        }
        private global::System.String _setting_name;
        partial void OnsettingnameChanging(global::System.String value);
        partial void OnsettingnameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String setting_val_type
        {
            get
            {
                return _setting_val_type;
            }
            set
            {
                // Non-key setters have no equality check, so assigning the same text again still
                // runs the whole notification sequence.
                OnsettingvaltypeChanging(value);
                ReportPropertyChanging("setting_val_type");
                _setting_val_type = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "setting_val_type");
                ReportPropertyChanged("setting_val_type");
                OnsettingvaltypeChanged();
            }
        }
        private global::System.String _setting_val_type;
        partial void OnsettingvaltypeChanging(global::System.String value);
        partial void OnsettingvaltypeChanged();

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblCompanySettingsMapping_tblCompanySettings", "tblCompanySettingsMapping")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<tblCompanySettingsMapping> tblCompanySettingsMapping
        {
            get
            {
                // The collection is looked up by association name and target role. Both strings
                // must match the model metadata, or the lookup throws at run time. It holds the
                // mapping entities loaded or attached for this entity, not necessarily every
                // matching row in the database.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblCompanySettingsMapping>("IxnerixModel.FK_tblCompanySettingsMapping_tblCompanySettings", "tblCompanySettingsMapping");
            }
            set
            {
                // A null assignment is ignored and the existing collection stays. A non-null
                // collection goes to InitializeRelatedCollection, which is how a deserialized
                // collection is attached to this entity.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblCompanySettingsMapping>("IxnerixModel.FK_tblCompanySettingsMapping_tblCompanySettings", "tblCompanySettingsMapping", value);
                }
            }
        }

        #endregion
    }
}
