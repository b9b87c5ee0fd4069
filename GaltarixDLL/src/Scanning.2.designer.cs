namespace GaltarixDLL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.I_JV_Vouchers")]
	public class I_JV_Voucher : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _cID;
		
		private System.Nullable<decimal> _ParentId;
		
		private string _DocumentType;
		
		private string _RefNo;
		
		private string _JournalNo;
		
		private System.Nullable<System.DateTime> _cDate;
		
		private string _System_JVNumber;
		
		private EntityRef<Document> _Document;
		
		public I_JV_Voucher()
		{
			this._Document = default(EntityRef<Document>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cID", AutoSync=AutoSync.OnInsert, DbType="Decimal(18,0) NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public decimal cID
		{
			get
			{
				return this._cID;
			}
			set
			{
				if ((this._cID != value))
				{
					this.SendPropertyChanging();
					this._cID = value;
					this.SendPropertyChanged("cID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentId", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> ParentId
		{
			get
			{
				return this._ParentId;
			}
			set
			{
				if ((this._ParentId != value))
				{
					if (this._Document.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ParentId = value;
					this.SendPropertyChanged("ParentId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DocumentType", DbType="NVarChar(50)")]
		public string DocumentType
		{
			get
			{
				return this._DocumentType;
			}
			set
			{
				if ((this._DocumentType != value))
				{
					this.SendPropertyChanging();
					this._DocumentType = value;
					this.SendPropertyChanged("DocumentType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RefNo", DbType="NVarChar(50)")]
		public string RefNo
		{
			get
			{
				return this._RefNo;
			}
			set
			{
				if ((this._RefNo != value))
				{
					this.SendPropertyChanging();
					this._RefNo = value;
					this.SendPropertyChanged("RefNo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JournalNo", DbType="NVarChar(50)")]
		public string JournalNo
		{
			get
			{
				return this._JournalNo;
			}
			set
			{
				if ((this._JournalNo != value))
				{
					this.SendPropertyChanging();
					this._JournalNo = value;
					this.SendPropertyChanged("JournalNo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="cDate", Storage="_cDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> cDate
		{
			get
			{
				return this._cDate;
			}
			set
			{
				if ((this._cDate != value))
				{
					this.SendPropertyChanging();
					this._cDate = value;
					this.SendPropertyChanged("cDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_System_JVNumber", DbType="NVarChar(50)")]
		public string System_JVNumber
		{
			get
			{
				return this._System_JVNumber;
			}
			set
			{
				if ((this._System_JVNumber != value))
				{
					this.SendPropertyChanging();
					this._System_JVNumber = value;
					this.SendPropertyChanged("System_JVNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_JV_Voucher", Storage="_Document", ThisKey="ParentId", OtherKey="cID", IsForeignKey=true)]
		public Document Document
		{
			get
			{
				return this._Document.Entity;
			}
			set
			{
				Document previousValue = this._Document.Entity;
				if (((previousValue != value) 
							|| (this._Document.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Document.Entity = null;
						previousValue.I_JV_Vouchers.Remove(this);
					}
					this._Document.Entity = value;
					if ((value != null))
					{
						value.I_JV_Vouchers.Add(this);
						this._ParentId = value.cID;
					}
					else
					{
						this._ParentId = default(Nullable<decimal>);
					}
					this.SendPropertyChanged("Document");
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.I_Licenses")]
	public class I_License : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _cID;
		
		private System.Nullable<decimal> _ParentId;
		
		private string _LicenseName;
		
		private string _LicenseNo;
		
		private System.Nullable<System.DateTime> _cDate;
		
		private EntityRef<Document> _Document;
		
		public I_License()
		{
			this._Document = default(EntityRef<Document>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cID", AutoSync=AutoSync.OnInsert, DbType="Decimal(18,0) NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public decimal cID
		{
			get
			{
				return this._cID;
			}
			set
			{
				if ((this._cID != value))
				{
					this.SendPropertyChanging();
					this._cID = value;
					this.SendPropertyChanged("cID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentId", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> ParentId
		{
			get
			{
				return this._ParentId;
			}
			set
			{
				if ((this._ParentId != value))
				{
					if (this._Document.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ParentId = value;
					this.SendPropertyChanged("ParentId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LicenseName", DbType="NVarChar(250)")]
		public string LicenseName
		{
			get
			{
				return this._LicenseName;
			}
			set
			{
				if ((this._LicenseName != value))
				{
					this.SendPropertyChanging();
					this._LicenseName = value;
					this.SendPropertyChanged("LicenseName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LicenseNo", DbType="NVarChar(50)")]
		public string LicenseNo
		{
			get
			{
				return this._LicenseNo;
			}
			set
			{
				if ((this._LicenseNo != value))
				{
					this.SendPropertyChanging();
					this._LicenseNo = value;
					this.SendPropertyChanged("LicenseNo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="cDate", Storage="_cDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> cDate
		{
			get
			{
				return this._cDate;
			}
			set
			{
				if ((this._cDate != value))
				{
					this.SendPropertyChanging();
					this._cDate = value;
					this.SendPropertyChanged("cDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_License", Storage="_Document", ThisKey="ParentId", OtherKey="cID", IsForeignKey=true)]
		public Document Document
		{
			get
			{
				return this._Document.Entity;
			}
			set
			{
				Document previousValue = this._Document.Entity;
				if (((previousValue != value) 
							|| (this._Document.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Document.Entity = null;
						previousValue.I_Licenses.Remove(this);
					}
					this._Document.Entity = value;
					if ((value != null))
					{
						value.I_Licenses.Add(this);
						this._ParentId = value.cID;
					}
					else
					{
						this._ParentId = default(Nullable<decimal>);
					}
					this.SendPropertyChanged("Document");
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.I_MicroChecks")]
	public class I_MicroCheck : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _cID;
		
		private System.Nullable<decimal> _ParentId;
		
		private string _DocumentType;
		
		private System.Nullable<System.DateTime> _cDate;
		
		private string _OutLet;
		
		private string _CheckNo;
		
		private EntityRef<Document> _Document;
		
		public I_MicroCheck()
		{
			this._Document = default(EntityRef<Document>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cID", AutoSync=AutoSync.OnInsert, DbType="Decimal(18,0) NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public decimal cID
		{
			get
			{
				return this._cID;
			}
			set
			{
				if ((this._cID != value))
				{
					this.SendPropertyChanging();
					this._cID = value;
					this.SendPropertyChanged("cID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentId", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> ParentId
		{
			get
			{
				return this._ParentId;
			}
			set
			{
				if ((this._ParentId != value))
				{
					if (this._Document.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ParentId = value;
					this.SendPropertyChanged("ParentId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DocumentType", DbType="NVarChar(50)")]
		public string DocumentType
		{
			get
			{
				return this._DocumentType;
			}
			set
			{
				if ((this._DocumentType != value))
				{
					this.SendPropertyChanging();
					this._DocumentType = value;
					this.SendPropertyChanged("DocumentType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="cDate", Storage="_cDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> cDate
		{
			get
			{
				return this._cDate;
			}
			set
			{
				if ((this._cDate != value))
				{
					this.SendPropertyChanging();
					this._cDate = value;
					this.SendPropertyChanged("cDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OutLet", DbType="NVarChar(50)")]
		public string OutLet
		{
			get
			{
				return this._OutLet;
			}
			set
			{
				if ((this._OutLet != value))
				{
					this.SendPropertyChanging();
					this._OutLet = value;
					this.SendPropertyChanged("OutLet");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CheckNo", DbType="NVarChar(50)")]
		public string CheckNo
		{
			get
			{
				return this._CheckNo;
			}
			set
			{
				if ((this._CheckNo != value))
				{
					this.SendPropertyChanging();
					this._CheckNo = value;
					this.SendPropertyChanged("CheckNo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_MicroCheck", Storage="_Document", ThisKey="ParentId", OtherKey="cID", IsForeignKey=true)]
		public Document Document
		{
			get
			{
				return this._Document.Entity;
			}
			set
			{
				Document previousValue = this._Document.Entity;
				if (((previousValue != value) 
							|| (this._Document.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Document.Entity = null;
						previousValue.I_MicroChecks.Remove(this);
					}
					this._Document.Entity = value;
					if ((value != null))
					{
						value.I_MicroChecks.Add(this);
						this._ParentId = value.cID;
					}
					else
					{
						this._ParentId = default(Nullable<decimal>);
					}
					this.SendPropertyChanged("Document");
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.I_MiscReports")]
	public class I_MiscReport : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _cID;
		
		private System.Nullable<decimal> _ParentID;
		
		private string _DocumentType;
		
		private string _DocumentNumber;
		
		private System.Nullable<System.DateTime> _cDate;
		
		private EntityRef<Document> _Document;
		
		public I_MiscReport()
		{
			this._Document = default(EntityRef<Document>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cID", AutoSync=AutoSync.OnInsert, DbType="Decimal(18,0) NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public decimal cID
		{
			get
			{
				return this._cID;
			}
			set
			{
				if ((this._cID != value))
				{
					this.SendPropertyChanging();
					this._cID = value;
					this.SendPropertyChanged("cID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentID", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> ParentID
		{
			get
			{
				return this._ParentID;
			}
			set
			{
				if ((this._ParentID != value))
				{
					if (this._Document.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ParentID = value;
					this.SendPropertyChanged("ParentID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DocumentType", DbType="NVarChar(50)")]
		public string DocumentType
		{
			get
			{
				return this._DocumentType;
			}
			set
			{
				if ((this._DocumentType != value))
				{
					this.SendPropertyChanging();
					this._DocumentType = value;
					this.SendPropertyChanged("DocumentType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DocumentNumber", DbType="NVarChar(50)")]
		public string DocumentNumber
		{
			get
			{
				return this._DocumentNumber;
			}
			set
			{
				if ((this._DocumentNumber != value))
				{
					this.SendPropertyChanging();
					this._DocumentNumber = value;
					this.SendPropertyChanged("DocumentNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="cDate", Storage="_cDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> cDate
		{
			get
			{
				return this._cDate;
			}
			set
			{
				if ((this._cDate != value))
				{
					this.SendPropertyChanging();
					this._cDate = value;
					this.SendPropertyChanged("cDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_MiscReport", Storage="_Document", ThisKey="ParentID", OtherKey="cID", IsForeignKey=true)]
		public Document Document
		{
			get
			{
				return this._Document.Entity;
			}
			set
			{
				Document previousValue = this._Document.Entity;
				if (((previousValue != value) 
							|| (this._Document.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Document.Entity = null;
						previousValue.I_MiscReports.Remove(this);
					}
					this._Document.Entity = value;
					if ((value != null))
					{
						value.I_MiscReports.Add(this);
						this._ParentID = value.cID;
					}
					else
					{
						this._ParentID = default(Nullable<decimal>);
					}
					this.SendPropertyChanged("Document");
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
