/*
 * Holds the layout state of one viewer panel: its working mode, selected ribbon tab and image
 * viewer, visibility, size, width, splitter position, column widths and sort settings. Serialize
 * and Deserialize move all seventeen fields through string keys. Clone copies the whole state.
 */
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit;
using System;
using System.Drawing;
using Galtarix.VRS.UI.Common.Tools.Properties;

namespace Galtarix.VRS.UI.Common.Tools
{
	public class ViewerState : ISerialize, ICloneable
	{
		/// <summary>
		/// The initial values describe Normal mode showing the batch thumbnail viewer on the home
		/// tab, and they last only until Deserialize overwrites them.
		/// </summary>
		private WorkingMode m_WorkingMode = WorkingMode.Normal;
		private WorkingModeStateID m_WorkingModeStateID = WorkingModeStateID.Current;
		private ViewerID m_ViewerID = ViewerID.BatchThumbnail;
		private RibbonTabID m_SelectedTab = RibbonTabID.tabHome;
		private ImageViewerID m_SelectedImageViewer = ImageViewerID.BatchThumbnail;

		/// <summary>
		/// These default widths are parsed from resource values each time an instance is created.
		/// Convert.ToInt32 throws FormatException if a value is not an integer and yields 0 for
		/// null.
		/// </summary>
		private int m_Width = Convert.ToInt32(Resources.LeftPanelsWidth_1);
		private int m_SplitterPosition = 138;
		private int m_BatchNameColumnWidth = Convert.ToInt32(Resources.LeftPanelsWidth_2_Batch_Name);
		private int m_DocumentCountColumnWidth = Convert.ToInt32(Resources.LeftPanelsWidth_3_Batch_DocumentCount);
		private int m_PageCountColumnWidth = Convert.ToInt32(Resources.LeftPanelsWidth_4_Batch_ImageCount);

		/// <summary>
		/// Collapsed, Focused and Compact start false and the sort column index starts at 0.
		/// Sorting starts ascending.
		/// </summary>
		private bool m_Collapsed;
		private int m_IndexOfColumnSortOrdered;
		private SortOrder m_TypeOfColumnSortOrdered = SortOrder.Ascending;

		/// <summary>
		/// This field has no initializer, so it starts as Size.Empty, 0 by 0.
		/// </summary>
		private Size m_Size;

		private bool m_Visible = true;
		private bool m_Focused;
		private bool m_Compact;

		public WorkingMode WorkingMode
		{
			get { return m_WorkingMode; }
			set { m_WorkingMode = value; }
		}

		public WorkingModeStateID WorkingModeStateID
		{
			get { return m_WorkingModeStateID; }
			set { m_WorkingModeStateID = value; }
		}

		public ViewerID ViewerID
		{
			get { return m_ViewerID; }
			set { m_ViewerID = value; }
		}

		public bool Visible
		{
			get { return m_Visible; }
			set { m_Visible = value; }
		}

		public Size Size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}

		public bool Focused
		{
			get { return m_Focused; }
			set { m_Focused = value; }
		}

		public RibbonTabID SelectedTab
		{
			get { return m_SelectedTab; }
			set { m_SelectedTab = value; }
		}

		public ImageViewerID SelectedImageViewer
		{
			get { return m_SelectedImageViewer; }
			set { m_SelectedImageViewer = value; }
		}

		public bool Compact
		{
			get { return m_Compact; }
			set { m_Compact = value; }
		}

		public int Width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}

		public bool Collapsed
		{
			get { return m_Collapsed; }
			set { m_Collapsed = value; }
		}

		public int SplitterPosition
		{
			get { return m_SplitterPosition; }
			set { m_SplitterPosition = value; }
		}

		public int BatchNameColumnWidth
		{
			get { return m_BatchNameColumnWidth; }
			set { m_BatchNameColumnWidth = value; }
		}

		public int DocumentCountColumnWidth
		{
			get { return m_DocumentCountColumnWidth; }
			set { m_DocumentCountColumnWidth = value; }
		}

		public int PageCountColumnWidth
		{
			get { return m_PageCountColumnWidth; }
			set { m_PageCountColumnWidth = value; }
		}

		public int IndexOfColumnSortOrdered
		{
			get { return m_IndexOfColumnSortOrdered; }
			set { m_IndexOfColumnSortOrdered = value; }
		}

		public SortOrder TypeOfColumnSortOrdered
		{
			get { return m_TypeOfColumnSortOrdered; }
			set { m_TypeOfColumnSortOrdered = value; }
		}

		#region ISerialize members

		/// <summary>
		/// Always reports version 1. Deserialize receives a classVersion but reads the same keys
		/// whatever its value.
		/// </summary>
		public int ClassVersion
		{
			get { return 1; }
		}

		public virtual void Serialize(Serializer serializer)
		{
			// Each key here must match the one Deserialize reads. The selected tab is written
			// under "RibbonTabID" and the selected image viewer under "ViewerMode", not under
			// their property names, so renaming either key breaks reading data written earlier.
			serializer.Write("WorkingMode", m_WorkingMode);
			serializer.Write("WorkingModeStateID", m_WorkingModeStateID);
			serializer.Write("ViewerID", m_ViewerID);
			serializer.Write("Visible", m_Visible);
			serializer.Write("Size", m_Size);
			serializer.Write("Focused", m_Focused);
			serializer.Write("RibbonTabID", m_SelectedTab);
			serializer.Write("ViewerMode", m_SelectedImageViewer);
			serializer.Write("Compact", m_Compact);
			serializer.Write("Width", m_Width);
			serializer.Write("Collapsed", m_Collapsed);
			serializer.Write("SplitterPosition", m_SplitterPosition);
			serializer.Write("BatchNameColumnWidth", m_BatchNameColumnWidth);
			serializer.Write("DocumentCountColumnWidth", m_DocumentCountColumnWidth);
			serializer.Write("PageCountColumnWidth", m_PageCountColumnWidth);
			serializer.Write("IndexOfColumnSortOrdered", m_IndexOfColumnSortOrdered);
			serializer.Write("TypeOfColumnSortOrdered", m_TypeOfColumnSortOrdered);
		}

		public virtual void Deserialize(Deserializer deserializer, int classVersion)
		{
			// Every field is overwritten from the stream, so the initializer defaults only remain
			// for instances that are never deserialized.
			m_WorkingMode = deserializer.Read<WorkingMode>("WorkingMode");
			m_WorkingModeStateID = deserializer.Read<WorkingModeStateID>("WorkingModeStateID");
			m_ViewerID = deserializer.Read<ViewerID>("ViewerID");
			m_Visible = deserializer.Read<bool>("Visible");
			m_Size = deserializer.Read<Size>("Size");
			m_Focused = deserializer.Read<bool>("Focused");
			m_SelectedTab = deserializer.Read<RibbonTabID>("RibbonTabID");
			m_SelectedImageViewer = deserializer.Read<ImageViewerID>("ViewerMode");
			m_Compact = deserializer.Read<bool>("Compact");
			m_Width = deserializer.Read<int>("Width");
			m_Collapsed = deserializer.Read<bool>("Collapsed");
			m_SplitterPosition = deserializer.Read<int>("SplitterPosition");
			m_BatchNameColumnWidth = deserializer.Read<int>("BatchNameColumnWidth");
			m_DocumentCountColumnWidth = deserializer.Read<int>("DocumentCountColumnWidth");
			m_PageCountColumnWidth = deserializer.Read<int>("PageCountColumnWidth");
			m_IndexOfColumnSortOrdered = deserializer.Read<int>("IndexOfColumnSortOrdered");
			m_TypeOfColumnSortOrdered = deserializer.Read<SortOrder>("TypeOfColumnSortOrdered");
		}

		#endregion

		#region ICloneable members

		public object Clone()
		{
			// MemberwiseClone copies every field. All fields declared here are value types, so
			// later changes to the clone leave this instance unchanged.
			return MemberwiseClone();
		}

		#endregion
	}
}
