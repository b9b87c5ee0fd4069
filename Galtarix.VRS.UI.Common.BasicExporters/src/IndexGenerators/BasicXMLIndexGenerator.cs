using System;
using System.Collections.Generic;
using System.IO;
using Galtarix.Eclipse.Base;
using Galtarix.VRS.UI.Common.BasicExporters.Settings;
using Galtarix.VRS.UI.Common.BasicExporters.UI;
using Galtarix.VRS.UI.Common.Tools;

using GenInterface = Galtarix.Eclipse.Base;

namespace Galtarix.VRS.UI.Common.BasicExporters.IndexGenerators
{
	/// <summary>
	/// Generates specially formated XML file that describes document batch and its documents.
	/// </summary>
	public class BasicXMLIndexGenerator : IBatchIndexGenerator, IExporter, IDocumentIndexGenerator
	{
		#region Instance Constants and Variables

		private Settings.BasicIndexGeneratorSettings m_Settings =
			new Settings.BasicIndexGeneratorSettings();

		#endregion

		#region IExporter Support

		/// <summary>
		/// Unique identifier of the index generator
		/// </summary>
		static readonly Guid m_Id = new Guid("{E1C516E4-FBD6-4b55-89D9-1C3CC06C2030}");

		/// <summary>
		/// Unique identifier of the index generator
		/// </summary>
		public Guid Id
		{
			get => m_Id;
		}

		/// <summary>
		/// Display name of an index generator
		/// </summary>
		public string Name
		{
			get =>
				   Properties.Resources.Name_XML;
		}

		/// <summary>
		/// Full length description of the index generator
		/// </summary>
		public string Description
		{
			get =>
				   Properties.Resources.Description_XML;
		}

		/// <summary>
		/// Index generator's file name extension without leading dot
		/// </summary>
		public string DefaultExtension
		{
			get =>
				   Properties.Resources.DefaultExtension_XML;
		}

		/// <summary>
		/// Serializes index generator's settings to a stream
		/// </summary>
		/// <param name="output">Destination stream</param>
		public void SerializeSettings(Stream output)
		{
			Serialization.Write(output, m_Settings);
		}

		/// <summary>
		/// Deserializes index generator's settings from a stream
		/// </summary>
		/// <param name="input">Source stream</param>
		public void DeserializeSettings(Stream input)
		{
			try
			{
				// A null result from deserialization and any read failure both fall back to
				// default settings, so the generator always holds a usable settings instance.
				m_Settings = Serialization.Read<Settings.BasicIndexGeneratorSettings>(input) ??
							 new Settings.BasicIndexGeneratorSettings();
			}
			catch
			{
				m_Settings = new Settings.BasicIndexGeneratorSettings();
			}
		}

		/// <summary>
		/// Setup index generator settings from a dictionary.
		/// </summary>
		/// <param name="releaseData">Input data.</param>
		public void Setup(IDictionary<string, string> releaseData)
		{
			// The key is matched exactly as spelled here, so a correctly spelled key is ignored;
			// when the key is absent the current encoding setting is kept, and a non-numeric value
			// throws from Convert.ToInt32.
			if (releaseData.ContainsKey("IndexGenerator_Settings_EndcodingType"))
				m_Settings.EncodingType = Convert.ToInt32(releaseData["IndexGenerator_Settings_EndcodingType"]);
		}

		/// <summary>
		/// This property always suppose to return false because this index generator doesn't have user interface.
		/// </summary>
		public bool IsCustomizable
		{
			get => false;
		}

		#endregion

		#region IBatchIndexGenerator support

		/// <summary>
		/// Gets or sets the current release mode.
		/// </summary>
		public GenInterface.ReleaseMode WorkingMode { get; set; }

		/// <summary>
		/// Verifies if the exporter supports a batch/document based output
		/// </summary>
		/// <param name="mode">Release mode to verify if it is supported</param>
		/// <returns></returns>
		public bool IsSupported(GenInterface.ReleaseMode mode)
		{
			return true;
		}

		/// <summary>
		/// Starts index file (batch header information) generation
		/// </summary>
		/// <param name="batch">IBatch instance</param>
		/// <param name="releaseData">A dictionary containing release settings</param>
		/// <param name="outputFileName">Output file name</param>
		/// <returns></returns>
		public object StartIndex(GenInterface.IBatch batch,
			IDictionary<string, string> releaseData, string outputFileName)
		{
			// The release data is kept so that every appended document is built with the same
			// settings as the batch header.
			m_ReleaseData = releaseData;
			// The batch header type is chosen from WorkingMode at this point, so the mode must be
			// set before StartIndex and stay the same until EndIndex, or the casts in AppendIndex
			// and EndIndex yield null.
			m_BatchInfo = WorkingMode == GenInterface.ReleaseMode.MultiPage
				? (BatchHeaderInfo)MultiPageBatchInfo.Build(batch, m_ReleaseData)
				: SinglePageBatchInfo.Build(batch, m_ReleaseData);
			// No handle is needed because the batch state lives in fields, which means one
			// instance can build only one batch index at a time.
			return null;
		}

		/// <summary>
		/// Appends document information to the index file (batch)
		/// </summary>
		/// <param name="document">IDocument instance</param>
		/// <param name="outputFileName">Output file name</param>
		public void AppendIndex(IDocument document, string outputFileName)
		{
			if (WorkingMode == GenInterface.ReleaseMode.MultiPage)
				MultiPageBatchInfo.Add(m_BatchInfo as MultiPageBatchInfo, document, m_ReleaseData);
			else
				SinglePageBatchInfo.Add(m_BatchInfo as SinglePageBatchInfo, document, m_ReleaseData);
		}

		/// <summary>
		/// Finalizes index file generation
		/// </summary>
		/// <param name="handle">Index handle returned by StartIndex method</param>
		/// <param name="result">Release result.</param>
		/// <param name="outputFileName">Output file name</param>
		public void EndIndex(object handle, GenInterface.ReleaseResult result, string outputFileName)
		{
			// Nothing is written unless the release succeeded, so a failed or cancelled batch
			// leaves no index file, and the collected batch state is discarded.
			if (result != GenInterface.ReleaseResult.Succeeded)
				return;

			// FileMode.Create truncates any existing file of the same name, so a rerun replaces
			// the earlier index.
			using (var fs = new FileStream(outputFileName, FileMode.Create))
			{
				if (WorkingMode == GenInterface.ReleaseMode.MultiPage)
					Serialization.Write(fs, m_BatchInfo as MultiPageBatchInfo);
				else
					Serialization.Write(fs, m_BatchInfo as SinglePageBatchInfo);
				fs.Close();
			}
		}

		/// <summary>
		/// Stores a sample of index generator output to a stream
		/// </summary>
		/// <param name="releaseData">A dictionary containing release settings</param>
		/// <param name="output">Output stream</param>
		void IBatchIndexGenerator.SerializeSample(IDictionary<string, string> releaseData,
			Stream output)
		{
			//create sample index fields information
			var indexFields = new[]
			{
				IndexFieldInfo.CreateSample(
					XMLUtil.GetData(releaseData, "IndexField[{0:D}]", 1),
					string.Empty, true, false, string.Empty, 0, false),
				IndexFieldInfo.CreateSample(
					XMLUtil.GetData(releaseData, "IndexField[{0:D}]", 2),
					string.Empty, true, false, "999\"-\"9999", 8, true)
			};

			//create sample batch header info
			var batchInfo = WorkingMode == GenInterface.ReleaseMode.MultiPage
				? (BatchHeaderInfo)new MultiPageBatchInfo()
				: new SinglePageBatchInfo();
			// The sample batch has two documents, and the counts passed to BuildSample and
			// AddSample must stay consistent with the two documents added below.
			BatchHeaderInfo.BuildSample(batchInfo, 2, 1, indexFields, releaseData);

			var indexNames = new[]
			{
				XMLUtil.GetData(releaseData, "IndexField[{0:D}]", 1),
				XMLUtil.GetData(releaseData, "IndexField[{0:D}]", 2)
			};
			// Values are keyed by document then field, so IndexValue[1][2] is document 1, field 2.
			var indexValues1 = new[]
			{
				XMLUtil.GetData(releaseData, "IndexValue[{0:D}][{1:D}]", 1, 1),
				XMLUtil.GetData(releaseData, "IndexValue[{0:D}][{1:D}]", 1, 2)
			};
			var indexValues2 = new[]
			{
				XMLUtil.GetData(releaseData, "IndexValue[{0:D}][{1:D}]", 2, 1),
				XMLUtil.GetData(releaseData, "IndexValue[{0:D}][{1:D}]", 2, 2)
			};

			//add documents information
			if (WorkingMode == GenInterface.ReleaseMode.MultiPage)
			{
				var multiPageBatchInfo = batchInfo as MultiPageBatchInfo;
				MultiPageBatchInfo.BuildSample(multiPageBatchInfo, 2);
				// Document 1 starts at page 1 and document 2 at page 3, each spanning 2 pages,
				// matching a 4-page sample batch.
				MultiPageBatchInfo.AddSample(multiPageBatchInfo, 1, 2, 2, indexNames, indexValues1, releaseData);
				MultiPageBatchInfo.AddSample(multiPageBatchInfo, 2, 3, 2, indexNames, indexValues2, releaseData);
				Serialization.Write(output, multiPageBatchInfo);
			}
			else
			{
				var singlePageBatchInfo = batchInfo as SinglePageBatchInfo;
				SinglePageBatchInfo.BuildSample(singlePageBatchInfo, 2);
				SinglePageBatchInfo.AddSample(singlePageBatchInfo, 1, 2, 2, indexNames, indexValues1, releaseData);
				SinglePageBatchInfo.AddSample(singlePageBatchInfo, 2, 3, 2, indexNames, indexValues2, releaseData);
				Serialization.Write(output, singlePageBatchInfo);
			}
		}

		private BatchHeaderInfo m_BatchInfo;

		private IDictionary<string, string> m_ReleaseData;

		#endregion

		#region IDocumentIndexGenerator support

		/// <summary>
		/// Generate document index for next document.
		/// </summary>
		/// <param name="document">Document to generate index for</param>
		/// <param name="releaseData">A dictionary containing release settings</param>
		/// <param name="outputFileName">Output file name</param>
		public void CreateIndex(IDocument document, IDictionary<string, string> releaseData, string outputFileName)
		{
			// Each document gets its own file, and an existing file with the same name is
			// overwritten.
			using (var fs = new FileStream(outputFileName, FileMode.Create))
			{
				if (WorkingMode == GenInterface.ReleaseMode.MultiPage)
					Serialization.Write(fs,
						DocumentInfo.Build(new MultiPageDocumentInfo(), document, releaseData, WorkingMode) as
						MultiPageDocumentInfo);
				else
					Serialization.Write(fs,
						DocumentInfo.Build(new SinglePageDocumentInfo(), document, releaseData, WorkingMode) as
						SinglePageDocumentInfo);
				fs.Close();
			}
		}

		/// <summary>
		/// Stores a sample of index generator output to a stream
		/// </summary>
		/// <param name="releaseData">A dictionary containing release settings</param>
		/// <param name="output">Output stream</param>
		void IDocumentIndexGenerator.SerializeSample(IDictionary<string, string> releaseData, Stream output)
		{
			//create sample document information
			var indexNames = new[]
			{
				XMLUtil.GetData(releaseData, "IndexField[{0:D}]", 1),
				XMLUtil.GetData(releaseData, "IndexField[{0:D}]", 2)
			};
			var indexValues = new[]
			{
				XMLUtil.GetData(releaseData, "IndexValue[{0:D}][{1:D}]", 1, 1),
				XMLUtil.GetData(releaseData, "IndexValue[{0:D}][{1:D}]", 1, 2)
			};

			//save to a stream
			if (WorkingMode == GenInterface.ReleaseMode.MultiPage)
				Serialization.Write(output,
					DocumentInfo.BuildSample(new MultiPageDocumentInfo(), 1, 2, 2, indexNames, indexValues, releaseData,
						WorkingMode) as MultiPageDocumentInfo);
			else
				Serialization.Write(output,
					DocumentInfo.BuildSample(new SinglePageDocumentInfo(), 1, 2, 2, indexNames, indexValues, releaseData,
						WorkingMode) as SinglePageDocumentInfo);
		}

		#endregion
	}
}
