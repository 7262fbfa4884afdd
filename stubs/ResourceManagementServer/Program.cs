// A stand-in for the resource-management server (see README): the console program that hosts it.
using System;
using System.Linq;
using System.Threading;

namespace ResourceManagementServer
{
    public static class Program
    {
        /// <summary>
        /// ResourceManagementServer.exe PORT [USER PASSWORD] [--templates FILE]: serves on this machine
        /// until stopped. FILE holds the abstract templates (serialized AbstractTemplateShortInfo items).
        /// </summary>
        public static int Main(string[] args)
        {
            var arguments = args.ToList();
            var templatesOption = arguments.IndexOf("--templates");
            string templatesFile = null;
            if (templatesOption >= 0 && templatesOption + 1 < arguments.Count)
            {
                templatesFile = arguments[templatesOption + 1];
                arguments.RemoveRange(templatesOption, 2);
                args = arguments.ToArray();
            }

            int port;
            if ((args.Length != 1 && args.Length != 3) || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("Usage: ResourceManagementServer.exe PORT [USER PASSWORD] [--templates FILE]");
                return 1;
            }

            var service = args.Length == 3 ? new ResourceManagementService(args[1], args[2]) : new ResourceManagementService("admin", "admin");
            if (templatesFile != null)
            {
                service.LoadTemplates(templatesFile);
            }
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
