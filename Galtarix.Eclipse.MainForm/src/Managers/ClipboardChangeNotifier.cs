using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Galtarix.Eclipse.JobsManagement;

namespace Galtarix.Eclipse.GeneralUI
{
    /// <summary>
    /// Tells the main form that the clipboard changed, so the Paste command follows what can be
    /// pasted: the program's own clipboard (cut and copy of pages and documents) and, on Windows,
    /// the system clipboard (files copied in another program). The event comes on the thread that
    /// installed the notifier.
    /// </summary>
    public class ClipboardChangeNotifier : NativeWindow
    {
        private const int WM_CLIPBOARDUPDATE = 0x031D;

        [DllImport("user32.dll")]
        private static extern bool AddClipboardFormatListener(IntPtr hwnd);

        private SynchronizationContext m_context;

        public event EventHandler ClipboardChanged;

        /// <summary>
        /// Starts the notifications for the window given with AssignHandle. Installing again
        /// (a re-created handle) listens once.
        /// </summary>
        public void Install()
        {
            if (m_context == null)
            {
                m_context = SynchronizationContext.Current ?? new SynchronizationContext();
                ClipboardManager.GetInstance().ClipboardChanged += OnClipboardChanged;
            }
            // Mono has no clipboard listener: there only the program's own clipboard is followed.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                AddClipboardFormatListener(Handle);
            }
        }

        public void Exit()
        {
            if (m_context != null)
            {
                ClipboardManager.GetInstance().ClipboardChanged -= OnClipboardChanged;
                m_context = null;
            }
            ReleaseHandle();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_CLIPBOARDUPDATE)
            {
                RaiseClipboardChanged(null);
            }
        }

        private void OnClipboardChanged(object sender, EventArgs e)
        {
            SynchronizationContext context = m_context;
            if (context != null)
            {
                context.Post(RaiseClipboardChanged, null);
            }
        }

        private void RaiseClipboardChanged(object state)
        {
            if (ClipboardChanged != null)
            {
                ClipboardChanged(this, EventArgs.Empty);
            }
        }
    }
}
