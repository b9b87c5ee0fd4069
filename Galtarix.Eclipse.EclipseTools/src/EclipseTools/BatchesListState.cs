using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.Eclipse.EclipseTools
{
	/// <summary>
	/// Stored layout of the batch list; field order in Serialize and Deserialize must stay the
	/// same, and ClassVersion must rise when fields are added.
	/// </summary>
	public class BatchesListState : ISerialize
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		public BatchesListState()
		{
		}

		#region Properties
		/// <summary>
		/// Свойство для получения и установки ширины левой (!если параметр isLeftPanelBatches=0) или правой (!если isLeftPanelBatches=1) панели в ширину по умолчанию.
		/// </summary>
		private int m_Width = System.Convert.ToInt32(Galtarix.Eclipse.EclipseTools.Properties.Resources.LeftPanelsWidth);

		/// <summary>
		/// Replacing the list replaces the whole column layout that is saved; it is written as is,
		/// so assigning null is not guarded against.
		/// </summary>
		public List<BatchesListColumnLayout> ColumnLayouts
		{
			get { return m_ColumnLayouts; }
			set { m_ColumnLayouts = value; }
		}

		/// <summary>
		/// Свойство для получения и установки размера окна.
		/// </summary>
		private Size m_Size;
		public Size Size
		{
			get
			{
				return m_Size;
			}
			set
			{
				m_Size = value;
			}
		}

		/// <summary>
		/// Свойство для получения и установки фокуса на List<Batch> - список пакетов.
		/// </summary>
		private bool m_Focused;
		public bool Focused
		{
			get
			{
				return m_Focused;
			}
			set
			{
				m_Focused = value;
			}
		}

		/// <summary>
		/// Свойство для получения и установки ширины левой (!если параметр isLeftPanelBatches=0) или правой (!если isLeftPanelBatches=1) панели.
		/// </summary>
		public int Width
		{
			get
			{
				return m_Width;
			}
			set
			{
				m_Width = value;
			}
		}

		/// <summary>
		/// Свойство для контроля состояния List<Batch> - список пакетов - свернут ли он (если true, то свернут) или нет (если false, то не свернут).
		/// </summary>
		private bool m_Collapsed;
		public bool Collapsed
		{
			get
			{
				return m_Collapsed;
			}
			set
			{
				m_Collapsed = value;
			}
		}

		/// <summary>
		/// Свойство для получения и установки расстояния от верхнего края окна до списка пакетов, высчитанного по формуле: (расстояние от верхнего края окна до верхнего края строки поиска) + (расстояние от верхнего края строки поиста до верхнего края списка папок)
		/// </summary>
		private int m_SplitterPosition = 422;
		/// <summary>
		/// Defaults to 422 until a saved value is loaded.
		/// </summary>
		public int SplitterPosition
		{
			get
			{
				return m_SplitterPosition;
			}
			set
			{
				m_SplitterPosition = value;
			}
		}
		#endregion Properties

		#region ISerialize Members

		/// <summary>
		/// Версия данного класса. При изменении состава сериализуемых данных должна меняться.
		/// </summary>
		public int ClassVersion
		{
			get
			{
				return 2;
			}
		}

		/// <summary>
		/// Сериализовать данные
		/// </summary>
		/// <param name="serializer">сериализатор</param>
		public virtual void Serialize(Serializer serializer)
		{
			// Размеры
			serializer.Write(@"Size", m_Size);
			// Фокус
			serializer.Write(@"Focused", m_Focused);
			// Ширина левой и правой панелей
			serializer.Write(@"Width", m_Width);
			// Состояние panel
			serializer.Write(@"Collapsed", m_Collapsed);
			// Расстояние от верхнего края окна до списка пакетов, высчитанное по формуле: (расстояние от верхнего края окна до верхнего края строки поиска) + (расстояние от верхнего края строки поиста до верхнего края списка папок)
			serializer.Write(@"SplitterPosition", m_SplitterPosition);
			// Ширины колонок и их порядок дисплеев
			serializer.WriteList(@"ColumnLayouts", m_ColumnLayouts);
		}

		/// <summary>
		/// Десериализовать данные
		/// </summary>
		/// <param name="deserializer">десериализатор</param>
		/// <param name="classVersion">версия данного типа</param>
		public virtual void Deserialize(Deserializer deserializer, int classVersion)
		{
			// Размеры
			m_Size = deserializer.Read<Size>(@"Size");
			// Фокус
			m_Focused = deserializer.Read<bool>(@"Focused");
			// Ширина левой панели
			m_Width = deserializer.Read<int>(@"Width");
			// Состояние panel
			m_Collapsed = deserializer.Read<bool>(@"Collapsed");
			// The position of the splitter between the search tree and the list of batches
			m_SplitterPosition = deserializer.Read<int>(@"SplitterPosition");

			// Version 1 data carries no ColumnLayouts entry, so reading it is skipped for older
			// data; any new field must be read under a new version check in the same way.
			if( classVersion >= 2 )
			{
				// Ширины колонок и их порядок дисплеев
				m_ColumnLayouts = deserializer.ReadList<BatchesListColumnLayout>(@"ColumnLayouts");
			}
			else
			{
				// Older data gets the default eight columns, so the list is never left holding
				// layouts from before the load.
				m_ColumnLayouts = BatchesListColumnLayout.GetColumnLayoutsDefault();
			}
		}
		#endregion

		/// <summary>
		/// Starts with the defaults so a state that is never deserialized still has eight column
		/// layouts rather than null.
		/// </summary>
		protected List<BatchesListColumnLayout> m_ColumnLayouts = BatchesListColumnLayout.GetColumnLayoutsDefault();
	}

	/// <summary>
	/// Width, visible position and sort direction of one batch-list column; a list entry's place
	/// corresponds to a fixed column, while VisibleIndex gives its display order.
	/// </summary>
	public class BatchesListColumnLayout : ISerialize
	{
		protected int m_nVisibleIndex;
		protected int m_nWidth;
		protected SortOrder m_SortOrder;
			
		public BatchesListColumnLayout()
		{
		}

		/// <summary>
		/// Returns a new list on every call, so callers may change it freely; only the State column
		/// starts sorted ascending, in visible order 0 to 7.
		/// </summary>
		public static List<BatchesListColumnLayout> GetColumnLayoutsDefault()
		{
			// Возвратить набор столбцов по умолчанию
			List<BatchesListColumnLayout> layouts = new List<BatchesListColumnLayout>();
			// Throws at call time if the resource text is not a valid integer.
			layouts.Add(new BatchesListColumnLayout(0, System.Convert.ToInt32(Galtarix.Eclipse.EclipseTools.Properties.Resources.BatchesListColumnWidth_6_Batch_State), SortOrder.Ascending));
			layouts.Add(new BatchesListColumnLayout(1, System.Convert.ToInt32(Galtarix.Eclipse.EclipseTools.Properties.Resources.BatchesListColumnWidth_2_Batch_BatchName), SortOrder.None));
			layouts.Add(new BatchesListColumnLayout(2, System.Convert.ToInt32(Galtarix.Eclipse.EclipseTools.Properties.Resources.BatchesListColumnWidth_3_Batch_JobName), SortOrder.None));
			layouts.Add(new BatchesListColumnLayout(3, System.Convert.ToInt32(Galtarix.Eclipse.EclipseTools.Properties.Resources.BatchesListColumnWidth_8_Batch_Owner), SortOrder.None));
			layouts.Add(new BatchesListColumnLayout(4, System.Convert.ToInt32(Galtarix.Eclipse.EclipseTools.Properties.Resources.BatchesListColumnWidth_9_Batch_WorkStation), SortOrder.None));
			layouts.Add(new BatchesListColumnLayout(5, System.Convert.ToInt32(Galtarix.Eclipse.EclipseTools.Properties.Resources.BatchesListColumnWidth_4_Batch_DocumentCount), SortOrder.None));
			layouts.Add(new BatchesListColumnLayout(6, System.Convert.ToInt32(Galtarix.Eclipse.EclipseTools.Properties.Resources.BatchesListColumnWidth_5_Batch_ImageCount), SortOrder.None));
			layouts.Add(new BatchesListColumnLayout(7, System.Convert.ToInt32(Galtarix.Eclipse.EclipseTools.Properties.Resources.BatchesListColumnWidth_7_Batch_Status), SortOrder.None));

			return layouts;
		}

		/// <summary>
		/// Values are stored as given, with no range check on index or width.
		/// </summary>
		public BatchesListColumnLayout(int indexVisible, int columnWidth, SortOrder sortOrder)
		{
			m_nVisibleIndex = indexVisible;
			m_nWidth = columnWidth;
			m_SortOrder = sortOrder;
		}


		#region Public Properties

		public SortOrder SortOrder
		{
			get { return m_SortOrder; }
			set { m_SortOrder = value; }
		}

		public int Width
		{
			get { return m_nWidth; }
			set { m_nWidth = value; }
		}

		public int VisibleIndex
		{
			get { return m_nVisibleIndex; }
			set { m_nVisibleIndex = value; }
		}

		#endregion

		#region ISerialize Members

		/// <summary>
		/// Версия данного класса. При изменении состава сериализуемых данных должна меняться.
		/// </summary>
		public int ClassVersion
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Сериализовать данные
		/// </summary>
		/// <param name="serializer">сериализатор</param>
		public void Serialize(Serializer serializer)
		{
			// нативная ширина
			serializer.Write(@"Width", m_nWidth);
			// нативный порядок отображения
			serializer.Write(@"VisibleIndex", m_nVisibleIndex);
			// сортировка
			serializer.Write(@"SortOrder", m_SortOrder);
		}

		/// <summary>
		/// Десериализовать данные
		/// </summary>
		/// <param name="deserializer">десериализатор</param>
		/// <param name="classVersion">версия данного типа</param>
		public void Deserialize(Deserializer deserializer, int classVersion)
		{
			// нативная ширина
			m_nWidth = deserializer.Read<int>(@"Width");
			// нативный порядок отображения
			m_nVisibleIndex = deserializer.Read<int>(@"VisibleIndex");
			// сортировка
			m_SortOrder = deserializer.Read<SortOrder>(@"SortOrder");
		}

		#endregion
	}
}
