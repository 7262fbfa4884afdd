/*
 * Drives one TestShellAPICore instance through a fixed script: log on, print the server time and a
 * few time zones, build a folder holding a switch and a server, link them, list and reserve them,
 * print the reservation, then undo all of it and log off. Later calls name the paths and the
 * reservation id that earlier calls create, so the order matters. Nothing catches exceptions, so a
 * failing call ends Main before the remaining steps, Logoff included.
 */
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
            // Any other count prints usage to standard error and exits with 1 before any
            // connection is made; a full run exits with 0.
            if (args.Length != 4)
            {
                Console.Error.WriteLine("Usage: Example.exe HOST PORT USER PASSWORD");
                return 1;
            }

            // int.Parse throws FormatException for a non-numeric port, before the constructor
            // runs.
            var api = new TestShellAPICore.TestShellAPICore(args[0], int.Parse(args[1]));
            // On Mono the library refuses every call until the time zone is set.
            api.SetServerTimeZoneId("UTC");
            api.Logon(args[2], args[3], "Global");

            string serverTime, resultXml;
            api.GetServerDateAndTime(out serverTime, out resultXml);
            Console.WriteLine("Server date and time: {0}", serverTime);

            string[,] timeZones;
            api.GetServerTimeZones(out timeZones);
            // Math.Min caps the output at three rows: with 40 zones rows 0 to 2 print, with 2
            // zones both print, and with none nothing prints.
            for (var i = 0; i < Math.Min(3, timeZones.GetLength(0)); i++)
            {
                Console.WriteLine("Time zone: {0} ({1})", timeZones[i, 0], timeZones[i, 1]);
            }

            // A folder, two resources with a port each, an attribute and a cable between the ports.
            string[,] resource, attributes, resources;
            api.CreateFolder("Example");
            api.CreateResource("Switch", "Generic Switch", "Switch1", "10.0.0.1", "Example", null, "a switch", out resource, out attributes, out resultXml);
            // The port gives no folder but names its parent as folder/name, Example/Switch1, so it
            // is created after the switch.
            api.CreateResource("Port", "Generic Port", "Port1", "1", null, "Example/Switch1", "", out resource, out attributes, out resultXml);
            api.CreateResource("Server", "Generic Server", "Server1", "10.0.0.2", "Example", null, "a server", out resource, out attributes, out resultXml);
            api.CreateResource("Port", "Generic Port", "Nic1", "eth0", null, "Example/Server1", "", out resource, out attributes, out resultXml);
            api.SetAttributeValue("Example/Switch1", "Vendor", "Acme");
            api.UpdatePhysicalConnection("Example/Switch1/Port1", "Example/Server1/Nic1", false);

            api.GetResourceList("Example", out resources, out resultXml);
            // The loop starts at row 1, so row 0 of the list is never printed, and only columns 0,
            // 2, 4 and 5 are shown.
            for (var i = 1; i < resources.GetLength(0); i++)
            {
                Console.WriteLine("Resource: {0} at {1} ({2}/{3})", resources[i, 0], resources[i, 2], resources[i, 4], resources[i, 5]);
            }
            // Reserve them for 30 minutes, print the reservation's details and end it.
            Guid reservationId;
            string[,] conflicts;
            api.CreateImmediateReservation("Example", args[2], 30, false, false, 0, null, null, null, null, out reservationId, out resultXml);
            // Only the switch and the server are named, not their ports; conflicts is overwritten
            // again by the details call below.
            api.AddResourcesToReservation(reservationId, new[] { "Example/Switch1", "Example/Server1" }, TestShellAPICore.Shareability.NotShared, out conflicts, out resultXml);
            api.GetReservationDetails(reservationId, out var name, out var description, out var start, out var end, out var status, out var provisioning,
                out var reserved, out conflicts, out var topologies, out var topologyResources, out var topologyRoutes, out var topologySegments,
                out var instructions, out var connectedRoutes, out var connectedSegments, out var routes, out var segments, out var permittedUsers,
                out var domain, out var topologyAttributes, out var connectors, out var connectorAttributes, out var liveStatus, out var services,
                out var serviceAttributes, out var apps, out resultXml);
            Console.WriteLine("Reservation: {0} in {1}, {2} from {3} to {4}", name, domain, status, start, end);
            for (var i = 1; i < reserved.GetLength(0); i++)
            {
                Console.WriteLine("Reserved: {0} (shared: {1})", reserved[i, 0], reserved[i, 3]);
            }
            // Teardown runs opposite to creation: the reservation ends before its resources are
            // deleted, and the folder goes last.
            api.EndReservation(reservationId, true);
            api.DeleteResources(new[] { "Example/Switch1", "Example/Server1" });
            api.DeleteFolder("Example");

            api.Logoff();
            return 0;
        }
    }
}
