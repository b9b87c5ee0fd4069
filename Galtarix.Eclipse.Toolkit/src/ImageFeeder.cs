using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Galtarix.Eclipse.Toolkit
{
  /// <summary>
  /// The test driver of the VRS server: copies the image files of the source image folder into the
  /// input folders, one every DeliveryRate seconds (a random 0..DeliveryRate when RandomDeliveryRate),
  /// into a random input folder (when RandomInputFolder) or each in turn, until SessionTime minutes
  /// have passed, ImageCount files are delivered or StopImporting is set.
  /// </summary>
  public class ImageFeeder
  {
    private static VRSServerDriverSettings m_Settings;
    private static volatile bool m_StopImporting;

    public ImageFeeder(VRSServerDriverSettings settings)
    {
      m_Settings = settings;
    }

    public static bool StopImporting
    {
      get { return m_StopImporting; }
      set { m_StopImporting = value; }
    }

    public static void Go()
    {
      VRSServerDriverSettings settings = m_Settings;
      m_StopImporting = false;
      if (settings == null || settings.InputFolders.Count == 0 || !Directory.Exists(settings.SourceImageFolder))
        return;

      string[] files = Directory.GetFiles(settings.SourceImageFolder);
      if (files.Length == 0)
        return;

      Random random = new Random();
      DateTime end = DateTime.Now.AddMinutes(settings.SessionTime);
      for (int count = 0; count < settings.ImageCount && DateTime.Now < end && !m_StopImporting; count++)
      {
        string folder = (string)settings.InputFolders[settings.RandomInputFolder ? random.Next(settings.InputFolders.Count) : count % settings.InputFolders.Count];
        string file = files[count % files.Length];
        string target = Path.Combine(folder, string.Format("{0}_{1}{2}", Path.GetFileNameWithoutExtension(file), count, Path.GetExtension(file)));
        File.Copy(file, target, true);

        int delay = (settings.RandomDeliveryRate ? random.Next(settings.DeliveryRate + 1) : settings.DeliveryRate) * 1000;
        for (int waited = 0; waited < delay && !m_StopImporting; waited += 100)
          Thread.Sleep(100);
      }
    }
  }
}
