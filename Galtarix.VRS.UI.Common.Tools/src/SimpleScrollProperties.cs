namespace Galtarix.VRS.UI.Common.Tools
{
	/// <summary>
	/// Range, position and steps of a viewer's scroll bar.
	/// </summary>
	public class SimpleScrollProperties
	{
		public int Minimum { get; set; }

		public int Maximum { get; set; }

		public int Value { get; set; }

		public int SmallChange { get; set; }

		public int LargeChange { get; set; }
	}
}
