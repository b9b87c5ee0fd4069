/*
 * Keeps a two-way link between the dialog's controls and a FolderScanDialogManager, which holds
 * the folder path, next file name, image type mask, ordering and two options. The constructor
 * registers each control with its manager member and a callback. When the manager reports a value
 * or focus change, the callbacks copy the new value into the controls. The controls' own event
 * handlers write user edits back into the manager. m_Initialized is set just before
 * manager.Initialize and gates most of those write-backs, while the buttons forward their clicks
 * as Push calls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.Pages;

namespace Galtarix.Eclipse.Toolkit
{
  public partial class FolderScanDialog : Form
  {
    public FolderScanDialog(FolderScanDialogManager manager)
    {
      m_Manager = manager;
      Application.EnableVisualStyles();
      InitializeComponent();
      // Size right after InitializeComponent is the designed client area plus the frame. Using it
      // as the minimum, and its height as the maximum, lets the dialog grow wider, where the
      // anchored text boxes stretch, but never change height.
      MinimumSize = Size;
      MaximumSize = new System.Drawing.Size(Int32.MaxValue, Size.Height);
      m_CheckBoxForeColor = checkBoxDeleteFiles.ForeColor;
      m_CheckBoxFont = checkBoxDeleteFiles.Font;
      // The bold font is built from the box's own font, so a checked delete option differs from
      // its normal look only in weight and colour.
      m_CheckBoxFontBold = new Font(m_CheckBoxFont, FontStyle.Bold);
      manager.FolderPath.AddControl(textBoxFolder, FolderChanged);
      manager.FileName.AddControl(textBoxNextFile, NextFileChanged);
      manager.BrowseFolders.AddControl(buttonBrowseFolders);
      manager.BrowseFiles.AddControl(buttonBrowseFiles);
      manager.Reset.AddControl(buttonReset, ResetChanged);
      manager.FileTypes.AddControl(groupBoxFileTypes, FileTypesChanged);
      manager.Ordering.AddControl(groupBoxOrdering, OrderingChanged);
      manager.NewSheetPerFile.AddControl(checkBoxNewSheetPerFile, NewSheetPerFileChanged);
      manager.DeleteFiles.AddControl(checkBoxDeleteFiles, DeleteFilesChanged);
      manager.Cancel.AddControl(buttonCancel);
      manager.OK.AddControl(buttonOK);
      manager.Form = this;
      // The flag is set before Initialize, so from here on the guarded control handlers pass edits
      // to the manager. It is never cleared.
      m_Initialized = true;
      manager.Initialize();
      // Initialize reports no value change, so a mask still at its default has ticked no box,
      // no order's button was checked and the option boxes stayed clear.
      SetFileTypeCheckBoxes();
      // Each assignment that changes a control fires that control's handler, which, with
      // m_Initialized now true, writes the same value back to the manager.
      SetOrderingRadioButtons();
      checkBoxNewSheetPerFile.Checked = m_Manager.NewSheetPerFile.Value;
      SetDeleteFilesCheckBox();
    }

    private void FolderChanged(object sender, ChangedEventArgs e)
    {
      // A null path is shown as an empty box.
      if (e.Changes.ValueChanged)
        textBoxFolder.Text = m_Manager.FolderPath.Value != null ? m_Manager.FolderPath.Value : "";
      if (e.Changes.Focused)
        textBoxFolder.Focus();
    }

    private void NextFileChanged(object sender, ChangedEventArgs e)
    {
      if (e.Changes.ValueChanged)
        textBoxNextFile.Text = m_Manager.FileName.Value;
      if (e.Changes.Focused)
        textBoxNextFile.Focus();
    }

    private void FileTypesChanged(object sender, ChangedEventArgs e)
    {
      if (e.Changes.ValueChanged)
        SetFileTypeCheckBoxes();
      // Focus goes to TIF, the first box in the group, because the group box itself has no tab
      // stop.
      if (e.Changes.Focused)
        checkBoxTIF.Focus();
    }

    private void OrderingChanged(object sender, ChangedEventArgs e)
    {
      if (e.Changes.ValueChanged)
        SetOrderingRadioButtons();
    }

    private void SetOrderingRadioButtons()
    {
      // Any ordering other than Alphabetical checks the Chronological button. The two buttons
      // share a group box, so checking one clears the other.
      if (m_Manager.Ordering.Value == FileOrdering.Alphabetical)
        radioButtonAlphabetical.Checked = true;
      else
        radioButtonCreationTime.Checked = true;
    }

    private void NewSheetPerFileChanged(object sender, ChangedEventArgs e)
    {
      if (e.Changes.ValueChanged)
        checkBoxNewSheetPerFile.Checked = m_Manager.NewSheetPerFile.Value;
    }

    private void DeleteFilesChanged(object sender, ChangedEventArgs e)
    {
      if (e.Changes.ValueChanged)
        SetDeleteFilesCheckBox();
    }

    private void SetDeleteFilesCheckBox()
    {
      checkBoxDeleteFiles.Checked = m_Manager.DeleteFiles.Value;
      // Styling follows Checked after the assignment. A checked delete option shows bold and red,
      // and a cleared one goes back to the font and colour captured in the constructor.
      checkBoxDeleteFiles.Font = checkBoxDeleteFiles.Checked ? m_CheckBoxFontBold : m_CheckBoxFont;
      checkBoxDeleteFiles.ForeColor = checkBoxDeleteFiles.Checked ? System.Drawing.Color.Red : m_CheckBoxForeColor;
      checkBoxDeleteFiles.Refresh();
    }

    private void ResetChanged(object sender, ChangedEventArgs e)
    {
      // Only the manager's Enabled flag is mirrored; the event's change flags are not read.
      buttonReset.Enabled = m_Manager.Reset.Enabled;
    }

    private void SetFileTypeCheckBoxes()
    {
      // The mask is read once: each assignment fires its CheckedChanged handler, which writes
      // the box's type back to the manager.
      ImageFileTypes fileTypes = m_Manager.FileTypes.Value;
      checkBoxTIF.Checked = (fileTypes & ImageFileTypes.TIF) != 0;
      checkBoxPDF.Checked = (fileTypes & ImageFileTypes.PDF) != 0;
      checkBoxJPG.Checked = (fileTypes & ImageFileTypes.JPG) != 0;
      checkBoxBMP.Checked = (fileTypes & ImageFileTypes.BMP) != 0;
    }

    /// <summary>
    /// The designer wires this to Leave, not TextChanged, so the path reaches the manager when
    /// focus leaves the box rather than on each keystroke.
    /// </summary>
    private void textBoxFolder_TextChanged(object sender, EventArgs e)
    {
      if (m_Initialized)
        m_Manager.FolderPath.Value = textBoxFolder.Text;
    }

    /// <summary>
    /// This is also wired to Leave, so the file name is sent to the manager only when the box loses
    /// focus.
    /// </summary>
    private void textBoxNextFile_TextChanged(object sender, EventArgs e)
    {
      if (m_Initialized)
        m_Manager.FileName.Value = textBoxNextFile.Text;
    }

    private void buttonBrowseFolders_Click(object sender, EventArgs e)
    {
      m_Manager.BrowseFolders.Push();
    }

    private void buttonReset_Click(object sender, EventArgs e)
    {
      m_Manager.Reset.Push();
    }

    private void buttonBrowseFiles_Click(object sender, EventArgs e)
    {
      m_Manager.BrowseFiles.Push();
    }

    /// <summary>
    /// The box's bit is set or cleared in one write, so the mask never passes through a value
    /// without it; the same pattern applies to PDF, JPG and BMP.
    /// </summary>
    private void checkBoxTIF_CheckedChanged(object sender, EventArgs e)
    {
      // With the mask at TIF|PDF, clearing the box leaves PDF, and ticking it again gives TIF|PDF.
      m_Manager.FileTypes.Value = checkBoxTIF.Checked ? m_Manager.FileTypes.Value | ImageFileTypes.TIF : m_Manager.FileTypes.Value & ~ImageFileTypes.TIF;
    }

    private void checkBoxPDF_CheckedChanged(object sender, EventArgs e)
    {
      m_Manager.FileTypes.Value = checkBoxPDF.Checked ? m_Manager.FileTypes.Value | ImageFileTypes.PDF : m_Manager.FileTypes.Value & ~ImageFileTypes.PDF;
    }

    private void checkBoxJPG_CheckedChanged(object sender, EventArgs e)
    {
      m_Manager.FileTypes.Value = checkBoxJPG.Checked ? m_Manager.FileTypes.Value | ImageFileTypes.JPG : m_Manager.FileTypes.Value & ~ImageFileTypes.JPG;
    }

    private void checkBoxBMP_CheckedChanged(object sender, EventArgs e)
    {
      m_Manager.FileTypes.Value = checkBoxBMP.Checked ? m_Manager.FileTypes.Value | ImageFileTypes.BMP : m_Manager.FileTypes.Value & ~ImageFileTypes.BMP;
    }

    private void radioButtonAlphabetical_CheckedChanged(object sender, EventArgs e)
    {
      // When the other button is checked, this one is unchecked and also raises the event. The
      // Checked test keeps that case from writing, so each switch writes the ordering once.
      if(radioButtonAlphabetical.Checked && m_Initialized)
        m_Manager.Ordering.Value = FileOrdering.Alphabetical;
    }

    private void radioButtonCreationTime_CheckedChanged(object sender, EventArgs e)
    {
      if (radioButtonCreationTime.Checked && m_Initialized)
        m_Manager.Ordering.Value = FileOrdering.Chronological;
    }

    private void checkBoxNewSheetPerFile_CheckedChanged(object sender, EventArgs e)
    {
      if(m_Initialized)
        m_Manager.NewSheetPerFile.Value = checkBoxNewSheetPerFile.Checked;
    }

    private void checkBoxDeleteFiles_CheckedChanged(object sender, EventArgs e)
    {
      // This only stores the flag. The bold red styling comes from SetDeleteFilesCheckBox, which
      // runs through DeleteFilesChanged when the manager reports a value change.
      if(m_Initialized)
        m_Manager.DeleteFiles.Value = checkBoxDeleteFiles.Checked;
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
      // Setting DialogResult on a modally shown form closes it with Cancel.
      DialogResult = DialogResult.Cancel;
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      // buttonOK has no DialogResult, so the click alone leaves the dialog open; what OK does is
      // left to the manager's Push.
      m_Manager.OK.Push();
    }
  }//endclass FolderScanDialog
}
