// A stand-in for the resource-management server (see README): the console program that hosts it.
using System;
using System.Threading;

namespace ResourceManagementServer
{
    public static class Program
    {
        /// <summary>
        /// ResourceManagementServer.exe PORT [USER PASSWORD]: serves on this machine until stopped.
        /// </summary>
        public static int Main(string[] args)
        {
            int port;
            if ((args.Length != 1 && args.Length != 3) || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("Usage: ResourceManagementServer.exe PORT [USER PASSWORD]");
                return 1;
            }

            var service = args.Length == 3 ? new ResourceManagementService(args[1], args[2]) : new ResourceManagementService("admin", "admin");
            using (var host = service.Open("localhost", port))
            {
                Console.WriteLine("Serving at {0}", host.BaseAddresses[0]);
                Console.WriteLine("SecureLogon token: {0}", service.LogonToken);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
