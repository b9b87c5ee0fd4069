// Stand-in for the shared licence server client (Galtarix.SAL.Client), a licence service: no server is ever reached, so every request is refused.
using System;
using System.Collections.Generic;

namespace Galtarix.SAL.Client
{
    /// <summary>A licence server by name and port.</summary>
    public class SALicServerInfo
    {
        public SALicServerInfo(string serverName, int port)
        {
            ServerName = serverName;
            Port = port;
        }

        public string ServerName { get; }
        public int Port { get; }
    }

    /// <summary>The licence servers to try, with the connect and retry times.</summary>
    public class SALicServerInfoArray : List<SALicServerInfo>
    {
        public SALicServerInfoArray(int connectTimeout, int retryInterval, bool useBroadcast, bool useSecondary)
        {
        }
    }

    /// <summary>The client of the shared licence server.</summary>
    public class SALicClientSimple : IDisposable
    {
        public void SaveServerInfoList(SALicServerInfoArray servers)
        {
            throw new InvalidOperationException("[9001] The shared licence server refused the client configuration.");
        }

        public void SetLicenseName(int licenseId, string name)
        {
            throw new InvalidOperationException("[9001] The shared licence server refused the client configuration.");
        }

        public void Dispose()
        {
        }
    }
}
