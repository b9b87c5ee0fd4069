/*
 * Shows application-wide message boxes through the DevExpress XtraMessageBoxForm, with the OEM
 * application name as the caption. The ShowException overloads put the exception message into the
 * text as {0} and pick an icon from the buttons, then pass the finished string to ShowMessage. The
 * ShowMessage chain fills in defaults and moves the call onto the main form's UI thread when
 * needed. It then formats any arguments, beeps and shows the dialog. ShowWarning and ShowError are
 * shortcuts into the same chain. The main form comes from the shared EclipseToolsManager, so
 * dialogs get an owner only after that manager's MainForm has been set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using Galtarix.VRS.UI.Common.OEMBase;

using Galtarix.VRS.UI.Common.Tools.Properties;
using DevExpress.XtraEditors;


namespace Galtarix.VRS.UI.Common.Tools
{
    /// <summary>
    /// All members are static, so callers use the class without creating an instance.
    /// </summary>
    public class EclipseMessageBox
    {
        /// <summary>
        /// Show a message based on the rule. 
        /// Example: 1021002 Driver license is invalid. display as 1021002 - Driver license is invalid.
        /// </summary>
        const string cm_NUMBER_AND_MESSAGE_RULE = "{0} - {1}";

        /// <summary>
        /// Applied as the MaximumSize of each dialog form that the six-argument ShowMessage
        /// creates.
        /// </summary>
        private const int MAX_WIDTH = 600;
        private const int MAX_HEIGHT = 600;

        /// <summary>
        /// Wraps the MessageBeep Win32 API method with the passed parameters.
        /// </summary>
        /// <param name="uType">
        /// Message box alert style with its default value.
        ///		<list type="table">
        ///		<listheader>
        ///		<term>Value</term>
        ///		<description>Description</description>
        ///		</listheader>
        ///		<item>
        ///		<term>0x00000010L</term>
        ///		<description>
        ///		The message box contains a hand-stop icon.
        ///		</description>
        ///		</item>
        ///	    <item>
        ///		<term>0x00000030L</term>
        ///		<description>
        ///		The message box contains an exclamation-point icon.
        ///		</description>
        ///		</item>
        ///		<item>
        ///		<term>0x00000020L</term>
        ///		<description>
        ///		The message box contains a question-mark icon.
        ///		</description>
        ///		</item>
        ///     <item>
        ///		<term>0x00000040L</term>
        ///		<description>
        ///		The message box contains an icon consisting of a lowercase letter
        ///		"i" in a circle.
        ///		</description>
        ///		</item>
        ///	</list>
        /// </param>
        [DllImport("user32.dll")]		
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern bool MessageBeep(int uType);

        /// <summary>
        /// Shows only the exception message, with OK, the Error icon and Button2 as the default, by
        /// passing through the overloads below.
        /// </summary>
        public static DialogResult ShowException(object source, Exception e)
        {
            return ShowException(source, e, string.Empty);
        }

        /// <summary>
        /// Uses OK as the button set; msg may refer to the exception message as {0} and to args
        /// from {1} onward.
        /// </summary>
        public static DialogResult ShowException(object source, Exception e,
                           string msg, params object[] args)
        {
            return ShowException(source, e, msg, MessageBoxButtons.OK, args);
        }

        /// <summary>
        /// Shows the exception message alone, with the given buttons.
        /// </summary>
        public static DialogResult ShowException(object source, Exception e,
                           MessageBoxButtons buttons)
        {
            return ShowException(source, e, string.Empty, buttons);
        }

        /// <summary>
        /// YesNo and YesNoCancel get the Question icon and every other set gets Error. The second
        /// button is the default, so for YesNo the No answer is preselected.
        /// </summary>
        public static DialogResult ShowException(object source, Exception e,
                           string msg, MessageBoxButtons buttons, params object[] args)
        {
            return ShowException(source, e, msg, buttons,
                (buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel) ?
                MessageBoxIcon.Question : MessageBoxIcon.Error,
                MessageBoxDefaultButton.Button2, args);
        }

        public static DialogResult ShowException(object source, Exception e,
                           MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return ShowException(source, e, string.Empty, buttons, icon, defaultButton);
        }

        /// <summary>
        /// e must not be null, because e.Message is read. With msg "Cannot open {1}: {0}" and args
        /// { "a.dat" }, formatArgs becomes { e.Message, "a.dat" } and the text reads "Cannot open
        /// a.dat: " followed by the message. An empty or null msg shows e.Message alone.
        /// </summary>
        public static DialogResult ShowException(object source, Exception e,
                            string msg, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, params object[] args)
        {
            string format = string.IsNullOrEmpty(msg) ? "{0}" : msg;

            // e.Message is formatted in as {0}, followed by any extra arguments from {1} on.
            object[] formatArgs = new object[(args == null ? 0 : args.Length) + 1];
            formatArgs[0] = e.Message;
            if (args != null)
            {
                args.CopyTo(formatArgs, 1);
            }
            // The text is fully formatted here and no args are passed on, so braces inside
            // e.Message are not parsed a second time.
            return ShowMessage(string.Format(format, formatArgs), buttons, icon, defaultButton);
        }


        /// <summary>
        /// Shows msg with OK and the Exclamation icon; args, if any, fill its placeholders.
        /// </summary>
        public static DialogResult ShowMessage(string msg, params object[] args)
        {
            return ShowMessage(msg, MessageBoxButtons.OK, args);
        }

        /// <summary>
        /// Question icon for YesNo and YesNoCancel, Exclamation otherwise, and Button2 as the
        /// default.
        /// </summary>
        public static DialogResult ShowMessage(string msg, MessageBoxButtons buttons, params object[] args)
        {
            return ShowMessage(msg, buttons,
                (buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel) ?
                MessageBoxIcon.Question : MessageBoxIcon.Exclamation,
                MessageBoxDefaultButton.Button2, args);
        }

        public static DialogResult ShowMessage(string msg, MessageBoxButtons buttons, MessageBoxIcon icon,
                         MessageBoxDefaultButton defaultButton, params object[] args)
        {
            Form mainForm = null;

            // The owner is the shared manager's main form, or null when no main form has been set.
            if (EclipseToolsManager.GetInstance().MainForm != null)
            {
                mainForm = EclipseToolsManager.GetInstance().MainForm.GetMainForm();
            }

            // A call from a thread other than the main form's re-runs this same overload on that
            // form's thread. Invoke waits, so the caller still gets the pressed button. Without a
            // main form there is no marshaling, and the dialog runs on the calling thread.
            if (mainForm != null && mainForm.InvokeRequired)
            {
                ShowMessageDelegate showMessageDlg = new ShowMessageDelegate(ShowMessage);
                // args travels as a single element of Invoke's argument array and arrives as the
                // delegate's params array.
                return (DialogResult)mainForm.Invoke(showMessageDlg, msg, buttons, icon, defaultButton, args);
            }

            return ShowMessage(mainForm, msg, buttons, icon, defaultButton, args);
        }

        public static DialogResult ShowMessage(IWin32Window owner, string msg, MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton, params object[] args)
        {
            string text = msg;
            // Formats only when args are given, so a message with literal braces and no args is
            // shown as written.
            if (args != null && args.Length > 0)
            {
                text = string.Format(msg, args);
            }

            // The caption is always the OEM application name.
            return ShowMessage(owner,
                text,
                OEMResourceManager.GetInstance().ApplicationName,
                buttons,
                icon,
                defaultButton);
        }

        public static DialogResult ShowMessage(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // The icon's numeric value is passed as the beep type, so the sound follows the icon
            // listed in the MessageBeep documentation above.
            MessageBeep((int)icon);

            DevExpress.XtraEditors.XtraMessageBoxForm msgBoxForm = new DevExpress.XtraEditors.XtraMessageBoxForm();
            msgBoxForm.MaximumSize = new Size(MAX_WIDTH, MAX_HEIGHT);

            // Converts the WinForms enums into DevExpress arguments: the button set becomes an
            // array of results, the icon becomes a system icon, and the default button becomes a
            // zero-based index into that array.
            return msgBoxForm.ShowMessageBoxDialog(new XtraMessageBoxArgs(owner, text, caption,
                MessageBoxButtonsToDialogResults(buttons), MessageBoxIconToIcon(icon),
                MessageBoxDefaultButtonToInt(defaultButton)
                ));
        }

        // Added for DevExpress
        private static Icon MessageBoxIconToIcon(MessageBoxIcon icon)
        {
            // Error, Warning and Information share their values with Hand, Exclamation and
            // Asterisk, so these cases cover them too. None, and any other value, gives no icon.
            switch (icon)
            {
                case MessageBoxIcon.Hand: return SystemIcons.Error;
                case MessageBoxIcon.Exclamation: return SystemIcons.Exclamation;
                case MessageBoxIcon.Asterisk: return SystemIcons.Information;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                default: return null;
            }
        }

        //Added for DevExpress
        private static DialogResult[] MessageBoxButtonsToDialogResults(MessageBoxButtons buttons)
        {
            // OK, and any value not listed, yields a single OK result; the default-button index
            // counts positions in these arrays.
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore: return new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.RetryCancel: return new DialogResult[] { DialogResult.Retry, DialogResult.Cancel };
                case MessageBoxButtons.YesNo: return new DialogResult[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.YesNoCancel: return new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                default: return new DialogResult[] { DialogResult.OK };
            }
        }

        //Added for DevExpress
        private static int MessageBoxDefaultButtonToInt(MessageBoxDefaultButton defButton)
        {
            // Button3 and any value not listed map to index 2.
            switch (defButton)
            {
                case MessageBoxDefaultButton.Button1: return 0;
                case MessageBoxDefaultButton.Button2: return 1;
                default: return 2;
            }
        }

        /// <summary>
        /// Splits off a leading run of digits. "  42 Disk full " becomes "42 - Disk full", and "42"
        /// alone becomes "42 - ". Text without leading digits comes back trimmed but otherwise
        /// unchanged. message must not be null, since it is trimmed.
        /// </summary>
        private static String BuildMessageBasedOnRule(String message)
        {
            String strMessage = message.Trim();
            String strNumber = string.Empty;
            int intIndex = 0;
            String strText = string.Empty;

            if (string.Empty != strMessage)
            {
                foreach (char chr in strMessage)
                {
                    // Stops at the first character outside 0-9, so "12a3" yields the number 12 and
                    // the text "a3".
                    if ('0' > chr || chr > '9')
                    {
                        break;
                    }
                    strNumber += chr.ToString();
                    intIndex++;
                }

                // intIndex counts the digits taken, so Substring starts right after them.
                strText = strMessage.Substring(intIndex).Trim();
            }

            strMessage = string.Empty == strNumber ?
                         strMessage : string.Format(cm_NUMBER_AND_MESSAGE_RULE, strNumber, strText);

            return strMessage;
        }

        /// <summary>
        /// Matches the five-argument ShowMessage so that overload can be handed to Control.Invoke.
        /// </summary>
        private delegate DialogResult ShowMessageDelegate(string msg, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, params object[] args);

        /// <summary>
        /// Follows the same flow as the five-argument ShowMessage but fixes the Warning icon, which
        /// shares its value with Exclamation. It marshals by re-entering itself rather than
        /// ShowMessage.
        /// </summary>
        public static DialogResult ShowWarning(string msg, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton, params object[] args)
        {
            MessageBoxIcon icon = MessageBoxIcon.Warning;
            Form mainForm = null;

            if (EclipseToolsManager.GetInstance().MainForm != null)
            {
                mainForm = EclipseToolsManager.GetInstance().MainForm.GetMainForm();
            }
            if (mainForm != null && mainForm.InvokeRequired)
            {
                ShowWarningDelegate showWarningDlg = new ShowWarningDelegate(ShowWarning);
                return (DialogResult)mainForm.Invoke(showWarningDlg, msg, buttons, defaultButton, args);
            }

            string text = msg;
            if (args != null && args.Length > 0)
            {
                text = string.Format(msg, args);
            }

            return ShowMessage(mainForm,
                text,
                OEMResourceManager.GetInstance().ApplicationName,
                buttons,
                icon,
                defaultButton);
        }

        /// <summary>
        /// Uses OK, the Error icon and Button1; msg is shown without formatting, and the result is
        /// discarded.
        /// </summary>
        public static void ShowError(string msg)
        {
            ShowMessage(msg, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Goes straight to the owner overload, so no UI-thread marshaling happens here.
        /// </summary>
        public static void ShowError(IWin32Window owner, string msg)
        {
            ShowMessage(owner, msg, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Matches ShowWarning so it can be re-invoked on the main form's thread.
        /// </summary>
        private delegate DialogResult ShowWarningDelegate(string msg, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton, params object[] args);

    }
}
