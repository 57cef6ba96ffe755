/*
 * Represents one company's sort position for one schema component as an Entity Framework entity.
 * Its scalar values live in private fields. Its links to tblCompany and tblSchemaComponents are
 * not stored in fields; they are held by the relationship manager that EntityObject provides.
 * Every scalar setter reports the change before and after writing the field, so the object
 * context's change tracker and any PropertyChanging/PropertyChanged listeners see each assignment.
 * The factory fills all four non-nullable scalars but leaves both navigation links empty until
 * they are assigned or loaded.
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
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblSchemaComponentOrder")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblSchemaComponentOrder : EntityObject
    {
        #region Factory Method
        /// <summary>
        /// Create a new tblSchemaComponentOrder object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="fkCompanyId">Initial value of the fkCompanyId property.</param>
        /// <param name="fkSchemaComponentId">Initial value of the fkSchemaComponentId property.</param>
        /// <param name="sortOrder">Initial value of the SortOrder property.</param>
        public static tblSchemaComponentOrder CreatetblSchemaComponentOrder(global::System.Int32 pkId, global::System.String fkCompanyId, global::System.Int32 fkSchemaComponentId, global::System.Int32 sortOrder)
        {
            // The new object is not attached to any context, so assigning pkId here is not subject
            // to the tracker's rule against changing keys.
            tblSchemaComponentOrder tblSchemaComponentOrder = new tblSchemaComponentOrder();
            tblSchemaComponentOrder.pkId = pkId;
            // fkCompanyId is the only reference-type argument, and its setter rejects null, so
            // passing null aborts construction with an exception at this step.
            tblSchemaComponentOrder.fkCompanyId = fkCompanyId;
            tblSchemaComponentOrder.fkSchemaComponentId = fkSchemaComponentId;
            // No range is enforced on SortOrder, so zero, negative and duplicate positions are
            // stored exactly as given.
            tblSchemaComponentOrder.SortOrder = sortOrder;
            return tblSchemaComponentOrder;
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
                // The equality guard skips all notification when the key is assigned its current
                // value. A real change to pkId on a tracked entity is refused by the change
                // tracker because pkId is the entity key.
                if (_pkId != value)
                {
                    // ReportPropertyChanging must run before the field is written so the tracker
                    // can capture the old value. ReportPropertyChanged runs afterwards and records
                    // the new one.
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
        public global::System.String fkCompanyId
        {
            get
            {
                return _fkCompanyId;
            }
            set
            {
                // Unlike the pkId setter, this one has no equality guard, so assigning the same
                // string again still raises both notifications.
                ReportPropertyChanging("fkCompanyId");
                // The overload with isNullable false throws a ConstraintException on null, so the
                // field never holds null after a successful set.
                _fkCompanyId = StructuralObject.SetValidValue(value, false, "fkCompanyId");
                ReportPropertyChanged("fkCompanyId");
            }
        }
        private global::System.String _fkCompanyId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 fkSchemaComponentId
        {
            get
            {
                return _fkSchemaComponentId;
            }
            set
            {
                ReportPropertyChanging("fkSchemaComponentId");
                // This is an Int32, so there is no null to reject, and any integer is accepted
                // without a range check.
                _fkSchemaComponentId = StructuralObject.SetValidValue(value, "fkSchemaComponentId");
                ReportPropertyChanged("fkSchemaComponentId");
            }
        }
        private global::System.Int32 _fkSchemaComponentId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 SortOrder
        {
            get
            {
                return _SortOrder;
            }
            set
            {
                ReportPropertyChanging("SortOrder");
                // Like the other non-key setters, this one has no equality guard, so reassigning
                // the same order number still fires both change notifications.
                _SortOrder = StructuralObject.SetValidValue(value, "SortOrder");
                ReportPropertyChanged("SortOrder");
            }
        }
        private global::System.Int32 _SortOrder;
        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchemaComponentOrder_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                // Value is only what the context has already materialized. It is null when the
                // link has not been loaded or set (unless the context loads lazily), so callers
                // may need to call tblCompanyReference.Load() first.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblSchemaComponentOrder_tblCompany", "tblCompany").Value;
            }
            // Assigning a company rewires this row to it through the relationship manager, and
            // assigning null removes the link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblSchemaComponentOrder_tblCompany", "tblCompany").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblCompany> tblCompanyReference
        {
            get
            {
                // Returns the reference object itself rather than the company, which exposes Load,
                // IsLoaded and EntityKey without loading the related row.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblSchemaComponentOrder_tblCompany", "tblCompany");
            }
            set
            {
                // A null assignment is ignored, so the existing reference stays in place. A
                // non-null one is hooked up as this entity's reference, for example one restored
                // by data-contract deserialization.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblSchemaComponentOrder_tblCompany", "tblCompany", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchemaComponentOrder_tblSchemaComponents", "tblSchemaComponents")]
        public tblSchemaComponents tblSchemaComponents
        {
            get
            {
                // Reads the component over the same association whose collection end is
                // tblSchemaComponents.tblSchemaComponentOrder. If the link has not been loaded,
                // this returns null.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaComponents>("IxnerixModel.FK_tblSchemaComponentOrder_tblSchemaComponents", "tblSchemaComponents").Value;
            }
            // Changing this link on a tracked entity also updates the matching collection on the
            // old and the new tblSchemaComponents.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaComponents>("IxnerixModel.FK_tblSchemaComponentOrder_tblSchemaComponents", "tblSchemaComponents").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblSchemaComponents> tblSchemaComponentsReference
        {
            get
            {
                // Gives access to Load and the related EntityKey for the component without
                // materializing it.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaComponents>("IxnerixModel.FK_tblSchemaComponentOrder_tblSchemaComponents", "tblSchemaComponents");
            }
            set
            {
                // As with tblCompanyReference, a null value is ignored rather than clearing the
                // link.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblSchemaComponents>("IxnerixModel.FK_tblSchemaComponentOrder_tblSchemaComponents", "tblSchemaComponents", value);
                }
            }
        }

        #endregion

    }
}
