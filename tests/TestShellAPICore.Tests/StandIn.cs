using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using ResourceManagementServer;
using Xunit;

// The library keeps its endpoint and time zone per process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TestShellAPICore.Tests
{
    /// <summary>
    /// The server's stand-in, hosted in this process on a free port with a fresh state for each test.
    /// </summary>
    public abstract class StandIn : IDisposable
    {
        protected readonly ResourceManagementService Server = new ResourceManagementService("admin", "admin");
        protected readonly int Port = FreePort();
        private readonly ServiceHost m_Host;

        protected StandIn()
        {
            m_Host = Server.Open("localhost", Port);
        }

        /// <summary>
        /// A client that set its time zone and logged on as the administrator.
        /// </summary>
        protected TestShellAPICore LogOn()
        {
            var api = new TestShellAPICore("localhost", Port);
            api.SetServerTimeZoneId("UTC");
            api.Logon("admin", "admin", "");
            return api;
        }

        protected static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            m_Host.Close();
        }
    }
}
