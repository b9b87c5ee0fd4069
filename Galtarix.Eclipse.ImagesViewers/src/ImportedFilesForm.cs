using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Galtarix.Eclipse.ImagesViewers
{
	/// <summary>
	/// Lists the files of an import: every file with its remark, the failed ones in red, under a
	/// caption (the number of files imported, or the document's name).
	/// </summary>
	public class ImportedFilesForm : Form
	{
		private readonly Label labelCaption = new Label();
		private readonly ListView listFiles = new ListView();

		public ImportedFilesForm()
		{
			Text = "Imported Files";
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			ClientSize = new Size(480, 300);
			labelCaption.Dock = DockStyle.Top;
			labelCaption.Height = 24;
			labelCaption.TextAlign = ContentAlignment.MiddleLeft;
			listFiles.Dock = DockStyle.Fill;
			listFiles.View = View.Details;
			listFiles.FullRowSelect = true;
			listFiles.Columns.Add("File", 300);
			listFiles.Columns.Add("Remark", 160);
			Controls.Add(listFiles);
			Controls.Add(labelCaption);
		}

		public void Show(SortedList<string, string> files, SortedList<string, string> failedFiles, string strCaption)
		{
			labelCaption.Text = strCaption;
			listFiles.Items.Clear();
			foreach (var file in files)
			{
				var item = listFiles.Items.Add(file.Key);
				item.SubItems.Add(file.Value);
				if (failedFiles != null && failedFiles.ContainsKey(file.Key))
				{
					item.ForeColor = Color.Red;
				}
			}

			Show();
		}
	}
}
