/*
 * Describes a schema component as an Entity Framework entity carrying a name, a description and a
 * default position. Its one navigation property is the collection of tblSchemaComponentOrder rows
 * that give companies their own ordering. That collection and the single reference on
 * tblSchemaComponentOrder use the same association name, so they are two ends of one relationship:
 * adding a row to the collection and setting the row's tblSchemaComponents property produce the
 * same link. Scalar setters notify the change tracker around each write, and the factory sets
 * every non-nullable scalar.
 */
namespace Ixnerix.DataAccessLayer
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblSchemaComponents")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblSchemaComponents : EntityObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new tblSchemaComponents object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="description">Initial value of the Description property.</param>
        /// <param name="defaultOrder">Initial value of the DefaultOrder property.</param>
        public static tblSchemaComponents CreatetblSchemaComponents(global::System.Int32 pkId, global::System.String name, global::System.String description, global::System.Int32 defaultOrder)
        {
            // The object is created detached and returned that way; it is still up to the caller
            // to add it to a context.
            tblSchemaComponents tblSchemaComponents = new tblSchemaComponents();
            tblSchemaComponents.pkId = pkId;
            // Name and Description are both non-nullable strings, so a null for either makes the
            // factory throw before it returns.
            tblSchemaComponents.Name = name;
            tblSchemaComponents.Description = description;
            // No range check applies to DefaultOrder, so any integer, including zero or a negative
            // value, is stored as given.
            tblSchemaComponents.DefaultOrder = defaultOrder;
            return tblSchemaComponents;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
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
                // Reassigning the same key is a no-op, while a different key on a tracked entity
                // is refused by the change tracker.
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }
        private global::System.Int32 _pkId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // Notifications bracket the write in this order so the tracker sees the old value
                // first and the new one after.
                ReportPropertyChanging("Name");
                // isNullable false makes SetValidValue throw a ConstraintException on null. An
                // empty string is not null, so it passes this check.
                _Name = StructuralObject.SetValidValue(value, false, "Name");
                ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                ReportPropertyChanging("Description");
                // The same non-null rule applies to Description, so a record cannot be built or
                // edited without one.
                _Description = StructuralObject.SetValidValue(value, false, "Description");
                ReportPropertyChanged("Description");
            }
        }
        private global::System.String _Description;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 DefaultOrder
        {
            get
            {
                return _DefaultOrder;
            }
            set
            {
                ReportPropertyChanging("DefaultOrder");
                // With no equality guard here, assigning the current value still raises change
                // notifications.
                _DefaultOrder = StructuralObject.SetValidValue(value, "DefaultOrder");
                ReportPropertyChanged("DefaultOrder");
            }
        }
        private global::System.Int32 _DefaultOrder;
        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchemaComponentOrder_tblSchemaComponents", "tblSchemaComponentOrder")]
        public EntityCollection<tblSchemaComponentOrder> tblSchemaComponentOrder
        {
            get
            {
                // Returns the live collection kept by the relationship manager, so adding or
                // removing rows in it changes the relationship directly. The collection holds only
                // the rows already loaded; the rest arrive when Load is called on it.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSchemaComponentOrder>("IxnerixModel.FK_tblSchemaComponentOrder_tblSchemaComponents", "tblSchemaComponentOrder");
            }
            set
            {
                // A null value is ignored and the existing collection stays. A non-null collection
                // is attached as this end of the association, for example one produced by
                // data-contract deserialization.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSchemaComponentOrder>("IxnerixModel.FK_tblSchemaComponentOrder_tblSchemaComponents", "tblSchemaComponentOrder", value);
                }
            }
        }

        #endregion

    }
}
