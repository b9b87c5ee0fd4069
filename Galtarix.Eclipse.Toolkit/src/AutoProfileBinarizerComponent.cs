/*
 * Runs sheets through a three-stage chain: a sender stage, a Pipe sized by
 * ToolkitManager.VrsProcessorCount, and a receiver stage, after the VRS servers are started. A
 * sheet is sent for processing only when its first page is in the Binarize state. Before sending,
 * each page's settings are saved and swapped for binarization settings. The receiver collects the
 * response, restores the saved settings and DSO, moves each output image to its classifier image
 * path and marks every page Classify. Null, pass-through and non-Binarize sheets are forwarded
 * unchanged.
 */
using System;
using System.IO;

namespace Galtarix.Eclipse.Toolkit
{
	using Galtarix.Eclipse.Toolkit.Pages;
	using Galtarix.Eclipse.Toolkit.Workflows;

	public class AutoProfileBinarizerComponent : InputOutputSequence
	{
		public AutoProfileBinarizerComponent(VRS vrs)
		{
			vrs.StartServers();
			Add(new VrsSender(vrs));
			Add(new Pipe(ToolkitManager.VrsProcessorCount));
			Add(new VrsReceiver(vrs));
		}

		private class VrsSender : InputOutput
		{
			private VRS m_vrs;
			private VrsClassify m_vrsClassify;

			public VrsSender(VRS vrs)
			{
				m_vrs = vrs;
				m_vrsClassify = new VrsClassify();
				this.Input.Delegate = SendToVrs;
			}

			private void SendToVrs(Object obj)
			{
				Sheet sheet = (Sheet)obj;

				if (sheet != null && !sheet.IsPassThrough)
				{
					// Only the first page's state decides for the whole sheet; the other pages'
					// states are not checked.
					if (Page.AutoProfileState.Binarize == sheet.Pages[0].AutoProfileStateOf)
					{
						AutoProfileSetupBinarization(sheet);
						m_vrs.SendSheet(sheet);
					}
				}

				// pass the sheet object down the line
				Output.Put(sheet);
			}

			private void AutoProfileSetupBinarization(Sheet sheet)
			{
				sheet._DSO = DSO.ForceOff;
				foreach (Page page in sheet.Pages)
				{
					// Saved before overwriting so the receiver can put the page's own settings
					// back once VRS has answered.
					page.OriginalVrsCmdSettings = page.VrsCmdSettings;  // save settings
					AutoProfileSetupBinarizationSettings(page);
				}
			}

			private void AutoProfileSetupBinarizationSettings(Page page)
			{
				VrsCmdSettings vrsCmdSettings;
				string cpsFile = m_vrsClassify.AutoProfileBinSetFileName();
				// With a readable CPS profile, the page's original settings are cloned, the
				// profile is loaded on top and ColorMode is forced to 3; otherwise plain default
				// settings are used with auto brightness, crop and deskew on.
				if(!string.IsNullOrEmpty(cpsFile) && File.Exists(cpsFile))
				{
					vrsCmdSettings = page.OriginalVrsCmdSettings.Clone();
					vrsCmdSettings.LoadCpsProfile(cpsFile);
					vrsCmdSettings.ColorMode = 3;
				}
				else
				{
					vrsCmdSettings = new VrsCmdSettings();
					vrsCmdSettings.AutoBrightness = 1;
					vrsCmdSettings.AutoCrop = 1;
					vrsCmdSettings.AutoDeskew = 1;
				}
				page.VrsCmdSettings = vrsCmdSettings;
			}
		}

		private class VrsReceiver : InputOutput
		{
			private VRS m_vrs;

			public VrsReceiver(VRS vrs)
			{
				m_vrs = vrs;
				this.Input.Delegate = ReceiveFromVrs;
			}

			private void ReceiveFromVrs(Object obj)
			{
				Sheet sheet = (Sheet)obj;

				if (sheet != null && !sheet.IsPassThrough)
				{
					if (Page.AutoProfileState.Binarize == sheet.Pages[0].AutoProfileStateOf)
					{
						m_vrs.ReceiveResponse(sheet);
						AutoProfileRestoreSettings(sheet);
						foreach (Page page in sheet.Pages)
						{
							if (page.IsBlank)
							{
								// Each blank page lowers the scanner's page count by one, so three
								// blank pages reduce it by three.
								if (null != ScannerSource.CurrentScanner)
								{
									// Only attempt to reduce the number of pages captured if a scanner actually exists.
									ScannerSource.CurrentScanner.IncrementPageCount(-1);
								}
							}
						}
					}
				}

				// pass the sheet object down the line
				Output.Put(sheet);
			}

			private void AutoProfileRestoreSettings(Sheet sheet)
			{
				sheet._DSO = sheet._original_DSO;
				foreach (Page page in sheet.Pages)
				{
					Directory.Move(page.OutputImage.Filename, page.ClassifierImage.Filename);
					page.VrsCmdSettings = page.OriginalVrsCmdSettings;
					// Once the state is Classify, the Binarize check in both stages no longer
					// matches, so the sheet is not binarized a second time.
					page.AutoProfileStateOf = Page.AutoProfileState.Classify;
				}
			}
		}
	}
}
