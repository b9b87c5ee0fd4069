/*
 * Immutable outcome of an invoked method: success and cancel flags, the error if any, and the
 * result object. All four are fixed by the single constructor, which overwrites the field
 * defaults, and no setters exist.
 */
namespace Galtarix.VRS.UI.Common.OCR.FR
{
    internal class MethodInvokeResult
    {
        private System.Exception m_oError = null;
        private object m_oResultObject;
        private bool m_bCancelled = false;
        private bool m_bSuccess = true;

        public MethodInvokeResult(bool success,
                            bool cancelled,
                            System.Exception error,
                            object data)
                            {
                                m_bSuccess = success;
                                m_bCancelled = cancelled;
                                m_oError = error;
                                m_oResultObject = data;
                            }

        public bool Success { get { return m_bSuccess; } }

        public System.Exception Error { get { return m_oError; } }

        public bool Cancelled { get { return m_bCancelled; } }

        public object ResultObject { get { return m_oResultObject; } }
    }
}
