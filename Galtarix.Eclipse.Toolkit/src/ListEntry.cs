namespace Galtarix.Eclipse.Toolkit
{
	/// <summary>
	/// Wrapper for a Key-Value pair, so it can be serialized by the ISerialize object.
	/// </summary>
	/// <typeparam name="TKeyEntry">Key type.</typeparam>
	/// <typeparam name="TValueEntry">Value type.</typeparam>
	public class ListEntry<TKeyEntry, TValueEntry> : ISerialize
	{
		/// <summary>
		/// Key of the Key-Value pair.
		/// </summary>
		public TKeyEntry Key;
		/// <summary>
		/// Value of the Key-Value pair.
		/// </summary>
		public TValueEntry Value;

		/// <summary>
		/// Default constructor for an Entry.
		/// </summary>
		public ListEntry()
		{
		}

		/// <summary>
		/// Constructor for an entry, initialized with a KeyValue pair.
		/// </summary>
		/// <param name="key">Key of the pair.</param>
		/// <param name="value">Value of the pair.</param>
		public ListEntry(TKeyEntry key, TValueEntry value)
		{
			Key = key;
			Value = value;
		}

		#region ISerialize Members

		/// <summary>
		/// Internal, the current class serializer version.
		/// </summary>
		public int ClassVersion
		{
			// Raising this still lets older data load, with its version passed to Deserialize.
			// Data written with a higher number is refused.
			get { return 1; }
		}

		/// <summary>
		/// Serialize itself.
		/// </summary>
		/// <param name="serializer">The Serializer.</param>
		public void Serialize(Serializer serializer)
		{
			// Key must be written before Value, because Deserialize reads them back in this order.
			serializer.Write("Key", Key);
			serializer.Write("Value", Value);
		}

		/// <summary>
		/// Deserialize itself.
		/// </summary>
		/// <param name="deserializer">The Deserializer.</param>
		/// <param name="classVersion">classVersion of the object being deserialized.</param>
		public void Deserialize(Deserializer deserializer, int classVersion)
		{
			// The binary reader ignores the names, so this order must match Serialize.
			Key = deserializer.Read<TKeyEntry>("Key");
			Value = deserializer.Read<TValueEntry>("Value");
		}

		#endregion
	}
}
