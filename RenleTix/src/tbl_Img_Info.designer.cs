#pragma warning disable 1591

namespace RenleTix
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tbl_Img_Info")]
	public partial class tbl_Img_Info : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _Img_Info_ID;
		
		private string _Batch_No;
		
		private string _Batch_Type;
		
		private string _User_ID;
		
		private string _Batch_Date;
		
		private string _EntryDate;
		
		private string _FolderName;
		
		private System.Nullable<decimal> _Allocated_to;
		
		private string _cRemarks;
		
		private EntitySet<tbl_Img_Info_detail> _tbl_Img_Info_details;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnImg_Info_IDChanging(decimal value);
    partial void OnImg_Info_IDChanged();
    partial void OnBatch_NoChanging(string value);
    partial void OnBatch_NoChanged();
    partial void OnBatch_TypeChanging(string value);
    partial void OnBatch_TypeChanged();
    partial void OnUser_IDChanging(string value);
    partial void OnUser_IDChanged();
    partial void OnBatch_DateChanging(string value);
    partial void OnBatch_DateChanged();
    partial void OnEntryDateChanging(string value);
    partial void OnEntryDateChanged();
    partial void OnFolderNameChanging(string value);
    partial void OnFolderNameChanged();
    partial void OnAllocated_toChanging(System.Nullable<decimal> value);
    partial void OnAllocated_toChanged();
    partial void OncRemarksChanging(string value);
    partial void OncRemarksChanged();
    #endregion
		
		public tbl_Img_Info()
		{
			this._tbl_Img_Info_details = new EntitySet<tbl_Img_Info_detail>(new Action<tbl_Img_Info_detail>(this.attach_tbl_Img_Info_details), new Action<tbl_Img_Info_detail>(this.detach_tbl_Img_Info_details));
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Img_Info_ID", AutoSync=AutoSync.OnInsert, DbType="Decimal(18,0) NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public decimal Img_Info_ID
		{
			get
			{
				return this._Img_Info_ID;
			}
			set
			{
				if ((this._Img_Info_ID != value))
				{
					this.OnImg_Info_IDChanging(value);
					this.SendPropertyChanging();
					this._Img_Info_ID = value;
					this.SendPropertyChanged("Img_Info_ID");
					this.OnImg_Info_IDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Batch_No", DbType="VarChar(50)")]
		public string Batch_No
		{
			get
			{
				return this._Batch_No;
			}
			set
			{
				if ((this._Batch_No != value))
				{
					this.OnBatch_NoChanging(value);
					this.SendPropertyChanging();
					this._Batch_No = value;
					this.SendPropertyChanged("Batch_No");
					this.OnBatch_NoChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Batch_Type", DbType="VarChar(50)")]
		public string Batch_Type
		{
			get
			{
				return this._Batch_Type;
			}
			set
			{
				if ((this._Batch_Type != value))
				{
					this.OnBatch_TypeChanging(value);
					this.SendPropertyChanging();
					this._Batch_Type = value;
					this.SendPropertyChanged("Batch_Type");
					this.OnBatch_TypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_User_ID", DbType="NVarChar(50)")]
		public string User_ID
		{
			get
			{
				return this._User_ID;
			}
			set
			{
				if ((this._User_ID != value))
				{
					this.OnUser_IDChanging(value);
					this.SendPropertyChanging();
					this._User_ID = value;
					this.SendPropertyChanged("User_ID");
					this.OnUser_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Batch_Date", DbType="NVarChar(50)")]
		public string Batch_Date
		{
			get
			{
				return this._Batch_Date;
			}
			set
			{
				if ((this._Batch_Date != value))
				{
					this.OnBatch_DateChanging(value);
					this.SendPropertyChanging();
					this._Batch_Date = value;
					this.SendPropertyChanged("Batch_Date");
					this.OnBatch_DateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EntryDate", DbType="VarChar(50)")]
		public string EntryDate
		{
			get
			{
				return this._EntryDate;
			}
			set
			{
				if ((this._EntryDate != value))
				{
					this.OnEntryDateChanging(value);
					this.SendPropertyChanging();
					this._EntryDate = value;
					this.SendPropertyChanged("EntryDate");
					this.OnEntryDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FolderName", DbType="VarChar(50)")]
		public string FolderName
		{
			get
			{
				return this._FolderName;
			}
			set
			{
				if ((this._FolderName != value))
				{
					this.OnFolderNameChanging(value);
					this.SendPropertyChanging();
					this._FolderName = value;
					this.SendPropertyChanged("FolderName");
					this.OnFolderNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Allocated_to", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> Allocated_to
		{
			get
			{
				return this._Allocated_to;
			}
			set
			{
				if ((this._Allocated_to != value))
				{
					this.OnAllocated_toChanging(value);
					this.SendPropertyChanging();
					this._Allocated_to = value;
					this.SendPropertyChanged("Allocated_to");
					this.OnAllocated_toChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cRemarks", DbType="NVarChar(250)")]
		public string cRemarks
		{
			get
			{
				return this._cRemarks;
			}
			set
			{
				if ((this._cRemarks != value))
				{
					this.OncRemarksChanging(value);
					this.SendPropertyChanging();
					this._cRemarks = value;
					this.SendPropertyChanged("cRemarks");
					this.OncRemarksChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tbl_Img_Info_tbl_Img_Info_detail", Storage="_tbl_Img_Info_details", ThisKey="Img_Info_ID", OtherKey="Img_Info_ID")]
		public EntitySet<tbl_Img_Info_detail> tbl_Img_Info_details
		{
			get
			{
				return this._tbl_Img_Info_details;
			}
			set
			{
				this._tbl_Img_Info_details.Assign(value);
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
		
		private void attach_tbl_Img_Info_details(tbl_Img_Info_detail entity)
		{
			this.SendPropertyChanging();
			entity.tbl_Img_Info = this;
		}
		
		private void detach_tbl_Img_Info_details(tbl_Img_Info_detail entity)
		{
			this.SendPropertyChanging();
			entity.tbl_Img_Info = null;
		}
	}
}
#pragma warning restore 1591
