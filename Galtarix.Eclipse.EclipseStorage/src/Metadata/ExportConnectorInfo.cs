/*
 * Describes one export connector: its script id, names, release and setup module identities and
 * versions, capability flags, substitution strings, and per-culture texts in Languages. Instances
 * are stored as text under the root "ExportConnectorInfo" through Stream and Load, and collected
 * in ExportConnectors. LocalizedName picks the UI-culture name once and caches it. Equals
 * identifies a connector by name and its two ProgIDs, EqualsExt adds version equality, and
 * ValidVersionExt compares dotted major.minor versions through CheckVersion.
 */
namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
   using System;
   using System.Collections.Generic;
   using System.Globalization;
   using System.IO;
   using System.Threading;

   using Galtarix.Eclipse.Toolkit;

   public class ExportConnectorInfo : ISerialize, IEquatable<ExportConnectorInfo>
   {
      /// <summary>
      /// Cache behind LocalizedName; empty means not yet computed.
      /// </summary>
      private string _locName = string.Empty;

      public ExportConnectorInfo()
      {
      }

      public Guid ScriptId { get; set; }
      public string Name { get; set; }
      public string DisplayName { get; set; }
      public string ReleaseModule { get; set; }
      public string ReleaseProgID { get; set; }
      public string ReleaseVersion { get; set; }
      public string SetupModule { get; set; }
      public string SetupProgID { get; set; }
      public string SetupVersion { get; set; }
      public bool RemainLoaded { get; set; }
      public bool SupportsGaltarixPDF { get; set; }
      public bool SupportsNonImageFiles { get; set; }
      public bool SupportsOriginalFileName { get; set; }
      public bool SupportsMultipleInstances { get; set; }
      public string DataSubstitution { get; set; }
      public string PathSubstitution { get; set; }
      public Dictionary<string, ExportConnectorLanguageInfo> Languages { get; set; }

      /// <summary>
      /// Validity needs only both module names to be non-empty; ProgIDs, versions and names are not
      /// checked.
      /// </summary>
      public bool IsValid
      {
         get
         {
            return (!string.IsNullOrEmpty(SetupModule) && !string.IsNullOrEmpty(ReleaseModule));
         }
      }

      public string LocalizedName
      {
         get
         {
            lock (_locName)
            {
               // The name is cached until it is empty again, so changes to DisplayName, Name,
               // Languages or the UI culture after the first successful call are not reflected. If
               // the chosen name is null or empty, the lookup runs again on the next call.
               if (string.IsNullOrEmpty(_locName))
               {
                  // Start with DisplayName, or Name when DisplayName is empty, as the result used
                  // when no language entry matches.
                  _locName = string.IsNullOrEmpty(DisplayName) ? Name : DisplayName;
                  CultureInfo current = Thread.CurrentThread.CurrentUICulture;
                  if (Languages != null)
                  {
                     foreach (ExportConnectorLanguageInfo value in Languages.Values)
                     {
                        try
                        {
                           // A CultureInfoName that the CultureInfo constructor rejects makes it
                           // throw, and the empty catch below skips that entry.
                           CultureInfo culture = new CultureInfo(value.CultureInfoName);
                           // Matches the exact culture or its parent. With UI culture fr-CA, an
                           // entry named fr-CA or fr matches, and the loop stops at the first
                           // match.
                           if (culture.Equals(current) || culture.Equals(current.Parent))
                           {
                              // Within a matching entry, Name is preferred and DisplayName is the
                              // fallback, the reverse of the choice made above.
                              _locName = string.IsNullOrEmpty(value.Name) ? value.DisplayName : value.Name;
                              break;
                           }
                        }
                        catch
                        {
                        }
                     }
                  }
               }

            }


            return _locName;
         }
      }

      #region ISerializable Interface Members

      public int ClassVersion
      {
         get { return 1; }
      }

      public void Serialize(Serializer serializer)
      {
         serializer.Write("ScriptId", ScriptId);
         serializer.Write("Name", Name);
         serializer.Write("DisplayName", DisplayName);
         serializer.Write("ReleaseModule", ReleaseModule);
         serializer.Write("ReleaseProgID", ReleaseProgID);
         serializer.Write("ReleaseVersion", ReleaseVersion);
         serializer.Write("SetupModule", SetupModule);
         serializer.Write("SetupProgID", SetupProgID);
         serializer.Write("SetupVersion", SetupVersion);
         serializer.Write("RemainLoaded", RemainLoaded);
         serializer.Write("SupportsGaltarixPDF", SupportsGaltarixPDF);
         serializer.Write("SupportsNonImageFiles", SupportsNonImageFiles);
         serializer.Write("SupportsOriginalFileName", SupportsOriginalFileName);
         serializer.Write("SupportsMultipleInstances", SupportsMultipleInstances);
         serializer.Write("DataSubstitution", DataSubstitution);
         serializer.Write("PathSubstitution", PathSubstitution);
         serializer.WriteDictionary<Dictionary<string, ExportConnectorLanguageInfo>, string, ExportConnectorLanguageInfo>("Languages", Languages);
      }

      public void Deserialize(Deserializer deserializer, int classVersion)
      {
         ScriptId = deserializer.Read<Guid>("ScriptId");
         Name = deserializer.Read<string>("Name");
         DisplayName = deserializer.Read<string>("DisplayName");
         ReleaseModule = deserializer.Read<string>("ReleaseModule");
         ReleaseProgID = deserializer.Read<string>("ReleaseProgID");
         ReleaseVersion = deserializer.Read<string>("ReleaseVersion");
         SetupModule = deserializer.Read<string>("SetupModule");
         SetupProgID = deserializer.Read<string>("SetupProgID");
         SetupVersion = deserializer.Read<string>("SetupVersion");
         RemainLoaded = deserializer.Read<bool>("RemainLoaded");
         SupportsGaltarixPDF = deserializer.Read<bool>("SupportsGaltarixPDF");
         SupportsNonImageFiles = deserializer.Read<bool>("SupportsNonImageFiles");
         SupportsOriginalFileName = deserializer.Read<bool>("SupportsOriginalFileName");
         SupportsMultipleInstances = deserializer.Read<bool>("SupportsMultipleInstances");
         DataSubstitution = deserializer.Read<string>("DataSubstitution");
         PathSubstitution = deserializer.Read<string>("PathSubstitution");
         Languages = deserializer.ReadDictionary<Dictionary<string, ExportConnectorLanguageInfo>, string, ExportConnectorLanguageInfo>("Languages");
      }

      #endregion


      #region Operations

      public Stream Stream
      {
         get { return TextSerializer.WriteStream("ExportConnectorInfo", this); }
      }

      public static ExportConnectorInfo Load(Stream stream)
      {
         return TextDeserializer.ReadStream<ExportConnectorInfo>(stream, "ExportConnectorInfo", false);
      }

      #endregion Operations

      #region IEquatable<ExportConnectorInfo> Members
      /// <summary>
      /// Case-insensitive, invariant-culture match on Name, ReleaseProgID and SetupProgID; versions
      /// are ignored. Those three properties of this instance, and other itself, must be non-null
      /// because methods are called on them.
      /// </summary>
      public bool Equals(ExportConnectorInfo other)
      {
         return (
               Name.Equals(other.Name, StringComparison.InvariantCultureIgnoreCase) &&
               ReleaseProgID.Equals(other.ReleaseProgID, StringComparison.InvariantCultureIgnoreCase) &&
               SetupProgID.Equals(other.SetupProgID, StringComparison.InvariantCultureIgnoreCase)
            );
      }
      /// <summary>
      /// Adds version equality on top of Equals, but only for versions this instance has. For
      /// example, "1.0" here against an empty version in other gives false, while an empty version
      /// here against "1.0" gives true.
      /// </summary>
      public bool EqualsExt(ExportConnectorInfo other)
      {
         bool retVal = Equals(other);
         if(retVal && !string.IsNullOrEmpty(ReleaseVersion))
         {
            retVal = ReleaseVersion.Equals(other.ReleaseVersion, StringComparison.InvariantCultureIgnoreCase);
         }
         if(retVal && !string.IsNullOrEmpty(SetupVersion))
         {
            retVal = SetupVersion.Equals(other.SetupVersion, StringComparison.InvariantCultureIgnoreCase);
         }
         return retVal;
      }

      /// <summary>
      ///   Replace ExportConnectorInfo if its version equal or bigger.
      /// </summary>
      /// <param name = "other">ExportConnectorInfo</param>
      /// <returns>Replace ExportConnectorInfo if its version equal or bigger.</returns>
      public bool ValidVersionExt(ExportConnectorInfo other)
      {
         int checkValue = -1;
         // checkValue starts at -1 and changes only when Equals holds and ReleaseVersion is
         // non-empty. For example, with matching identities, other.ReleaseVersion "2.3" and this
         // "2.5", CheckVersion returns 1 and the setup comparison runs.
         bool retVal = Equals(other);
         if(retVal && !string.IsNullOrEmpty(ReleaseVersion))
         {
            try
            {
               checkValue = CheckVersion(other.ReleaseVersion, ReleaseVersion);
            }
            catch (Exception ex)
            {
               throw ex;
            }
         }
         // When the setup branch is reached, the result of the setup comparison decides the return
         // value.
         if(checkValue >= 0 && !string.IsNullOrEmpty(SetupVersion))
         {
            try
            {
               checkValue = CheckVersion(other.SetupVersion, SetupVersion);
            }
            catch (Exception)
            {
               throw;
            }
            return checkValue >= 0;
         }
         return false;
      }

      /// <summary>
      /// Compares only the first two dot-separated parts as 16-bit integers, the first argument
      /// being the registered version and the second the registering one. It returns 1 when the
      /// registering version is higher, 0 when equal and -1 when lower. For example, "3.9" against
      /// "3.10" gives minors 9 and 10 and so returns 1, where a string comparison would order them
      /// the other way. "1.2.7" against "1.2.1" gives 0 because the third part is ignored.
      /// </summary>
      private int CheckVersion(string registeredVersion, string registeringVersion)
      {
         string[] arrOld = registeredVersion.Split('.');
         string[] arrNew = registeringVersion.Split('.');
         // A part that is not a number throws FormatException, and one outside the Int16 range
         // throws OverflowException. A version with no dot throws IndexOutOfRangeException at the
         // minor read, and ValidVersionExt lets these exceptions propagate.
         int registeredMajor = Convert.ToInt16(arrOld[0]);
         int registeringMajor = Convert.ToInt16(arrNew[0]);
         int registeredMinor = Convert.ToInt16(arrOld[1]);
         int registeringMinor = Convert.ToInt16(arrNew[1]);
         //Check major
         if(registeredMajor == registeringMajor)
         {
            if(registeredMinor == registeringMinor)
            {
               return 0;
            }
            else if(registeringMinor > registeredMinor)
            {
               return 1;
            }
            else
            {
               return -1;
            }
         }
         else
         {
            if (registeringMajor > registeredMajor)
            {
               return 1;
            }
            else
            {
               return -1;
            }
         }

      }
      #endregion

   }
}
