/*
 * Maps the DrasaTix database to LINQ to SQL: a DataContext exposes one typed table per entity, and
 * entity classes such as Batch and UserLog map rows of dbo.Batches and dbo.UserLog. A context is
 * built from a connection string or an open connection, and its mapping comes from the Table,
 * Column and Association attributes on the entity classes. Each entity setter raises
 * PropertyChanging before it writes a field and PropertyChanged after it. The DataContext listens
 * to these events to track which objects were modified before it writes them back. Batch also
 * keeps its Documents collection and each Document's Batch reference in step through attach and
 * detach callbacks.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.SqlClient;
using System.Linq.Expressions;
using GaltarixDLL;

namespace GaltarixDLL
{
    /// <summary>
    /// Table classes below are bound to the DrasaTix database by name through their attributes.
    /// </summary>
    [global::System.Data.Linq.Mapping.DatabaseAttribute(Name = "DrasaTix")]
    public class ScanningDataContext : DataContext
    {
        /// <summary>
        /// One attribute-based mapping source is shared by every context built through the first
        /// three constructors, so they all reuse the same mapping model read from the entity
        /// attributes.
        /// </summary>
        private static MappingSource mappingSource = new AttributeMappingSource();

        /// <summary>
        /// Takes the connection string from the application-scoped DrasaTixConnectionString3
        /// setting. That setting has no setter, so a different database is reached through the
        /// config file or the string and connection overloads.
        /// </summary>
        public ScanningDataContext()
            : base(GaltarixDLL.My.MySettings.Default.DrasaTixConnectionString3, mappingSource)
        {
        }

        /// <summary>
        /// Uses the caller's connection string with the shared attribute mapping. This is the way
        /// to reach a database other than the configured one.
        /// </summary>
        public ScanningDataContext(string connection)
            : base(connection, mappingSource)
        {
        }

        /// <summary>
        /// Wraps an existing connection with the shared attribute mapping, so several contexts or
        /// other ADO.NET code can use one connection.
        /// </summary>
        public ScanningDataContext(IDbConnection connection)
            : base(connection, mappingSource)
        {
        }

        /// <summary>
        /// The mappingSource parameter hides the static field here, so the caller's mapping source,
        /// for example an XML mapping, replaces the attribute mapping.
        /// </summary>
        public ScanningDataContext(string connection, MappingSource mappingSource)
            : base(connection, mappingSource)
        {
        }

        public ScanningDataContext(IDbConnection connection, MappingSource mappingSource)
            : base(connection, mappingSource)
        {
        }

        /// <summary>
        /// GetTable returns the context's table object for the entity type, and repeated calls on
        /// one context return the same object. LINQ queries against it become SQL against the
        /// mapped table, and entities added to it are inserted on SubmitChanges.
        /// </summary>
        public Table<Batch> Batches
        {
            get
            {
                return GetTable<Batch>();
            }
        }

        public Table<UserLog> UserLogs
        {
            get
            {
                return GetTable<UserLog>();
            }
        }

        public Table<Document> Documents
        {
            get
            {
                return GetTable<Document>();
            }
        }

        public Table<DocumentType> DocumentTypes
        {
            get
            {
                return GetTable<DocumentType>();
            }
        }

        public Table<I_Approval> I_Approvals
        {
            get
            {
                return GetTable<I_Approval>();
            }
        }

        public Table<I_CFile> I_CFiles
        {
            get
            {
                return GetTable<I_CFile>();
            }
        }

        public Table<I_EFile> I_EFiles
        {
            get
            {
                return GetTable<I_EFile>();
            }
        }

        public Table<I_GFile> I_GFiles
        {
            get
            {
                return GetTable<I_GFile>();
            }
        }

        public Table<I_Inventory> I_Inventories
        {
            get
            {
                return GetTable<I_Inventory>();
            }
        }

        public Table<I_JV_Voucher> I_JV_Vouchers
        {
            get
            {
                return GetTable<I_JV_Voucher>();
            }
        }

        public Table<I_License> I_Licenses
        {
            get
            {
                return GetTable<I_License>();
            }
        }

        public Table<I_MicroCheck> I_MicroChecks
        {
            get
            {
                return GetTable<I_MicroCheck>();
            }
        }

        public Table<I_MiscReport> I_MiscReports
        {
            get
            {
                return GetTable<I_MiscReport>();
            }
        }

        public Table<I_PJV> I_PJVs
        {
            get
            {
                return GetTable<I_PJV>();
            }
        }

        public Table<MyUser> MyUsers
        {
            get
            {
                return GetTable<MyUser>();
            }
        }

        public Table<I_Reconciliation> I_Reconciliations
        {
            get
            {
                return GetTable<I_Reconciliation>();
            }
        }

        public Table<I_Contract> I_Contracts
        {
            get
            {
                return GetTable<I_Contract>();
            }
        }

        public Table<I_ARInvoice> I_ARInvoices
        {
            get
            {
                return GetTable<I_ARInvoice>();
            }
        }
    }

    /// <summary>
    /// Represents one row of dbo.Batches, with a one-to-many link to the documents that belong to
    /// the batch.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.Batches")]
    public class Batch : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// PropertyChanging is raised without a property name, so one shared empty-name args object
        /// is reused instead of allocating one for each change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private decimal _cID;

        private string _BatchName;

        private System.Nullable<System.DateTime> _ExportDate;

        /// <summary>
        /// Holds the batch's child documents. LINQ to SQL can fill it from the association when it
        /// is first read.
        /// </summary>
        private EntitySet<Document> _Documents;

        public Batch()
        {
            // The callbacks run whenever a Document is added to or removed from the set, so the
            // child's Batch reference always follows the collection it sits in.
            this._Documents = new EntitySet<Document>(new Action<Document>(this.attach_Documents), new Action<Document>(this.detach_Documents));
        }

        /// <summary>
        /// IsDbGenerated means the database assigns the identity on insert. AutoSync.OnInsert
        /// copies the new value back into cID after SubmitChanges, and until then a new Batch holds
        /// decimal zero.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_cID", AutoSync = AutoSync.OnInsert, DbType = "Decimal(18,0) NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public decimal cID
        {
            get
            {
                return this._cID;
            }
            set
            {
                // If the value equals the current one, no event is raised, so setting the same
                // value is not recorded as a change.
                if ((this._cID != value))
                {
                    // Changing must come before the write so the change tracker sees the object
                    // while it still holds its old values. Changed follows once the field holds
                    // the new value.
                    this.SendPropertyChanging();
                    this._cID = value;
                    this.SendPropertyChanged("cID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_BatchName", DbType = "NVarChar(50)")]
        public string BatchName
        {
            get
            {
                return this._BatchName;
            }
            set
            {
                if ((this._BatchName != value))
                {
                    this.SendPropertyChanging();
                    this._BatchName = value;
                    this.SendPropertyChanged("BatchName");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ExportDate", DbType = "DateTime")]
        public System.Nullable<System.DateTime> ExportDate
        {
            get
            {
                return this._ExportDate;
            }
            set
            {
                if ((this._ExportDate != value))
                {
                    this.SendPropertyChanging();
                    this._ExportDate = value;
                    this.SendPropertyChanged("ExportDate");
                }
            }
        }

        /// <summary>
        /// Joins Batch.cID to Document.BatchId, so a batch with cID 7 lists the documents whose
        /// BatchId is 7.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "Batch_Document", Storage = "_Documents", ThisKey = "cID", OtherKey = "BatchId")]
        public EntitySet<Document> Documents
        {
            get
            {
                return this._Documents;
            }
            set
            {
                // Assign replaces the contents of the existing set rather than the set object
                // itself, so the field stays non-null and the attach and detach callbacks stay
                // wired.
                this._Documents.Assign(value);
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no listener, for example an entity not attached to a context, nothing is raised.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Unlike the changing event, this one names the property, so binding code can refresh that
        /// one member.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Runs when a document is added to Documents. It raises changing on this batch, then sets
        /// the document's Batch to this batch.
        /// </summary>
        private void attach_Documents(Document entity)
        {
            this.SendPropertyChanging();
            entity.Batch = this;
        }

        /// <summary>
        /// Runs when a document is removed from Documents. It clears the document's Batch so the
        /// child no longer points at this batch.
        /// </summary>
        private void detach_Documents(Document entity)
        {
            this.SendPropertyChanging();
            entity.Batch = null;
        }
    }

    /// <summary>
    /// Represents one row of dbo.UserLog, a flat log record with no associations. Every column
    /// except the identity key is nullable.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.UserLog")]
    public class UserLog : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private decimal _cID;

        private System.Nullable<System.DateTime> _Action_TimeStamp;

        /// <summary>
        /// The != test on a nullable decimal treats two nulls as equal and null against any number
        /// as different. Changing from null to 5 raises both events, while null to null raises
        /// none.
        /// </summary>
        private System.Nullable<decimal> _ActionBy_Id;

        private string _ActionBy_User;

        private string _Action_Type;

        private string _Action_Category;

        private string _cRemarks;

        public UserLog()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_cID", AutoSync = AutoSync.OnInsert, DbType = "Decimal(18,0) NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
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

        /// <summary>
        /// A null timestamp is written as SQL NULL. The setter does not fill in a time itself.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Action_TimeStamp", DbType = "DateTime")]
        public System.Nullable<System.DateTime> Action_TimeStamp
        {
            get
            {
                return this._Action_TimeStamp;
            }
            set
            {
                if ((this._Action_TimeStamp != value))
                {
                    this.SendPropertyChanging();
                    this._Action_TimeStamp = value;
                    this.SendPropertyChanged("Action_TimeStamp");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ActionBy_Id", DbType = "Decimal(18,0)")]
        public System.Nullable<decimal> ActionBy_Id
        {
            get
            {
                return this._ActionBy_Id;
            }
            set
            {
                if ((this._ActionBy_Id != value))
                {
                    this.SendPropertyChanging();
                    this._ActionBy_Id = value;
                    this.SendPropertyChanged("ActionBy_Id");
                }
            }
        }

        /// <summary>
        /// The class does not check string length, so the NVarChar(150) limit is enforced only by
        /// the database when the row is written.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ActionBy_User", DbType = "NVarChar(150)")]
        public string ActionBy_User
        {
            get
            {
                return this._ActionBy_User;
            }
            set
            {
                if ((this._ActionBy_User != value))
                {
                    this.SendPropertyChanging();
                    this._ActionBy_User = value;
                    this.SendPropertyChanged("ActionBy_User");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Action_Type", DbType = "NVarChar(50)")]
        public string Action_Type
        {
            get
            {
                return this._Action_Type;
            }
            set
            {
                if ((this._Action_Type != value))
                {
                    this.SendPropertyChanging();
                    this._Action_Type = value;
                    this.SendPropertyChanged("Action_Type");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Action_Category", DbType = "NVarChar(50)")]
        public string Action_Category
        {
            get
            {
                return this._Action_Category;
            }
            set
            {
                if ((this._Action_Category != value))
                {
                    this.SendPropertyChanging();
                    this._Action_Category = value;
                    this.SendPropertyChanged("Action_Category");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_cRemarks", DbType = "NVarChar(500)")]
        public string cRemarks
        {
            get
            {
                return this._cRemarks;
            }
            set
            {
                // String != compares contents, so assigning an equal string held in a different
                // instance raises no events and is not recorded as a change.
                if ((this._cRemarks != value))
                {
                    this.SendPropertyChanging();
                    this._cRemarks = value;
                    this.SendPropertyChanged("cRemarks");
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
