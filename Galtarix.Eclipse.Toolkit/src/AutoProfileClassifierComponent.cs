/*
 * Runs sheets through an external recognizer and sends them on. The constructor starts the
 * recognizer's servers, then chains three stages. VrsSender submits each sheet that is waiting for
 * classification, a Pipe sized by ToolkitManager.VrsProcessorCount follows it, and VrsReceiver
 * collects each response and applies the matching settings. Both end stages apply the same test to
 * decide which sheets take part, so only sheets that were submitted wait for a response. Every
 * sheet, null included, is passed on to the next stage.
 */
using System;

using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.Workflows;

namespace Galtarix.Eclipse.Toolkit
{
  /// <summary>
  /// Provides a high-level component abstraction that supports the auto profile classification workflow.
  /// </summary>
  public class AutoProfileClassifierComponent : InputOutputSequence
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="AutoProfileClassifierComponent"/> class.
    /// </summary>
    /// <param name="vrs">The <see cref="VRS"/> recognizer to which this component sends and receives sheets.</param>
    public AutoProfileClassifierComponent(Galtarix.Eclipse.Toolkit.VRS vrs)
    {
      // Servers are started before any stage exists, so the first sheet sent finds them running.
      vrs.StartServers();

      Add(new VrsSender(vrs));
      Add(new Pipe(ToolkitManager.VrsProcessorCount));
      Add(new VrsReceiver(vrs));
    }
    #endregion

    #region VrsSender

    private class VrsSender : InputOutput
    {
      private Galtarix.Eclipse.Toolkit.VRS m_vrs;

      public VrsSender(Galtarix.Eclipse.Toolkit.VRS vrs)
      {
        m_vrs = vrs;
        Input.Delegate = new InputDelegate(SendToVrs);
      }

      private void SendToVrs(object obj)
      {
        Sheet sheet = (Sheet)obj;

        if (sheet != null)
        {
          // Only the first page's state decides whether the whole sheet is classified.
          if (!sheet.IsPassThrough && (Page.AutoProfileState.Classify == sheet.Pages[0].AutoProfileStateOf))
          {
            m_vrs.SendSheet(sheet);
          }
        }

        // Sheets that are skipped or null are still forwarded, so the sequence never drops one.
        Output.Put(sheet);
      }
    }
    #endregion

    #region VrsReceiver

    private class VrsReceiver : InputOutput
    {
      private Galtarix.Eclipse.Toolkit.VRS m_vrs;
      private VrsClassify m_vrsClassify;

      public VrsReceiver(Galtarix.Eclipse.Toolkit.VRS vrs)
      {
        m_vrs = vrs;
        m_vrsClassify = new VrsClassify();

        Input.Delegate = new InputDelegate(ReceiveFromVrs);
      }

      private void ReceiveFromVrs(object obj)
      {
        Sheet sheet = (Sheet)obj;

        if (sheet != null)
        {
          // A sheet passes this test only if the sender submitted it, because its state is reset
          // to Default only later, in AutoProfileRestoreSettings.
          if (!sheet.IsPassThrough && (Page.AutoProfileState.Classify == sheet.Pages[0].AutoProfileStateOf))
          {
            m_vrs.ReceiveResponse(sheet);
            AutoProfileRestoreSettings(sheet);


            // Each blank page lowers the scanner's page count by one; for example, two blank pages
            // give a total of -2.
            foreach (Page page in sheet.Pages)
              if (page.IsBlank)
              {
                if (ScannerSource.CurrentScanner != null)
                  ScannerSource.CurrentScanner.IncrementPageCount(-1);
              }

          }
        }

        Output.Put(sheet);
      }

      private void AutoProfileRestoreSettings(Sheet sheet)
      {
        foreach (Page page in sheet.Pages)
        {
          // Pages marked "!recognized" keep their original settings instead of loading a profile.
          if (string.Compare(page.ClassifierClassName, "!recognized") == 0)
          {
            page.VrsCmdSettings = page.OriginalVrsCmdSettings;
          }
          else
          {
            string profileFileName = m_vrsClassify.ProfileFileNameFromClass(page.ClassifierClassName);
            // A clone is changed here so the profile never alters OriginalVrsCmdSettings, which
            // the "!recognized" branch reuses.
            VrsCmdSettings settings = page.OriginalVrsCmdSettings.Clone();
            settings.LoadCpsProfile(profileFileName);
            page.VrsCmdSettings = settings;
          }

          // Resetting the state stops the page from being classified again.
          page.AutoProfileStateOf = Page.AutoProfileState.Default;
        }
      }
    }
    #endregion
  }
}
