using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using EvvoNor.PDFCompressionRemoteObject;

namespace EvvoNor.PDFCompressionProcess
{
    /// <summary>
    /// The PDF compression process: serves PDFRemoteObject on the IPC channel that its caller
    /// (RemotePDFCompressionProcess.Start) names, as long as the caller runs.
    /// Arguments: port name, object URI, the caller's process id, parent id (always 0).
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 3)
                return 1;
            Hashtable channelProperties = new Hashtable();
            channelProperties["portName"] = args[0];
            BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
            serverProvider.TypeFilterLevel = TypeFilterLevel.Full;
            ChannelServices.RegisterChannel(new IpcChannel(channelProperties, new BinaryClientFormatterSinkProvider(), serverProvider), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(PDFRemoteObject), args[1], WellKnownObjectMode.Singleton);
            // Under Mono, WaitForExit returns at once for a process that is not a child, so the caller
            // is looked up until it is gone.
            int nCallerId = int.Parse(args[2]);
            try
            {
                while (true)
                {
                    Process.GetProcessById(nCallerId).Dispose();
                    Thread.Sleep(1000);
                }
            }
            catch (ArgumentException)
            {
            }
            return 0;
        }
    }
}
