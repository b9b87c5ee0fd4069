/*
 * Returns a .NET Remoting proxy for IPDFRemoteObject at an IPC URL built from two fixed GUID
 * strings, the first as the channel port name and the second as the object URI.
 */
using System;

namespace EvvoNor.IPDFCompressionRemoteObject
{
    public class Utilities
    {
        #region Variables
        public static string EvvoNorPDFCompressionProcessGuid = "3bee8963-f89a-4928-8cf8-82140bf8a0e5";
        public static string EvvoNorIPDFCompressionRemoteObjectGuid = "aa539ab6-27da-4a80-91b6-730fd609b80e";
        #endregion
        public static string GetIPCPDFCompressionRemoteObjectURL()
        {
            return string.Format("ipc://{0}/{1}", EvvoNorPDFCompressionProcessGuid, EvvoNorIPDFCompressionRemoteObjectGuid);
        }
        public static IPDFRemoteObject GetPDFRemoteObject()
        {
            // GetObject only builds the proxy, so an absent server fails at the first method call.
            return (IPDFRemoteObject)Activator.GetObject(typeof(IPDFRemoteObject), Utilities.GetIPCPDFCompressionRemoteObjectURL());
        }
    }
}
