using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using ResourceManagementServer;
using ValraLor.Contracts.ResourceManagement;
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

        protected static string Attribute(TestShellAPICore api, string resource, string name)
        {
            string value, resultXml;
            api.GetAttributeValue(resource, name, out value, out resultXml);
            return value;
        }

        protected static TestShellAPIErrorCode Refusal(Action call)
        {
            return Assert.Throws<TestShellAPIException>(call).ErrorCode;
        }

        protected static string[] Row(string[,] table, int row)
        {
            return Enumerable.Range(0, table.GetLength(1)).Select(column => table[row, column]).ToArray();
        }

        /// <summary>
        /// The cell of a table whose row 0 holds the column titles.
        /// </summary>
        protected static string Cell(string[,] table, int row, string column)
        {
            return table[row, Array.IndexOf(Row(table, 0), column)];
        }

        protected static string[] Column(string[,] table, string column)
        {
            return Enumerable.Range(1, table.GetLength(0) - 1).Select(row => Cell(table, row, column)).ToArray();
        }

        public void Dispose()
        {
            m_Host.Close();
        }
    }
}
