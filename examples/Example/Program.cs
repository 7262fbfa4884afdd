using System;

namespace Example
{
    /// <summary>
    /// Example.exe HOST PORT USER PASSWORD: logs on to the server, prints what it reads, logs off.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("Usage: Example.exe HOST PORT USER PASSWORD");
                return 1;
            }

            var api = new TestShellAPICore.TestShellAPICore(args[0], int.Parse(args[1]));
            // On Mono the library refuses every call until the time zone is set.
            api.SetServerTimeZoneId("UTC");
            api.Logon(args[2], args[3], "Global");

            string serverTime, resultXml;
            api.GetServerDateAndTime(out serverTime, out resultXml);
            Console.WriteLine("Server date and time: {0}", serverTime);

            string[,] timeZones;
            api.GetServerTimeZones(out timeZones);
            for (var i = 0; i < Math.Min(3, timeZones.GetLength(0)); i++)
            {
                Console.WriteLine("Time zone: {0} ({1})", timeZones[i, 0], timeZones[i, 1]);
            }

            api.Logoff();
            return 0;
        }
    }
}
