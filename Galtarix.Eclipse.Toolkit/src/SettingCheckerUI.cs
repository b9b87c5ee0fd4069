/*
 * Checks a set of scanner settings against one scanner's reported capabilities and builds a
 * corrected copy. Validate works on a clone and tests each setting in a fixed order. Any
 * unsupported value is replaced with a fallback from the capabilities, usually a preferred default
 * or the first listed entry. When bAsk is true, most replacements first show an OK/Cancel message
 * naming the scanner, and Cancel on any of them makes Validate return null at once, discarding the
 * corrections made so far. Most checks read the caller's original settings, but a few read values
 * already corrected in the clone, so the order of the checks matters.
 */
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit.ScannerSetting;
namespace Galtarix.Eclipse.Toolkit
{
	internal class SettingCheckerUI
	{
		/// <summary>
		/// Read once from the capabilities and passed as the first format argument of every prompt
		/// text.
		/// </summary>
		private string m_scannerName;
		/// <summary>
		/// Holds the supported-value lists, ranges and flags that every check in Validate compares
		/// against.
		/// </summary>
		private ScannerCapabilities m_capabilities;
		public SettingCheckerUI(ScannerCapabilities scannerCapabilities)
		{
			m_scannerName = scannerCapabilities.ScannerName;
			m_capabilities = scannerCapabilities;
		}
		/// <summary>
		/// Returns the corrected clone, or null if the user cancels a prompt; with bAsk false every
		/// correction is applied silently and null is never returned.
		/// </summary>
		public ScannerSettings Validate(ScannerSettings settings, bool bAsk)
		{
			ScannerSettings scannerSettings = settings.Clone();
			if ((m_capabilities.ColorModeCaps.Contains(settings.OutputColorMode) ? true : false) == false)
			{
				// An unsupported output mode becomes Grayscale when the scanner lists it, and BW
				// in every other case.
				ColorMode colorMode = (m_capabilities.ColorModeCaps.Contains(ColorMode.Grayscale) ? ColorMode.Grayscale : ColorMode.BW);
				if (bAsk)
				{
					// The format arguments are the scanner name, the requested value and the
					// replacement, the same order used by the DPI and paper size prompts below.
					DialogResult dialogResult = ToolkitMessageBox.Show(string.Format(Resources.ColorModeNotSupportedUseFirstCap, m_scannerName, settings.OutputColorMode, colorMode), Resources.IncompatibleColorModeCaption, MessageBoxButtons.OKCancel);
					if (dialogResult == DialogResult.Cancel)
					{
						return null;
					}
				}
				scannerSettings.OutputColorMode = colorMode;
			}
			// A master color mode equal to the enum's zero value skips this check; otherwise it
			// gets the same Grayscale-or-BW fallback as the output mode.
			if (settings.MasterImageColorMode != 0 && (m_capabilities.ColorModeCaps.Contains(settings.MasterImageColorMode) ? true : false) == false)
			{
				ColorMode colorMode2 = (m_capabilities.ColorModeCaps.Contains(ColorMode.Grayscale) ? ColorMode.Grayscale : ColorMode.BW);
				if (bAsk)
				{
					DialogResult dialogResult2 = ToolkitMessageBox.Show(string.Format(Resources.MasterColorModeNotSupportedUseFirstCap, m_scannerName, settings.MasterImageColorMode, colorMode2), Resources.IncompatibleMasterColorModeCaption, MessageBoxButtons.OKCancel);
					if (dialogResult2 == DialogResult.Cancel)
					{
						return null;
					}
				}
				scannerSettings.MasterImageColorMode = colorMode2;
			}
			if ((m_capabilities.NonColorDPICaps.Contains(settings.NonColorDPI) ? true : false) == false)
			{
				// The indicator starts at Closest and is passed by ref, and the value it holds
				// after the call only chooses which message text is shown.
				ScannerCapabilities.DPIConflictIndicator conflictIndicator = ScannerCapabilities.DPIConflictIndicator.Closest;
				uint closestNonColorDPI = (uint)m_capabilities.GetClosestNonColorDPI(settings.NonColorDPI, ref conflictIndicator);
				if (bAsk)
				{
					string uiString = string.Empty;
					switch (conflictIndicator)
					{
						case ScannerCapabilities.DPIConflictIndicator.Closest:
							uiString = Resources.UseNearestDPI;
							break;
						case ScannerCapabilities.DPIConflictIndicator.NearestHigher:
							uiString = Resources.UseNearestHigherDPI;
							break;
						case ScannerCapabilities.DPIConflictIndicator.NearestLower:
							uiString = Resources.UseNearestLowerDPI;
							break;
					}
					DialogResult dialogResult3 = ToolkitMessageBox.Show(string.Format(uiString, m_scannerName, settings.NonColorDPI, closestNonColorDPI), Resources.IncompatibleResolutionCaption, MessageBoxButtons.OKCancel);
					if (dialogResult3 == DialogResult.Cancel)
					{
						return null;
					}
				}
				scannerSettings.NonColorDPI = (int)closestNonColorDPI;
			}
			// Color DPI is only checked when the scanner lists Color among its modes; otherwise
			// any ColorDPI value passes through unchanged.
			if (m_capabilities.ColorModeCaps.Contains(ColorMode.Color) && (m_capabilities.ColorDPICaps.Contains(settings.ColorDPI) ? true : false) == false)
			{
				ScannerCapabilities.DPIConflictIndicator conflictIndicator2 = ScannerCapabilities.DPIConflictIndicator.Closest;
				uint closestColorDPI = (uint)m_capabilities.GetClosestColorDPI(settings.ColorDPI, ref conflictIndicator2);
				if (bAsk)
				{
					string uiString2 = string.Empty;
					switch (conflictIndicator2)
					{
						case ScannerCapabilities.DPIConflictIndicator.Closest:
							uiString2 = Resources.UseNearestDPI;
							break;
						case ScannerCapabilities.DPIConflictIndicator.NearestHigher:
							uiString2 = Resources.UseNearestHigherDPI;
							break;
						case ScannerCapabilities.DPIConflictIndicator.NearestLower:
							uiString2 = Resources.UseNearestLowerDPI;
							break;
					}
					DialogResult dialogResult4 = ToolkitMessageBox.Show(string.Format(uiString2, m_scannerName, settings.ColorDPI, closestColorDPI), Resources.IncompatibleColorResolutionCaption, MessageBoxButtons.OKCancel);
					if (dialogResult4 == DialogResult.Cancel)
					{
						return null;
					}
				}
				scannerSettings.ColorDPI = (int)closestColorDPI;
			}
			if ((m_capabilities.FeederCaps.Contains(settings.Feeder) ? true : false) == false)
			{
				if (bAsk)
				{
					// A requested Flatbed gets the no-flatbed text, and any other requested feeder
					// gets the no-ADF text.
					string format = ((settings.Feeder != Feeder.Flatbed) ? Resources.NoADFSwitchToFlatbed : Resources.NoFlatbedSwitchToADF);
					DialogResult dialogResult5 = ToolkitMessageBox.Show(string.Format(format, m_scannerName), Resources.IncompatibleFeederTypeCaption, MessageBoxButtons.OKCancel);
					if (dialogResult5 == DialogResult.Cancel)
					{
						return null;
					}
				}
				// The fallback is the first listed feeder, so FeederCaps must hold at least one
				// entry here.
				scannerSettings.Feeder = m_capabilities.FeederCaps[0];
			}
			// Reads the already corrected feeder, so a duplex request drops to single-sided when
			// the feeder was just switched to Flatbed; the feeder check must stay before this one.
			if ((m_capabilities.SidesCaps.Contains(settings.Sides) ? true : false) == false || (settings.Sides == Sides.Duplex && scannerSettings.Feeder == Feeder.Flatbed))
			{
				// Only a duplex request prompts; any other unsupported sides value is set to
				// SingleSided silently.
				if (settings.Sides == Sides.Duplex && bAsk)
				{
					DialogResult dialogResult6 = ToolkitMessageBox.Show(string.Format(Resources.NoDuplexUseSimplex, m_scannerName), Resources.IncompatibleSimplexDuplexCaption, MessageBoxButtons.OKCancel);
					if (dialogResult6 == DialogResult.Cancel)
					{
						return null;
					}
				}
				scannerSettings.Sides = Sides.SingleSided;
			}
			if ((m_capabilities.PaperOrientationCaps.Contains(settings.PaperOrientation) ? true : false) == false)
			{
				if (bAsk)
				{
					DialogResult dialogResult7 = ToolkitMessageBox.Show(string.Format(Resources.NoLandscapeUsePortrait, m_scannerName), Resources.IncompatiblePaperOrientationCaption, MessageBoxButtons.OKCancel);
					if (dialogResult7 == DialogResult.Cancel)
					{
						return null;
					}
				}
				// The fallback is the first listed orientation, so PaperOrientationCaps must not
				// be empty.
				scannerSettings.PaperOrientation = m_capabilities.PaperOrientationCaps[0];
			}
			// Tests the caller's original orientation and paper size against the landscape table,
			// not the orientation corrected above or the paper size corrected at the end.
			if (settings.PaperOrientation == PaperOrientation.Landscape)
			{
				// Becomes true only if the first table entry for this paper size is
				// landscape-capable; a size absent from the table counts as not capable.
				bool flag = false;
				for (int i = 0; i < m_capabilities.PaperSizeLandscapeCaps.Count; i++)
				{
					if (m_capabilities.PaperSizeLandscapeCaps[i].PaperSize == settings.PaperSize)
					{
						if (m_capabilities.PaperSizeLandscapeCaps[i].LandscapeCapable)
						{
							flag = true;
						}
						break;
					}
				}
				if (!flag)
				{
					if (bAsk)
					{
						DialogResult dialogResult8 = ToolkitMessageBox.Show(string.Format(Resources.NoPapersizeForLandscape, m_scannerName), Resources.IncompatiblePaperOrientationCaption, MessageBoxButtons.OKCancel);
						if (dialogResult8 == DialogResult.Cancel)
						{
							return null;
						}
					}
					scannerSettings.PaperOrientation = PaperOrientation.Portrait;
				}
			}
			// Unsupported dropout colors are reset to None without a prompt, even when bAsk is
			// true.
			if ((m_capabilities.BWColorDropoutCaps.Contains(settings.BWColorDropout) ? true : false) == false)
			{
				scannerSettings.BWColorDropout = ColorDropout.None;
			}
			if ((m_capabilities.GrayColorDropoutCaps.Contains(settings.GrayColorDropout) ? true : false) == false)
			{
				scannerSettings.GrayColorDropout = ColorDropout.None;
			}
			if ((m_capabilities.FeederSpeedCaps.Contains(settings.FeederSpeed) ? true : false) == false)
			{
				// Fallback order for feeder speed is Fast if listed, else the first listed speed,
				// else None when the list is empty.
				FeederSpeed feederSpeed = FeederSpeed.Fast;
				if (!m_capabilities.FeederSpeedCaps.Contains(FeederSpeed.Fast))
				{
					if (m_capabilities.FeederSpeedCaps.Count > 0)
					{
						feederSpeed = m_capabilities.FeederSpeedCaps[0];
					}
					else
					{
						feederSpeed = FeederSpeed.None;
					}
				}
				if (scannerSettings.FeederSpeed != feederSpeed)
				{
					scannerSettings.FeederSpeed = feederSpeed;
				}
			}
			// Detection is cleared when the scanner cannot detect multi-feeds; the next check then
			// forces it on when HasHVRS is set and detection is not configurable, so with both
			// true the later assignment wins.
			if (!m_capabilities.MultiFeedDetectCap && settings.MultiFeedDetect)
			{
				scannerSettings.MultiFeedDetect = false;
			}
			if (m_capabilities.HasHVRS && !m_capabilities.MultiFeedDetectConfigureCap)
			{
				scannerSettings.MultiFeedDetect = true;
			}
			// Imprinter settings are adjusted only when the scanner reports an imprinter;
			// otherwise they pass through unchanged.
			if (m_capabilities.ImprinterAvailCap)
			{
				// The scanner's prefix limit replaces a differing stored one, and the prefix is
				// shortened so that prefix length plus counter length fit. For example, with a
				// limit of 10, an 8-character prefix and a counter length of 4, the total of 12
				// exceeds 10, prefixLength is 6, and the prefix keeps its first 6 characters.
				if (m_capabilities.ImprinterPrefixMaxLengthCap != settings.ImprinterPrefixMaxLength)
				{
					scannerSettings.ImprinterPrefixMaxLength = m_capabilities.ImprinterPrefixMaxLengthCap;
					int totalLength = settings.ImprinterPrefix.Length + settings.ImprinterCounterLengthR;
					if (totalLength > scannerSettings.ImprinterPrefixMaxLength)
					{
						int prefixLength = scannerSettings.ImprinterPrefixMaxLength - settings.ImprinterCounterLengthR;
						if (prefixLength > 0)
						{
							scannerSettings.ImprinterPrefix = settings.ImprinterPrefix.Remove(prefixLength);
						}
						else
						{
							// When the counter alone fills or exceeds the limit, the prefix is
							// emptied and the counter length is set to the limit, or to 0 if the
							// limit is not positive.
							scannerSettings.ImprinterPrefix = settings.ImprinterPrefix.Remove(0);
							scannerSettings.ImprinterCounterLengthR = ((scannerSettings.ImprinterPrefixMaxLength > 0) ? scannerSettings.ImprinterPrefixMaxLength : 0);
						}
					}
				}
				// Out-of-range offsets and counter start fall back to the minimum of their range.
				if (!m_capabilities.ImprinterTopOffsetRCap.InRange(settings.ImprinterTopOffsetR))
				{
					scannerSettings.ImprinterTopOffsetR = m_capabilities.ImprinterTopOffsetRCap.Min;
				}
				if (!m_capabilities.ImprinterLeftOffsetRCap.InRange(settings.ImprinterLeftOffsetR))
				{
					scannerSettings.ImprinterLeftOffsetR = m_capabilities.ImprinterLeftOffsetRCap.Min;
				}
				// Tests the caller's original counter length, so an out-of-range value replaces
				// any counter length set above with the range maximum.
				if (!m_capabilities.ImprinterCounterLengthRCap.InRange(settings.ImprinterCounterLengthR))
				{
					scannerSettings.ImprinterCounterLengthR = m_capabilities.ImprinterCounterLengthRCap.Max;
				}
				if (!m_capabilities.ImprinterCounterStartRCap.InRange(settings.ImprinterCounterStartR))
				{
					scannerSettings.ImprinterCounterStartR = m_capabilities.ImprinterCounterStartRCap.Min;
				}
				if (!m_capabilities.ImprinterCounterStepCap.InRange(settings.ImprinterCounterStep))
				{
					// A step of 1 is preferred whenever the range allows it; otherwise the range
					// minimum is used.
					if (m_capabilities.ImprinterCounterStepCap.InRange(1))
					{
						scannerSettings.ImprinterCounterStep = 1;
					}
					else
					{
						scannerSettings.ImprinterCounterStep = m_capabilities.ImprinterCounterStepCap.Min;
					}
				}
				// Font size and text orientation fall back to the first listed entry, so these
				// lists must not be empty.
				if (!m_capabilities.ImprinterFontSizeRCap.Contains(settings.ImprinterFontSizeR))
				{
					scannerSettings.ImprinterFontSizeR = m_capabilities.ImprinterFontSizeRCap[0];
				}
				if (!m_capabilities.ImprinterTextOrientationRCap.Contains(settings.ImprinterTextOrientationR))
				{
					scannerSettings.ImprinterTextOrientationR = m_capabilities.ImprinterTextOrientationRCap[0];
				}
			}
			if ((m_capabilities.FeederSensitivityCaps.Contains(settings.MultiFeedSensitivity) ? true : false) == false)
			{
				// Uses the same fallback order as feeder speed: Normal if listed, else the first
				// listed sensitivity, else None.
				MultiFeedSensitivity multiFeedSensitivity = MultiFeedSensitivity.Normal;
				if (!m_capabilities.FeederSensitivityCaps.Contains(MultiFeedSensitivity.Normal))
				{
					if (m_capabilities.FeederSensitivityCaps.Count > 0)
					{
						multiFeedSensitivity = m_capabilities.FeederSensitivityCaps[0];
					}
					else
					{
						multiFeedSensitivity = MultiFeedSensitivity.None;
					}
				}
				if (scannerSettings.MultiFeedSensitivity != multiFeedSensitivity)
				{
					scannerSettings.MultiFeedSensitivity = multiFeedSensitivity;
				}
			}
			if (!m_capabilities.MultiFeedActions.Contains(settings.MultiFeedAction))
			{
				// An unsupported action becomes ReturnError when the scanner lists it, and None
				// otherwise; no prompt is shown.
				ErrorAction multiFeedAction = ErrorAction.None;
				if (settings.MultiFeedAction != ErrorAction.ReturnError && m_capabilities.MultiFeedActions.Contains(ErrorAction.ReturnError))
				{
					multiFeedAction = ErrorAction.ReturnError;
				}
				if (scannerSettings.MultiFeedAction != multiFeedAction)
				{
					scannerSettings.MultiFeedAction = multiFeedAction;
				}
			}
			if (!m_capabilities.MultiFeedActions.Contains(settings.MultiFeedActionE))
			{
				ErrorAction multiFeedActionE = ErrorAction.None;
				multiFeedActionE = ErrorAction.None;
				if (settings.MultiFeedActionE != ErrorAction.ReturnError && m_capabilities.MultiFeedActions.Contains(ErrorAction.ReturnError))
				{
					multiFeedActionE = ErrorAction.ReturnError;
				}
				// Only prompts when the value actually changes and the corrected first action is
				// not None, so this check must run after the MultiFeedAction correction.
				if (scannerSettings.MultiFeedActionE != multiFeedActionE)
				{
					if (bAsk && scannerSettings.MultiFeedAction != ErrorAction.None)
					{
						DialogResult dialogResult9 = ToolkitMessageBox.Show(string.Format(Resources.NoMultifeedAction, m_scannerName), Resources.IncompatibleMultifeedActionCaption, MessageBoxButtons.OKCancel);
						if (dialogResult9 == DialogResult.Cancel)
						{
							return null;
						}
					}
					scannerSettings.MultiFeedActionE = multiFeedActionE;
				}
			}
			if ((m_capabilities.PaperSizeCaps.Contains(settings.PaperSize) ? true : false) == false)
			{
				// The indicator starts at SizeOK, and the value left by GetClosestPaperSize picks
				// the message; any value not matched below keeps the first-cap text.
				ScannerCapabilities.PaperSizeConflictIndicator conflictIndicator3 = ScannerCapabilities.PaperSizeConflictIndicator.SizeOK;
				PaperSize closestPaperSize = m_capabilities.GetClosestPaperSize(settings.PaperSize, ref conflictIndicator3);
				if (bAsk)
				{
					string uiString3 = Resources.PaperSizeNotSupportedUseFirstCap;
					switch (conflictIndicator3)
					{
						case ScannerCapabilities.PaperSizeConflictIndicator.UseA4:
							uiString3 = Resources.PaperSizeNotSupportedUseA4;
							break;
						// Both the A3 case and the A3/A4 case reuse the A4 message text.
						case ScannerCapabilities.PaperSizeConflictIndicator.UseA4ForA3:
							uiString3 = Resources.PaperSizeNotSupportedUseA4;
							break;
						case ScannerCapabilities.PaperSizeConflictIndicator.UseA5ForA3A4:
							uiString3 = Resources.PaperSizeNotSupportedUseA4;
							break;
						case ScannerCapabilities.PaperSizeConflictIndicator.UseFirstCap:
							uiString3 = Resources.PaperSizeNotSupportedUseFirstCap;
							break;
						case ScannerCapabilities.PaperSizeConflictIndicator.UseLetter:
							uiString3 = Resources.PaperSizeNotSupportedUseLetter;
							break;
					}
					string text = string.Format(uiString3, m_scannerName, settings.PaperSize, closestPaperSize);
					DialogResult dialogResult10 = ToolkitMessageBox.Show(text, Resources.IncompatiblePaperSizeCaption, MessageBoxButtons.OKCancel);
					if (dialogResult10 == DialogResult.Cancel)
					{
						return null;
					}
				}
				// The paper size is corrected last, after the landscape check above has already
				// used the original size.
				scannerSettings.PaperSize = closestPaperSize;
			}
			return scannerSettings;
		}
	}
}
