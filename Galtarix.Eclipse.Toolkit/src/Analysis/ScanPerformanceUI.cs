/*
 * Shows a ScanPerformance's statistics and a summary of the current scanner settings in a
 * read-only text box, with a button that copies the text to the clipboard. Assigning
 * ScanPerformance subscribes to its Updated event and resets it, which triggers a refresh at once.
 * Updates raised on another thread are marshaled to the UI thread. While the control is hidden
 * they only set a flag, and the refresh runs when the text box becomes visible.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Galtarix.Eclipse.Toolkit.Analysis
{
  /// <summary>
  /// Summary description for ScanPerformanceUI.
  /// </summary>
  public class ScanPerformanceUI : System.Windows.Forms.UserControl
  {
    private System.Windows.Forms.TextBox textStatistics;
    private System.Windows.Forms.Button buttonCopy;
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public ScanPerformanceUI()
    {
      InitializeComponent();
    }

    public ScanPerformance ScanPerformance
    {
      get { return m_ScanPerformance; }
      // A non-null instance is subscribed to and then reset, which clears its counts and raises
      // Updated so the text fills in.
      set
      {
        m_ScanPerformance = value;
        if (value != null)
        {
          m_ScanPerformance.Updated += new EventHandler(UpdatedHandler);
          Reset();
        }
      }
    }

    public Galtarix.Eclipse.Toolkit.ScannerSetting.ScannerSettings ScannerSettings
    {
      get { return m_ScannerSettings; }
      set { m_ScannerSettings = value; }
    }

    /// <summary>
    /// Requires ScanPerformance to have been set.
    /// </summary>
    public void Reset()
    {
      m_ScanPerformance.Reset();
    }

    private void UpdateStatistics()
    {
      // Two blank lines precede the table.
      StringBuilder sb = new StringBuilder("\r\n\r\n");
      if (m_ScanPerformance != null)
      {
        sb.Append(m_ScanPerformance.FormatStatistics());
        sb.Append("\r\n");
      }
      if (m_ScannerSettings != null)
      {
        ColorMode outputColorMode = m_ScannerSettings.OutputColorMode;
        ColorMode masterColorMode = m_ScannerSettings.MasterImageColorMode;
        ScannerSetting.SaveMasterImage saveMasters = m_ScannerSettings.SaveMasterImage;
        // ColorDPI is chosen when the output is color, or when masters are saved (Always or
        // OnTrap) in color. Because && binds tighter than ||, BW output with Always and a color
        // master still selects ColorDPI; every other case selects NonColorDPI.
        int masterDPI = (outputColorMode == ColorMode.Color || (
          (saveMasters == ScannerSetting.SaveMasterImage.Always) ||
          (saveMasters == ScannerSetting.SaveMasterImage.OnTrap)) && masterColorMode == ColorMode.Color)?
          m_ScannerSettings.ColorDPI : m_ScannerSettings.NonColorDPI;

        sb.Append(String.Format("{0,-20}\t{1,6}\r\n", Resources.OutputColorLabel, ToolkitManager.GetEnumString(outputColorMode)));
        sb.Append(String.Format("{0,-20}\t{1,6}\r\n", Resources.MasterImageColorLabel, ToolkitManager.GetEnumString(masterColorMode)));
        sb.Append(String.Format("{0,-20}\t{1,6}\r\n", Resources.DPILabel, masterDPI.ToString()));
        sb.Append(String.Format("{0,-20}\t{1,6}\r\n", Resources.SidesLabel, ToolkitManager.GetEnumString(m_ScannerSettings.Sides)));
        sb.Append(String.Format("{0,-20}\t{1,6}\r\n", Resources.SaveMastersLabel, ToolkitManager.GetEnumString(saveMasters)));
      }
      this.textStatistics.Text = sb.ToString();
      m_NeedUpdate = false;
    }
    /// <summary>
    /// Invoke blocks the raising thread until this handler has run on the UI thread.
    /// </summary>
    private void UpdatedHandler(object sender, EventArgs e)
    {
      if (InvokeRequired)
      {
        Invoke(new EventHandler(UpdatedHandler), new object[] { sender, e });
        return;
      }
      	// A hidden control defers the rebuild, and textStatistics_VisibleChanged picks it up.
      	if (this.Visible)
      	{
      		UpdateStatistics();
      	}
      	else
      	{
      		m_NeedUpdate = true;
      	}
    }

    /// <summary>
    /// Clipboard.SetText rejects an empty string, but the text box always holds at least the
    /// leading line breaks or the designer text.
    /// </summary>
    private void buttonCopy_Click(object sender, System.EventArgs e)
    {
      Clipboard.SetText(this.textStatistics.Text);
    }

    /// <summary>
    /// Hooked to the text box's event but checks the control's own Visible; UpdateStatistics clears
    /// the pending flag.
    /// </summary>
    private void textStatistics_VisibleChanged(object sender, System.EventArgs e)
    {
      if (this.Visible && m_NeedUpdate)
      {
        UpdateStatistics();
      }
    }

    #region Component Designer generated code
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
			this.textStatistics = new System.Windows.Forms.TextBox();
			this.buttonCopy = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textStatistics
			// 
			this.textStatistics.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textStatistics.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textStatistics.Location = new System.Drawing.Point(0, 0);
			this.textStatistics.Multiline = true;
			this.textStatistics.Name = "textStatistics";
			this.textStatistics.ReadOnly = true;
			this.textStatistics.Size = new System.Drawing.Size(150, 216);
			this.textStatistics.TabIndex = 0;
			this.textStatistics.Text = "cpucpucpucpu\r\nCPUCPUCPUCPU";
			this.textStatistics.VisibleChanged += new System.EventHandler(this.textStatistics_VisibleChanged);
			// 
			// buttonCopy
			// 
			this.buttonCopy.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonCopy.Location = new System.Drawing.Point(0, 216);
			this.buttonCopy.Name = "buttonCopy";
			this.buttonCopy.Size = new System.Drawing.Size(150, 23);
			this.buttonCopy.TabIndex = 2;
			this.buttonCopy.Text = "Copy";
			this.buttonCopy.UseVisualStyleBackColor = true;
			this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
			// 
			// ScanPerformanceUI
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textStatistics);
			this.Controls.Add(this.buttonCopy);
			this.Name = "ScanPerformanceUI";
			this.Size = new System.Drawing.Size(150, 239);
			this.ResumeLayout(false);
			this.PerformLayout();

    }//InitializeComponent
    #endregion

    private ScanPerformance m_ScanPerformance = null;
    private ScannerSetting.ScannerSettings m_ScannerSettings = null;

    /// <summary>
    /// Set when an update arrived while the control was hidden.
    /// </summary>
    private bool m_NeedUpdate = false;
	}//ScanPerformanceUI
}//namespace Galtarix.Eclipse.Toolkit.Analysis
