using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixnerix.DataAccessLayer
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblStaffTime")]
    [DataContractAttribute(IsReference=true)]
    public class tblStaffTime : EntityObject
    {
        #region Private fields
        private string _pkId;
        private string _Name;
        private string _PersonalNumbers;
        private global::System.Nullable<global::System.DateTime> _DateIn;
        private global::System.Nullable<global::System.DateTime> _DateOut;
        private global::System.Nullable<global::System.DateTime> _DateInDesired;
        private global::System.Nullable<global::System.DateTime> _DateOutDesired;
        private string _Coment;
        private global::System.DateTime _CreateDate;
        private bool _isComent;
        private bool _isChangeHistoryItem;
        private string _ComentIn;
        private string _ComentOut;
        private global::System.Nullable<int> _breakInMinutes;
        #endregion // Private fields

        #region Factory

        /// <summary>
        /// Create an instance of tblStaffTime class.
        /// </summary>
        /// <param name="pkId">Initial value of pkId</param>
        /// <param name="personalNumbers">Initial value of PersonalNumbers</param>
        /// <param name="createDate">Initial value of CreateDate</param>
        /// <param name="isComent">Initial value of isComent</param>
        /// <param name="isChangeHistoryItem">Initial value of isChangeHistoryItem</param>
        public static tblStaffTime CreatetblStaffTime(string pkId, string personalNumbers, global::System.DateTime createDate, bool isComent, bool isChangeHistoryItem)
        {
            tblStaffTime tblStaffTime = new tblStaffTime();
            tblStaffTime.pkId = pkId;
            tblStaffTime.PersonalNumbers = personalNumbers;
            tblStaffTime.CreateDate = createDate;
            tblStaffTime.isComent = isComent;
            tblStaffTime.isChangeHistoryItem = isChangeHistoryItem;
            return tblStaffTime;
        }

        #endregion // Factory

        #region Simple properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string pkId
        {
            get
            {
                return _pkId;
            }
            set
            {
                if (_pkId != value)
                {
                    ReportPropertyChanging("pkId");
                    _pkId = StructuralObject.SetValidValue(value, false, "pkId");
                    ReportPropertyChanged("pkId");
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, true, "Name");
                ReportPropertyChanged("Name");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string PersonalNumbers
        {
            get
            {
                return _PersonalNumbers;
            }
            set
            {
                ReportPropertyChanging("PersonalNumbers");
                _PersonalNumbers = StructuralObject.SetValidValue(value, false, "PersonalNumbers");
                ReportPropertyChanged("PersonalNumbers");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> DateIn
        {
            get
            {
                return _DateIn;
            }
            set
            {
                ReportPropertyChanging("DateIn");
                _DateIn = StructuralObject.SetValidValue(value, "DateIn");
                ReportPropertyChanged("DateIn");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> DateOut
        {
            get
            {
                return _DateOut;
            }
            set
            {
                ReportPropertyChanging("DateOut");
                _DateOut = StructuralObject.SetValidValue(value, "DateOut");
                ReportPropertyChanged("DateOut");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> DateInDesired
        {
            get
            {
                return _DateInDesired;
            }
            set
            {
                ReportPropertyChanging("DateInDesired");
                _DateInDesired = StructuralObject.SetValidValue(value, "DateInDesired");
                ReportPropertyChanged("DateInDesired");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> DateOutDesired
        {
            get
            {
                return _DateOutDesired;
            }
            set
            {
                ReportPropertyChanging("DateOutDesired");
                _DateOutDesired = StructuralObject.SetValidValue(value, "DateOutDesired");
                ReportPropertyChanged("DateOutDesired");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Coment
        {
            get
            {
                return _Coment;
            }
            set
            {
                ReportPropertyChanging("Coment");
                _Coment = StructuralObject.SetValidValue(value, true, "Coment");
                ReportPropertyChanged("Coment");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime CreateDate
        {
            get
            {
                return _CreateDate;
            }
            set
            {
                ReportPropertyChanging("CreateDate");
                _CreateDate = StructuralObject.SetValidValue(value, "CreateDate");
                ReportPropertyChanged("CreateDate");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool isComent
        {
            get
            {
                return _isComent;
            }
            set
            {
                ReportPropertyChanging("isComent");
                _isComent = StructuralObject.SetValidValue(value, "isComent");
                ReportPropertyChanged("isComent");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool isChangeHistoryItem
        {
            get
            {
                return _isChangeHistoryItem;
            }
            set
            {
                ReportPropertyChanging("isChangeHistoryItem");
                _isChangeHistoryItem = StructuralObject.SetValidValue(value, "isChangeHistoryItem");
                ReportPropertyChanged("isChangeHistoryItem");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ComentIn
        {
            get
            {
                return _ComentIn;
            }
            set
            {
                ReportPropertyChanging("ComentIn");
                _ComentIn = StructuralObject.SetValidValue(value, true, "ComentIn");
                ReportPropertyChanged("ComentIn");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ComentOut
        {
            get
            {
                return _ComentOut;
            }
            set
            {
                ReportPropertyChanging("ComentOut");
                _ComentOut = StructuralObject.SetValidValue(value, true, "ComentOut");
                ReportPropertyChanged("ComentOut");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> breakInMinutes
        {
            get
            {
                return _breakInMinutes;
            }
            set
            {
                ReportPropertyChanging("breakInMinutes");
                _breakInMinutes = StructuralObject.SetValidValue(value, "breakInMinutes");
                ReportPropertyChanged("breakInMinutes");
            }
        }

        #endregion //Simple properties

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblStaffTime_tblCompany", "tblCompany")]
        public tblCompany tblCompany
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblStaffTime_tblCompany", "tblCompany").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblStaffTime_tblCompany", "tblCompany").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblStaffTime_tblCompany", "tblCompany");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblStaffTime_tblCompany", "tblCompany", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblStaffTime_tblEvent", "tblEvent")]
        public tblEvent tblEvent
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblStaffTime_tblEvent", "tblEvent").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblStaffTime_tblEvent", "tblEvent").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblEvent> tblEventReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblEvent>("IxnerixModel.FK_tblStaffTime_tblEvent", "tblEvent");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblEvent>("IxnerixModel.FK_tblStaffTime_tblEvent", "tblEvent", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblStaffTime_tblStaffTimeLoginOutReason", "tblStaffTimeLoginOutReason")]
        public tblStaffTimeLoginOutReason tblStaffTimeLoginOutReason
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblStaffTimeLoginOutReason>("IxnerixModel.FK_tblStaffTime_tblStaffTimeLoginOutReason", "tblStaffTimeLoginOutReason").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblStaffTimeLoginOutReason>("IxnerixModel.FK_tblStaffTime_tblStaffTimeLoginOutReason", "tblStaffTimeLoginOutReason").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblStaffTimeLoginOutReason> tblStaffTimeLoginOutReasonReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblStaffTimeLoginOutReason>("IxnerixModel.FK_tblStaffTime_tblStaffTimeLoginOutReason", "tblStaffTimeLoginOutReason");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblStaffTimeLoginOutReason>("IxnerixModel.FK_tblStaffTime_tblStaffTimeLoginOutReason", "tblStaffTimeLoginOutReason", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblStaffTime_tblUsers", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblStaffTime_tblUsers", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblStaffTime_tblUsers", "tblUsers").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblStaffTime_tblUsers", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblStaffTime_tblUsers", "tblUsers", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblStaffTime_tblSchema1", "tblSchema")]
        public tblSchema tblSchema
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblStaffTime_tblSchema1", "tblSchema").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblStaffTime_tblSchema1", "tblSchema").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblSchema> tblSchemaReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchema>("IxnerixModel.FK_tblStaffTime_tblSchema1", "tblSchema");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblSchema>("IxnerixModel.FK_tblStaffTime_tblSchema1", "tblSchema", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblStaffTimeBreaks_tblStaffTime", "tblStaffTimeBreaks")]
        public EntityCollection<tblStaffTimeBreaks> tblStaffTimeBreaks
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblStaffTimeBreaks>("IxnerixModel.FK_tblStaffTimeBreaks_tblStaffTime", "tblStaffTimeBreaks");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblStaffTimeBreaks>("IxnerixModel.FK_tblStaffTimeBreaks_tblStaffTime", "tblStaffTimeBreaks", value);
                }
            }
        }

        #endregion

        public string DesiredWorkingHours
        {
            get
            {
                try
                {
                    var breakInMinutesInternal = 0;
                    if (breakInMinutes.HasValue)
                        breakInMinutesInternal = breakInMinutes.Value;

                    TimeSpan timespan = (DateOutDesired.Value.AddMinutes(-breakInMinutesInternal).TimeOfDay).Subtract(DateInDesired.Value.TimeOfDay);

                    if (timespan.Hours < 0 || timespan.Minutes < 0)
                    {
                        timespan = timespan.Add(new TimeSpan(24, 0, 0));
                    }

                    return timespan.Hours + ":" + timespan.Minutes.ToString("0#");
                }
                catch
                {
                    return "Passet ej avslutat.";
                }
            }
        }  

        public int DesiredWorkingMinutes
        {
            get
            {
                try
                {
                    var breakInMinutesInternal = 0;
                    if (breakInMinutes.HasValue)
                        breakInMinutesInternal = breakInMinutes.Value;

                    TimeSpan timespan = (DateOutDesired.Value.AddMinutes(-breakInMinutesInternal).TimeOfDay).Subtract(DateInDesired.Value.TimeOfDay);

                    if (timespan.Hours < 0 || timespan.Minutes < 0)
                    {
                        timespan = timespan.Add(new TimeSpan(24, 0, 0));
                    }

                    return timespan.Minutes;
                }
                catch
                {
                    return 0;
                }
            }
        }
        public int DesiredWorkingTotalMinutes
        {
            get
            {
                try
                {
                    TimeSpan start = new TimeSpan();
                    TimeSpan end = new TimeSpan();
                    var breakInMinutesInternal = 0;
                    if (breakInMinutes.HasValue)
                        breakInMinutesInternal = breakInMinutes.Value;

                    if (DateInDesired.HasValue && DateOutDesired.HasValue)
                    {
                        start = (DateOutDesired.Value.AddMinutes(-breakInMinutesInternal).TimeOfDay);
                        end = (DateInDesired.Value.TimeOfDay);
                    }
                    else
                    {
                        return 0;
                    }

                    TimeSpan timespan = new TimeSpan();
                    if (end >= start)
                    {
                        timespan = new TimeSpan(24, 0, 0) - end.Subtract(start);
                    }
                    else
                    {
                        timespan = start.Subtract(end);
                    }

                    return int.Parse(timespan.TotalMinutes.ToString());
                }
                catch { return 0; }
            }
        }

        public string SchemaName
        {
            get
            {
                if (tblSchema != null)
                    return tblSchema.name;

                return "";
            }
        }
         
        public string FkUserId
        {
            get
            {
                if (tblUsers != null)
                    return tblUsers.pkId;

                if (tblUsersReference.EntityKey == null) return null;
                return tblUsersReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set { }
        }

        public string FkComapnyId
        {
            get
            {
                if (tblCompany != null)
                    return tblCompany.pkId;

                if (tblCompanyReference.EntityKey == null) return null;
                return tblCompanyReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set { }
        }
        public string FkEventType
        {
            get
            {
                if (tblEvent != null)
                    return tblEvent.pkId;

                if (tblEventReference.EntityKey == null) return null;
                return tblEventReference.EntityKey.EntityKeyValues[0].Value.ToString();
            }
            set { }
        }

        public string DateInDesiredTime
        {            
            get
            {
                if (DateInDesired.HasValue)
                {
                    return DateInDesired.Value.ToShortTimeString();
                }
                return "";
            }
        }

        public string DateOutDesiredTime
        {
            get
            {
                if (DateOutDesired.HasValue)
                {
                    return DateOutDesired.Value.ToShortTimeString();
                }
                return "";
            }
        }
        

        public string StampedStartTime
        {
            get
            {
                if (DateIn.HasValue)
                {
                    return DateIn.Value.ToString("HH:mm");
                }
                return "";
            }
        }

        public string StampedEndTime
        {
            get
            {
                if (DateOut.HasValue)
                {
                    return DateOut.Value.ToString("HH:mm"); 
                }
                return "";
            }
        }        
    }
}
