/*
 * Exercises the route and connector calls of TestShellAPICore against a lab that Lab builds fresh
 * for each test: three devices cabled to one switch, with the devices but not the switch held by a
 * running reservation. Each test changes routes or connectors and then reads the outcome back in
 * two ways: through Details, which keeps five of the GetReservationDetails tables, and through
 * Mappings, which reads the switch's resource mappings. Refusals are checked by error code. In the
 * reservation tables, row 0 sits before the entries, so a table with one row holds no entries.
 */
using System;
using System.ComponentModel;
using System.Linq;
using ValraLor.Contracts.ResourceManagement;
using static ValraLor.Contracts.ResourceManagement.TestShellAPIErrorCode;
using Xunit;

namespace TestShellAPICore.Tests
{
    public class RouteTests : StandIn
    {
        /// <summary>
        /// Each device port is cabled to the Sw1 port of the same number, so Dut1 reaches Dut2 over
        /// Dut1, SwP1, SwP2, Dut2.
        /// </summary>
        private const string Dut1 = "Lab/Dut1/P1";
        private const string Dut2 = "Lab/Dut2/P1";
        private const string Dut3 = "Lab/Dut3/P1";
        private const string SwP1 = "Lab/Sw1/P1";
        private const string SwP2 = "Lab/Sw1/P2";

        [Fact]
        public void GetRoutesSolutionFindsAPathAndKeepsNothing()
        {
            Guid id;
            var api = Lab(out id);
            string[,] routes;
            string resultXml;
            // The false is the keep flag and 3 the hop limit; the Requested table still having one
            // row afterwards shows that the solution was only computed and never added to the
            // reservation.
            api.GetRoutesSolution(id, new[] { Dut1 }, new[] { Dut2 }, MappingType.Bidirectional, 3, false, out routes, out resultXml);

            // A route row lists every port from source to target in order: the four-port path
            // takes three hops, within the limit of 3.
            Assert.Equal(new[] { Dut1, SwP1, SwP2, Dut2 }, Row(routes, 0));
            Assert.Equal(1, Details(api, id).Requested.GetLength(0));

            // Dut2/P2 on a second switch: the route goes there, not through Dut2/P1 and Dut2 itself.
            api.CreateResources(new[,]
            {
                { "Port", "Dut Port", "P2", "2", "", "Lab/Dut2", "" },
                { "Port", "L1 Port", "P4", "4", "", "Lab/Sw1", "" },
                { "Switch", "L1", "Sw2", "10.0.0.2", "Lab", "", "" },
                { "Port", "L1 Port", "T1", "1", "", "Lab/Sw2", "" },
                { "Port", "L1 Port", "T2", "2", "", "Lab/Sw2", "" }
            });
            // The new cabling gives a path Dut1, Sw1/P1, Sw1/P4, Sw2/T1, Sw2/T2, Dut2/P2 of six
            // ports and five hops, so the limit rises to 5 on the next call.
            api.UpdatePhysicalConnections(new[,] { { "Lab/Dut2/P2", "Lab/Sw2/T2" }, { "Lab/Sw1/P4", "Lab/Sw2/T1" } }, false);
            api.GetRoutesSolution(id, new[] { Dut1 }, new[] { "Lab/Dut2/P2" }, MappingType.Bidirectional, 5, false, out routes, out resultXml);
            Assert.Equal(new[] { Dut1, SwP1, "Lab/Sw1/P4", "Lab/Sw2/T1", "Lab/Sw2/T2", "Lab/Dut2/P2" }, Row(routes, 0));
        }

        [Fact]
        public void AddRoutesToReservationRequestsWithoutConnecting()
        {
            Guid id;
            var api = Lab(out id);
            // Unidirectional, alias r1, shared true: row 1 of Requested shows the type abbreviated
            // as "uni" and the flag as "True".
            Add(api, id, MappingType.Unidirectional, "r1", true);

            var details = Details(api, id);
            Assert.Equal(new[] { "1", Dut1, Dut2, "uni", "r1", "True" }, Row(details.Requested, 1));
            // Row 2 of RequestedSegments is the hop across the switch for route 1. Connected
            // keeping one row and the switch having no mapping show that adding only requests the
            // route.
            Assert.Equal(new[] { "1", SwP1, SwP2 }, Row(details.RequestedSegments, 2));
            Assert.Equal(1, details.Connected.GetLength(0));
            Assert.Empty(Mappings(api));
        }

        [Fact]
        public void CreateRouteInReservationConnectsAndMaps()
        {
            Guid id;
            var api = Lab(out id);
            // Create is always bidirectional with alias r1, hop limit 3 and no override.
            var routes = Create(api, id, Dut1, Dut2);

            // Column 3 is the fourth port of the route, the target at the end of the four-port
            // path.
            Assert.Equal(Dut2, routes[0, 3]);
            Assert.Equal(new[] { "1", Dut1, Dut2, "bi", "r1", "False" }, Row(Details(api, id).Connected, 1));
            // Mappings renders each mapping as "source target type"; connecting the route maps
            // switch port P1 to P2 in both directions.
            Assert.Equal(new[] { "Lab/Sw1/P1 Lab/Sw1/P2 bi" }, Mappings(api));
        }

        [Fact]
        public void CreateRoutesInReservationOverridesActiveRoutesOnlyWhenAsked()
        {
            Guid id;
            var api = Lab(out id);
            Create(api, id, Dut1, Dut2);
            // Dut1 to Dut3 needs SwP1, which the connected Dut1 to Dut2 route already uses, so
            // without override the call is refused.
            Assert.Equal(RouteIsCurrentlyConnected, Refusal(() => CreateRoutes(api, id, false)));
            CreateRoutes(api, id, true);

            // After the override, Dut1 to Dut2 is no longer connected but is still requested, and
            // the switch maps P1 to P3 in place of P2.
            var details = Details(api, id);
            Assert.Equal(new[] { Dut3 }, Column(details.Connected, "Target"));
            Assert.Equal(new[] { Dut2, Dut3 }, Column(details.Requested, "Target"));
            Assert.Equal(new[] { "Lab/Sw1/P1 Lab/Sw1/P3 bi" }, Mappings(api));
        }

        [Fact]
        public void ConnectAndDisconnectRoutesInReservationMapAndUnmap()
        {
            Guid id;
            var api = Lab(out id);
            Add(api, id, MappingType.Bidirectional, "r1", false);
            string[,] routes, segments;
            string resultXml;
            // Connecting a route that is only requested produces the same switch mapping as
            // CreateRouteInReservation.
            api.ConnectRoutesInReservation(id, new[,] { { Dut1, Dut2 } }, MappingType.Bidirectional, out routes, out segments, out resultXml);
            Assert.Equal(new[] { "1", SwP1, SwP2 }, Row(segments, 2));
            Assert.Equal(new[] { "Lab/Sw1/P1 Lab/Sw1/P2 bi" }, Mappings(api));

            // The ends are given reversed, and the bidirectional route is still found and
            // unmapped.
            api.DisconnectRoutesInReservation(id, new[,] { { Dut2, Dut1 } }, out routes, out segments, out resultXml);
            var details = Details(api, id);
            // Disconnecting empties Connected to its single row but leaves the route in Requested
            // (two rows).
            Assert.Equal(new[] { 1, 2 }, new[] { details.Connected.GetLength(0), details.Requested.GetLength(0) });
            Assert.Empty(Mappings(api));

            api.ConnectRoutesInReservation(id, new[,] { { Dut1, Dut2 } }, MappingType.Bidirectional, out routes, out segments, out resultXml);
            // Ending the reservation while the route is connected also removes its switch mapping.
            api.EndReservation(id, true);
            Assert.Empty(Mappings(api));
        }

        [Fact]
        public void RemoveRoutesFromReservationDisconnectsAndRemovesThatType()
        {
            Guid id;
            var api = Lab(out id);
            Create(api, id, Dut1, Dut2);
            string[,] routes, segments;
            string resultXml;
            // The mapping type is part of the match: the route exists as bidirectional, so asking
            // to remove a unidirectional one finds nothing.
            Assert.Equal(EntityNotFound, Refusal(() => api.RemoveRoutesFromReservation(id, new[,] { { Dut1, Dut2 } }, MappingType.Unidirectional, out routes, out segments, out resultXml)));
            api.RemoveRoutesFromReservation(id, new[,] { { Dut1, Dut2 } }, MappingType.Bidirectional, out routes, out segments, out resultXml);

            // The answer lists the removed route; afterwards it is gone from Requested and from
            // the switch mappings.
            Assert.Equal(new[] { "1", Dut1, Dut2, "bi" }, Row(routes, 1).Take(4));
            Assert.Equal(1, Details(api, id).Requested.GetLength(0));
            Assert.Empty(Mappings(api));
        }

        [Fact]
        public void GetRouteSegmentsListsConnectedRoutesThroughAResource()
        {
            Guid id;
            var api = Lab(out id);
            Create(api, id, Dut1, Dut2);
            string[,] routes;
            string resultXml;
            // Querying the switch itself, not one of its ports, finds the connected route through
            // its ports; Dut3 lies on no connected route, so its query answers an empty table.
            api.GetRouteSegments("Lab/Sw1", out routes, out resultXml);
            Assert.Equal(new[] { Dut1, SwP1, SwP2, Dut2 }, Row(routes, 0));
            api.GetRouteSegments(Dut3, out routes, out resultXml);
            Assert.Empty(routes);
        }

        [Fact]
        public void UpdateRouteAliasesInReservationRenamesTheRoute()
        {
            Guid id;
            var api = Lab(out id);
            Add(api, id, MappingType.Bidirectional, "r1", false);
            string resultXml;
            // This call takes the reservation id as a string and names the route by its source and
            // target.
            api.UpdateRouteAliasesInReservation(id.ToString(), new[,] { { Dut1, Dut2, "uplink" } }, out resultXml);
            Assert.Equal(new[] { "uplink" }, Column(Details(api, id).Requested, "Alias"));
        }

        [Fact]
        public void SetRouteAttributesSetsTheResourceNextToSourceOrTarget()
        {
            Guid id;
            var api = Lab(out id);
            Create(api, id, Dut1, Dut2);
            // Attributes are passed as flat name, value pairs. Source changes the switch port next
            // to the source (SwP1) and Target the one next to the target (SwP2).
            api.SetRouteAttributes(id, Dut1, Dut2, RouteAttributesChangeTarget.Source, new[] { "Vlan", "10" });
            api.SetRouteAttributes(id, Dut1, Dut2, RouteAttributesChangeTarget.Target, new[] { "Vlan", "20", "Duplex", "Full" });

            Assert.Equal(new[] { "10", "20", "Full" }, new[] { Attribute(api, SwP1, "Vlan"), Attribute(api, SwP2, "Vlan"), Attribute(api, SwP2, "Duplex") });
            // Duplex was set only on the target side, so SwP1 has no such attribute.
            Assert.Equal(AttributeNotFound, Refusal(() => Attribute(api, SwP1, "Duplex")));
        }

        [Fact]
        public void SetRouteAttributesViaAliasSetsAllRouteResources()
        {
            Guid id;
            var api = Lab(out id);
            Create(api, id, Dut1, Dut2);
            // All reaches every switch port of the route named r1; an alias that no route has is
            // refused.
            api.SetRouteAttributesViaAlias(id, "r1", RouteAttributesChangeTarget.All, new[] { "Vlan", "30" });

            Assert.Equal(new[] { "30", "30" }, new[] { Attribute(api, SwP1, "Vlan"), Attribute(api, SwP2, "Vlan") });
            Assert.Equal(EntityNotFound, Refusal(() => api.SetRouteAttributesViaAlias(id, "r2", RouteAttributesChangeTarget.All, new[] { "Vlan", "30" })));
        }

        [Fact]
        public void SetConnectorsInReservationAddsAndUpdatesConnectors()
        {
            Guid id;
            var api = Lab(out id);
            Create(api, id, Dut1, Dut2);
            // The first connector shows "Connected" because route r1 between the same ports is
            // connected. The second is given by device names and has no route, so it shows
            // "Disconnected".
            var set = SetConnectors(api, id);
            Assert.Equal(new[] { Dut1, Dut2, "bi", "link", "Connected" }, Row(set, 1));
            Assert.Equal(new[] { "Lab/Dut3", "Lab/Dut1", "uni", "", "Disconnected" }, Row(set, 2));

            // The ends are given reversed and the alias list still has two entries, so the
            // existing Dut1 to Dut2 connector is updated to uni, "back" rather than a third one
            // being added.
            api.SetConnectorsInReservation(id, new[,] { { Dut2, Dut1, "uni", "back" } }, out set);
            Assert.Equal(new[] { "back", "" }, Column(Details(api, id).Connectors, "Alias"));
            // Sw1/P3 belongs to the switch, which the reservation does not hold, so the connector
            // is refused.
            Assert.Equal(EntityNotFound, Refusal(() => api.SetConnectorsInReservation(id, new[,] { { Dut1, "Lab/Sw1/P3", "bi", "" } }, out set)));
        }

        [Fact]
        public void RemoveConnectorsFromReservationAnswersTheRemovedOnes()
        {
            Guid id;
            var api = Lab(out id);
            SetConnectors(api, id);
            string[,] removed;
            string resultXml;
            // The connector was set as Dut3 to Dut1; naming it in the other order still removes
            // it, and the answer gives it in its stored direction with Lab/Dut3 as source.
            api.RemoveConnectorsFromReservation(id, new[,] { { "Lab/Dut1", "Lab/Dut3" } }, out removed, out resultXml);

            Assert.Equal(new[] { "Lab/Dut3" }, Column(removed, "Source"));
            Assert.Equal(new[] { Dut1 }, Column(Details(api, id).Connectors, "Source"));
        }

        [Fact]
        public void UpdateConnectorAliasInReservationSetsDirectionAndAlias()
        {
            Guid id;
            var api = Lab(out id);
            SetConnectors(api, id);
            // No route was created in this test, so the connector stays "Disconnected" while its
            // type and alias change.
            api.UpdateConnectorAliasInReservation(id, Dut1, Dut2, MappingType.Unidirectional, "uplink");
            Assert.Equal(new[] { "1", Dut1, Dut2, "uni", "uplink", "Disconnected" }, Row(Details(api, id).Connectors, 1));
        }

        [Fact]
        public void SetConnectorAttributesShowsInTheReservationDetails()
        {
            Guid id;
            var api = Lab(out id);
            SetConnectors(api, id);
            // Attributes are name, value rows; each row of ConnectorAttributes starts with the
            // number of its connector.
            api.SetConnectorAttributes(id, Dut1, Dut2, new[,] { { "Speed", "10G" } });
            Assert.Equal(new[] { "1", "Speed", "10G" }, Row(Details(api, id).ConnectorAttributes, 1));
        }

        [Fact]
        public void SetConnectorAttributesViaAliasSetsTheAliasedConnector()
        {
            Guid id;
            var api = Lab(out id);
            SetConnectors(api, id);
            // The alias "link" names the Dut1 to Dut2 connector set by SetConnectors; an alias
            // that no connector has is refused.
            api.SetConnectorAttributesViaAlias(id, "link", new[,] { { "Colour", "red" } });
            Assert.Equal(new[] { "1", "Colour", "red" }, Row(Details(api, id).ConnectorAttributes, 1));
            Assert.Equal(EntityNotFound, Refusal(() => api.SetConnectorAttributesViaAlias(id, "none", new[,] { { "Colour", "red" } })));
        }

        [Fact]
        public void RouteWithoutAPathWithinMaxHopsOrOutsideTheReservationIsRefused()
        {
            Guid id;
            var api = Lab(out id);
            string[,] routes;
            string resultXml;
            // The only path needs three hops (four ports), so a limit of 2 leaves no route.
            Assert.Equal(NoAvailableRoute, Refusal(() => api.CreateRouteInReservation(id.ToString(), Dut1, Dut2, false, MappingType.Bidirectional, 2, "", false, out routes, out resultXml)));
            // The target is a switch port, and the reservation holds only the devices.
            Assert.Equal(EntityNotFound, Refusal(() => Create(api, id, Dut1, "Lab/Sw1/P3")));
        }

        [Fact]
        public void LibraryChecksTheMatricesAndMappingType()
        {
            Guid id;
            var api = Lab(out id);
            string[,] routes, segments;
            string resultXml;
            // The matrix widths are checked before anything is sent: connecting needs two columns,
            // aliases three, connectors four. Even with four columns, 10001 connector rows are
            // refused.
            Assert.Equal(General, Refusal(() => api.ConnectRoutesInReservation(id, new string[1, 3], MappingType.Bidirectional, out routes, out segments, out resultXml)));
            Assert.Equal(General, Refusal(() => api.UpdateRouteAliasesInReservation(id.ToString(), new string[1, 2], out resultXml)));
            Assert.Equal(General, Refusal(() => api.SetConnectorsInReservation(id, new string[1, 3], out routes)));
            Assert.Equal(General, Refusal(() => api.SetConnectorsInReservation(id, new string[10001, 4], out routes)));
            // A MappingType value outside the enum throws InvalidEnumArgumentException, not a
            // TestShellAPIException with an error code.
            Assert.Throws<InvalidEnumArgumentException>(() => Add(api, id, (MappingType)2, "", false));
            // None of the refused calls added a route.
            Assert.Equal(1, Details(api, id).Requested.GetLength(0));
        }

        /// <summary>
        /// Folder Lab: devices Dut1, Dut2, Dut3 with a port P1 each, cabled to the ports P1, P2, P3 of
        /// switch Sw1; a running reservation holds the devices (not the switch).
        /// </summary>
        private TestShellAPICore Lab(out Guid id)
        {
            var api = LogOn();
            api.CreateFolder("Lab");
            // In each row the third value is the name. Switches and devices give the folder Lab in
            // the fifth value, and ports give their parent resource in the sixth.
            api.CreateResources(new[,]
            {
                { "Switch", "L1", "Sw1", "10.0.0.1", "Lab", "", "" },
                { "Port", "L1 Port", "P1", "1", "", "Lab/Sw1", "" },
                { "Port", "L1 Port", "P2", "2", "", "Lab/Sw1", "" },
                { "Port", "L1 Port", "P3", "3", "", "Lab/Sw1", "" },
                { "Device", "Dut", "Dut1", "10.0.1.1", "Lab", "", "" },
                { "Port", "Dut Port", "P1", "1", "", "Lab/Dut1", "" },
                { "Device", "Dut", "Dut2", "10.0.1.2", "Lab", "", "" },
                { "Port", "Dut Port", "P1", "1", "", "Lab/Dut2", "" },
                { "Device", "Dut", "Dut3", "10.0.1.3", "Lab", "", "" },
                { "Port", "Dut Port", "P1", "1", "", "Lab/Dut3", "" }
            });
            api.UpdatePhysicalConnections(new[,] { { Dut1, SwP1 }, { Dut2, SwP2 }, { Dut3, "Lab/Sw1/P3" } }, false);
            string[,] conflicts;
            string resultXml;
            api.CreateImmediateReservation("Routes", "admin", 60, false, false, 0, null, null, null, null, out id, out resultXml);
            // Only the three devices are added, so switch ports and their attributes lie outside
            // the reservation, which several refusals depend on.
            api.AddResourcesToReservation(id, new[] { "Lab/Dut1", "Lab/Dut2", "Lab/Dut3" }, Shareability.NotShared, out conflicts, out resultXml);
            return api;
        }

        private static void Add(TestShellAPICore api, Guid id, MappingType type, string alias, bool shared)
        {
            string[,] routes;
            string resultXml;
            // Always requests Dut1 to Dut2 with hop limit 3; the route is only added, not
            // connected.
            api.AddRoutesToReservation(id, new[] { Dut1 }, new[] { Dut2 }, type, 3, alias, shared, out routes, out resultXml);
        }

        private static string[,] Create(TestShellAPICore api, Guid id, string source, string target)
        {
            string[,] routes;
            string resultXml;
            api.CreateRouteInReservation(id.ToString(), source, target, false, MappingType.Bidirectional, 3, "r1", false, out routes, out resultXml);
            return routes;
        }

        private static void CreateRoutes(TestShellAPICore api, Guid id, bool overrideActiveRoutes)
        {
            string[,] routes;
            string resultXml;
            // Dut1 to Dut3 under alias r2 competes with Create's route for SwP1; the caller
            // chooses whether to override.
            api.CreateRoutesInReservation(id.ToString(), new[] { Dut1 }, new[] { Dut3 }, overrideActiveRoutes, MappingType.Bidirectional, 3, "r2", false, out routes, out resultXml);
        }

        /// <summary>
        /// Connectors Dut1/P1 to Dut2/P1 (bi, "link") and Dut3 to Dut1 (uni, no alias); answers the set ones.
        /// </summary>
        private static string[,] SetConnectors(TestShellAPICore api, Guid id)
        {
            string[,] set;
            // The second connector uses device names rather than ports, and its direction runs
            // from Dut3 back to Dut1.
            api.SetConnectorsInReservation(id, new[,] { { Dut1, Dut2, "bi", "link" }, { "Lab/Dut3", "Lab/Dut1", "uni", "" } }, out set);
            return set;
        }

        /// <summary>
        /// Each mapping of the switch as "source target type".
        /// </summary>
        private static string[] Mappings(TestShellAPICore api)
        {
            string[,] mappings;
            string resultXml;
            api.GetResourceMappings(new[] { "Lab/Sw1" }, out mappings, out resultXml);
            // Row 0 is skipped, and each remaining row is joined with spaces; when the switch has
            // no mappings, the table has one row and the result is empty.
            return Enumerable.Range(1, mappings.GetLength(0) - 1).Select(row => string.Join(" ", Row(mappings, row))).ToArray();
        }

        private sealed class RouteTables
        {
            /// <summary>
            /// Only the five tables that the route tests read are kept.
            /// </summary>
            public string[,] Connected, Requested, RequestedSegments, Connectors, ConnectorAttributes;
        }

        private static RouteTables Details(TestShellAPICore api, Guid id)
        {
            var t = new RouteTables();
            // The other fourteen tables go into o and every string output into s; the out
            // arguments must follow the order of the GetReservationDetails parameters so that each
            // kept table lands in its field.
            var o = new string[14][,];
            string s, resultXml;
            api.GetReservationDetails(id, out s, out s, out s, out s, out s, out s, out o[0], out o[1], out o[2], out o[3], out o[4], out o[5], out o[6],
                out t.Connected, out o[7], out t.Requested, out t.RequestedSegments, out o[8], out s, out o[9], out t.Connectors, out t.ConnectorAttributes,
                out o[10], out o[11], out o[12], out o[13], out resultXml);
            return t;
        }
    }
}
