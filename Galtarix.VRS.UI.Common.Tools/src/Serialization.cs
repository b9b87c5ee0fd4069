/*
 * Wraps XmlSerializer for generic reads and writes. Read parses with DTDs ignored and no external
 * resolver and turns any failure into default(T), while Write lets serializer exceptions reach the
 * caller.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Galtarix.VRS.UI.Common.Tools
{
  public class Serialization
	{
		public static T Read<T>( System.IO.Stream streamXML )
		{
			try
			{
				XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer( typeof( T ) );
				XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
				using (XmlReader reader = XmlReader.Create( streamXML, settings ))
				{
					T ret = ( T )serializer.Deserialize( reader );
					return ret;
				}
			}
			catch( System.Exception )
			{
				// Null for reference types, so a failed read cannot be told apart from a document
				// that deserializes to null.
				return default( T );
			}
		}

		public static void Write<T>( System.IO.Stream output, T anObject )
		{
			XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer( typeof( T ) );
			serializer.Serialize( output, anObject );
		}
  }
}
