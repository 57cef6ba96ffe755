#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixnerix.DataAccessLayer
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblUserJobWarnings")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class tblUserJobWarnings : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new tblUserJobWarnings object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="dayOfWeek">Initial value of the dayOfWeek property.</param>
        /// <param name="startTime">Initial value of the startTime property.</param>
        /// <param name="endTime">Initial value of the endTime property.</param>
        /// <param name="isWholeDay">Initial value of the isWholeDay property.</param>
        public static tblUserJobWarnings CreatetblUserJobWarnings(global::System.String pkId, global::System.Int32 dayOfWeek, global::System.TimeSpan startTime, global::System.TimeSpan endTime, global::System.Boolean isWholeDay)
        {
            tblUserJobWarnings tblUserJobWarnings = new tblUserJobWarnings();
            tblUserJobWarnings.pkId = pkId;
            tblUserJobWarnings.dayOfWeek = dayOfWeek;
            tblUserJobWarnings.startTime = startTime;
            tblUserJobWarnings.endTime = endTime;
            tblUserJobWarnings.isWholeDay = isWholeDay;
            return tblUserJobWarnings;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                if (_pkId != value)
                {
                    OnpkIdChanging(value);
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                    OnpkIdChanged();
                }
            }
        }
        private global::System.String _pkId;
        partial void OnpkIdChanging(global::System.String value);
        partial void OnpkIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 dayOfWeek
        {
            get
            {
                return _dayOfWeek;
            }
            set
            {
                OnDayOfWeekChanging(value);
                ReportPropertyChanging("dayOfWeek");
                _dayOfWeek = StructuralObject.SetValidValue(value, "dayOfWeek");
                ReportPropertyChanged("dayOfWeek");
                OnDayOfWeekChanged();
            }
        }
        private global::System.Int32 _dayOfWeek;
        partial void OnDayOfWeekChanging(global::System.Int32 value);
        partial void OnDayOfWeekChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.TimeSpan startTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                OnStartTimeChanging(value);
                ReportPropertyChanging("startTime");
                _startTime = StructuralObject.SetValidValue(value, "startTime");
                ReportPropertyChanged("startTime");
                OnStartTimeChanged();
            }
        }
        private global::System.TimeSpan _startTime;
        partial void OnStartTimeChanging(global::System.TimeSpan value);
        partial void OnStartTimeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.TimeSpan endTime
        {
            get
            {
                return _endTime;
            }
            set
            {
                OnEndTimeChanging(value);
                ReportPropertyChanging("endTime");
                _endTime = StructuralObject.SetValidValue(value, "endTime");
                ReportPropertyChanged("endTime");
                OnEndTimeChanged();
            }
        }
        private global::System.TimeSpan _endTime;
        partial void OnEndTimeChanging(global::System.TimeSpan value);
        partial void OnEndTimeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean isWholeDay
        {
            get
            {
                return _isWholeDay;
            }
            set
            {
                OnIsWholeDayChanging(value);
                ReportPropertyChanging("isWholeDay");
                _isWholeDay = StructuralObject.SetValidValue(value, "isWholeDay");
                ReportPropertyChanged("isWholeDay");
                OnIsWholeDayChanged();
            }
        }
        private global::System.Boolean _isWholeDay;
        partial void OnIsWholeDayChanging(global::System.Boolean value);
        partial void OnIsWholeDayChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUserJobWarnings_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference <tblUsers>("IxnerixModel.FK_tblUserJobWarnings_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference <tblUsers>("IxnerixModel.FK_tblUserJobWarnings_tblUsers", "tblUsers").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblUserJobWarnings_tblUsers", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblUserJobWarnings_tblUsers", "tblUsers", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Foreign Key property. This is used to improve the performance of POCO change tracking.
        /// </summary>
        public string FkUserId
        {
            get
            {
                if (tblUsers != null) return tblUsers.pkId;
                if (tblUsersReference.EntityKey == null)
                {
                    return null;
                }
                return tblUsersReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set
            {
            }
        }

        #region CUSTOM
        /// <summary>
        /// Returns the id of the user job warning.
        /// </summary>
        public override string ToString()

        {
            if ((this != null)
                && (this.pkId != null))
            {
                return string.Format("UserJobWarning id: {0}", this.pkId);
            }
            else
            {
                return string.Format("UserJobWarning id: {0}", "null");
            }
        }
        #endregion
    }

    #endregion

}
