#pragma warning disable 1591

namespace RenleTix
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tbl_Img_Info_detail")]
	public partial class tbl_Img_Info_detail : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _ID;
		
		private string _Img_Name;
		
		private string _Img_Path;
		
		private string _Is_QC_OK;
		
		private System.Nullable<decimal> _Sub_Type_ID;
		
		private System.Nullable<decimal> _Img_Info_ID;
		
		private string _Img_Notes;
		
		private string _Doc_Number;
		
		private string _iStatus;
		
		private System.Nullable<decimal> _Page_Count;
		
		private System.Nullable<decimal> _Station_Code;
		
		private string _IsExported;
		
		private string _IsProcessed;
		
		private string _IsReleased;
		
		private string _IsValid_Barcode;
		
		private string _Ref1;
		
		private string _Ref2;
		
		private string _Ref3;
		
		private string _Ref4;
		
		private string _cLoc;
		
		private System.Nullable<int> _ReasonID;
		
		private EntityRef<tbl_Img_Info> _tbl_Img_Info;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnIDChanging(decimal value);
    partial void OnIDChanged();
    partial void OnImg_NameChanging(string value);
    partial void OnImg_NameChanged();
    partial void OnImg_PathChanging(string value);
    partial void OnImg_PathChanged();
    partial void OnIs_QC_OKChanging(string value);
    partial void OnIs_QC_OKChanged();
    partial void OnSub_Type_IDChanging(System.Nullable<decimal> value);
    partial void OnSub_Type_IDChanged();
    partial void OnImg_Info_IDChanging(System.Nullable<decimal> value);
    partial void OnImg_Info_IDChanged();
    partial void OnImg_NotesChanging(string value);
    partial void OnImg_NotesChanged();
    partial void OnDoc_NumberChanging(string value);
    partial void OnDoc_NumberChanged();
    partial void OniStatusChanging(string value);
    partial void OniStatusChanged();
    partial void OnPage_CountChanging(System.Nullable<decimal> value);
    partial void OnPage_CountChanged();
    partial void OnStation_CodeChanging(System.Nullable<decimal> value);
    partial void OnStation_CodeChanged();
    partial void OnIsExportedChanging(string value);
    partial void OnIsExportedChanged();
    partial void OnIsProcessedChanging(string value);
    partial void OnIsProcessedChanged();
    partial void OnIsReleasedChanging(string value);
    partial void OnIsReleasedChanged();
    partial void OnIsValid_BarcodeChanging(string value);
    partial void OnIsValid_BarcodeChanged();
    partial void OnRef1Changing(string value);
    partial void OnRef1Changed();
    partial void OnRef2Changing(string value);
    partial void OnRef2Changed();
    partial void OnRef3Changing(string value);
    partial void OnRef3Changed();
    partial void OnRef4Changing(string value);
    partial void OnRef4Changed();
    partial void OncLocChanging(string value);
    partial void OncLocChanged();
    partial void OnReasonIDChanging(System.Nullable<int> value);
    partial void OnReasonIDChanged();
    #endregion
		
		public tbl_Img_Info_detail()
		{
			this._tbl_Img_Info = default(EntityRef<tbl_Img_Info>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Decimal(18,0) NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public decimal ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				if ((this._ID != value))
				{
					this.OnIDChanging(value);
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Img_Name", DbType="VarChar(50)")]
		public string Img_Name
		{
			get
			{
				return this._Img_Name;
			}
			set
			{
				if ((this._Img_Name != value))
				{
					this.OnImg_NameChanging(value);
					this.SendPropertyChanging();
					this._Img_Name = value;
					this.SendPropertyChanged("Img_Name");
					this.OnImg_NameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Img_Path", DbType="VarChar(250)")]
		public string Img_Path
		{
			get
			{
				return this._Img_Path;
			}
			set
			{
				if ((this._Img_Path != value))
				{
					this.OnImg_PathChanging(value);
					this.SendPropertyChanging();
					this._Img_Path = value;
					this.SendPropertyChanged("Img_Path");
					this.OnImg_PathChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Is_QC_OK", DbType="VarChar(50)")]
		public string Is_QC_OK
		{
			get
			{
				return this._Is_QC_OK;
			}
			set
			{
				if ((this._Is_QC_OK != value))
				{
					this.OnIs_QC_OKChanging(value);
					this.SendPropertyChanging();
					this._Is_QC_OK = value;
					this.SendPropertyChanged("Is_QC_OK");
					this.OnIs_QC_OKChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Sub_Type_ID", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> Sub_Type_ID
		{
			get
			{
				return this._Sub_Type_ID;
			}
			set
			{
				if ((this._Sub_Type_ID != value))
				{
					this.OnSub_Type_IDChanging(value);
					this.SendPropertyChanging();
					this._Sub_Type_ID = value;
					this.SendPropertyChanged("Sub_Type_ID");
					this.OnSub_Type_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Img_Info_ID", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> Img_Info_ID
		{
			get
			{
				return this._Img_Info_ID;
			}
			set
			{
				if ((this._Img_Info_ID != value))
				{
					if (this._tbl_Img_Info.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnImg_Info_IDChanging(value);
					this.SendPropertyChanging();
					this._Img_Info_ID = value;
					this.SendPropertyChanged("Img_Info_ID");
					this.OnImg_Info_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Img_Notes", DbType="VarChar(250)")]
		public string Img_Notes
		{
			get
			{
				return this._Img_Notes;
			}
			set
			{
				if ((this._Img_Notes != value))
				{
					this.OnImg_NotesChanging(value);
					this.SendPropertyChanging();
					this._Img_Notes = value;
					this.SendPropertyChanged("Img_Notes");
					this.OnImg_NotesChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Doc_Number", DbType="NVarChar(50)")]
		public string Doc_Number
		{
			get
			{
				return this._Doc_Number;
			}
			set
			{
				if ((this._Doc_Number != value))
				{
					this.OnDoc_NumberChanging(value);
					this.SendPropertyChanging();
					this._Doc_Number = value;
					this.SendPropertyChanged("Doc_Number");
					this.OnDoc_NumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_iStatus", DbType="NVarChar(50)")]
		public string iStatus
		{
			get
			{
				return this._iStatus;
			}
			set
			{
				if ((this._iStatus != value))
				{
					this.OniStatusChanging(value);
					this.SendPropertyChanging();
					this._iStatus = value;
					this.SendPropertyChanged("iStatus");
					this.OniStatusChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Page_Count", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> Page_Count
		{
			get
			{
				return this._Page_Count;
			}
			set
			{
				if ((this._Page_Count != value))
				{
					this.OnPage_CountChanging(value);
					this.SendPropertyChanging();
					this._Page_Count = value;
					this.SendPropertyChanged("Page_Count");
					this.OnPage_CountChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Station_Code", DbType="Decimal(18,0)")]
		public System.Nullable<decimal> Station_Code
		{
			get
			{
				return this._Station_Code;
			}
			set
			{
				if ((this._Station_Code != value))
				{
					this.OnStation_CodeChanging(value);
					this.SendPropertyChanging();
					this._Station_Code = value;
					this.SendPropertyChanged("Station_Code");
					this.OnStation_CodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsExported", DbType="VarChar(50)")]
		public string IsExported
		{
			get
			{
				return this._IsExported;
			}
			set
			{
				if ((this._IsExported != value))
				{
					this.OnIsExportedChanging(value);
					this.SendPropertyChanging();
					this._IsExported = value;
					this.SendPropertyChanged("IsExported");
					this.OnIsExportedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsProcessed", DbType="VarChar(50)")]
		public string IsProcessed
		{
			get
			{
				return this._IsProcessed;
			}
			set
			{
				if ((this._IsProcessed != value))
				{
					this.OnIsProcessedChanging(value);
					this.SendPropertyChanging();
					this._IsProcessed = value;
					this.SendPropertyChanged("IsProcessed");
					this.OnIsProcessedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsReleased", DbType="VarChar(50)")]
		public string IsReleased
		{
			get
			{
				return this._IsReleased;
			}
			set
			{
				if ((this._IsReleased != value))
				{
					this.OnIsReleasedChanging(value);
					this.SendPropertyChanging();
					this._IsReleased = value;
					this.SendPropertyChanged("IsReleased");
					this.OnIsReleasedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsValid_Barcode", DbType="VarChar(50)")]
		public string IsValid_Barcode
		{
			get
			{
				return this._IsValid_Barcode;
			}
			set
			{
				if ((this._IsValid_Barcode != value))
				{
					this.OnIsValid_BarcodeChanging(value);
					this.SendPropertyChanging();
					this._IsValid_Barcode = value;
					this.SendPropertyChanged("IsValid_Barcode");
					this.OnIsValid_BarcodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ref1", DbType="NVarChar(50)")]
		public string Ref1
		{
			get
			{
				return this._Ref1;
			}
			set
			{
				if ((this._Ref1 != value))
				{
					this.OnRef1Changing(value);
					this.SendPropertyChanging();
					this._Ref1 = value;
					this.SendPropertyChanged("Ref1");
					this.OnRef1Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ref2", DbType="NVarChar(50)")]
		public string Ref2
		{
			get
			{
				return this._Ref2;
			}
			set
			{
				if ((this._Ref2 != value))
				{
					this.OnRef2Changing(value);
					this.SendPropertyChanging();
					this._Ref2 = value;
					this.SendPropertyChanged("Ref2");
					this.OnRef2Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ref3", DbType="NVarChar(50)")]
		public string Ref3
		{
			get
			{
				return this._Ref3;
			}
			set
			{
				if ((this._Ref3 != value))
				{
					this.OnRef3Changing(value);
					this.SendPropertyChanging();
					this._Ref3 = value;
					this.SendPropertyChanged("Ref3");
					this.OnRef3Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ref4", DbType="NVarChar(50)")]
		public string Ref4
		{
			get
			{
				return this._Ref4;
			}
			set
			{
				if ((this._Ref4 != value))
				{
					this.OnRef4Changing(value);
					this.SendPropertyChanging();
					this._Ref4 = value;
					this.SendPropertyChanged("Ref4");
					this.OnRef4Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cLoc", DbType="NVarChar(50)")]
		public string cLoc
		{
			get
			{
				return this._cLoc;
			}
			set
			{
				if ((this._cLoc != value))
				{
					this.OncLocChanging(value);
					this.SendPropertyChanging();
					this._cLoc = value;
					this.SendPropertyChanged("cLoc");
					this.OncLocChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReasonID", DbType="Int")]
		public System.Nullable<int> ReasonID
		{
			get
			{
				return this._ReasonID;
			}
			set
			{
				if ((this._ReasonID != value))
				{
					this.OnReasonIDChanging(value);
					this.SendPropertyChanging();
					this._ReasonID = value;
					this.SendPropertyChanged("ReasonID");
					this.OnReasonIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="tbl_Img_Info_tbl_Img_Info_detail", Storage="_tbl_Img_Info", ThisKey="Img_Info_ID", OtherKey="Img_Info_ID", IsForeignKey=true)]
		public tbl_Img_Info tbl_Img_Info
		{
			get
			{
				return this._tbl_Img_Info.Entity;
			}
			set
			{
				tbl_Img_Info previousValue = this._tbl_Img_Info.Entity;
				if (((previousValue != value) 
							|| (this._tbl_Img_Info.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._tbl_Img_Info.Entity = null;
						previousValue.tbl_Img_Info_details.Remove(this);
					}
					this._tbl_Img_Info.Entity = value;
					if ((value != null))
					{
						value.tbl_Img_Info_details.Add(this);
						this._Img_Info_ID = value.Img_Info_ID;
					}
					else
					{
						this._Img_Info_ID = default(Nullable<decimal>);
					}
					this.SendPropertyChanged("tbl_Img_Info");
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
