using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Galtarix.Eclipse.Toolkit
{
	/// <summary>
	/// BinaryDeserializer is an implementation of Deserializer which deserialises data using binary encoding. 
	/// </summary>
	public class BinaryDeserializer : Deserializer, IDisposable
	{
		#region Constructor

		/// <summary>
		/// Construct a BinaryDeserializer. 
		/// </summary>
		/// <param name="fileName">String name of the file to be read.</param>
		private BinaryDeserializer(string fileName)
		{
			// FileShare.Read lets other readers open the file while it is being read.
			m_Stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
			m_Reader = new BinaryReader(m_Stream);
		}
		
		/// <summary>
		/// Construct a BinaryDeserializer.
		/// </summary>
		/// <param name="input">Stream input.</param>
		private BinaryDeserializer(Stream input)
		{
			// The deserializer takes over the stream, so disposing it also closes the caller's
			// stream.
			m_Stream = input;
			m_Reader = new BinaryReader(m_Stream);
		}
		
		#endregion
		
		#region IDesposable implementation

		/// <summary>
		/// Disposes of the BinaryDeserializer, closing open streams.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Disposes of the BinaryDeserializer, closing open streams.
		/// </summary>
		/// <param name="bDisposing">Indicates whether method was invoked from the objects
		/// implementation of IDisposable or from destructor.</param>
		protected void Dispose(bool bDisposing)
		{
			if (!m_bDisposed)
			{
				// Closing the reader also closes the stream, so the second Close has no further
				// effect.
				m_Reader.Close();
				m_Stream.Close();
				m_bDisposed = true;
			}
		}
		#endregion

		#region Static constructors
		
		/// <summary>
		/// Read an object of type T from a individual file.
		/// </summary>
		/// <typeparam name="T">Type of object to be deserialized.</typeparam>
		/// <param name="fileName">Name of file to be read.</param>
		/// <param name="keyName">Name of the variable to be read.</param>
		/// <returns>Deserialized object.</returns>
		public static T ReadFile<T>(string fileName, string keyName)
		{
			try
			{
				using (BinaryDeserializer bd = new BinaryDeserializer(fileName))
				{
					return bd.Read<T>(keyName);
				}
			}
			catch (SerializationException)
			{
				// Serialization errors reach the caller. Any other failure, including a missing
				// file, is logged and default(T) is returned, which looks the same as a stored
				// null.
				throw;
			}
			catch (Exception e)
			{
				Deserializer.ExceptionHandler(e, fileName);
				return default(T);
			}
		}
		
		/// <summary>
		/// Read an object from a individual file.
		/// </summary>
		/// <param name="fileName">Name of file to be read.</param>
		/// <param name="keyName">Name of the variable to be read.</param>
		/// <param name="deserializeMethod">User supplied method to deserialize the object.</param>
		public static void ReadFile(string fileName, string keyName, DeserializeMethod deserializeMethod)
		{
			try
			{
				using (BinaryDeserializer bd = new BinaryDeserializer(fileName))
				{
					bd.Read(keyName, deserializeMethod);
				}
			}
			catch (SerializationException)
			{
				throw;
			}
			catch (Exception e)
			{
				Deserializer.ExceptionHandler(e, fileName);
			}
		}

		/// <summary>
		/// Read an object from a stream.
		/// </summary>
		/// <typeparam name="T">Type of object to be deserialized.</typeparam>
		/// <param name="input">Stream to be read.</param>
		/// <param name="keyName">Name of the variable to be read.</param>
		/// <returns>Deserialized object.</returns>
		public static T ReadStream<T>(Stream input, string keyName)
		{
			try
			{
				using (BinaryDeserializer bd = new BinaryDeserializer(input))
				{
					return bd.Read<T>(keyName);
				}
			}
			catch (SerializationException)
			{
				throw;
			}
			catch (Exception e)
			{
				// A stream has no file name to report.
				Deserializer.ExceptionHandler(e, null);
				return default(T);
			}
		}
		#endregion

		#region Deserializer implementation

		/// <summary>
		/// Read a and deserialize an object.
		/// </summary>
		/// <param name="keyName">Name of the variable to be read. The method currently ignores the supplied keyName.</param>
		/// <param name="deserializeMethod">User supplied method to deserialize the object.</param>
		public override void Read(string keyName, DeserializeMethod deserializeMethod)
		{
			// keyName is ignored. Values come back strictly in the order they were written.
			deserializeMethod(this);
		}

		/// <summary>
		/// Read the object and return an object which can be converted into the specified type.
		/// The object returned will contain the data serialized into a file or stream.
		/// </summary>
		/// <param name="keyName">Name of the variable to be read.</param>
		/// <param name="type">Type of the object to be deserialized.</param>
		/// <returns>Deserialized object.</returns>
		public override object Read(string keyName, Type type)
		{
			// Every value begins with a null flag. When it is true nothing else follows, so the
			// reader stays aligned with the next value.
			if (m_Reader.ReadBoolean())	// Value is null
			{
				return null;
			}
			else
			{
				if (Serializer.IsNullableType(type))
				{
					// Nullable types are serialized using the non-nullable underlying type
					type = type.GetGenericArguments()[0];
				}

				if (Serializer.IsISerialize(type))
				{
					// An ISerialize body is preceded by the version it was written with. Data from
					// a higher version than the class reports is refused. Lower versions reach
					// Deserialize so it can branch on them.
					int iVersion = m_Reader.ReadInt32();
					// The type needs a public parameterless constructor.
					ISerialize elem = (ISerialize)Activator.CreateInstance(type);
					if (elem.ClassVersion < iVersion)
					{
						throw new DeserializationVersionMismatchException(this, type.Name, elem.ClassVersion, iVersion);
					}

					elem.Deserialize(this, iVersion);
					return elem;
				}
				else if (type == typeof(string))
				{
					return m_Reader.ReadString();
				}
				else if (type.IsEnum)
				{
					// Enums are stored by member name, so renaming a member makes older data fail
					// to parse.
					return Enum.Parse(type, m_Reader.ReadString());
				}
				else if (type == typeof(int))
				{
					return m_Reader.ReadInt32();
				}
				else if (type == typeof(uint))
				{
					return m_Reader.ReadUInt32();
				}
				else if (type == typeof(long))
				{
					return m_Reader.ReadInt64();
				}
				else if (type == typeof(bool))
				{
					return m_Reader.ReadBoolean();
				}
				else if (type == typeof(float))
				{
					return m_Reader.ReadSingle();
				}
				else if (type == typeof(double))
				{
					return m_Reader.ReadDouble();
				}
				else if (type == typeof(char))
				{
					return m_Reader.ReadChar();
				}
				else if (type == typeof(byte))
				{
					return m_Reader.ReadByte();
				}
				else if (type == typeof(Size))
				{
					// Arguments evaluate left to right, so the stored order is width then height.
					// Rectangle below reads X, Y, Width, Height.
					Size size = new Size(m_Reader.ReadInt32(), m_Reader.ReadInt32());
					return size;
				}
				else if (type == typeof(Point))
				{
					Point point = new Point(m_Reader.ReadInt32(), m_Reader.ReadInt32());
					return point;
				}
				else if (type == typeof(Rectangle))
				{
					Rectangle rectangle = new Rectangle(new Point(m_Reader.ReadInt32(), m_Reader.ReadInt32()),
						new Size(m_Reader.ReadInt32(), m_Reader.ReadInt32()));
					return rectangle;
				}
				else if (type == typeof(Font))
				{
					// Fields must be read in exactly this order. Style and unit are stored as enum
					// names.
					Font font = new Font(m_Reader.ReadString(),	// FontFamily.Name
						m_Reader.ReadSingle(),	// FontFamilySize
						(FontStyle)Enum.Parse(typeof(FontStyle), m_Reader.ReadString()),	// Style
						(GraphicsUnit)Enum.Parse(typeof(GraphicsUnit), m_Reader.ReadString()),	// Units
						m_Reader.ReadByte(),	// GdiCharSet
						m_Reader.ReadBoolean());	// GdiVerticalFont
					return font;
				}
				else if (type == typeof(Guid))
				{
					Guid guid = new Guid(m_Reader.ReadString());
					return guid;
				}
				else if (type == typeof(DateTime))
				{
					// FromBinary restores the DateTime Kind encoded in the 64-bit value.
					return DateTime.FromBinary(m_Reader.ReadInt64());
				}

				throw new ToolkitException(this, Resources.DeserializeObjectTypeNotSupportedException, type.Name);
			}
		}

		/// <summary>
		/// Read a collection of serialized objects.
		/// </summary>
		/// <typeparam name="Collection">Type of the collection.</typeparam>
		/// <typeparam name="T">Type of the Collection members.</typeparam>
		/// <param name="keyName">Name of the variable to be read.</param>
		/// <returns>Deserialized collection.</returns>
		public override Collection ReadCollection<Collection, T>(string keyName)
		{
			if (m_Reader.ReadBoolean())
			{
				return default(Collection);
			}
			else
			{
				// A count of zero or less yields an empty collection.
				int iCount = m_Reader.ReadInt32();
				Collection collection = (Collection)Activator.CreateInstance<Collection>();
				for (int i = 0; i < iCount; i++)
				{
					// Each element carries its own null flag. The key name is ignored, so only
					// position matters.
					collection.Add((T)Read(string.Empty, typeof(T)));
				}
				return collection;
			}
		}

		/// <summary>
		/// Read a Dictionary of serialized objects.
		/// A dictionary is a collection of key-value pairs.
		/// </summary>
		/// <typeparam name="Dictionary">Dictionary type to make the method class independent.</typeparam>
		/// <typeparam name="TKey">Type name for the Dictionary key.</typeparam>
		/// <typeparam name="TValue">Type name for the Dictionary data stored.</typeparam>
		/// <param name="keyName">Name of the variable to be read.</param>
		/// <returns>Deserialized dictionary.</returns>
		public override Dictionary<TKey, TValue> ReadDictionary<Dictionary, TKey, TValue>(string keyName)
		{
			if (m_Reader.ReadBoolean())
			{
				return null;
			}
			else
			{
				Int32 iCount = m_Reader.ReadInt32();
				Dictionary<TKey, TValue> dictionary = (Dictionary<TKey, TValue>)Activator.CreateInstance<Dictionary<TKey, TValue>>();
				for (Int32 i = 0; i < iCount; i++)
				{
					// Each pair is stored as a ListEntry, with its own null flag and version
					// number.
					ListEntry<TKey, TValue> entry = (ListEntry<TKey, TValue>)Read(string.Empty, typeof(ListEntry<TKey, TValue>));
					// Add throws on a duplicate key.
					dictionary.Add(entry.Key, entry.Value);
				}
				return dictionary;
			}
		}

		#endregion

		#region Attribute

		private readonly BinaryReader m_Reader;
		private readonly Stream m_Stream;
		private bool m_bDisposed = false;

		#endregion

	}
}
