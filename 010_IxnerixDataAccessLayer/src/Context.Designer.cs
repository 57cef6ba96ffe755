using System;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixnerix.DataAccessLayer
{
        #region Entities
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblFaq")]
        [Serializable()]
        [DataContractAttribute(IsReference=true)]
        public class tblFaq : EntityObject
        {
            #region Factory Method
            /// <summary>
            /// Create a new tblFaq object.
            /// </summary>
            /// <param name="pkId">Initial value of the PkId property.</param>
            /// <param name="subject">Initial value of the Subject property.</param>
            /// <param name="body">Initial value of the Body property.</param>
            /// <param name="userLevel">Initial value of the UserLevel property.</param>
            /// <param name="langCode">Initial value of the langCode property.</param>
            public static tblFaq CreatetblFaq(int pkId, global::System.String subject, global::System.String body, global::System.Int32 userLevel, global::System.String langCode)
            {
                tblFaq tblFaq = new tblFaq();
                tblFaq.PkId = pkId;
                tblFaq.Subject = subject;
                tblFaq.Body = body;
                tblFaq.UserLevel = userLevel;
                tblFaq.langCode = langCode;
                return tblFaq;
            }
            #endregion
            #region Primitive Properties
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
            [DataMemberAttribute()]
            public int PkId
            {
                get
                {
                    return _PkId;
                }
                set
                {
                    if (_PkId != value)
                    {
                        ReportPropertyChanging("PkId");
                        _PkId = StructuralObject.SetValidValue(value, "PkId");
                        ReportPropertyChanged("PkId");
                    }
                }
            }
            private int _PkId;
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
            [DataMemberAttribute()]
            public global::System.String Subject
            {
                get
                {
                    return _Subject;
                }
                set
                {
                    ReportPropertyChanging("Subject");
                    _Subject = StructuralObject.SetValidValue(value, false, "Subject");
                    ReportPropertyChanged("Subject");
                }
            }
            private global::System.String _Subject;
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
            [DataMemberAttribute()]
            public global::System.String Body
            {
                get
                {
                    return _Body;
                }
                set
                {
                    ReportPropertyChanging("Body");
                    _Body = StructuralObject.SetValidValue(value, false, "Body");
                    ReportPropertyChanged("Body");
                }
            }
            private global::System.String _Body;
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
            [DataMemberAttribute()]
            public int UserLevel
            {
                get
                {
                    return _UserLevel;
                }
                set
                {
                    ReportPropertyChanging("UserLevel");
                    _UserLevel = StructuralObject.SetValidValue(value, "UserLevel");
                    ReportPropertyChanged("UserLevel");
                }
            }
            private int _UserLevel;
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
            [DataMemberAttribute()]
            public global::System.String langCode
            {
                get
                {
                    return _langCode;
                }
                set
                {
                    ReportPropertyChanging("langCode");
                    _langCode = StructuralObject.SetValidValue(value, false, "langCode");
                    ReportPropertyChanged("langCode");
                }
            }
            private global::System.String _langCode;
            #endregion

        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblFlexTime")]
        [Serializable()]
        [DataContractAttribute(IsReference=true)]
        public class tblFlexTime : EntityObject
        {
            #region Factory Method
            /// <summary>
            /// Create a new tblFlexTime object.
            /// </summary>
            /// <param name="pkId">Initial value of the pkId property.</param>
            /// <param name="fkUserId">Initial value of the fkUserId property.</param>
            /// <param name="flexSaldo">Initial value of the flexSaldo property.</param>
            /// <param name="latestUpdate">Initial value of the latestUpdate property.</param>
            public static tblFlexTime CreatetblFlexTime(int pkId, global::System.String fkUserId, global::System.Int32 flexSaldo, global::System.DateTime latestUpdate)
            {
                tblFlexTime tblFlexTime = new tblFlexTime();
                tblFlexTime.pkId = pkId;
                tblFlexTime.fkUserId = fkUserId;
                tblFlexTime.flexSaldo = flexSaldo;
                tblFlexTime.latestUpdate = latestUpdate;
                return tblFlexTime;
            }
            #endregion
            #region Primitive Properties
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
            [DataMemberAttribute()]
            public int pkId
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
                        _pkId = StructuralObject.SetValidValue(value, "pkId");
                        ReportPropertyChanged("pkId");
                    }
                }
            }
            private int _pkId;
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
            [DataMemberAttribute()]
            public global::System.String fkUserId
            {
                get
                {
                    return _fkUserId;
                }
                set
                {
                    ReportPropertyChanging("fkUserId");
                    _fkUserId = StructuralObject.SetValidValue(value, false, "fkUserId");
                    ReportPropertyChanged("fkUserId");
                }
            }
            private global::System.String _fkUserId;
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
            [DataMemberAttribute()]
            public int flexSaldo
            {
                get
                {
                    return _flexSaldo;
                }
                set
                {
                    ReportPropertyChanging("flexSaldo");
                    _flexSaldo = StructuralObject.SetValidValue(value, "flexSaldo");
                    ReportPropertyChanged("flexSaldo");
                }
            }
            private int _flexSaldo;
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
            [DataMemberAttribute()]
            public global::System.DateTime latestUpdate
            {
                get
                {
                    return _latestUpdate;
                }
                set
                {
                    ReportPropertyChanging("latestUpdate");
                    _latestUpdate = StructuralObject.SetValidValue(value, "latestUpdate");
                    ReportPropertyChanged("latestUpdate");
                }
            }
            private global::System.DateTime _latestUpdate;
            #endregion

            #region Navigation Properties
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [XmlIgnore]
            [SoapIgnore]
            [DataMemberAttribute()]
            [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblFlexTime_tblUsers", "tblUsers")]
            public tblUsers tblUsers
            {
                get
                {
                    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblFlexTime_tblUsers", "tblUsers").Value;
                }
                set
                {
                    ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblFlexTime_tblUsers", "tblUsers").Value = value;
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
                    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblFlexTime_tblUsers", "tblUsers");
                }
                set
                {
                    if ((value != null))
                    {
                        ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblFlexTime_tblUsers", "tblUsers", value);
                    }
                }
            }
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [XmlIgnore]
            [SoapIgnore]
            [DataMemberAttribute()]
            [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblFlexTimeHistory_tblFlexTime", "tblFlexTimeHistory")]
            public EntityCollection<tblFlexTimeHistory> tblFlexTimeHistory
            {
                get
                {
                    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblFlexTimeHistory>("IxnerixModel.FK_tblFlexTimeHistory_tblFlexTime", "tblFlexTimeHistory");
                }
                set
                {
                    if ((value != null))
                    {
                        ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblFlexTimeHistory>("IxnerixModel.FK_tblFlexTimeHistory_tblFlexTime", "tblFlexTimeHistory", value);
                    }
                }
            }

            #endregion
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblFlexTimeHistory")]
        [Serializable()]
        [DataContractAttribute(IsReference=true)]
        public class tblFlexTimeHistory : EntityObject
        {
            #region Factory Method
            /// <summary>
            /// Create a new tblFlexTimeHistory object.
            /// </summary>
            /// <param name="pkId">Initial value of the pkId property.</param>
            /// <param name="fkFlexTimeId">Initial value of the fkFlexTimeId property.</param>
            /// <param name="fkUserId">Initial value of the fkUserId property.</param>
            /// <param name="fkEventId">Initial value of the fkEventId property.</param>
            /// <param name="flexSaldo">Initial value of the flexSaldo property.</param>
            /// <param name="createdDate">Initial value of the createdDate property.</param>
            /// <param name="createdBy">Initial value of the createdBy property.</param>
            /// <param name="modifiedDate">Initial value of the modifiedDate property.</param>
            /// <param name="modifiedBy">Initial value of the modifiedBy property.</param>
            /// <param name="fkTriggerId">Initial value of the fkTriggerId property.</param>
            public static tblFlexTimeHistory CreatetblFlexTimeHistory(int pkId, int fkFlexTimeId, global::System.String fkUserId, global::System.String fkEventId, global::System.Int32 flexSaldo, global::System.DateTime createdDate, global::System.String createdBy, global::System.DateTime modifiedDate, global::System.String modifiedBy, int fkTriggerId)
            {
                tblFlexTimeHistory tblFlexTimeHistory = new tblFlexTimeHistory();
                tblFlexTimeHistory.pkId = pkId;
                tblFlexTimeHistory.fkFlexTimeId = fkFlexTimeId;
                tblFlexTimeHistory.fkUserId = fkUserId;
                tblFlexTimeHistory.fkEventId = fkEventId;
                tblFlexTimeHistory.flexSaldo = flexSaldo;
                tblFlexTimeHistory.createdDate = createdDate;
                tblFlexTimeHistory.createdBy = createdBy;
                tblFlexTimeHistory.modifiedDate = modifiedDate;
                tblFlexTimeHistory.modifiedBy = modifiedBy;
                tblFlexTimeHistory.fkTriggerId = fkTriggerId;
                return tblFlexTimeHistory;
            }
            #endregion
            #region Primitive Properties
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
            [DataMemberAttribute()]
            public int pkId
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
                        _pkId = StructuralObject.SetValidValue(value, "pkId");
                        ReportPropertyChanged("pkId");
                    }
                }
            }
            private int _pkId;
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
            [DataMemberAttribute()]
            public int fkFlexTimeId
            {
                get
                {
                    return _fkFlexTimeId;
                }
                set
                {
                    ReportPropertyChanging("fkFlexTimeId");
                    _fkFlexTimeId = StructuralObject.SetValidValue(value, "fkFlexTimeId");
                    ReportPropertyChanged("fkFlexTimeId");
                }
            }
            private int _fkFlexTimeId;
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
            [DataMemberAttribute()]
            public global::System.String fkUserId
            {
                get
                {
                    return _fkUserId;
                }
                set
                {
                    ReportPropertyChanging("fkUserId");
                    _fkUserId = StructuralObject.SetValidValue(value, false, "fkUserId");
                    ReportPropertyChanged("fkUserId");
                }
            }
            private global::System.String _fkUserId;
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
            [DataMemberAttribute()]
            public global::System.String fkEventId
            {
                get
                {
                    return _fkEventId;
                }
                set
                {
                    ReportPropertyChanging("fkEventId");
                    _fkEventId = StructuralObject.SetValidValue(value, false, "fkEventId");
                    ReportPropertyChanged("fkEventId");
                }
            }
            private global::System.String _fkEventId;
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
            [DataMemberAttribute()]
            public int flexSaldo
            {
                get
                {
                    return _flexSaldo;
                }
                set
                {
                    ReportPropertyChanging("flexSaldo");
                    _flexSaldo = StructuralObject.SetValidValue(value, "flexSaldo");
                    ReportPropertyChanged("flexSaldo");
                }
            }
            private int _flexSaldo;
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
            [DataMemberAttribute()]
            public global::System.DateTime createdDate
            {
                get
                {
                    return _createdDate;
                }
                set
                {
                    ReportPropertyChanging("createdDate");
                    _createdDate = StructuralObject.SetValidValue(value, "createdDate");
                    ReportPropertyChanged("createdDate");
                }
            }
            private global::System.DateTime _createdDate;
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
            [DataMemberAttribute()]
            public global::System.String createdBy
            {
                get
                {
                    return _createdBy;
                }
                set
                {
                    ReportPropertyChanging("createdBy");
                    _createdBy = StructuralObject.SetValidValue(value, false, "createdBy");
                    ReportPropertyChanged("createdBy");
                }
            }
            private global::System.String _createdBy;
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
            [DataMemberAttribute()]
            public global::System.DateTime modifiedDate
            {
                get
                {
                    return _modifiedDate;
                }
                set
                {
                    ReportPropertyChanging("modifiedDate");
                    _modifiedDate = StructuralObject.SetValidValue(value, "modifiedDate");
                    ReportPropertyChanged("modifiedDate");
                }
            }
            private global::System.DateTime _modifiedDate;
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
            [DataMemberAttribute()]
            public global::System.String modifiedBy
            {
                get
                {
                    return _modifiedBy;
                }
                set
                {
                    ReportPropertyChanging("modifiedBy");
                    _modifiedBy = StructuralObject.SetValidValue(value, false, "modifiedBy");
                    ReportPropertyChanged("modifiedBy");
                }
            }
            private global::System.String _modifiedBy;
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
            [DataMemberAttribute()]
            public int fkTriggerId
            {
                get
                {
                    return _fkTriggerId;
                }
                set
                {
                    ReportPropertyChanging("fkTriggerId");
                    _fkTriggerId = StructuralObject.SetValidValue(value, "fkTriggerId");
                    ReportPropertyChanged("fkTriggerId");
                }
            }
            private int _fkTriggerId;
            #endregion

            #region Navigation Properties
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [XmlIgnore]
            [SoapIgnore]
            [DataMemberAttribute()]
            [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblFlexTimeHistory_tblFlexTime", "tblFlexTime")]
            public tblFlexTime tblFlexTime
            {
                get
                {
                    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblFlexTime>("IxnerixModel.FK_tblFlexTimeHistory_tblFlexTime", "tblFlexTime").Value;
                }
                set
                {
                    ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblFlexTime>("IxnerixModel.FK_tblFlexTimeHistory_tblFlexTime", "tblFlexTime").Value = value;
                }
            }
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [BrowsableAttribute(false)]
            [DataMemberAttribute()]
            public EntityReference<tblFlexTime> tblFlexTimeReference
            {
                get
                {
                    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblFlexTime>("IxnerixModel.FK_tblFlexTimeHistory_tblFlexTime", "tblFlexTime");
                }
                set
                {
                    if ((value != null))
                    {
                        ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblFlexTime>("IxnerixModel.FK_tblFlexTimeHistory_tblFlexTime", "tblFlexTime", value);
                    }
                }
            }
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [XmlIgnore]
            [SoapIgnore]
            [DataMemberAttribute()]
            [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblFlexTimeHistory_tblFlexTimeTrigger", "tblFlexTimeTrigger")]
            public tblFlexTimeTrigger tblFlexTimeTrigger
            {
                get
                {
                    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblFlexTimeTrigger>("IxnerixModel.FK_tblFlexTimeHistory_tblFlexTimeTrigger", "tblFlexTimeTrigger").Value;
                }
                set
                {
                    ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblFlexTimeTrigger>("IxnerixModel.FK_tblFlexTimeHistory_tblFlexTimeTrigger", "tblFlexTimeTrigger").Value = value;
                }
            }
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [BrowsableAttribute(false)]
            [DataMemberAttribute()]
            public EntityReference<tblFlexTimeTrigger> tblFlexTimeTriggerReference
            {
                get
                {
                    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblFlexTimeTrigger>("IxnerixModel.FK_tblFlexTimeHistory_tblFlexTimeTrigger", "tblFlexTimeTrigger");
                }
                set
                {
                    if ((value != null))
                    {
                        ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblFlexTimeTrigger>("IxnerixModel.FK_tblFlexTimeHistory_tblFlexTimeTrigger", "tblFlexTimeTrigger", value);
                    }
                }
            }
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [XmlIgnore]
            [SoapIgnore]
            [DataMemberAttribute()]
            [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblFlexTimeHistory_tblUsers", "tblUsers")]
            public tblUsers tblUsers
            {
                get
                {
                    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblFlexTimeHistory_tblUsers", "tblUsers").Value;
                }
                set
                {
                    ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblFlexTimeHistory_tblUsers", "tblUsers").Value = value;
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
                    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblUsers>("IxnerixModel.FK_tblFlexTimeHistory_tblUsers", "tblUsers");
                }
                set
                {
                    if ((value != null))
                    {
                        ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblUsers>("IxnerixModel.FK_tblFlexTimeHistory_tblUsers", "tblUsers", value);
                    }
                }
            }

            #endregion
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblFlexTimeTrigger")]
        [Serializable()]
        [DataContractAttribute(IsReference=true)]
        public class tblFlexTimeTrigger : EntityObject
        {
            #region Factory Method
            /// <summary>
            /// Create a new tblFlexTimeTrigger object.
            /// </summary>
            /// <param name="pkId">Initial value of the pkId property.</param>
            /// <param name="name">Initial value of the name property.</param>
            public static tblFlexTimeTrigger CreatetblFlexTimeTrigger(int pkId, global::System.String name)
            {
                tblFlexTimeTrigger tblFlexTimeTrigger = new tblFlexTimeTrigger();
                tblFlexTimeTrigger.pkId = pkId;
                tblFlexTimeTrigger.name = name;
                return tblFlexTimeTrigger;
            }
            #endregion
            #region Primitive Properties
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
            [DataMemberAttribute()]
            public int pkId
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
                        _pkId = StructuralObject.SetValidValue(value, "pkId");
                        ReportPropertyChanged("pkId");
                    }
                }
            }
            private int _pkId;
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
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
                    ReportPropertyChanging("name");
                    _name = StructuralObject.SetValidValue(value, false, "name");
                    ReportPropertyChanged("name");
                }
            }
            private global::System.String _name;
            #endregion

            #region Navigation Properties
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [XmlIgnore]
            [SoapIgnore]
            [DataMemberAttribute()]
            [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblFlexTimeHistory_tblFlexTimeTrigger", "tblFlexTimeHistory")]
            public EntityCollection<tblFlexTimeHistory> tblFlexTimeHistory
            {
                get
                {
                    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<tblFlexTimeHistory>("IxnerixModel.FK_tblFlexTimeHistory_tblFlexTimeTrigger", "tblFlexTimeHistory");
                }
                set
                {
                    if ((value != null))
                    {
                        ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<tblFlexTimeHistory>("IxnerixModel.FK_tblFlexTimeHistory_tblFlexTimeTrigger", "tblFlexTimeHistory", value);
                    }
                }
            }

            #endregion
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblHogiaAbsenceMap")]
        [Serializable()]
        [DataContractAttribute(IsReference=true)]
        public class tblHogiaAbsenceMap : EntityObject
        {
            #region Factory Method
            /// <summary>
            /// Create a new tblHogiaAbsenceMap object.
            /// </summary>
            /// <param name="pkId">Initial value of the pkId property.</param>
            /// <param name="fkCompanyId">Initial value of the fkCompanyId property.</param>
            /// <param name="fkAbsenceId">Initial value of the fkAbsenceId property.</param>
            /// <param name="hogiaAbsenceCode">Initial value of the hogiaAbsenceCode property.</param>
            public static tblHogiaAbsenceMap CreatetblHogiaAbsenceMap(int pkId, global::System.String fkCompanyId, int fkAbsenceId, int hogiaAbsenceCode)
            {
                tblHogiaAbsenceMap tblHogiaAbsenceMap = new tblHogiaAbsenceMap();
                tblHogiaAbsenceMap.pkId = pkId;
                tblHogiaAbsenceMap.fkCompanyId = fkCompanyId;
                tblHogiaAbsenceMap.fkAbsenceId = fkAbsenceId;
                tblHogiaAbsenceMap.hogiaAbsenceCode = hogiaAbsenceCode;
                return tblHogiaAbsenceMap;
            }
            #endregion
            #region Primitive Properties
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
            [DataMemberAttribute()]
            public int pkId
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
                        _pkId = StructuralObject.SetValidValue(value, "pkId");
                        ReportPropertyChanged("pkId");
                    }
                }
            }
            private int _pkId;
            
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
                    ReportPropertyChanging("fkCompanyId");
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
            public int fkAbsenceId
            {
                get
                {
                    return _fkAbsenceId;
                }
                set
                {
                    ReportPropertyChanging("fkAbsenceId");
                    _fkAbsenceId = StructuralObject.SetValidValue(value, "fkAbsenceId");
                    ReportPropertyChanged("fkAbsenceId");
                }
            }
            private int _fkAbsenceId;
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
            [DataMemberAttribute()]
            public int hogiaAbsenceCode
            {
                get
                {
                    return _hogiaAbsenceCode;
                }
                set
                {
                    ReportPropertyChanging("hogiaAbsenceCode");
                    _hogiaAbsenceCode = StructuralObject.SetValidValue(value, "hogiaAbsenceCode");
                    ReportPropertyChanged("hogiaAbsenceCode");
                }
            }
            private int _hogiaAbsenceCode;
            #endregion

            #region Navigation Properties
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [XmlIgnore]
            [SoapIgnore]
            [DataMemberAttribute()]
            [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblHogiaAbsenceMap_tblHogiaAbsenceMap", "tblAbsence")]
            public tblAbsence tblAbsence
            {
                get
                {
                    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblAbsence>("IxnerixModel.FK_tblHogiaAbsenceMap_tblHogiaAbsenceMap", "tblAbsence").Value;
                }
                set
                {
                    ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblAbsence>("IxnerixModel.FK_tblHogiaAbsenceMap_tblHogiaAbsenceMap", "tblAbsence").Value = value;
                }
            }
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [BrowsableAttribute(false)]
            [DataMemberAttribute()]
            public EntityReference<tblAbsence> tblAbsenceReference
            {
                get
                {
                    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblAbsence>("IxnerixModel.FK_tblHogiaAbsenceMap_tblHogiaAbsenceMap", "tblAbsence");
                }
                set
                {
                    if ((value != null))
                    {
                        ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblAbsence>("IxnerixModel.FK_tblHogiaAbsenceMap_tblHogiaAbsenceMap", "tblAbsence", value);
                    }
                }
            }
            
            /// <summary>
            /// No Metadata Documentation available.
            /// </summary>
            [XmlIgnore]
            [SoapIgnore]
            [DataMemberAttribute()]
            [EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblHogiaAbsenceMap_tblCompany", "tblCompany")]
            public tblCompany tblCompany
            {
                get
                {
                    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblHogiaAbsenceMap_tblCompany", "tblCompany").Value;
                }
                set
                {
                    ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblHogiaAbsenceMap_tblCompany", "tblCompany").Value = value;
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
                    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<tblCompany>("IxnerixModel.FK_tblHogiaAbsenceMap_tblCompany", "tblCompany");
                }
                set
                {
                    if ((value != null))
                    {
                        ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<tblCompany>("IxnerixModel.FK_tblHogiaAbsenceMap_tblCompany", "tblCompany", value);
                    }
                }
            }

            #endregion
        }

        #endregion
}
