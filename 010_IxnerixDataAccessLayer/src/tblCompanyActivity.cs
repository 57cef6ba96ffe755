/*
 * Maps one activity row of IxnerixModel onto an Entity Framework EntityObject so an object context
 * can track, save and serialize it. Each scalar setter wraps the write of its backing field in
 * ReportPropertyChanging and ReportPropertyChanged, so the tracker sees the change and listeners
 * get PropertyChanging and PropertyChanged events. For strings, SetValidValue applies the model's
 * nullability rule. The company link has no field of its own and lives in the relationship
 * manager. Read-only helpers at the end turn the nullable alert fields into display text, and each
 * returns null when its underlying value is missing.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Ixnerix.DataAccessLayer
{
    #region Entitets
    /// <summary>
    /// Entity for the IxnerixModel type tblCompanyActivity: one logged activity, with an optional
    /// reminder, tied to a single company through FK_TblCompanyActivity_tblCompany.
    /// IsReference=true lets data-contract serialization write an object reached twice, such as a
    /// shared company, once and then refer back to it.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblCompanyActivity")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblCompanyActivity : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblCompanyActivity object.
        /// </summary>
        /// <param name="pkId">Initial value of the PkId property.</param>
        /// <param name="comment">Initial value of the Comment property.</param>
        /// <param name="commentBy">Initial value of the CommentBy property.</param>
        /// <param name="createBy">Initial value of the CreateBy property.</param>
        public static tblCompanyActivity CreatetblCompanyActivity(global::System.Int32 pkId, global::System.String comment, global::System.String commentBy, global::System.DateTime createBy)
        {
            // Only the four non-nullable members are set here, so Alert, AlertDateTime and
            // AlertType stay null until assigned. A null comment or commentBy makes its setter
            // throw, so the factory returns no entity with either of those null.
            tblCompanyActivity tblcompanyactivity = new tblCompanyActivity();
            tblcompanyactivity.PkId = pkId;
            tblcompanyactivity.Comment = comment;
            tblcompanyactivity.CommentBy = commentBy;
            tblcompanyactivity.CreateBy = createBy;
            return tblcompanyactivity;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// Key property. Unlike the other setters, this one compares first and skips both reports
        /// when the value is unchanged, so assigning the same key again raises no change events.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 PkId
        {
            get
            {
                return _PkId;
            }
            set
            {
                if (_PkId != value)
                {
                    // The order matters: ReportPropertyChanging runs before the field is written
                    // and ReportPropertyChanged after, so the tracker can capture the old value
                    // before it is overwritten.
                    ReportPropertyChanging("PkId");
                    _PkId = StructuralObject.SetValidValue(value, "PkId");
                    ReportPropertyChanged("PkId");
                }
            }
        }
        private global::System.Int32 _PkId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Comment
        {
            get
            {
                return _Comment;
            }
            set
            {
                // There is no equality check here, so assigning the same text again still raises
                // both change notifications.
                ReportPropertyChanging("Comment");
                // Passing false marks the column as not nullable, so a null value makes
                // SetValidValue throw before the field is written and the old value is kept. An
                // empty string is still accepted.
                _Comment = StructuralObject.SetValidValue(value, false, "Comment");
                ReportPropertyChanged("Comment");
            }
        }
        private global::System.String _Comment;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String CommentBy
        {
            get
            {
                return _CommentBy;
            }
            set
            {
                ReportPropertyChanging("CommentBy");
                _CommentBy = StructuralObject.SetValidValue(value, false, "CommentBy");
                ReportPropertyChanged("CommentBy");
            }
        }
        private global::System.String _CommentBy;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime CreateBy
        {
            get
            {
                return _CreateBy;
            }
            set
            {
                ReportPropertyChanging("CreateBy");
                _CreateBy = StructuralObject.SetValidValue(value, "CreateBy");
                ReportPropertyChanged("CreateBy");
            }
        }
        private global::System.DateTime _CreateBy;
    
        /// <summary>
        /// Alert, AlertDateTime and AlertType are separate nullable columns. Nothing here ties them
        /// together, so any one of them can be set while the others stay null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> Alert
        {
            get
            {
                return _Alert;
            }
            set
            {
                ReportPropertyChanging("Alert");
                _Alert = StructuralObject.SetValidValue(value, "Alert");
                ReportPropertyChanged("Alert");
            }
        }
        private Nullable<global::System.Boolean> _Alert;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> AlertDateTime
        {
            get
            {
                return _AlertDateTime;
            }
            set
            {
                ReportPropertyChanging("AlertDateTime");
                _AlertDateTime = StructuralObject.SetValidValue(value, "AlertDateTime");
                ReportPropertyChanged("AlertDateTime");
            }
        }
        private Nullable<global::System.DateTime> _AlertDateTime;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> AlertType
        {
            get
            {
                return _AlertType;
            }
            set
            {
                ReportPropertyChanging("AlertType");
                _AlertType = StructuralObject.SetValidValue(value, "AlertType");
                ReportPropertyChanged("AlertType");
            }
        }
        private Nullable<int> _AlertType;
    
    
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Left out of XML and SOAP serialization but marked DataMember, so only data-contract
        /// serialization carries the related company.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_TblCompanyActivity_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                // Reads through the EntityReference instead of a field, so this property and
                // tblCompanyReference always see the same company.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_TblCompanyActivity_tblCompany", "tblCompany").Value;
            }
            // Assigning a company changes the related end held by the relationship manager, and
            // assigning null removes the link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_TblCompanyActivity_tblCompany", "tblCompany").Value = value;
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
                // Returns the reference object itself, which gives callers its Load, IsLoaded and
                // EntityKey members that the plain tblCompany property does not expose.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_TblCompanyActivity_tblCompany", "tblCompany");
            }
            set
            {
                // A null assignment is ignored and the existing reference stays in place. Only a
                // non-null value reaches InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_TblCompanyActivity_tblCompany", "tblCompany", value);
                }
            }
        }

        #endregion

        #region Custom
        /// <summary>
        /// "yyyy-MM-dd HH:mm"
        /// </summary>
        public string AlertDateTimeDisplay
        {
            get
            {
                // Both display helpers return null rather than an empty string when no alert time
                // is set, so anything bound to them must handle null.
                if (AlertDateTime.HasValue)
                {
                    // HH is the 24-hour clock, so an alert at 9:05 in the evening prints its time
                    // part as 21:05. The ':' is taken from the current culture's time separator,
                    // so the output can vary with culture.
                    return AlertDateTime.Value.ToString("yyyy-MM-dd HH:mm");
                }
                return null;
            }
        }

        /// <summary>
        /// "HH:mm"
        /// </summary>
        public string AlertDateTimeDisplayOnlyTime
        {
            get
            {
                if (AlertDateTime.HasValue)
                {
                    // The date is dropped and only the time is kept: an alert at half past eight
                    // in the morning gives "08:30".
                    return AlertDateTime.Value.ToString("HH:mm");
                }
                return null;
            }
        }

        public string AlertTypeString
        {
            get
            {
                // Only codes 1, 2 and 3 have labels. A null AlertType, or any other number such as
                // 0 or 4, falls through the switch and returns null.
                if (AlertType.HasValue)
                {
                    switch (AlertType.Value)
                    {
                        case 1:
                            return "Demo";
                        case 2:
                            return "Återkom";
                        case 3:
                            return "Offert";
                    }
                }
                return null;
            }
        }
        #endregion
    }

    #endregion
}
