#pragma warning disable 1591
namespace Ixnerix.MessageSystem
{
	using System;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using Ixnerix.MessageSystem.Properties;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="Ixnerix")]
	public partial class DbMessagesDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		partial void OnCreated();

		public DbMessagesDataContext() : 
				base(global::Ixnerix.MessageSystem.Properties.Settings.Default.IxnerixConnectionString1, mappingSource)
		{
			OnCreated();
		}
		
		public DbMessagesDataContext(string connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public DbMessagesDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public DbMessagesDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public DbMessagesDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}

		public System.Data.Linq.Table<tblMsg> tblMsgs
		{
			get
			{
				return this.GetTable<tblMsg>();
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tblMsg")]
	public partial class tblMsg : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _pkId;
		private string _Subject;
		
		private string _Body;
		
		private string _fkUserIdTo;
		
		private string _fkUserIdFrom;
		
		private System.Nullable<bool> _IsRead;
		
		private System.Nullable<System.DateTime> _SendDate;
		
		private string _requestMapId;

		partial void OnCreated();
		partial void OnpkIdChanging(string value);
		partial void OnpkIdChanged();
		partial void OnSubjectChanging(string value);
		partial void OnSubjectChanged();
		partial void OnBodyChanging(string value);
		partial void OnBodyChanged();
		partial void OnfkUserIdToChanging(string value);
		partial void OnfkUserIdToChanged();
		partial void OnfkUserIdFromChanging(string value);
		partial void OnfkUserIdFromChanged();
		partial void OnIsReadChanging(System.Nullable<bool> value);
		partial void OnIsReadChanged();
		partial void OnSendDateChanging(System.Nullable<System.DateTime> value);
		partial void OnSendDateChanged();
		partial void OnrequestMapIdChanging(string value);
		partial void OnrequestMapIdChanged();
		
		public tblMsg()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pkId", DbType="NVarChar(36) NOT NULL", CanBeNull=false, IsPrimaryKey=true, UpdateCheck=UpdateCheck.Never)]
		public string pkId
		{
			get
			{
				return this._pkId;
			}
			set
			{
				if ((this._pkId != value))
				{
					this.OnpkIdChanging(value);
					this.SendPropertyChanging();
					this._pkId = value;
					this.SendPropertyChanged("pkId");
					this.OnpkIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Subject", DbType="NVarChar(100) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string Subject
		{
			get
			{
				return this._Subject;
			}
			set
			{
				if ((this._Subject != value))
				{
					this.OnSubjectChanging(value);
					this.SendPropertyChanging();
					this._Subject = value;
					this.SendPropertyChanged("Subject");
					this.OnSubjectChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Body", DbType="NVarChar(MAX)", UpdateCheck=UpdateCheck.Never)]
		public string Body
		{
			get
			{
				return this._Body;
			}
			set
			{
				if ((this._Body != value))
				{
					this.OnBodyChanging(value);
					this.SendPropertyChanging();
					this._Body = value;
					this.SendPropertyChanged("Body");
					this.OnBodyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fkUserIdTo", DbType="NVarChar(36) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string fkUserIdTo
		{
			get
			{
				return this._fkUserIdTo;
			}
			set
			{
				if ((this._fkUserIdTo != value))
				{
					this.OnfkUserIdToChanging(value);
					this.SendPropertyChanging();
					this._fkUserIdTo = value;
					this.SendPropertyChanged("fkUserIdTo");
					this.OnfkUserIdToChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fkUserIdFrom", DbType="NVarChar(36) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string fkUserIdFrom
		{
			get
			{
				return this._fkUserIdFrom;
			}
			set
			{
				if ((this._fkUserIdFrom != value))
				{
					this.OnfkUserIdFromChanging(value);
					this.SendPropertyChanging();
					this._fkUserIdFrom = value;
					this.SendPropertyChanged("fkUserIdFrom");
					this.OnfkUserIdFromChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsRead", DbType="Bit", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<bool> IsRead
		{
			get
			{
				return this._IsRead;
			}
			set
			{
				if ((this._IsRead != value))
				{
					this.OnIsReadChanging(value);
					this.SendPropertyChanging();
					this._IsRead = value;
					this.SendPropertyChanged("IsRead");
					this.OnIsReadChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SendDate", DbType="DateTime", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<System.DateTime> SendDate
		{
			get
			{
				return this._SendDate;
			}
			set
			{
				if ((this._SendDate != value))
				{
					this.OnSendDateChanging(value);
					this.SendPropertyChanging();
					this._SendDate = value;
					this.SendPropertyChanged("SendDate");
					this.OnSendDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_requestMapId", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string requestMapId
		{
			get
			{
				return this._requestMapId;
			}
			set
			{
				if ((this._requestMapId != value))
				{
					this.OnrequestMapIdChanging(value);
					this.SendPropertyChanging();
					this._requestMapId = value;
					this.SendPropertyChanged("requestMapId");
					this.OnrequestMapIdChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
