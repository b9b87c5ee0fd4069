/*
 * Shows a small server window that turns an indicator panel green when a request arrives and back
 * to white when the response goes out. It also appends each response's elapsed and CPU times, in
 * milliseconds, to a log box. Both callbacks may arrive on another thread, so each one re-invokes
 * itself on the UI thread. Closing the form stops the server passed in at construction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit;

namespace VrsServer
{
	internal class MainForm : Form
	{
		private Server m_Server;
		private System.ComponentModel.IContainer components;

		private delegate void RequestHandler(VrsRequest request);
		private delegate void ResponseHandler(VrsResponse response);

		private System.Windows.Forms.TextBox Display;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonKill;
		private System.Windows.Forms.Panel panelButtons;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panelWaiting;

		public MainForm(Server server)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_Server = server;
		}

		public void RequestReceived(VrsRequest request)
		{
			// Invoke blocks the caller until the UI thread has run this method again, and on that
			// second pass InvokeRequired is false.
			if (InvokeRequired)
			{
				Invoke(new RequestHandler(RequestReceived), new object[] { request });
			}
			else
			{
				panelWaiting.BackColor = Color.Green;
			}
		}

		public void ResponseSent(VrsResponse response)
		{
			if (InvokeRequired)
			{
				Invoke(new ResponseHandler(ResponseSent), new object[] { response });
			}
			else
			{
				panelWaiting.BackColor = Color.White;
				Display.AppendText(String.Format(Resources.VrsServerTiming, Milliseconds(response.ElapsedTime).ToString(), Milliseconds(response.CPUTime).ToString()));
			}
		}

		private static int Milliseconds(float timeSeconds)
		{
			// The cast truncates toward zero, so 0.0127 s becomes 12 ms.
			return (int) (timeSeconds * 1000);
		}

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// This runs before the window closes, so the server stops along with it.
			m_Server.Stop();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Display = new TextBox();
			label1 = new Label();
			buttonKill = new Button();
			panelButtons = new Panel();
			panel1 = new Panel();
			panelWaiting = new Panel();
			panelButtons.SuspendLayout();
			panel1.SuspendLayout();
			SuspendLayout();
			// 
			// Display
			// 
			Display.Dock = DockStyle.Fill;
			Display.Location = new Point(0, 31);
			Display.Multiline = true;
			Display.Name = "Display";
			Display.ScrollBars = ScrollBars.Vertical;
			Display.Size = new Size(292, 262);
			Display.TabIndex = 0;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(59, 9);
			label1.Name = "label1";
			label1.Size = new Size(162, 13);
			label1.TabIndex = 1;
			label1.Text = "Log of Requests and Responses";
			label1.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// buttonKill
			// 
			buttonKill.Location = new Point(107, 6);
			buttonKill.Name = "buttonKill";
			buttonKill.Size = new Size(75, 23);
			buttonKill.TabIndex = 2;
			buttonKill.Text = "Kill";
			buttonKill.UseVisualStyleBackColor = true;
			// 
			// panelButtons
			// 
			panelButtons.Controls.Add(buttonKill);
			panelButtons.Dock = DockStyle.Bottom;
			panelButtons.Location = new Point(0, 293);
			panelButtons.Name = "panelButtons";
			panelButtons.Size = new Size(292, 35);
			panelButtons.TabIndex = 3;
			// 
			// panel1
			// 
			panel1.Controls.Add(panelWaiting);
			panel1.Controls.Add(label1);
			panel1.Dock = DockStyle.Top;
			panel1.Location = new Point(0, 0);
			panel1.Name = "panel1";
			panel1.Size = new Size(292, 31);
			panel1.TabIndex = 4;
			// 
			// panelWaiting
			// 
			panelWaiting.BackColor = Color.White;
			panelWaiting.Location = new Point(13, 4);
			panelWaiting.Name = "panelWaiting";
			panelWaiting.Size = new Size(40, 24);
			panelWaiting.TabIndex = 2;
			// 
			// MainForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(292, 328);
			Controls.Add(this.Display);
			Controls.Add(panel1);
			Controls.Add(panelButtons);
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			Name = "MainForm";
			Text = "VRS Server";
			FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
			panelButtons.ResumeLayout(false);
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			ResumeLayout(false);
			PerformLayout();

		}
		#endregion
	}
}
