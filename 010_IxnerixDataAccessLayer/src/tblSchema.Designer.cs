using System;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Ixnerix.DataAccessLayer
{
    [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblSchema")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class tblSchema : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new tblSchema object.
        /// </summary>
        /// <param name="pkId">Initial value of the pkId property.</param>
        /// <param name="name">Initial value of the name property.</param>
        /// <param name="persCostGoalPrcMonday">Initial value of the persCostGoalPrcMonday property.</param>
        /// <param name="persCostGoalPrcTuesday">Initial value of the persCostGoalPrcTuesday property.</param>
        /// <param name="persCostGoalPrcWednesday">Initial value of the persCostGoalPrcWednesday property.</param>
        /// <param name="persCostGoalPrcThursday">Initial value of the persCostGoalPrcThursday property.</param>
        /// <param name="persCostGoalPrcFriday">Initial value of the persCostGoalPrcFriday property.</param>
        /// <param name="persCostGoalPrcSaturday">Initial value of the persCostGoalPrcSaturday property.</param>
        /// <param name="persCostGoalPrcSunday">Initial value of the persCostGoalPrcSunday property.</param>
        /// <param name="active">Initial value of the active property.</param>
        /// <param name="isEnabled">Initial value of the IsEnabled property.</param>
        /// <param name="createDate">Initial value of the CreateDate property.</param>
        /// <param name="modifyDate">Initial value of the ModifyDate property.</param>
        /// <param name="publishedStartDate">Initial value of the PublishedStartDate property.</param>
        /// <param name="publishedStopDate">Initial value of the PublishedStopDate property.</param>
        /// <param name="overbemannaSchema">Initial value of the OverbemannaSchema property.</param>
        /// <param name="showStaffWithoutEvents">Initial value of the ShowStaffWithoutEvents property.</param>
        /// <param name="createNeedFromAbsence">Initial value of the CreateNeedFromAbsence property.</param>
        /// <param name="dayOffAsEventTemplate">Initial value of the DayOffAsEventTemplate property.</param>
        /// <param name="maxHoursDay">Initial value of the MaxHoursDay property.</param>
        /// <param name="mHDIncludeNeeds">Initial value of the MHDIncludeNeeds property.</param>
        /// <param name="mHDIncludeWorkRequest">Initial value of the MHDIncludeWorkRequest property.</param>
        /// <param name="giveEvent">Initial value of the GiveEvent property.</param>
        /// <param name="onlyDisplayCurrentUserEvents">Initial value of the OnlyDisplayCurrentUserEvents property.</param>
        /// <param name="disconnectNeeds">Initial value of the DisconnectNeeds property.</param>
        /// <param name="allowGhostEvents">Initial value of the AllowGhostEvents property.</param>
        /// <param name="giveEventPush">Initial value of the GiveEventPush property.</param>
        /// <param name="queueEventPush">Initial value of the QueueEventPush property.</param>
        public static tblSchema CreatetblSchema(global::System.String pkId, global::System.String name, global::System.Decimal persCostGoalPrcMonday, global::System.Decimal persCostGoalPrcTuesday, global::System.Decimal persCostGoalPrcWednesday, global::System.Decimal persCostGoalPrcThursday, global::System.Decimal persCostGoalPrcFriday, global::System.Decimal persCostGoalPrcSaturday, global::System.Decimal persCostGoalPrcSunday, global::System.Boolean active, global::System.Boolean isEnabled, global::System.DateTime createDate, global::System.DateTime modifyDate, global::System.DateTime publishedStartDate, global::System.DateTime publishedStopDate, global::System.Boolean overbemannaSchema, global::System.Boolean showStaffWithoutEvents, global::System.Boolean createNeedFromAbsence, global::System.Boolean dayOffAsEventTemplate, global::System.Decimal maxHoursDay, global::System.Boolean mHDIncludeNeeds, global::System.Boolean mHDIncludeWorkRequest, global::System.Boolean giveEvent, global::System.Boolean onlyDisplayCurrentUserEvents, global::System.Boolean disconnectNeeds, global::System.Boolean allowGhostEvents, global::System.Boolean giveEventPush, global::System.Boolean queueEventPush)
        {
            tblSchema tblSchema = new tblSchema();
            tblSchema.pkId = pkId;
            tblSchema.name = name;
            tblSchema.persCostGoalPrcMonday = persCostGoalPrcMonday;
            tblSchema.persCostGoalPrcTuesday = persCostGoalPrcTuesday;
            tblSchema.persCostGoalPrcWednesday = persCostGoalPrcWednesday;
            tblSchema.persCostGoalPrcThursday = persCostGoalPrcThursday;
            tblSchema.persCostGoalPrcFriday = persCostGoalPrcFriday;
            tblSchema.persCostGoalPrcSaturday = persCostGoalPrcSaturday;
            tblSchema.persCostGoalPrcSunday = persCostGoalPrcSunday;
            tblSchema.active = active;
            tblSchema.IsEnabled = isEnabled;
            tblSchema.CreateDate = createDate;
            tblSchema.ModifyDate = modifyDate;
            tblSchema.PublishedStartDate = publishedStartDate;
            tblSchema.PublishedStopDate = publishedStopDate;
            tblSchema.OverbemannaSchema = overbemannaSchema;
            tblSchema.ShowStaffWithoutEvents = showStaffWithoutEvents;
            tblSchema.CreateNeedFromAbsence = createNeedFromAbsence;
            tblSchema.DayOffAsEventTemplate = dayOffAsEventTemplate;
            tblSchema.MaxHoursDay = maxHoursDay;
            tblSchema.MHDIncludeNeeds = mHDIncludeNeeds;
            tblSchema.MHDIncludeWorkRequest = mHDIncludeWorkRequest;
            tblSchema.GiveEvent = giveEvent;
            tblSchema.OnlyDisplayCurrentUserEvents = onlyDisplayCurrentUserEvents;
            tblSchema.DisconnectNeeds = disconnectNeeds;
            tblSchema.AllowGhostEvents = allowGhostEvents;
            tblSchema.GiveEventPush = giveEventPush;
            tblSchema.QueueEventPush = queueEventPush;
            return tblSchema;
        }

        #endregion
        #region Primitive Properties
    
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

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String alias
        {
           get
           {
                return _alias;
           }
           set
           {
                OnaliasChanging(value);
                ReportPropertyChanging("alias");
                _alias = StructuralObject.SetValidValue(value, true, "alias");
                ReportPropertyChanged("alias");
                OnaliasChanged();
            }
        }
        private global::System.String _alias;
        partial void OnaliasChanging(global::System.String value);
        partial void OnaliasChanged();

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
                OnnameChanging(value);
                ReportPropertyChanging("name");
                _name = StructuralObject.SetValidValue(value, false, "name");
                ReportPropertyChanged("name");
                OnnameChanged();
            }
        }
        private global::System.String _name;
        partial void OnnameChanging(global::System.String value);
        partial void OnnameChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal persCostGoalPrcMonday
        {
           get
           {
                return _persCostGoalPrcMonday;
           }
           set
           {
                OnpersCostGoalPrcMondayChanging(value);
                ReportPropertyChanging("persCostGoalPrcMonday");
                _persCostGoalPrcMonday = StructuralObject.SetValidValue(value, "persCostGoalPrcMonday");
                ReportPropertyChanged("persCostGoalPrcMonday");
                OnpersCostGoalPrcMondayChanged();
            }
        }
        private global::System.Decimal _persCostGoalPrcMonday;
        partial void OnpersCostGoalPrcMondayChanging(global::System.Decimal value);
        partial void OnpersCostGoalPrcMondayChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal persCostGoalPrcTuesday
        {
           get
           {
                return _persCostGoalPrcTuesday;
           }
           set
           {
                OnpersCostGoalPrcTuesdayChanging(value);
                ReportPropertyChanging("persCostGoalPrcTuesday");
                _persCostGoalPrcTuesday = StructuralObject.SetValidValue(value, "persCostGoalPrcTuesday");
                ReportPropertyChanged("persCostGoalPrcTuesday");
                OnpersCostGoalPrcTuesdayChanged();
            }
        }
        private global::System.Decimal _persCostGoalPrcTuesday;
        partial void OnpersCostGoalPrcTuesdayChanging(global::System.Decimal value);
        partial void OnpersCostGoalPrcTuesdayChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal persCostGoalPrcWednesday
        {
           get
           {
                return _persCostGoalPrcWednesday;
           }
           set
           {
                OnpersCostGoalPrcWednesdayChanging(value);
                ReportPropertyChanging("persCostGoalPrcWednesday");
                _persCostGoalPrcWednesday = StructuralObject.SetValidValue(value, "persCostGoalPrcWednesday");
                ReportPropertyChanged("persCostGoalPrcWednesday");
                OnpersCostGoalPrcWednesdayChanged();
            }
        }
        private global::System.Decimal _persCostGoalPrcWednesday;
        partial void OnpersCostGoalPrcWednesdayChanging(global::System.Decimal value);
        partial void OnpersCostGoalPrcWednesdayChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal persCostGoalPrcThursday
        {
           get
           {
                return _persCostGoalPrcThursday;
           }
           set
           {
                OnpersCostGoalPrcThursdayChanging(value);
                ReportPropertyChanging("persCostGoalPrcThursday");
                _persCostGoalPrcThursday = StructuralObject.SetValidValue(value, "persCostGoalPrcThursday");
                ReportPropertyChanged("persCostGoalPrcThursday");
                OnpersCostGoalPrcThursdayChanged();
            }
        }
        private global::System.Decimal _persCostGoalPrcThursday;
        partial void OnpersCostGoalPrcThursdayChanging(global::System.Decimal value);
        partial void OnpersCostGoalPrcThursdayChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal persCostGoalPrcFriday
        {
           get
           {
                return _persCostGoalPrcFriday;
           }
           set
           {
                OnpersCostGoalPrcFridayChanging(value);
                ReportPropertyChanging("persCostGoalPrcFriday");
                _persCostGoalPrcFriday = StructuralObject.SetValidValue(value, "persCostGoalPrcFriday");
                ReportPropertyChanged("persCostGoalPrcFriday");
                OnpersCostGoalPrcFridayChanged();
            }
        }
        private global::System.Decimal _persCostGoalPrcFriday;
        partial void OnpersCostGoalPrcFridayChanging(global::System.Decimal value);
        partial void OnpersCostGoalPrcFridayChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal persCostGoalPrcSaturday
        {
           get
           {
                return _persCostGoalPrcSaturday;
           }
           set
           {
                OnpersCostGoalPrcSaturdayChanging(value);
                ReportPropertyChanging("persCostGoalPrcSaturday");
                _persCostGoalPrcSaturday = StructuralObject.SetValidValue(value, "persCostGoalPrcSaturday");
                ReportPropertyChanged("persCostGoalPrcSaturday");
                OnpersCostGoalPrcSaturdayChanged();
            }
        }
        private global::System.Decimal _persCostGoalPrcSaturday;
        partial void OnpersCostGoalPrcSaturdayChanging(global::System.Decimal value);
        partial void OnpersCostGoalPrcSaturdayChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal persCostGoalPrcSunday
        {
           get
           {
                return _persCostGoalPrcSunday;
           }
           set
           {
                OnpersCostGoalPrcSundayChanging(value);
                ReportPropertyChanging("persCostGoalPrcSunday");
                _persCostGoalPrcSunday = StructuralObject.SetValidValue(value, "persCostGoalPrcSunday");
                ReportPropertyChanged("persCostGoalPrcSunday");
                OnpersCostGoalPrcSundayChanged();
            }
        }
        private global::System.Decimal _persCostGoalPrcSunday;
        partial void OnpersCostGoalPrcSundayChanging(global::System.Decimal value);
        partial void OnpersCostGoalPrcSundayChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean active
        {
           get
           {
                return _active;
           }
           set
           {
                OnactiveChanging(value);
                ReportPropertyChanging("active");
                _active = StructuralObject.SetValidValue(value, "active");
                ReportPropertyChanged("active");
                OnactiveChanged();
            }
        }
        private global::System.Boolean _active;
        partial void OnactiveChanging(global::System.Boolean value);
        partial void OnactiveChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsEnabled
        {
           get
           {
                return _IsEnabled;
           }
           set
           {
                OnIsEnabledChanging(value);
                ReportPropertyChanging("IsEnabled");
                _IsEnabled = StructuralObject.SetValidValue(value, "IsEnabled");
                ReportPropertyChanged("IsEnabled");
                OnIsEnabledChanged();
            }
        }
        private global::System.Boolean _IsEnabled;
        partial void OnIsEnabledChanging(global::System.Boolean value);
        partial void OnIsEnabledChanged();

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
                OnCreateDateChanging(value);
                ReportPropertyChanging("CreateDate");
                _CreateDate = StructuralObject.SetValidValue(value, "CreateDate");
                ReportPropertyChanged("CreateDate");
                OnCreateDateChanged();
            }
        }
        private global::System.DateTime _CreateDate;
        partial void OnCreateDateChanging(global::System.DateTime value);
        partial void OnCreateDateChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime ModifyDate
        {
           get
           {
                return _ModifyDate;
           }
           set
           {
                OnModifyDateChanging(value);
                ReportPropertyChanging("ModifyDate");
                _ModifyDate = StructuralObject.SetValidValue(value, "ModifyDate");
                ReportPropertyChanged("ModifyDate");
                OnModifyDateChanged();
            }
        }
        private global::System.DateTime _ModifyDate;
        partial void OnModifyDateChanging(global::System.DateTime value);
        partial void OnModifyDateChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime PublishedStartDate
        {
           get
           {
                return _PublishedStartDate;
           }
           set
           {
                OnPublishedStartDateChanging(value);
                ReportPropertyChanging("PublishedStartDate");
                _PublishedStartDate = StructuralObject.SetValidValue(value, "PublishedStartDate");
                ReportPropertyChanged("PublishedStartDate");
                OnPublishedStartDateChanged();
            }
        }
        private global::System.DateTime _PublishedStartDate;
        partial void OnPublishedStartDateChanging(global::System.DateTime value);
        partial void OnPublishedStartDateChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime PublishedStopDate
        {
           get
           {
                return _PublishedStopDate;
           }
           set
           {
                OnPublishedStopDateChanging(value);
                ReportPropertyChanging("PublishedStopDate");
                _PublishedStopDate = StructuralObject.SetValidValue(value, "PublishedStopDate");
                ReportPropertyChanged("PublishedStopDate");
                OnPublishedStopDateChanged();
            }
        }
        private global::System.DateTime _PublishedStopDate;
        partial void OnPublishedStopDateChanging(global::System.DateTime value);
        partial void OnPublishedStopDateChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> VisibleUntilDate
        {
           get
           {
                return _VisibleUntilDate;
           }
           set
           {
                OnVisibleUntilDateChanging(value);
                ReportPropertyChanging("VisibleUntilDate");
                _VisibleUntilDate = StructuralObject.SetValidValue(value, "VisibleUntilDate");
                ReportPropertyChanged("VisibleUntilDate");
                OnVisibleUntilDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _VisibleUntilDate;
        partial void OnVisibleUntilDateChanging(Nullable<global::System.DateTime> value);
        partial void OnVisibleUntilDateChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean OverbemannaSchema
        {
           get
           {
                return _OverbemannaSchema;
           }
           set
           {
                OnOverbemannaSchemaChanging(value);
                ReportPropertyChanging("OverbemannaSchema");
                _OverbemannaSchema = StructuralObject.SetValidValue(value, "OverbemannaSchema");
                ReportPropertyChanged("OverbemannaSchema");
                OnOverbemannaSchemaChanged();
            }
        }
        private global::System.Boolean _OverbemannaSchema;
        partial void OnOverbemannaSchemaChanging(global::System.Boolean value);
        partial void OnOverbemannaSchemaChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> SortOrderEnum
        {
           get
           {
                return _SortOrderEnum;
           }
           set
           {
                OnSortOrderEnumChanging(value);
                ReportPropertyChanging("SortOrderEnum");
                _SortOrderEnum = StructuralObject.SetValidValue(value, "SortOrderEnum");
                ReportPropertyChanged("SortOrderEnum");
                OnSortOrderEnumChanged();
            }
        }
        private Nullable<global::System.Int32> _SortOrderEnum;
        partial void OnSortOrderEnumChanging(Nullable<global::System.Int32> value);
        partial void OnSortOrderEnumChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean ShowStaffWithoutEvents
        {
           get
           {
                return _ShowStaffWithoutEvents;
           }
           set
           {
                OnShowStaffWithoutEventsChanging(value);
                ReportPropertyChanging("ShowStaffWithoutEvents");
                _ShowStaffWithoutEvents = StructuralObject.SetValidValue(value, "ShowStaffWithoutEvents");
                ReportPropertyChanged("ShowStaffWithoutEvents");
                OnShowStaffWithoutEventsChanged();
            }
        }
        private global::System.Boolean _ShowStaffWithoutEvents;
        partial void OnShowStaffWithoutEventsChanging(global::System.Boolean value);
        partial void OnShowStaffWithoutEventsChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean CreateNeedFromAbsence
        {
           get
           {
                return _CreateNeedFromAbsence;
           }
           set
           {
                OnCreateNeedFromAbsenceChanging(value);
                ReportPropertyChanging("CreateNeedFromAbsence");
                _CreateNeedFromAbsence = StructuralObject.SetValidValue(value, "CreateNeedFromAbsence");
                ReportPropertyChanged("CreateNeedFromAbsence");
                OnCreateNeedFromAbsenceChanged();
            }
        }
        private global::System.Boolean _CreateNeedFromAbsence;
        partial void OnCreateNeedFromAbsenceChanging(global::System.Boolean value);
        partial void OnCreateNeedFromAbsenceChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean DayOffAsEventTemplate
        {
           get
           {
                return _DayOffAsEventTemplate;
           }
           set
           {
                OnDayOffAsEventTemplateChanging(value);
                ReportPropertyChanging("DayOffAsEventTemplate");
                _DayOffAsEventTemplate = StructuralObject.SetValidValue(value, "DayOffAsEventTemplate");
                ReportPropertyChanged("DayOffAsEventTemplate");
                OnDayOffAsEventTemplateChanged();
            }
        }
        private global::System.Boolean _DayOffAsEventTemplate;
        partial void OnDayOffAsEventTemplateChanging(global::System.Boolean value);
        partial void OnDayOffAsEventTemplateChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal MaxHoursDay
        {
           get
           {
                return _MaxHoursDay;
           }
           set
           {
                OnMaxHoursDayChanging(value);
                ReportPropertyChanging("MaxHoursDay");
                _MaxHoursDay = StructuralObject.SetValidValue(value, "MaxHoursDay");
                ReportPropertyChanged("MaxHoursDay");
                OnMaxHoursDayChanged();
            }
        }
        private global::System.Decimal _MaxHoursDay;
        partial void OnMaxHoursDayChanging(global::System.Decimal value);
        partial void OnMaxHoursDayChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean MHDIncludeNeeds
        {
           get
           {
                return _MHDIncludeNeeds;
           }
           set
           {
                OnMHDIncludeNeedsChanging(value);
                ReportPropertyChanging("MHDIncludeNeeds");
                _MHDIncludeNeeds = StructuralObject.SetValidValue(value, "MHDIncludeNeeds");
                ReportPropertyChanged("MHDIncludeNeeds");
                OnMHDIncludeNeedsChanged();
            }
        }
        private global::System.Boolean _MHDIncludeNeeds;
        partial void OnMHDIncludeNeedsChanging(global::System.Boolean value);
        partial void OnMHDIncludeNeedsChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean MHDIncludeWorkRequest
        {
           get
           {
                return _MHDIncludeWorkRequest;
           }
           set
           {
                OnMHDIncludeWorkRequestChanging(value);
                ReportPropertyChanging("MHDIncludeWorkRequest");
                _MHDIncludeWorkRequest = StructuralObject.SetValidValue(value, "MHDIncludeWorkRequest");
                ReportPropertyChanged("MHDIncludeWorkRequest");
                OnMHDIncludeWorkRequestChanged();
            }
        }
        private global::System.Boolean _MHDIncludeWorkRequest;
        partial void OnMHDIncludeWorkRequestChanging(global::System.Boolean value);
        partial void OnMHDIncludeWorkRequestChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean GiveEvent
        {
           get
           {
                return _GiveEvent;
           }
           set
           {
                OnGiveEventChanging(value);
                ReportPropertyChanging("GiveEvent");
                _GiveEvent = StructuralObject.SetValidValue(value, "GiveEvent");
                ReportPropertyChanged("GiveEvent");
                OnGiveEventChanged();
            }
        }
        private global::System.Boolean _GiveEvent;
        partial void OnGiveEventChanging(global::System.Boolean value);
        partial void OnGiveEventChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean OnlyDisplayCurrentUserEvents
        {
           get
           {
                return _OnlyDisplayCurrentUserEvents;
           }
           set
           {
                OnOnlyDisplayCurrentUserEventsChanging(value);
                ReportPropertyChanging("OnlyDisplayCurrentUserEvents");
                _OnlyDisplayCurrentUserEvents = StructuralObject.SetValidValue(value, "OnlyDisplayCurrentUserEvents");
                ReportPropertyChanged("OnlyDisplayCurrentUserEvents");
                OnOnlyDisplayCurrentUserEventsChanged();
            }
        }
        private global::System.Boolean _OnlyDisplayCurrentUserEvents;
        partial void OnOnlyDisplayCurrentUserEventsChanging(global::System.Boolean value);
        partial void OnOnlyDisplayCurrentUserEventsChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean DisconnectNeeds
        {
           get
           {
                return _DisconnectNeeds;
           }
           set
           {
                OnDisconnectNeedsChanging(value);
                ReportPropertyChanging("DisconnectNeeds");
                _DisconnectNeeds = StructuralObject.SetValidValue(value, "DisconnectNeeds");
                ReportPropertyChanged("DisconnectNeeds");
                OnDisconnectNeedsChanged();
            }
        }
        private global::System.Boolean _DisconnectNeeds;
        partial void OnDisconnectNeedsChanging(global::System.Boolean value);
        partial void OnDisconnectNeedsChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean AllowGhostEvents
        {
           get
           {
                return _AllowGhostEvents;
           }
           set
           {
                OnAllowGhostEventsChanging(value);
                ReportPropertyChanging("AllowGhostEvents");
                _AllowGhostEvents = StructuralObject.SetValidValue(value, "AllowGhostEvents");
                ReportPropertyChanged("AllowGhostEvents");
                OnAllowGhostEventsChanged();
            }
        }
        private global::System.Boolean _AllowGhostEvents;
        partial void OnAllowGhostEventsChanging(global::System.Boolean value);
        partial void OnAllowGhostEventsChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean GiveEventPush
        {
           get
           {
                return _GiveEventPush;
           }
           set
           {
                OnGiveEventPushChanging(value);
                ReportPropertyChanging("GiveEventPush");
                _GiveEventPush = StructuralObject.SetValidValue(value, "GiveEventPush");
                ReportPropertyChanged("GiveEventPush");
                OnGiveEventPushChanged();
            }
        }
        private global::System.Boolean _GiveEventPush;
        partial void OnGiveEventPushChanging(global::System.Boolean value);
        partial void OnGiveEventPushChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean QueueEventPush
        {
           get
           {
                return _QueueEventPush;
           }
           set
           {
                OnQueueEventPushChanging(value);
                ReportPropertyChanging("QueueEventPush");
                _QueueEventPush = StructuralObject.SetValidValue(value, "QueueEventPush");
                ReportPropertyChanged("QueueEventPush");
                OnQueueEventPushChanged();
            }
        }
        private global::System.Boolean _QueueEventPush;
        partial void OnQueueEventPushChanging(global::System.Boolean value);
        partial void OnQueueEventPushChanged();
    
        #endregion
        #region Navigation Properties
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEvent_tblSchema", "tblEvent")]
        public EntityCollection<tblEvent> tblEvent
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEvent>("IxnerixModel.FK_tblEvent_tblSchema", "tblEvent");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEvent>("IxnerixModel.FK_tblEvent_tblSchema", "tblEvent", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchemaUserGroups_tblSchema", "tblSchemaUserGroups")]
        public EntityCollection<tblSchemaUserGroups> tblSchemaUserGroups
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSchemaUserGroups>("IxnerixModel.FK_tblSchemaUserGroups_tblSchema", "tblSchemaUserGroups");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSchemaUserGroups>("IxnerixModel.FK_tblSchemaUserGroups_tblSchema", "tblSchemaUserGroups", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchemaRepeater_tblSchema", "tblSchemaRepeater")]
        public EntityCollection<tblSchemaRepeater> tblSchemaRepeater
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSchemaRepeater>("IxnerixModel.FK_tblSchemaRepeater_tblSchema", "tblSchemaRepeater");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSchemaRepeater>("IxnerixModel.FK_tblSchemaRepeater_tblSchema", "tblSchemaRepeater", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblWeekTurnoverSchema_tblWeekTurnoverSchema", "tblWeekTurnoverSchema")]
        public EntityCollection<tblWeekTurnoverSchema> tblWeekTurnoverSchema
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblWeekTurnoverSchema>("IxnerixModel.FK_tblWeekTurnoverSchema_tblWeekTurnoverSchema", "tblWeekTurnoverSchema");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblWeekTurnoverSchema>("IxnerixModel.FK_tblWeekTurnoverSchema_tblWeekTurnoverSchema", "tblWeekTurnoverSchema", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblRuleCostSchema_tblSchema", "tblRuleCostSchema")]
        public EntityCollection<tblRuleCostSchema> tblRuleCostSchema
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblRuleCostSchema>("IxnerixModel.FK_tblRuleCostSchema_tblSchema", "tblRuleCostSchema");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblRuleCostSchema>("IxnerixModel.FK_tblRuleCostSchema_tblSchema", "tblRuleCostSchema", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchema_tblStation", "tblStation")]
        public tblStation tblStation
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblStation>("IxnerixModel.FK_tblSchema_tblStation", "tblStation").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblStation>("IxnerixModel.FK_tblSchema_tblStation", "tblStation").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblStation> tblStationReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblStation>("IxnerixModel.FK_tblSchema_tblStation", "tblStation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblStation>("IxnerixModel.FK_tblSchema_tblStation", "tblStation", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchema_tblUsers1", "tblUsers")]
        public tblUsers tblUsers
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblSchema_tblUsers1", "tblUsers").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblSchema_tblUsers1", "tblUsers").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblUsers> tblUsersReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblSchema_tblUsers1", "tblUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblSchema_tblUsers1", "tblUsers", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEmployeeNotInSchema_tblSchema", "tblEmployeeNotInSchema")]
        public EntityCollection<tblEmployeeNotInSchema> tblEmployeeNotInSchema
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEmployeeNotInSchema>("IxnerixModel.FK_tblEmployeeNotInSchema_tblSchema", "tblEmployeeNotInSchema");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEmployeeNotInSchema>("IxnerixModel.FK_tblEmployeeNotInSchema_tblSchema", "tblEmployeeNotInSchema", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblStaffTime_tblSchema1", "tblStaffTime")]
        public EntityCollection<tblStaffTime> tblStaffTime
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblStaffTime>("IxnerixModel.FK_tblStaffTime_tblSchema1", "tblStaffTime");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblStaffTime>("IxnerixModel.FK_tblStaffTime_tblSchema1", "tblStaffTime", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchema_tblSchemaType", "tblSchemaType")]
        public tblSchemaType tblSchemaType
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaType>("IxnerixModel.FK_tblSchema_tblSchemaType", "tblSchemaType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaType>("IxnerixModel.FK_tblSchema_tblSchemaType", "tblSchemaType").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblSchemaType> tblSchemaTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblSchemaType>("IxnerixModel.FK_tblSchema_tblSchemaType", "tblSchemaType");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblSchemaType>("IxnerixModel.FK_tblSchema_tblSchemaType", "tblSchemaType", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchema_tblUnionDeal", "tblUnionDeal")]
        public tblUnionDeal tblUnionDeal
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDeal>("IxnerixModel.FK_tblSchema_tblUnionDeal", "tblUnionDeal").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDeal>("IxnerixModel.FK_tblSchema_tblUnionDeal", "tblUnionDeal").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<tblUnionDeal> tblUnionDealReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUnionDeal>("IxnerixModel.FK_tblSchema_tblUnionDeal", "tblUnionDeal");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUnionDeal>("IxnerixModel.FK_tblSchema_tblUnionDeal", "tblUnionDeal", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblEventType_tblSchema", "tblEventType")]
        public EntityCollection<tblEventType> tblEventType
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblEventType>("IxnerixModel.FK_tblEventType_tblSchema", "tblEventType");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblEventType>("IxnerixModel.FK_tblEventType_tblSchema", "tblEventType", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblUserSchemaViewMapping_tblSchema", "tblUserSchemaViewMapping")]
        public EntityCollection<tblUserSchemaViewMapping> tblUserSchemaViewMapping
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblUserSchemaViewMapping>("IxnerixModel.FK_tblUserSchemaViewMapping_tblSchema", "tblUserSchemaViewMapping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblUserSchemaViewMapping>("IxnerixModel.FK_tblUserSchemaViewMapping_tblSchema", "tblUserSchemaViewMapping", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchemaUsers_tblSchema", "tblSchemaUsers")]
        public EntityCollection<tblSchemaUsers> tblSchemaUsers
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSchemaUsers>("IxnerixModel.FK_tblSchemaUsers_tblSchema", "tblSchemaUsers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSchemaUsers>("IxnerixModel.FK_tblSchemaUsers_tblSchema", "tblSchemaUsers", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchemaMessage_tblSchema", "tblSchemaMessage")]
        public EntityCollection<tblSchemaMessage> tblSchemaMessage
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSchemaMessage>("IxnerixModel.FK_tblSchemaMessage_tblSchema", "tblSchemaMessage");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSchemaMessage>("IxnerixModel.FK_tblSchemaMessage_tblSchema", "tblSchemaMessage", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchemaOwnerMapping_tblSchema", "tblSchemaOwnerMapping")]
        public EntityCollection<tblSchemaOwnerMapping> tblSchemaOwnerMapping
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblSchemaOwnerMapping>("IxnerixModel.FK_tblSchemaOwnerMapping_tblSchema", "tblSchemaOwnerMapping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblSchemaOwnerMapping>("IxnerixModel.FK_tblSchemaOwnerMapping_tblSchema", "tblSchemaOwnerMapping", value);
                }
            }
        }

        #endregion
        #region Transient Properties
    
        public string FkSchemaType
        {
            get
            {
                if (this.tblSchemaType != null)
                {
                    return this.tblSchemaType.pkId.ToString();
                }
                else
                {
                    if (tblSchemaTypeReference.EntityKey == null)
                        return null;
                    else
                        return tblSchemaTypeReference.EntityKey.EntityKeyValues[0].Value.ToString();
                }
            }
            set
            {
                
            }
        }
        public string FkStationId
        {
            get
            {
                if (this.tblStation != null)
                {
                    return this.tblStation.pkId;
                }
                else
                {
                    if (tblStationReference.EntityKey == null)
                        return null;
                    else
                        return tblStationReference.EntityKey.EntityKeyValues[0].Value.ToString();
                }
            }
            set
            {
                
            }
        }
        public string FkUserId
        {
            get
            {
                if (this.tblUsers != null)
                {
                    return this.tblUsers.pkId;
                }
                else
                {
                    if (tblUsersReference.EntityKey == null)
                        return null;
                    else
                        return tblUsersReference.EntityKey.EntityKeyValues[0].Value.ToString();
                }
            }
            set
            {
                
            }
        }
        public Nullable<int> FkUnionDealId
        {
            get
            {
                if (this.tblUnionDeal != null)
                {
                    return this.tblUnionDeal.pkId;
                }
                else
                {
                    if (tblUnionDealReference.EntityKey == null)
                        return null;
                    else
                        return (int)tblUnionDealReference.EntityKey.EntityKeyValues[0].Value;
                }
            }
        }
        
        public bool IsPublic
        {
            get
            {
                if (IsEnabled)
                {
                    return true;
                }
                
                return false;
            }
        }

        public bool IsPublicDate(DateTime date)
        {
            if (date >= PublishedStartDate && date <= PublishedStopDate)
            {
                return true;
            }

            return false;
        }

        public override string ToString()
        {
            if (this != null && pkId != null)
                return string.Format("Schema id: {0}", pkId);
            else
                return string.Format("Schema id: {0}", "null");

        }
    
        #endregion
    
    }
}
