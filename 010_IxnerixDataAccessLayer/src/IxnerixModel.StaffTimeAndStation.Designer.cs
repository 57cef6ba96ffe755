#pragma warning disable 1591

namespace Ixnerix.DataAccessLayer
{
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblStaffTimeBreaks")]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[global::System.Serializable()]
	public partial class tblStaffTimeBreaks : global::System.Data.Objects.DataClasses.EntityObject
	{
		/// <summary>
		/// Create a new tblStaffTimeBreaks object.
		/// </summary>
		/// <param name="pkId">Initial value of the pkId property.</param>
		/// <param name="fkStaffTimeId">Initial value of the fkStaffTimeId property.</param>
		/// <param name="breakTime">Initial value of the breakTime property.</param>
		/// <param name="breakType">Initial value of the breakType property.</param>
		/// <param name="createdDate">Initial value of the createdDate property.</param>
		/// <param name="createdBy">Initial value of the createdBy property.</param>
		public static tblStaffTimeBreaks CreatetblStaffTimeBreaks(global::System.String pkId, global::System.String fkStaffTimeId, global::System.DateTime breakTime, global::System.Byte breakType, global::System.DateTime createdDate, global::System.String createdBy)
		{
			tblStaffTimeBreaks tblStaffTimeBreaks = new tblStaffTimeBreaks();
			tblStaffTimeBreaks.pkId = pkId;
			tblStaffTimeBreaks.fkStaffTimeId = fkStaffTimeId;
			tblStaffTimeBreaks.breakTime = breakTime;
			tblStaffTimeBreaks.breakType = breakType;
			tblStaffTimeBreaks.createdDate = createdDate;
			tblStaffTimeBreaks.createdBy = createdBy;
			return tblStaffTimeBreaks;
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.String pkId
		{
			get
			{
				return this._pkId;
			}
			set
			{
				if (this._pkId != value)
				{
					this.OnpkIdChanging(value);
					this.ReportPropertyChanging("pkId");
					this._pkId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "pkId");
					this.ReportPropertyChanged("pkId");
					this.OnpkIdChanged();
				}
			}
		}
		private global::System.String _pkId;
		
		#region Partial Method

		partial void OnpkIdChanging(global::System.String value);
		partial void OnpkIdChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.String fkStaffTimeId
		{
			get
			{
				return this._fkStaffTimeId;
			}
			set
			{
				if (this._fkStaffTimeId != value)
				{
					this.OnfkStaffTimeIdChanging(value);
					this.ReportPropertyChanging("fkStaffTimeId");
					this._fkStaffTimeId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "fkStaffTimeId");
					this.ReportPropertyChanged("fkStaffTimeId");
					this.OnfkStaffTimeIdChanged();
				}
			}
		}
		private global::System.String _fkStaffTimeId;
		
		#region Partial Method

		partial void OnfkStaffTimeIdChanging(global::System.String value);
		partial void OnfkStaffTimeIdChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.DateTime breakTime
		{
			get
			{
				return this._breakTime;
			}
			set
			{
				if (this._breakTime != value)
				{
					this.OnbreakTimeChanging(value);
					this.ReportPropertyChanging("breakTime");
					this._breakTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "breakTime");
					this.ReportPropertyChanged("breakTime");
					this.OnbreakTimeChanged();
				}
			}
		}
		private global::System.DateTime _breakTime;
		
		#region Partial Method

		partial void OnbreakTimeChanging(global::System.DateTime value);
		partial void OnbreakTimeChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Nullable<global::System.DateTime> desiredBreakTime
		{
			get
			{
				return this._desiredBreakTime;
			}
			set
			{
				this.OndesiredBreakTimeChanging(value);
				this.ReportPropertyChanging("desiredBreakTime");
				this._desiredBreakTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "desiredBreakTime");
				this.ReportPropertyChanged("desiredBreakTime");
				this.OndesiredBreakTimeChanged();
			}
		}
		private global::System.Nullable<global::System.DateTime> _desiredBreakTime;
		
		#region Partial Method

		partial void OndesiredBreakTimeChanging(global::System.Nullable<global::System.DateTime> value);
		partial void OndesiredBreakTimeChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Byte breakType
		{
			get
			{
				return this._breakType;
			}
			set
			{
				if (this._breakType != value)
				{
					this.OnbreakTypeChanging(value);
					this.ReportPropertyChanging("breakType");
					this._breakType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "breakType");
					this.ReportPropertyChanged("breakType");
					this.OnbreakTypeChanged();
				}
			}
		}
		private global::System.Byte _breakType;
		
		#region Partial Method

		partial void OnbreakTypeChanging(global::System.Byte value);
		partial void OnbreakTypeChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.DateTime createdDate
		{
			get
			{
				return this._createdDate;
			}
			set
			{
				if (this._createdDate != value)
				{
					this.OncreatedDateChanging(value);
					this.ReportPropertyChanging("createdDate");
					this._createdDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "createdDate");
					this.ReportPropertyChanged("createdDate");
					this.OncreatedDateChanged();
				}
			}
		}
		private global::System.DateTime _createdDate;
		
		#region Partial Method

		partial void OncreatedDateChanging(global::System.DateTime value);
		partial void OncreatedDateChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.String createdBy
		{
			get
			{
				return this._createdBy;
			}
			set
			{
				if (this._createdBy != value)
				{
					this.OncreatedByChanging(value);
					this.ReportPropertyChanging("createdBy");
					this._createdBy = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "createdBy");
					this.ReportPropertyChanged("createdBy");
					this.OncreatedByChanged();
				}
			}
		}
		private global::System.String _createdBy;
		
		#region Partial Method

		partial void OncreatedByChanging(global::System.String value);
		partial void OncreatedByChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.Xml.Serialization.SoapIgnoreAttribute()]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblStaffTimeBreaks_tblStaffTime", "tblStaffTime")]
		public global::Ixnerix.DataAccessLayer.tblStaffTime tblStaffTime
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblStaffTime>("IxnerixModel.FK_tblStaffTimeBreaks_tblStaffTime", "tblStaffTime").Value;
			}
			set
			{
				((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblStaffTime>("IxnerixModel.FK_tblStaffTimeBreaks_tblStaffTime", "tblStaffTime").Value = value;
			}
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.ComponentModel.BrowsableAttribute(false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Data.Objects.DataClasses.EntityReference<global::Ixnerix.DataAccessLayer.tblStaffTime> tblStaffTimeReference
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblStaffTime>("IxnerixModel.FK_tblStaffTimeBreaks_tblStaffTime", "tblStaffTime");
			}
			set
			{
				if ((value != null))
				{
					((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Ixnerix.DataAccessLayer.tblStaffTime>("IxnerixModel.FK_tblStaffTimeBreaks_tblStaffTime", "tblStaffTime", value);
				}
			}
		}
	}
	
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblStaffTimeLoginOutReason")]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[global::System.Serializable()]
	public partial class tblStaffTimeLoginOutReason : global::System.Data.Objects.DataClasses.EntityObject
	{
		/// <summary>
		/// Create a new tblStaffTimeLoginOutReason object.
		/// </summary>
		/// <param name="pkId">Initial value of the pkId property.</param>
		/// <param name="name">Initial value of the Name property.</param>
		/// <param name="isLogin">Initial value of the IsLogin property.</param>
		/// <param name="isWithinEvent">Initial value of the IsWithinEvent property.</param>
		public static tblStaffTimeLoginOutReason CreatetblStaffTimeLoginOutReason(global::System.Int32 pkId, global::System.String name, global::System.Boolean isLogin, global::System.Boolean isWithinEvent)
		{
			tblStaffTimeLoginOutReason tblStaffTimeLoginOutReason = new tblStaffTimeLoginOutReason();
			tblStaffTimeLoginOutReason.pkId = pkId;
			tblStaffTimeLoginOutReason.Name = name;
			tblStaffTimeLoginOutReason.IsLogin = isLogin;
			tblStaffTimeLoginOutReason.IsWithinEvent = isWithinEvent;
			return tblStaffTimeLoginOutReason;
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Int32 pkId
		{
			get
			{
				return this._pkId;
			}
			set
			{
				if (this._pkId != value)
				{
					this.OnpkIdChanging(value);
					this.ReportPropertyChanging("pkId");
					this._pkId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "pkId");
					this.ReportPropertyChanged("pkId");
					this.OnpkIdChanged();
				}
			}
		}
		private global::System.Int32 _pkId;
		
		#region Partial Method

		partial void OnpkIdChanging(global::System.Int32 value);
		partial void OnpkIdChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.String Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				this.OnNameChanging(value);
				this.ReportPropertyChanging("Name");
				this._Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "Name");
				this.ReportPropertyChanged("Name");
				this.OnNameChanged();
			}
		}
		private global::System.String _Name;
		
		#region Partial Method

		partial void OnNameChanging(global::System.String value);
		partial void OnNameChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.String Extra
		{
			get
			{
				return this._Extra;
			}
			set
			{
				this.OnExtraChanging(value);
				this.ReportPropertyChanging("Extra");
				this._Extra = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "Extra");
				this.ReportPropertyChanged("Extra");
				this.OnExtraChanged();
			}
		}
		private global::System.String _Extra;
		
		#region Partial Method

		partial void OnExtraChanging(global::System.String value);
		partial void OnExtraChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Boolean IsLogin
		{
			get
			{
				return this._IsLogin;
			}
			set
			{
				this.OnIsLoginChanging(value);
				this.ReportPropertyChanging("IsLogin");
				this._IsLogin = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "IsLogin");
				this.ReportPropertyChanged("IsLogin");
				this.OnIsLoginChanged();
			}
		}
		private global::System.Boolean _IsLogin;
		
		#region Partial Method

		partial void OnIsLoginChanging(global::System.Boolean value);
		partial void OnIsLoginChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Boolean IsWithinEvent
		{
			get
			{
				return this._IsWithinEvent;
			}
			set
			{
				this.OnIsWithinEventChanging(value);
				this.ReportPropertyChanging("IsWithinEvent");
				this._IsWithinEvent = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "IsWithinEvent");
				this.ReportPropertyChanged("IsWithinEvent");
				this.OnIsWithinEventChanged();
			}
		}
		private global::System.Boolean _IsWithinEvent;
		
		#region Partial Method

		partial void OnIsWithinEventChanging(global::System.Boolean value);
		partial void OnIsWithinEventChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.Xml.Serialization.SoapIgnoreAttribute()]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblStaffTime_tblStaffTimeLoginOutReason", "tblStaffTime")]
		public global::System.Data.Objects.DataClasses.EntityCollection<global::Ixnerix.DataAccessLayer.tblStaffTime> tblStaffTime
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Ixnerix.DataAccessLayer.tblStaffTime>("IxnerixModel.FK_tblStaffTime_tblStaffTimeLoginOutReason", "tblStaffTime");
			}
			set
			{
				if ((value != null))
				{
					((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Ixnerix.DataAccessLayer.tblStaffTime>("IxnerixModel.FK_tblStaffTime_tblStaffTimeLoginOutReason", "tblStaffTime", value);
				}
			}
		}
	}
	
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblStation")]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[global::System.Serializable()]
	public partial class tblStation : global::System.Data.Objects.DataClasses.EntityObject
	{
		/// <summary>
		/// Create a new tblStation object.
		/// </summary>
		/// <param name="pkId">Initial value of the pkId property.</param>
		/// <param name="name">Initial value of the name property.</param>
		/// <param name="alias">Initial value of the alias property.</param>
		/// <param name="isInternal">Initial value of the isInternal property.</param>
		/// <param name="createDate">Initial value of the CreateDate property.</param>
		/// <param name="modifyDate">Initial value of the ModifyDate property.</param>
		public static tblStation CreatetblStation(global::System.String pkId, global::System.String name, global::System.String alias, global::System.Boolean isInternal, global::System.DateTime createDate, global::System.DateTime modifyDate)
		{
			tblStation tblStation = new tblStation();
			tblStation.pkId = pkId;
			tblStation.name = name;
			tblStation.alias = alias;
			tblStation.isInternal = isInternal;
			tblStation.CreateDate = createDate;
			tblStation.ModifyDate = modifyDate;
			return tblStation;
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.String pkId
		{
			get
			{
				return this._pkId;
			}
			set
			{
				if (this._pkId != value)
				{
					this.OnpkIdChanging(value);
					this.ReportPropertyChanging("pkId");
					this._pkId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "pkId");
					this.ReportPropertyChanged("pkId");
					this.OnpkIdChanged();
				}
			}
		}
		private global::System.String _pkId;
		
		#region Partial Method

		partial void OnpkIdChanging(global::System.String value);
		partial void OnpkIdChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.String name
		{
			get
			{
				return this._name;
			}
			set
			{
				this.onnameChanging(value);
				this.ReportPropertyChanging("name");
				this._name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "name");
				this.ReportPropertyChanged("name");
				this.onnameChanged();
			}
		}
		private global::System.String _name;
		
		#region Partial Method

		partial void onnameChanging(global::System.String value);
		partial void onnameChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.String alias
		{
			get
			{
				return this._alias;
			}
			set
			{
				this.onaliasChanging(value);
				this.ReportPropertyChanging("alias");
				this._alias = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false, "alias");
				this.ReportPropertyChanged("alias");
				this.onaliasChanged();
			}
		}
		private global::System.String _alias;
		
		#region Partial Method

		partial void onaliasChanging(global::System.String value);
		partial void onaliasChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Boolean isInternal
		{
			get
			{
				return this._isInternal;
			}
			set
			{
				this.onisInternalChanging(value);
				this.ReportPropertyChanging("isInternal");
				this._isInternal = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "isInternal");
				this.ReportPropertyChanged("isInternal");
				this.onisInternalChanged();
			}
		}
		private global::System.Boolean _isInternal;
		
		#region Partial Method

		partial void onisInternalChanging(global::System.Boolean value);
		partial void onisInternalChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.DateTime CreateDate
		{
			get
			{
				return this._CreateDate;
			}
			set
			{
				this.OnCreateDateChanging(value);
				this.ReportPropertyChanging("CreateDate");
				this._CreateDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "CreateDate");
				this.ReportPropertyChanged("CreateDate");
				this.OnCreateDateChanged();
			}
		}
		private global::System.DateTime _CreateDate;
		
		#region Partial Method

		partial void OnCreateDateChanging(global::System.DateTime value);
		partial void OnCreateDateChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.DateTime ModifyDate
		{
			get
			{
				return this._ModifyDate;
			}
			set
			{
				this.OnModifyDateChanging(value);
				this.ReportPropertyChanging("ModifyDate");
				this._ModifyDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "ModifyDate");
				this.ReportPropertyChanged("ModifyDate");
				this.OnModifyDateChanged();
			}
		}
		private global::System.DateTime _ModifyDate;
		
		#region Partial Method

		partial void OnModifyDateChanging(global::System.DateTime value);
		partial void OnModifyDateChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.String organizationNumber
		{
			get
			{
				return this._organizationNumber;
			}
			set
			{
				this.OnorganizationNumberChanging(value);
				this.ReportPropertyChanging("organizationNumber");
				this._organizationNumber = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "organizationNumber");
				this.ReportPropertyChanged("organizationNumber");
				this.OnorganizationNumberChanged();
			}
		}
		private global::System.String _organizationNumber;
		
		#region Partial Method

		partial void OnorganizationNumberChanging(global::System.String value);
		partial void OnorganizationNumberChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.String workplaceAddress
		{
			get
			{
				return this._workplaceAddress;
			}
			set
			{
				this.OnworkplaceAddressChanging(value);
				this.ReportPropertyChanging("workplaceAddress");
				this._workplaceAddress = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "workplaceAddress");
				this.ReportPropertyChanged("workplaceAddress");
				this.OnworkplaceAddressChanged();
			}
		}
		private global::System.String _workplaceAddress;
		
		#region Partial Method

		partial void OnworkplaceAddressChanging(global::System.String value);
		partial void OnworkplaceAddressChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.String workplaceZipCode
		{
			get
			{
				return this._workplaceZipCode;
			}
			set
			{
				this.OnworkplaceZipCodeChanging(value);
				this.ReportPropertyChanging("workplaceZipCode");
				this._workplaceZipCode = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "workplaceZipCode");
				this.ReportPropertyChanged("workplaceZipCode");
				this.OnworkplaceZipCodeChanged();
			}
		}
		private global::System.String _workplaceZipCode;
		
		#region Partial Method

		partial void OnworkplaceZipCodeChanging(global::System.String value);
		partial void OnworkplaceZipCodeChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.String workplaceCity
		{
			get
			{
				return this._workplaceCity;
			}
			set
			{
				this.OnworkplaceCityChanging(value);
				this.ReportPropertyChanging("workplaceCity");
				this._workplaceCity = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "workplaceCity");
				this.ReportPropertyChanged("workplaceCity");
				this.OnworkplaceCityChanged();
			}
		}
		private global::System.String _workplaceCity;
		
		#region Partial Method

		partial void OnworkplaceCityChanging(global::System.String value);
		partial void OnworkplaceCityChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.String legalName
		{
			get
			{
				return this._legalName;
			}
			set
			{
				this.OnlegalNameChanging(value);
				this.ReportPropertyChanging("legalName");
				this._legalName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true, "legalName");
				this.ReportPropertyChanged("legalName");
				this.OnlegalNameChanged();
			}
		}
		private global::System.String _legalName;
		
		#region Partial Method

		partial void OnlegalNameChanging(global::System.String value);
		partial void OnlegalNameChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.Xml.Serialization.SoapIgnoreAttribute()]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblStation_tblCompany", "tblCompany")]
		public global::Ixnerix.DataAccessLayer.tblCompany tblCompany
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblStation_tblCompany", "tblCompany").Value;
			}
			set
			{
				((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblStation_tblCompany", "tblCompany").Value = value;
			}
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.ComponentModel.BrowsableAttribute(false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Data.Objects.DataClasses.EntityReference<global::Ixnerix.DataAccessLayer.tblCompany> tblCompanyReference
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblStation_tblCompany", "tblCompany");
			}
			set
			{
				if ((value != null))
				{
					((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Ixnerix.DataAccessLayer.tblCompany>("IxnerixModel.FK_tblStation_tblCompany", "tblCompany", value);
				}
			}
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.Xml.Serialization.SoapIgnoreAttribute()]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblSchema_tblStation", "tblSchema")]
		public global::System.Data.Objects.DataClasses.EntityCollection<global::Ixnerix.DataAccessLayer.tblSchema> tblSchema
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Ixnerix.DataAccessLayer.tblSchema>("IxnerixModel.FK_tblSchema_tblStation", "tblSchema");
			}
			set
			{
				if ((value != null))
				{
					((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Ixnerix.DataAccessLayer.tblSchema>("IxnerixModel.FK_tblSchema_tblStation", "tblSchema", value);
				}
			}
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.Xml.Serialization.SoapIgnoreAttribute()]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblStationUnitMapping_tblStation", "tblStationUnitMapping")]
		public global::System.Data.Objects.DataClasses.EntityCollection<global::Ixnerix.DataAccessLayer.tblStationUnitMapping> tblStationUnitMapping
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Ixnerix.DataAccessLayer.tblStationUnitMapping>("IxnerixModel.FK_tblStationUnitMapping_tblStation", "tblStationUnitMapping");
			}
			set
			{
				if ((value != null))
				{
					((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Ixnerix.DataAccessLayer.tblStationUnitMapping>("IxnerixModel.FK_tblStationUnitMapping_tblStation", "tblStationUnitMapping", value);
				}
			}
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.Xml.Serialization.SoapIgnoreAttribute()]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblStation_tblUnionDeal", "tblUnionDeal")]
		public global::Ixnerix.DataAccessLayer.tblUnionDeal tblUnionDeal
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblUnionDeal>("IxnerixModel.FK_tblStation_tblUnionDeal", "tblUnionDeal").Value;
			}
			set
			{
				((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblUnionDeal>("IxnerixModel.FK_tblStation_tblUnionDeal", "tblUnionDeal").Value = value;
			}
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.ComponentModel.BrowsableAttribute(false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Data.Objects.DataClasses.EntityReference<global::Ixnerix.DataAccessLayer.tblUnionDeal> tblUnionDealReference
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblUnionDeal>("IxnerixModel.FK_tblStation_tblUnionDeal", "tblUnionDeal");
			}
			set
			{
				if ((value != null))
				{
					((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Ixnerix.DataAccessLayer.tblUnionDeal>("IxnerixModel.FK_tblStation_tblUnionDeal", "tblUnionDeal", value);
				}
			}
		}

        public global::System.Nullable<global::System.Int32> FkUnionDealId
        {
            get
            {
                if (this.tblUnionDeal != null)
                {
                    return this.tblUnionDeal.pkId;
                }
                else
                {
                    return this.tblUnionDealReference.EntityKey == null ? null : (global::System.Nullable<int>)this.tblUnionDealReference.EntityKey.EntityKeyValues[0].Value;
                }
            }
        }
	}
	
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="IxnerixModel", Name="tblStationUnitMapping")]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[global::System.Serializable()]
	public partial class tblStationUnitMapping : global::System.Data.Objects.DataClasses.EntityObject
	{
		/// <summary>
		/// Create a new tblStationUnitMapping object.
		/// </summary>
		/// <param name="pkId">Initial value of the pkId property.</param>
		/// <param name="dateStart">Initial value of the DateStart property.</param>
		/// <param name="dateEnd">Initial value of the DateEnd property.</param>
		/// <param name="isActive">Initial value of the IsActive property.</param>
		public static tblStationUnitMapping CreatetblStationUnitMapping(global::System.Int32 pkId, global::System.TimeSpan dateStart, global::System.TimeSpan dateEnd, global::System.Boolean isActive)
		{
			tblStationUnitMapping tblStationUnitMapping = new tblStationUnitMapping();
			tblStationUnitMapping.pkId = pkId;
			tblStationUnitMapping.DateStart = dateStart;
			tblStationUnitMapping.DateEnd = dateEnd;
			tblStationUnitMapping.IsActive = isActive;
			return tblStationUnitMapping;
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Int32 pkId
		{
			get
			{
				return this._pkId;
			}
			set
			{
				if (this._pkId != value)
				{
					this.OnpkIdChanging(value);
					this.ReportPropertyChanging("pkId");
					this._pkId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "pkId");
					this.ReportPropertyChanged("pkId");
					this.OnpkIdChanged();
				}
			}
		}
		private global::System.Int32 _pkId;
		
		#region Partial Method

		partial void OnpkIdChanging(global::System.Int32 value);
		partial void OnpkIdChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.TimeSpan DateStart
		{
			get
			{
				return this._DateStart;
			}
			set
			{
				this.OnDateStartChanging(value);
				this.ReportPropertyChanging("DateStart");
				this._DateStart = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "DateStart");
				this.ReportPropertyChanged("DateStart");
				this.OnDateStartChanged();
			}
		}
		private global::System.TimeSpan _DateStart;
		
		#region Partial Method

		partial void OnDateStartChanging(global::System.TimeSpan value);
		partial void OnDateStartChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.TimeSpan DateEnd
		{
			get
			{
				return this._DateEnd;
			}
			set
			{
				this.OnDateEndChanging(value);
				this.ReportPropertyChanging("DateEnd");
				this._DateEnd = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "DateEnd");
				this.ReportPropertyChanged("DateEnd");
				this.OnDateEndChanged();
			}
		}
		private global::System.TimeSpan _DateEnd;
		
		#region Partial Method

		partial void OnDateEndChanging(global::System.TimeSpan value);
		partial void OnDateEndChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Boolean IsActive
		{
			get
			{
				return this._IsActive;
			}
			set
			{
				this.OnIsActiveChanging(value);
				this.ReportPropertyChanging("IsActive");
				this._IsActive = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, "IsActive");
				this.ReportPropertyChanged("IsActive");
				this.OnIsActiveChanged();
			}
		}
		private global::System.Boolean _IsActive;
		
		#region Partial Method

		partial void OnIsActiveChanging(global::System.Boolean value);
		partial void OnIsActiveChanged();

		#endregion

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.Xml.Serialization.SoapIgnoreAttribute()]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblStationUnitMapping_tblStation", "tblStation")]
		public global::Ixnerix.DataAccessLayer.tblStation tblStation
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblStation>("IxnerixModel.FK_tblStationUnitMapping_tblStation", "tblStation").Value;
			}
			set
			{
				((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblStation>("IxnerixModel.FK_tblStationUnitMapping_tblStation", "tblStation").Value = value;
			}
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.ComponentModel.BrowsableAttribute(false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Data.Objects.DataClasses.EntityReference<global::Ixnerix.DataAccessLayer.tblStation> tblStationReference
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblStation>("IxnerixModel.FK_tblStationUnitMapping_tblStation", "tblStation");
			}
			set
			{
				if ((value != null))
				{
					((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Ixnerix.DataAccessLayer.tblStation>("IxnerixModel.FK_tblStationUnitMapping_tblStation", "tblStation", value);
				}
			}
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		[global::System.Xml.Serialization.SoapIgnoreAttribute()]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("IxnerixModel", "FK_tblStationUnitMapping_tblUnit", "tblUnit")]
		public global::Ixnerix.DataAccessLayer.tblUnit tblUnit
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblUnit>("IxnerixModel.FK_tblStationUnitMapping_tblUnit", "tblUnit").Value;
			}
			set
			{
				((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblUnit>("IxnerixModel.FK_tblStationUnitMapping_tblUnit", "tblUnit").Value = value;
			}
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[global::System.ComponentModel.BrowsableAttribute(false)]
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public global::System.Data.Objects.DataClasses.EntityReference<global::Ixnerix.DataAccessLayer.tblUnit> tblUnitReference
		{
			get
			{
				return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Ixnerix.DataAccessLayer.tblUnit>("IxnerixModel.FK_tblStationUnitMapping_tblUnit", "tblUnit");
			}
			set
			{
				if ((value != null))
				{
					((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Ixnerix.DataAccessLayer.tblUnit>("IxnerixModel.FK_tblStationUnitMapping_tblUnit", "tblUnit", value);
				}
			}
		}

        public global::System.String FkUnitId
        {
            get
            {
                if (this.tblUnit != null)
                {
                    return this.tblUnit.pkId;
                }
                else
                {
                    return (this.tblUnitReference.EntityKey == null? null : tblUnitReference.EntityKey.EntityKeyValues[0].Value.ToString());
                }
            }
            set 
            {
            
            }
        }

        public global::System.String FkStationId
        {
            get
            {
                if (this.tblStation != null)
                {
                    return this.tblStation.pkId;
                }
                else 
                {
                    return (this.tblStationReference.EntityKey == null ? null : this.tblStationReference.EntityKey.EntityKeyValues[0].Value.ToString());
                }
            }
            set
            {

            }
        }
	}
}
#pragma warning restore 1591
