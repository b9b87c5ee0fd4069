#pragma warning disable 1591

namespace GaltarixDLL {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.I_CFile")]
	public class I_CFile : INotifyPropertyChanging, INotifyPropertyChanged {
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _cID;
		
		private decimal? _ParentId;
		
		private string _Name;
		
		private string _SerialNumber;
		
		private string _RefNumber;
		
		private System.Nullable<System.DateTime> _cDate;

		private EntityRef<Document> _Document;
		
		public I_CFile() {
			this._Document = default(EntityRef<Document>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cID", AutoSync=AutoSync.OnInsert, DbType="Decimal(18,0) NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public decimal cID {
			get {
				return this._cID;
			}
			set {
				if ((this._cID != value)) {
					this.SendPropertyChanging();
					this._cID = value;
					this.SendPropertyChanged("cID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentId", DbType="Decimal(18,0)")]
		public decimal? ParentId {
			get {
				return this._ParentId;
			}
			set {
				if ((this._ParentId != value)) {
					if (this._Document.HasLoadedOrAssignedValue) {
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ParentId = value;
					this.SendPropertyChanged("ParentId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(250)")]
		public string Name {
			get {
				return this._Name;
			}
			set {
				if ((this._Name != value)) {
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SerialNumber", DbType="NVarChar(50)")]
		public string SerialNumber {
			get {
				return this._SerialNumber;
			}
			set {
				if ((this._SerialNumber != value)) {
					this.SendPropertyChanging();
					this._SerialNumber = value;
					this.SendPropertyChanged("SerialNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RefNumber", DbType="NVarChar(50)")]
		public string RefNumber {
			get {
				return this._RefNumber;
			}
			set {
				if ((this._RefNumber != value)) {
					this.SendPropertyChanging();
					this._RefNumber = value;
					this.SendPropertyChanged("RefNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="cDate", Storage="_cDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> cDate {
			get {
				return this._cDate;
			}
			set {
				if ((this._cDate != value)) {
					this.SendPropertyChanging();
					this._cDate = value;
					this.SendPropertyChanged("[cDate]");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_CFile", Storage="_Document", ThisKey="ParentId", OtherKey="cID", IsForeignKey=true)]
		public Document Document {
			get {
				return this._Document.Entity;
			}
			set {
				Document previousValue = this._Document.Entity;
				if (((previousValue != value) 
							|| (this._Document.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._Document.Entity = null;
						previousValue.I_CFiles.Remove(this);
					}
					this._Document.Entity = value;
					if ((value != null)) {
						value.I_CFiles.Add(this);
						this._ParentId = value.cID;
					}
					else {
						this._ParentId = default(decimal?);
					}
					this.SendPropertyChanged("Document");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.I_EFile")]
	public class I_EFile : INotifyPropertyChanging, INotifyPropertyChanged {
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _cID;
		
		private decimal? _ParentId;
		
		private string _EmployeeName;
		
		private string _EmployeeNumber;
		
		private string _Department;

		private System.Nullable<System.DateTime> _cDate;

		private EntityRef<Document> _Document;
		
		public I_EFile() {
			this._Document = default(EntityRef<Document>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cID", AutoSync=AutoSync.OnInsert, DbType="Decimal(18,0) NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public decimal cID {
			get {
				return this._cID;
			}
			set {
				if ((this._cID != value)) {
					this.SendPropertyChanging();
					this._cID = value;
					this.SendPropertyChanged("cID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentId", DbType="Decimal(18,0)")]
		public decimal? ParentId {
			get {
				return this._ParentId;
			}
			set {
				if ((this._ParentId != value)) {
					if (this._Document.HasLoadedOrAssignedValue) {
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ParentId = value;
					this.SendPropertyChanged("ParentId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmployeeName", DbType="NVarChar(250)")]
		public string EmployeeName {
			get {
				return this._EmployeeName;
			}
			set {
				if ((this._EmployeeName != value)) {
					this.SendPropertyChanging();
					this._EmployeeName = value;
					this.SendPropertyChanged("EmployeeName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EmployeeNumber", DbType="NVarChar(50)")]
		public string EmployeeNumber {
			get {
				return this._EmployeeNumber;
			}
			set {
				if ((this._EmployeeNumber != value)) {
					this.SendPropertyChanging();
					this._EmployeeNumber = value;
					this.SendPropertyChanged("EmployeeNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Department", DbType="NVarChar(50)")]
		public string Department {
			get {
				return this._Department;
			}
			set {
				if ((this._Department != value)) {
					this.SendPropertyChanging();
					this._Department = value;
					this.SendPropertyChanged("Department");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="cDate", Storage="_cDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> cDate {
			get {
				return this._cDate;
			}
			set {
				if ((this._cDate != value)) {
					this.SendPropertyChanging();
					this._cDate = value;
					this.SendPropertyChanged("[cDate]");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_EFile", Storage="_Document", ThisKey="ParentId", OtherKey="cID", IsForeignKey=true)]
		public Document Document {
			get {
				return this._Document.Entity;
			}
			set {
				Document previousValue = this._Document.Entity;
				if (((previousValue != value) 
							|| (this._Document.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._Document.Entity = null;
						previousValue.I_EFiles.Remove(this);
					}
					this._Document.Entity = value;
					if ((value != null)) {
						value.I_EFiles.Add(this);
						this._ParentId = value.cID;
					}
					else {
						this._ParentId = default(decimal?);
					}
					this.SendPropertyChanged("Document");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.I_GFile")]
	public class I_GFile : INotifyPropertyChanging, INotifyPropertyChanged {
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _cID;
		
		private decimal? _ParentId;
		
		private string _RefNumber;
		
		private string _SerialNumber;
		
		private string _FileNumber;
		
		private System.Nullable<System.DateTime> _cDate;
		
		private EntityRef<Document> _Document;
		
		public I_GFile() {
			this._Document = default(EntityRef<Document>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cID", AutoSync=AutoSync.OnInsert, DbType="Decimal(18,0) NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public decimal cID {
			get {
				return this._cID;
			}
			set {
				if ((this._cID != value)) {
					this.SendPropertyChanging();
					this._cID = value;
					this.SendPropertyChanged("cID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentId", DbType="Decimal(18,0)")]
		public decimal? ParentId {
			get {
				return this._ParentId;
			}
			set {
				if ((this._ParentId != value)) {
					if (this._Document.HasLoadedOrAssignedValue) {
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ParentId = value;
					this.SendPropertyChanged("ParentId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RefNumber", DbType="NVarChar(50)")]
		public string RefNumber {
			get {
				return this._RefNumber;
			}
			set {
				if ((this._RefNumber != value)) {
					this.SendPropertyChanging();
					this._RefNumber = value;
					this.SendPropertyChanged("RefNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SerialNumber", DbType="NVarChar(50)")]
		public string SerialNumber {
			get {
				return this._SerialNumber;
			}
			set {
				if ((this._SerialNumber != value)) {
					this.SendPropertyChanging();
					this._SerialNumber = value;
					this.SendPropertyChanged("SerialNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FileNumber", DbType="NVarChar(50)")]
		public string FileNumber {
			get {
				return this._FileNumber;
			}
			set {
				if ((this._FileNumber != value)) {
					this.SendPropertyChanging();
					this._FileNumber = value;
					this.SendPropertyChanged("FileNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="cDate", Storage="_cDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> cDate {
			get {
				return this._cDate;
			}
			set {
				if ((this._cDate != value)) {
					this.SendPropertyChanging();
					this._cDate = value;
					this.SendPropertyChanged("[cDate]");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_GFile", Storage="_Document", ThisKey="ParentId", OtherKey="cID", IsForeignKey=true)]
		public Document Document {
			get {
				return this._Document.Entity;
			}
			set {
				Document previousValue = this._Document.Entity;
				if (((previousValue != value) 
							|| (this._Document.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._Document.Entity = null;
						previousValue.I_GFiles.Remove(this);
					}
					this._Document.Entity = value;
					if ((value != null)) {
						value.I_GFiles.Add(this);
						this._ParentId = value.cID;
					}
					else {
						this._ParentId = default(decimal?);
					}
					this.SendPropertyChanged("Document");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.I_Inventory")]
	public class I_Inventory : INotifyPropertyChanging, INotifyPropertyChanged {
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _cID;
		
		private decimal? _ParentId;
		
		private string _InventoryType;
		
		private string _OutLet;
		
		private System.Nullable<System.DateTime> _cDate;
		
		private EntityRef<Document> _Document;
		
		public I_Inventory() {
			this._Document = default(EntityRef<Document>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cID", AutoSync=AutoSync.OnInsert, DbType="Decimal(18,0) NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public decimal cID {
			get {
				return this._cID;
			}
			set {
				if ((this._cID != value)) {
					this.SendPropertyChanging();
					this._cID = value;
					this.SendPropertyChanged("cID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentId", DbType="Decimal(18,0)")]
		public decimal? ParentId {
			get {
				return this._ParentId;
			}
			set {
				if ((this._ParentId != value)) {
					if (this._Document.HasLoadedOrAssignedValue) {
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ParentId = value;
					this.SendPropertyChanged("ParentId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InventoryType", DbType="NVarChar(50)")]
		public string InventoryType {
			get {
				return this._InventoryType;
			}
			set {
				if ((this._InventoryType != value)) {
					this.SendPropertyChanging();
					this._InventoryType = value;
					this.SendPropertyChanged("InventoryType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OutLet", DbType="NVarChar(50)")]
		public string OutLet {
			get {
				return this._OutLet;
			}
			set {
				if ((this._OutLet != value)) {
					this.SendPropertyChanging();
					this._OutLet = value;
					this.SendPropertyChanged("OutLet");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="cDate", Storage="_cDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> cDate {
			get {
				return this._cDate;
			}
			set {
				if ((this._cDate != value)) {
					this.SendPropertyChanging();
					this._cDate = value;
					this.SendPropertyChanged("[cDate]");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_Inventory", Storage="_Document", ThisKey="ParentId", OtherKey="cID", IsForeignKey=true)]
		public Document Document {
			get {
				return this._Document.Entity;
			}
			set {
				Document previousValue = this._Document.Entity;
				if (((previousValue != value) 
							|| (this._Document.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._Document.Entity = null;
						previousValue.I_Inventories.Remove(this);
					}
					this._Document.Entity = value;
					if ((value != null)) {
						value.I_Inventories.Add(this);
						this._ParentId = value.cID;
					}
					else {
						this._ParentId = default(decimal?);
					}
					this.SendPropertyChanged("Document");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
