#pragma warning disable 1591

namespace RenleTix
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="SAMBA-KSA")]
	public partial class IxtaLiaDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    #endregion
		
		public IxtaLiaDataContext() : 
				base(global::RenleTix.My.MySettings.Default.JALMEBEXConnectionString, mappingSource)
		{
			OnCreated();
		}
		
		public IxtaLiaDataContext(string connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public IxtaLiaDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public IxtaLiaDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public IxtaLiaDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public System.Data.Linq.Table<tbl_Img_Info> tbl_Img_Infos
		{
			get
			{
				return this.GetTable<tbl_Img_Info>();
			}
		}
		
		public System.Data.Linq.Table<tbl_Img_Info_detail> tbl_Img_Info_details
		{
			get
			{
				return this.GetTable<tbl_Img_Info_detail>();
			}
		}
	}
}
#pragma warning restore 1591
