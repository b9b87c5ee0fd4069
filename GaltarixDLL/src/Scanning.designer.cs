namespace GaltarixDLL {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Documents")]
	public class Document : INotifyPropertyChanging, INotifyPropertyChanged {
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private decimal _cID;

		private string _DocName;

		private string _ImagePath;

		private System.Nullable<byte> _DocumentTypeid;

		private System.Nullable<decimal> _BatchId;

		private EntitySet<I_Approval> _I_Approvals;

		private EntitySet<I_CFile> _I_CFiles;

		private EntitySet<I_EFile> _I_EFiles;

		private EntitySet<I_GFile> _I_GFiles;

		private EntitySet<I_Inventory> _I_Inventories;

		private EntitySet<I_JV_Voucher> _I_JV_Vouchers;

		private EntitySet<I_License> _I_Licenses;

		private EntitySet<I_MicroCheck> _I_MicroChecks;

		private EntitySet<I_MiscReport> _I_MiscReports;

		private EntitySet<I_PJV> _I_PJVs;

		private EntitySet<I_Reconciliation> _I_Reconciliations;

		private EntitySet<I_Contract> _I_Contracts;

		private EntitySet<I_ARInvoice> _I_ARInvoices;

		private EntityRef<Batch> _Batch;

		private EntityRef<DocumentType> _DocumentType;

		public Document() {
			this._I_Approvals = new EntitySet<I_Approval>(new Action<I_Approval>(this.attach_I_Approvals), new Action<I_Approval>(this.detach_I_Approvals));
			this._I_CFiles = new EntitySet<I_CFile>(new Action<I_CFile>(this.attach_I_CFiles), new Action<I_CFile>(this.detach_I_CFiles));
			this._I_EFiles = new EntitySet<I_EFile>(new Action<I_EFile>(this.attach_I_EFiles), new Action<I_EFile>(this.detach_I_EFiles));
			this._I_GFiles = new EntitySet<I_GFile>(new Action<I_GFile>(this.attach_I_GFiles), new Action<I_GFile>(this.detach_I_GFiles));
			this._I_Inventories = new EntitySet<I_Inventory>(new Action<I_Inventory>(this.attach_I_Inventories), new Action<I_Inventory>(this.detach_I_Inventories));
			this._I_JV_Vouchers = new EntitySet<I_JV_Voucher>(new Action<I_JV_Voucher>(this.attach_I_JV_Vouchers), new Action<I_JV_Voucher>(this.detach_I_JV_Vouchers));
			this._I_Licenses = new EntitySet<I_License>(new Action<I_License>(this.attach_I_Licenses), new Action<I_License>(this.detach_I_Licenses));
			this._I_MicroChecks = new EntitySet<I_MicroCheck>(new Action<I_MicroCheck>(this.attach_I_MicroChecks), new Action<I_MicroCheck>(this.detach_I_MicroChecks));
			this._I_MiscReports = new EntitySet<I_MiscReport>(new Action<I_MiscReport>(this.attach_I_MiscReports), new Action<I_MiscReport>(this.detach_I_MiscReports));
			this._I_PJVs = new EntitySet<I_PJV>(new Action<I_PJV>(this.attach_I_PJVs), new Action<I_PJV>(this.detach_I_PJVs));
			this._I_Reconciliations = new EntitySet<I_Reconciliation>(new Action<I_Reconciliation>(this.attach_I_Reconciliations), new Action<I_Reconciliation>(this.detach_I_Reconciliations));
			this._I_Contracts = new EntitySet<I_Contract>(new Action<I_Contract>(this.attach_I_Contracts), new Action<I_Contract>(this.detach_I_Contracts));
			this._I_ARInvoices = new EntitySet<I_ARInvoice>(new Action<I_ARInvoice>(this.attach_I_ARInvoices), new Action<I_ARInvoice>(this.detach_I_ARInvoices));
			this._Batch = default(EntityRef<Batch>);
			this._DocumentType = default(EntityRef<DocumentType>);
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DocName", DbType="NVarChar(150)")]
		public string DocName {
			get {
				return this._DocName;
			}
			set {
				if ((this._DocName != value)) {
					this.SendPropertyChanging();
					this._DocName = value;
					this.SendPropertyChanged("DocName");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImagePath", DbType="NVarChar(500)")]
		public string ImagePath {
			get {
				return this._ImagePath;
			}
			set {
				if ((this._ImagePath != value)) {
					this.SendPropertyChanging();
					this._ImagePath = value;
					this.SendPropertyChanged("ImagePath");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DocumentTypeid", DbType="TinyInt")]
		public System.Nullable<byte> DocumentTypeid {
			get {
				return this._DocumentTypeid;
			}
			set {
				if ((this._DocumentTypeid != value)) {
					if (this._DocumentType.HasLoadedOrAssignedValue) {
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DocumentTypeid = value;
					this.SendPropertyChanged("DocumentTypeid");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BatchId", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> BatchId {
			get {
				return this._BatchId;
			}
			set {
				if ((this._BatchId != value)) {
					if (this._Batch.HasLoadedOrAssignedValue) {
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._BatchId = value;
					this.SendPropertyChanged("BatchId");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_Approval", Storage="_I_Approvals", ThisKey="cID", OtherKey="ParentId")]
        public EntitySet<I_Approval> I_Approvals {
			get {
				return this._I_Approvals;
			}
			set {
				this._I_Approvals.Assign(value);
			}
		}
		
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_CFile", Storage="_I_CFiles", ThisKey="cID", OtherKey="ParentId")]
        public EntitySet<I_CFile> I_CFiles {
			get {
				return this._I_CFiles;
			}
			set {
				this._I_CFiles.Assign(value);
			}
		}
		
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_EFile", Storage="_I_EFiles", ThisKey="cID", OtherKey="ParentId")]
        public EntitySet<I_EFile> I_EFiles {
			get {
				return this._I_EFiles;
			}
			set {
				this._I_EFiles.Assign(value);
			}
		}
		
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_GFile", Storage="_I_GFiles", ThisKey="cID", OtherKey="ParentId")]
        public EntitySet<I_GFile> I_GFiles {
			get {
				return this._I_GFiles;
			}
			set {
				this._I_GFiles.Assign(value);
			}
		}
		
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_Inventory", Storage="_I_Inventories", ThisKey="cID", OtherKey="ParentId")]
        public EntitySet<I_Inventory> I_Inventories {
			get {
				return this._I_Inventories;
			}
			set {
				this._I_Inventories.Assign(value);
			}
		}
		
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_JV_Voucher", Storage="_I_JV_Vouchers", ThisKey="cID", OtherKey="ParentId")]
        public EntitySet<I_JV_Voucher> I_JV_Vouchers {
			get {
				return this._I_JV_Vouchers;
			}
			set {
				this._I_JV_Vouchers.Assign(value);
			}
		}
		
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_License", Storage="_I_Licenses", ThisKey="cID", OtherKey="ParentId")]
        public EntitySet<I_License> I_Licenses {
			get {
				return this._I_Licenses;
			}
			set {
				this._I_Licenses.Assign(value);
			}
		}
		
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_MicroCheck", Storage="_I_MicroChecks", ThisKey="cID", OtherKey="ParentId")]
        public EntitySet<I_MicroCheck> I_MicroChecks {
			get {
				return this._I_MicroChecks;
			}
			set {
				this._I_MicroChecks.Assign(value);
			}
		}
		
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_MiscReport", Storage="_I_MiscReports", ThisKey="cID", OtherKey="ParentID")]
        public EntitySet<I_MiscReport> I_MiscReports {
			get {
				return this._I_MiscReports;
			}
			set {
				this._I_MiscReports.Assign(value);
			}
		}
		
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_PJV", Storage="_I_PJVs", ThisKey="cID", OtherKey="ParentId")]
        public EntitySet<I_PJV> I_PJVs {
			get {
				return this._I_PJVs;
			}
			set {
				this._I_PJVs.Assign(value);
			}
		}
		
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_Reconciliation", Storage="_I_Reconciliations", ThisKey="cID", OtherKey="ParentId")]
        public EntitySet<I_Reconciliation> I_Reconciliations {
			get {
				return this._I_Reconciliations;
			}
			set {
				this._I_Reconciliations.Assign(value);
			}
		}
		
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_Contract", Storage="_I_Contracts", ThisKey="cID", OtherKey="ParentId")]
        public EntitySet<I_Contract> I_Contracts {
			get {
				return this._I_Contracts;
			}
			set {
				this._I_Contracts.Assign(value);
			}
		}
		
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_ARInvoice", Storage="_I_ARInvoices", ThisKey="cID", OtherKey="ParentId")]
        public EntitySet<I_ARInvoice> I_ARInvoices {
			get {
				return this._I_ARInvoices;
			}
			set {
				this._I_ARInvoices.Assign(value);
			}
		}
		
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Batch_Document", Storage="_Batch", ThisKey="BatchId", OtherKey="cID", IsForeignKey=true)]
		public Batch Batch {
			get {
				return this._Batch.Entity;
			}
			set {
				Batch previousValue = this._Batch.Entity;
				if (((previousValue != value) 
							|| (this._Batch.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._Batch.Entity = null;
						previousValue.Documents.Remove(this);
					}
					this._Batch.Entity = value;
					if ((value != null)) {
						value.Documents.Add(this);
						this._BatchId = value.cID;
					}
					else {
						this._BatchId = default(Nullable<decimal>);
					}
					this.SendPropertyChanged("Batch");
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="DocumentType_Document", Storage="_DocumentType", ThisKey="DocumentTypeid", OtherKey="DocTypeId", IsForeignKey=true)]
		public DocumentType DocumentType {
			get {
				return this._DocumentType.Entity;
			}
			set {
				DocumentType previousValue = this._DocumentType.Entity;
				if (((previousValue != value) 
							|| (this._DocumentType.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._DocumentType.Entity = null;
						previousValue.Documents.Remove(this);
					}
					this._DocumentType.Entity = value;
					if ((value != null)) {
						value.Documents.Add(this);
						this._DocumentTypeid = value.DocTypeId;
					}
					else {
						this._DocumentTypeid = default(Nullable<byte>);
					}
					this.SendPropertyChanged("DocumentType");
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

		private void attach_I_Approvals(I_Approval entity) {
			this.SendPropertyChanging();
			entity.Document = this;
		}
		
		private void detach_I_Approvals(I_Approval entity) {
			this.SendPropertyChanging();
			entity.Document = null;
		}

        private void attach_I_CFiles(I_CFile entity)
        {
			this.SendPropertyChanging();
			entity.Document = this;
		}
		
		private void detach_I_CFiles(I_CFile entity) {
			this.SendPropertyChanging();
			entity.Document = null;
		}

		private void attach_I_EFiles(I_EFile entity) {
			this.SendPropertyChanging();
			entity.Document = this;
		}
		
		private void detach_I_EFiles(I_EFile entity) {
			this.SendPropertyChanging();
			entity.Document = null;
		}

		private void attach_I_GFiles(I_GFile entity) {
			this.SendPropertyChanging();
			entity.Document = this;
		}
		
		private void detach_I_GFiles(I_GFile entity) {
			this.SendPropertyChanging();
			entity.Document = null;
		}

		private void attach_I_Inventories(I_Inventory entity) {
			this.SendPropertyChanging();
			entity.Document = this;
		}
		
		private void detach_I_Inventories(I_Inventory entity) {
			this.SendPropertyChanging();
			entity.Document = null;
		}

		private void attach_I_JV_Vouchers(I_JV_Voucher entity) {
			this.SendPropertyChanging();
			entity.Document = this;
		}
		
		private void detach_I_JV_Vouchers(I_JV_Voucher entity) {
			this.SendPropertyChanging();
			entity.Document = null;
		}

		private void attach_I_Licenses(I_License entity) {
			this.SendPropertyChanging();
			entity.Document = this;
		}
		
		private void detach_I_Licenses(I_License entity) {
			this.SendPropertyChanging();
			entity.Document = null;
		}

		private void attach_I_MicroChecks(I_MicroCheck entity) {
			this.SendPropertyChanging();
			entity.Document = this;
		}
		
		private void detach_I_MicroChecks(I_MicroCheck entity) {
			this.SendPropertyChanging();
			entity.Document = null;
		}

		private void attach_I_MiscReports(I_MiscReport entity) {
			this.SendPropertyChanging();
			entity.Document = this;
		}
		
		private void detach_I_MiscReports(I_MiscReport entity) {
			this.SendPropertyChanging();
			entity.Document = null;
		}

		private void attach_I_PJVs(I_PJV entity) {
			this.SendPropertyChanging();
			entity.Document = this;
		}
		
		private void detach_I_PJVs(I_PJV entity) {
			this.SendPropertyChanging();
			entity.Document = null;
		}

		private void attach_I_Reconciliations(I_Reconciliation entity) {
			this.SendPropertyChanging();
			entity.Document = this;
		}
		
		private void detach_I_Reconciliations(I_Reconciliation entity) {
			this.SendPropertyChanging();
			entity.Document = null;
		}

		private void attach_I_Contracts(I_Contract entity) {
			this.SendPropertyChanging();
			entity.Document = this;
		}
		
		private void detach_I_Contracts(I_Contract entity) {
			this.SendPropertyChanging();
			entity.Document = null;
		}

		private void attach_I_ARInvoices(I_ARInvoice entity) {
			this.SendPropertyChanging();
			entity.Document = this;
		}
		
		private void detach_I_ARInvoices(I_ARInvoice entity) {
			this.SendPropertyChanging();
			entity.Document = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.DocumentType")]
	public class DocumentType : INotifyPropertyChanging, INotifyPropertyChanged {
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private byte _DocTypeId;

		private string _Doctype;

		private EntitySet<Document> _Documents;

		public DocumentType() {
			this._Documents = new EntitySet<Document>(new Action<Document>(this.attach_Documents), new Action<Document>(this.detach_Documents));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DocTypeId", DbType="TinyInt NOT NULL", IsPrimaryKey=true)]
		public byte DocTypeId {
			get {
				return this._DocTypeId;
			}
			set {
				if ((this._DocTypeId != value)) {
					this.SendPropertyChanging();
					this._DocTypeId = value;
					this.SendPropertyChanged("DocTypeId");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Doctype", DbType="NVarChar(100)")]
		public string Doctype {
			get {
				return this._Doctype;
			}
			set {
				if ((this._Doctype != value)) {
					this.SendPropertyChanging();
					this._Doctype = value;
					this.SendPropertyChanged("Doctype");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="DocumentType_Document", Storage="_Documents", ThisKey="DocTypeId", OtherKey="DocumentTypeid")]
        public EntitySet<Document> Documents {
			get {
				return this._Documents;
			}
			set {
				this._Documents.Assign(value);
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

		private void attach_Documents(Document entity) {
			this.SendPropertyChanging();
			entity.DocumentType = this;
		}
		
		private void detach_Documents(Document entity) {
			this.SendPropertyChanging();
			entity.DocumentType = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.I_Approvals")]
	public class I_Approval : INotifyPropertyChanging, INotifyPropertyChanged {
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private decimal _cID;

		private System.Nullable<decimal> _ParentId;

		private string _DocumentType;

		private string _DocumentNo;

		private System.Nullable<System.DateTime> _cDate;

		private EntityRef<Document> _Document;

		public I_Approval() {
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
		public System.Nullable<decimal> ParentId {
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DocumentType", DbType="NVarChar(50)")]
		public string DocumentType {
			get {
				return this._DocumentType;
			}
			set {
				if ((this._DocumentType != value)) {
					this.SendPropertyChanging();
					this._DocumentType = value;
					this.SendPropertyChanged("DocumentType");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DocumentNo", DbType="NVarChar(50)")]
		public string DocumentNo {
			get {
				return this._DocumentNo;
			}
			set {
				if ((this._DocumentNo != value)) {
					this.SendPropertyChanging();
					this._DocumentNo = value;
					this.SendPropertyChanged("DocumentNo");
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
					this.SendPropertyChanged("cDate");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_Approval", Storage="_Document", ThisKey="ParentId", OtherKey="cID", IsForeignKey=true)]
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
						previousValue.I_Approvals.Remove(this);
					}
					this._Document.Entity = value;
					if ((value != null)) {
						value.I_Approvals.Add(this);
						this._ParentId = value.cID;
					}
					else {
						this._ParentId = default(Nullable<decimal>);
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
