// Entity classes that the data context (ScanningDataContext) and Document's associations name but no file
// of the first commit holds: written from their uses, in the generated style of the other entities.
// Each I_* table hangs under a Document by ParentId, like I_Approval.
namespace GaltarixDLL {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Maps one row of dbo.I_PJVs for LINQ to SQL. The two change events let a DataContext track
	/// edits, and the Document property keeps ParentId and the parent's I_PJVs collection in step.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.I_PJVs")]
	public class I_PJV : INotifyPropertyChanging, INotifyPropertyChanged {
		
		/// <summary>
		/// A single shared Changing argument with an empty property name serves every property,
		/// because the context only needs to learn that the entity is about to change, not which
		/// member.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private decimal _cID;

		/// <summary>
		/// Foreign key to Document.cID; null means the row has no parent document.
		/// </summary>
		private System.Nullable<decimal> _ParentId;

		private EntityRef<Document> _Document;

		public I_PJV() {
			// default(EntityRef) starts with nothing loaded or assigned, so ParentId can still be
			// set directly until a Document is assigned or loaded through this reference.
			this._Document = default(EntityRef<Document>);
		}

		/// <summary>
		/// The database generates this identity value. AutoSync.OnInsert copies it back after
		/// SubmitChanges inserts the row, so a new entity reads 0 until then.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cID", AutoSync=AutoSync.OnInsert, DbType="Decimal(18,0) NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public decimal cID {
			get {
				return this._cID;
			}
			set {
				// The events fire only on a real change, so assigning the current value again does
				// not mark the entity modified.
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
					// Once a Document is held, the key may change only through Document. This
					// keeps ParentId and the held reference from naming different rows.
					if (this._Document.HasLoadedOrAssignedValue) {
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ParentId = value;
					this.SendPropertyChanged("ParentId");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_PJV", Storage="_Document", ThisKey="ParentId", OtherKey="cID", IsForeignKey=true)]
		public Document Document {
			get {
				return this._Document.Entity;
			}
			set {
				Document previousValue = this._Document.Entity;
				// The second test lets the first assignment through even when it repeats the
				// current value, for example null on a new object, so the reference becomes marked
				// as assigned.
				if (((previousValue != value) 
							|| (this._Document.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						// The reference is cleared before Remove. If removing from the collection
						// sets this Document back to null, the setter then finds nothing to change
						// and does not run again.
						this._Document.Entity = null;
						previousValue.I_PJVs.Remove(this);
					}
					// The new parent is stored before Add, so a callback from Add that assigns
					// this same Document finds it already in place. ParentId is then written to
					// its field, not through its setter, which would now throw.
					this._Document.Entity = value;
					if ((value != null)) {
						value.I_PJVs.Add(this);
						this._ParentId = value.cID;
					}
					else {
						// Clearing the parent leaves ParentId null, so the row is saved without a
						// parent.
						this._ParentId = default(Nullable<decimal>);
					}
					this.SendPropertyChanged("Document");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// This is raised before a field changes, so a context tracking the entity can keep the
		/// original values.
		/// </summary>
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

	/// <summary>
	/// Same mapping as I_PJV, against dbo.I_Reconciliations, through the association
	/// Document_I_Reconciliation and the parent's I_Reconciliations collection.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.I_Reconciliations")]
	public class I_Reconciliation : INotifyPropertyChanging, INotifyPropertyChanged {
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private decimal _cID;

		private System.Nullable<decimal> _ParentId;

		private EntityRef<Document> _Document;

		public I_Reconciliation() {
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

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_Reconciliation", Storage="_Document", ThisKey="ParentId", OtherKey="cID", IsForeignKey=true)]
		public Document Document {
			get {
				return this._Document.Entity;
			}
			set {
				Document previousValue = this._Document.Entity;
				// Example of moving a row from document A to document B: A loses it from
				// I_Reconciliations, B gains it, and ParentId becomes B.cID. One Changing event
				// and one Changed event surround the whole move.
				if (((previousValue != value) 
							|| (this._Document.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._Document.Entity = null;
						previousValue.I_Reconciliations.Remove(this);
					}
					this._Document.Entity = value;
					if ((value != null)) {
						value.I_Reconciliations.Add(this);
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

	/// <summary>
	/// Same mapping as I_PJV, against dbo.I_Contracts and the parent's I_Contracts collection.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.I_Contracts")]
	public class I_Contract : INotifyPropertyChanging, INotifyPropertyChanged {
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private decimal _cID;

		private System.Nullable<decimal> _ParentId;

		private EntityRef<Document> _Document;

		public I_Contract() {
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
				// Example with ParentId 7 and no Document held: setting 9 raises both events and
				// stores 9. Once a Document is assigned, setting 9 throws instead, while setting
				// the current value again does nothing.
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

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_Contract", Storage="_Document", ThisKey="ParentId", OtherKey="cID", IsForeignKey=true)]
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
						previousValue.I_Contracts.Remove(this);
					}
					this._Document.Entity = value;
					if ((value != null)) {
						value.I_Contracts.Add(this);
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

	/// <summary>
	/// Same mapping as I_PJV, against dbo.I_ARInvoices and the parent's I_ARInvoices collection.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.I_ARInvoices")]
	public class I_ARInvoice : INotifyPropertyChanging, INotifyPropertyChanged {
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private decimal _cID;

		private System.Nullable<decimal> _ParentId;

		private EntityRef<Document> _Document;

		public I_ARInvoice() {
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

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Document_I_ARInvoice", Storage="_Document", ThisKey="ParentId", OtherKey="cID", IsForeignKey=true)]
		public Document Document {
			get {
				return this._Document.Entity;
			}
			set {
				Document previousValue = this._Document.Entity;
				// Assigning null to a row under document 7 removes it from that document's
				// I_ARInvoices and sets ParentId to null. Assigning null a second time does
				// nothing, since the reference is now marked as assigned.
				if (((previousValue != value) 
							|| (this._Document.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._Document.Entity = null;
						previousValue.I_ARInvoices.Remove(this);
					}
					this._Document.Entity = value;
					if ((value != null)) {
						value.I_ARInvoices.Add(this);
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

	/// <summary>
	/// The users that UserLog's ActionBy_Id and ActionBy_User name; the context only lists the table.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.MyUsers")]
	public class MyUser : INotifyPropertyChanging, INotifyPropertyChanged {
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private decimal _cID;

		/// <summary>
		/// Only the identity key is mapped, so queries on dbo.MyUsers read just this column. As
		/// with the other entities, it reads 0 until an insert syncs the generated value back.
		/// </summary>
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
