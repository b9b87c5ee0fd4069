/*
 * Converts one page's output file into a JPEG at a caller-given path using
 * ImageStorage.ConvertToOutput. Convert copies the page file into a fresh temporary folder and
 * converts it into an Output subfolder while holding ImageStorage.Lock. It then moves the result
 * to the target path and reports completion through ProgressChanged. The temporary folder is
 * deleted whether or not the conversion succeeds. The settings methods are empty, so no state is
 * kept between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.NORVOTIA.Adapter.Properties;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Storage;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
	public class KCECJPEGConverter : IPageOutputConverter, IExporter, IProgressSupport
	{
		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

		private static readonly Guid ClassId = new Guid("{DBD073E3-678C-435f-AEBD-45C79FC70B60}");

		public Guid Id => ClassId;

		public string Name => Resources.JPEG;

		public string Description => Resources.JPEG;

		public string DefaultExtension => "JPG";

		public bool IsCustomizable => false;

		public void SerializeSettings(Stream output)
		{
		}

		public void DeserializeSettings(Stream input)
		{
		}

		public void Setup(IDictionary<string, string> releaseData)
		{
		}

		public void Convert(IPage page, string outputFileName)
		{
			int errorLevel;
			string text;
			// A random folder name gives each call its own working area, so copied files from
			// different calls never collide.
			string text2 = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			if (!Directory.Exists(text2))
			{
				Directory.CreateDirectory(text2);
			}
			// Calls are serialized with every other user of the shared ImageStorage lock.
			lock (ImageStorage.Lock)
			{
				try
				{
					string text3 = Path.Combine(text2, Path.GetFileName(page.OutputFileName));
					// The conversion works on this copy, so the page's own file is never touched.
					File.Copy(page.OutputFileName, text3);
					OutputType outputType = OutputType.OT_JPG;
					string[] array = new string[1]
					{
						Utilities.ToShortPathName(text3)
					};
					string text4 = Path.Combine(text2, "Output");
					if (!Directory.Exists(text4))
					{
						Directory.CreateDirectory(text4);
					}
					text4 = Utilities.ToShortPathName(text4);
					int num = ImageStorage.ConvertToOutput(array, text4, outputType,PageNumbering.ConvertDefault, Rotation.RT_ALIGN, out errorLevel, out text);
					// Success needs both a zero status and a returned file name; that name is
					// relative to the output folder, so it is joined to it below.
					if (num == 0 && !string.IsNullOrEmpty(text))
					{
						text = Path.Combine(text4, text);
						Utilities.MoveFile(text, outputFileName);
					}
					else
					{
						throw CommonException.ExceptionFactory.CreateException(ImageExceptionEnum.ERR_FAIL_TO_EXPORT_JPE, new Dictionary<ImageExceptionParamEnum, object>
						{
							{
								ImageExceptionParamEnum.ERR_FILE_NAME,
								outputFileName
							},
							{
								ImageExceptionParamEnum.ERR_CODE,
								ToolkitManager.StatusToErrorText(num)
							}
						});
					}
					// Reported only after a successful move, as one page processed.
					OnProgressChanged(100.0, 1);
				}
				finally
				{
					// Runs even when the conversion throws, removing both the copy and any output.
					Utilities.DeleteDirectory(text2);
				}
			}
		}

		private void OnProgressChanged(double percent, int pageProcessed)
		{
			if (this.ProgressChanged != null)
			{
				this.ProgressChanged(this, new ProgressChangedEventArgs(percent, pageProcessed));
			}
		}
	}
}
