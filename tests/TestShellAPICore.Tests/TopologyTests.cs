/*
 * Tests the topology, service, app and layout calls of the client against the in-process server
 * from StandIn, which is new for each test. Most tests start from Lab, which builds a running
 * reservation Source owned by bob and saves it as Topologies/Web, so each test can reserve,
 * reload, activate or inspect that topology. Reserve and Immediate wrap
 * CreateImmediateReservation. TopologyDetails and Details gather the long out-parameter lists of
 * the two detail calls into small holder classes, keeping only the tables the tests read. Every
 * table has its column titles in row 0, so a row count of 1 means an empty table. Two tests call
 * the ApiCommandResultHelper converters directly, without a server call.
 */
using System;
using System.Linq;
using ValraLor.Contracts.ResourceManagement;
using ValraLor.ResourceManagement.Service.APIService;
using static ValraLor.Contracts.ResourceManagement.TestShellAPIErrorCode;
using Xunit;

namespace TestShellAPICore.Tests
{
    public class TopologyTests : StandIn
    {
        /// <summary>
        /// Path under which Lab saves Source. Tests use it as the topology argument and as the
        /// value they expect back in name and path columns.
        /// </summary>
        private const string Web = "Topologies/Web";

        [Fact]
        public void SaveReservationAsTopologyKeepsWhatTheReservationHolds()
        {
            Guid source;
            var api = Lab(out source);
            var web = TopologyDetails(api, Web);
            // Owner is bob, the owner of Source, not the admin who made the call. The alias is the
            // last part of the path. The driver stays null because nothing has set one yet.
            Assert.Equal(new[] { "bob", "Web", null }, new[] { web.Owner, web.Alias, web.Driver });
            Assert.Equal(new[] { "Lab/Sw1", "Lab/Srv1" }, Column(web.Resources, "Name"));
            // Srv1 is the only resource with an attribute, the OS=Linux that Lab sets, so it fills
            // the one data row.
            Assert.Equal(new[] { "2", "Lab/Srv1", "OS", "Linux", "String" }, Row(web.Attributes, 1));
            // The global input Speed=10G comes from the global table that Lab passes when it
            // creates Source. The two columns after the value are blank.
            Assert.Equal(new[] { "Speed", "10G", "", "" }, Row(web.Global, 1));
            Assert.Equal(new[] { "1", "Vlan", "V1" }, Row(web.Services, 1));
            Assert.Equal(new[] { "1", "Id", "7" }, Row(web.ServiceAttributes, 1));
            Assert.Equal(new[] { "web", "", "web" }, Row(web.Apps, 1));
            // A plain reservation has no abstract resources, routes, connectors, parent or extra
            // inputs, so each of these tables holds only its header row.
            Assert.All(web.Empty.Concat(new[] { web.Parent, web.Requirements, web.Additional }), table => Assert.Equal(1, table.GetLength(0)));

            string xml;
            // An empty folder saves the topology at the root, so later calls find it as plain
            // "Flat".
            api.SaveReservationAsTopology(source.ToString(), "", "Flat", false, out xml);
            Assert.Contains("<Name>Flat</Name>", xml);
            // Lab has already saved Topologies/Web, so saving under the same folder and name is
            // refused. The next call names a folder that does not exist and gets EntityNotFound
            // instead.
            Assert.Equal(EntityWithTheSameNameAlreadyExists, Refusal(() => api.SaveReservationAsTopology(source.ToString(), "Topologies", "Web", false, out xml)));
            Assert.Equal(EntityNotFound, Refusal(() => api.SaveReservationAsTopology(source.ToString(), "Nowhere", "Web", false, out xml)));
        }

        [Fact]
        public void SaveReservationAsTopologyKeepsRoutesNotConnectedOnlyWhenAsked()
        {
            Guid source;
            var api = Lab(out source);
            // Adds a port under Srv1 and wires it to Sw1's P1, so that a route between the two
            // ports can join Source.
            api.CreateResource("Port", "NIC", "Nic", "eth0", "", "Lab/Srv1", "", out _, out _, out _);
            api.UpdatePhysicalConnection("Lab/Srv1/Nic", "Lab/Sw1/P1", false);
            string[,] routes;
            string xml;
            api.AddRoutesToReservation(source, new[] { "Lab/Srv1/Nic" }, new[] { "Lab/Sw1/P1" }, MappingType.Bidirectional, 2, "r", false, out routes, out xml);
            // The two saves differ only in the last argument. As the test name and assertions
            // show, false leaves the route out of Connected and true keeps it in All.
            api.SaveReservationAsTopology(source.ToString(), "", "Connected", false, out xml);
            api.SaveReservationAsTopology(source.ToString(), "", "All", true, out xml);
            // Empty[3] is the route table from GetTopologyDetails. It has only its header for
            // Connected, and for All its first row names the route's two ends.
            Assert.Equal(1, TopologyDetails(api, "Connected").Empty[3].GetLength(0));
            Assert.Equal(new[] { "1", "Lab/Srv1/Nic", "Lab/Sw1/P1" }, Row(TopologyDetails(api, "All").Empty[3], 1).Take(3));
        }

        [Fact]
        public void GetTopologyDetailsShowsTheParentOfATopologySavedFromOne()
        {
            Guid source;
            var api = Lab(out source);
            var id = Reserve(api, "Mine", Web);
            string xml;
            // The reservation Mine was created from Web, so the topology saved from it records Web
            // as its parent. The parent row reads: index, path, alias, type Regular and state
            // Ready.
            api.SaveReservationAsTopology(id.ToString(), "Topologies", "Derived", true, out xml);
            Assert.Equal(new[] { "1", Web, "Web", "Regular", "Ready" }, Row(TopologyDetails(api, "Topologies/Derived").Parent, 1));
        }

        [Fact]
        public void AddTopologyToReservationReservesItsPartsAndInputs()
        {
            Guid source;
            var api = Lab(out source);
            var id = Immediate(api, "Mine", "admin");
            string[,] conflicts;
            string xml;
            // The global table overrides the topology's Speed for this reservation only. The last
            // input arguments are null.
            api.AddTopologyToReservation(id, Web, new[,] { { "Speed", "40G" } }, null, null, out conflicts, out xml);
            // Sw1 is held NotShared by bob's running Source, so it is reported as a conflict,
            // along with the reservation that holds it and that reservation's owner. Srv1 is
            // Shared there and adds no conflict, which is why the table has exactly one data row.
            Assert.Equal(new[] { "Lab/Sw1", "Reserved", "Web", "Source", "bob" }, Row(conflicts, 1).Take(5));
            Assert.Equal(2, conflicts.GetLength(0));

            var details = Details(api, id);
            Assert.Equal(new[] { "1", Web, "Web", "Regular", "Ready" }, Row(details.Topologies, 1));
            Assert.Equal(new[] { "1", "Lab/Srv1", "10.0.0.2", "True", "Available", "False", "False", "Srv1", "Server", "Rack" }, Row(details.TopologyResources, 2));
            Assert.Equal(new[] { "1", "Lab/Srv1", "Srv1", "OS", "Linux", "Set" }, Row(details.TopologyAttributes, 1));
            Assert.Equal(new[] { Web, "" }, Row(details.Instructions, 1));
            Assert.Equal(new[] { "1", "Vlan", "V1" }, Row(details.Services, 1));
            Assert.Equal(new[] { "web", "", "web" }, Row(details.Apps, 1));
            // The topology has no routes, so the reservation's topology route table has only its
            // header.
            Assert.Equal(1, details.TopologyRoutes.GetLength(0));

            string[,] global, requirements, additional;
            api.GetReservationInputs(id, out global, out requirements, out additional, out xml);
            // The reservation's input shows 40G, the value passed at the call above, not the 10G
            // saved in the topology.
            Assert.Equal(new[] { "Speed", "40G", "" }, Row(global, 1));
            // A topology path that does not exist is refused.
            Assert.Equal(EntityNotFound, Refusal(() => api.AddTopologyToReservation(id, "Topologies/None", null, null, null, out conflicts, out xml)));
        }

        [Fact]
        public void CreateReservationWithATopologyReservesIt()
        {
            Guid source;
            var api = Lab(out source);
            var id = Reserve(api, "Mine", Web);
            // Passing the topology to CreateImmediateReservation reserves its resources at
            // creation, with no separate AddTopologyToReservation call.
            Assert.Equal(new[] { "Lab/Sw1", "Lab/Srv1" }, Column(Details(api, id).Resources, "Name"));

            string[,] reservations, users;
            string xml;
            api.GetStartedReservations("admin", out reservations, out users, out xml);
            // The filter is admin, so only Mine is listed. bob's Source has no row, and the single
            // row names Web as its topology.
            Assert.Equal(new[] { Web }, Column(reservations, "Topologies"));
            Assert.Equal(EntityNotFound, Refusal(() => Reserve(api, "None", "Topologies/None")));
        }

        [Fact]
        public void ActivateTopologyAnswersTheActivatedTopology()
        {
            Guid source;
            var api = Lab(out source);
            var id = Immediate(api, "Mine", "admin");
            string[,] activated, resources, attributes, routes, connectors, segments;
            string xml;
            // Mine starts without a topology. Activating Web answers the activation row, the
            // topology's resources and attributes, and route, connector and segment tables that
            // hold only their headers.
            api.ActivateTopology(id, Web, out activated, out resources, out attributes, out routes, out connectors, out segments, out xml);
            Assert.Equal(new[] { "1", "Mine", Web, "admin" }, Row(activated, 1).Take(4));
            Assert.Equal(new[] { "Lab/Sw1", "Lab/Srv1" }, Column(resources, "Name"));
            Assert.Equal(new[] { "2", "Lab/Srv1", "OS", "Linux", "String" }, Row(attributes, 1));
            Assert.Equal(new[] { 1, 1, 1 }, new[] { routes, connectors, segments }.Select(table => table.GetLength(0)));
            // After activation the reservation lists Web among its topologies.
            Assert.Equal(new[] { Web }, Column(Details(api, id).Topologies, "Name"));
        }

        [Fact]
        public void ReloadTopologyBringsBackWhatWasTakenOut()
        {
            Guid source;
            var api = Lab(out source);
            var id = Reserve(api, "Mine", Web);
            // Takes Sw1 and the service V1 out of Mine, so the reload has both to bring back.
            api.RemoveResourcesFromReservation(id.ToString(), new[] { "Lab/Sw1" });
            api.RemoveServicesFromReservation(id, new[] { "V1" });
            string[,] conflicts;
            string xml;
            api.ReloadTopology(id, Web, out conflicts, out xml);
            var details = Details(api, id);
            Assert.Equal(new[] { "Lab/Sw1", "Lab/Srv1" }, Column(details.Resources, "Name"));
            Assert.Equal(new[] { "V1" }, Column(details.Services, "Alias"));
            // Sw1 is still held NotShared by Source, so the reload reports it as a conflict even
            // though it is listed in Mine again.
            Assert.Equal(new[] { "Lab/Sw1" }, Column(conflicts, "ResourceName"));
            // Source was saved as Web but was never given Web as a topology, so reloading Web into
            // it is refused.
            Assert.Equal(EntityNotFound, Refusal(() => api.ReloadTopology(source, Web, out conflicts, out xml)));
        }

        [Fact]
        public void ReleaseTopologyResourcesReleasesThem()
        {
            Guid source;
            var api = Lab(out source);
            var id = Reserve(api, "Mine", Web);
            api.ReleaseTopologyResources(id, Web);
            // Both resources of the topology, Sw1 and Srv1, now read True in the Released column.
            Assert.Equal(new[] { "True", "True" }, Column(Details(api, id).TopologyResources, "Released"));
            Assert.Equal(EntityNotFound, Refusal(() => api.ReleaseTopologyResources(source, Web)));
        }

        [Fact]
        public void GetActiveTopologyNamesListsTheCallersRunningOnes()
        {
            Guid source;
            var api = Lab(out source);
            string xml;
            api.SaveReservationAsTopology(source.ToString(), "", "Flat", false, out xml);
            Reserve(api, "Mine", Web);
            // Flat is reserved by bob and Web by admin, the caller. Only Web comes back, so other
            // users' topologies are not listed.
            Immediate(api, "Bob's", "bob", null, "Flat");
            string[] names;
            api.GetActiveTopologyNames(out names, out xml);
            Assert.Equal(new[] { Web }, names);
        }

        [Fact]
        public void DeleteTopologyRemovesIt()
        {
            Guid source;
            var api = Lab(out source);
            api.DeleteTopology(Web);
            // After the delete, reading the topology fails, and a second delete fails the same
            // way.
            Assert.Equal(EntityNotFound, Refusal(() => TopologyDetails(api, Web)));
            Assert.Equal(EntityNotFound, Refusal(() => api.DeleteTopology(Web)));
        }

        [Fact]
        public void UpdateTopologyOwnerAndUpdateTopologyDriver()
        {
            Guid source;
            var api = Lab(out source);
            api.UpdateTopologyOwner(Web, "admin");
            api.UpdateTopologyDriver(Web, "WebDriver");
            var web = TopologyDetails(api, Web);
            Assert.Equal(new[] { "admin", "WebDriver" }, new[] { web.Owner, web.Driver });
            // An owner must be an existing user. UserDoesNotExist is a different code from the
            // EntityNotFound given for a missing topology.
            Assert.Equal(UserDoesNotExist, Refusal(() => api.UpdateTopologyOwner(Web, "nobody")));
            Assert.Equal(EntityNotFound, Refusal(() => api.UpdateTopologyDriver("Topologies/None", "WebDriver")));
        }

        [Fact]
        public void SetTopologyCategoryAndGetCategoriesOfTopology()
        {
            Guid source;
            var api = Lab(out source);
            api.SetTopologyCategory(Web, "Team", "QA");
            api.SetTopologyCategory(Web, "Site", "North");
            // Setting Team again replaces QA with Dev instead of adding a second Team entry.
            api.SetTopologyCategory(Web, "Team", "Dev");
            string[,] categories;
            string xml;
            api.GetCategoriesOfTopology(Web, out categories, out xml);
            // Row 0 holds the category names in the order they were first set, and row 1 holds
            // their current values.
            Assert.Equal(new[] { "Team", "Site" }, Row(categories, 0));
            Assert.Equal(new[] { "Dev", "North" }, Row(categories, 1));
        }

        [Fact]
        public void GetTopologiesByCategoryWithAndWithoutValue()
        {
            Guid source;
            var api = Lab(out source);
            string xml;
            api.SaveReservationAsTopology(source.ToString(), "", "Flat", false, out xml);
            api.SetTopologyCategory(Web, "Team", "QA");
            api.SetTopologyCategory("Flat", "Team", "Dev");
            string[] topologies;
            // An empty value matches every value of the category, so both topologies come back in
            // the order their categories were set.
            api.GetTopologiesByCategory("Team", "", out topologies, out xml);
            Assert.Equal(new[] { Web, "Flat" }, topologies);
            api.GetTopologiesByCategory("Team", "Dev", out topologies, out xml);
            Assert.Equal(new[] { "Flat" }, topologies);
        }

        [Fact]
        public void RemoveTopologyCategoryAndGetTopologyCategories()
        {
            Guid source;
            var api = Lab(out source);
            api.SetTopologyCategory(Web, "Team", "QA");
            api.SetTopologyCategory(Web, "Site", "North");
            api.RemoveTopologyCategory(Web, "Team");
            string[] categories;
            string xml;
            api.GetTopologyCategories(out categories, out xml);
            Assert.Equal(new[] { "Site" }, categories);
            // Team is already gone, so removing it a second time is refused.
            Assert.Equal(EntityNotFound, Refusal(() => api.RemoveTopologyCategory(Web, "Team")));
        }

        [Fact]
        public void SetAndGetReservationResourcesPositions()
        {
            Guid source;
            var api = Lab(out source);
            api.SetReservationResourcePosition(source.ToString(), "Lab/Sw1", 10.5, 20);
            string[,] layout;
            string xml;
            api.GetReservationResourcesPositions(source.ToString(), out layout, out xml);
            // Row 1 is Sw1 at the position just set, and 10.5 keeps its fraction. Row 2 is the app
            // web at (1, 2), placed by Lab, so app positions come back in the same table.
            Assert.Equal(new[] { "Lab/Sw1", "10.5", "20", "web", "1", "2" }, Row(layout, 1).Concat(Row(layout, 2)));
            // Sw1/P1 exists but was never added to Source, so it has no position to set.
            Assert.Equal(EntityNotFound, Refusal(() => api.SetReservationResourcePosition(source.ToString(), "Lab/Sw1/P1", 1, 1)));
        }

        [Fact]
        public void SetAndGetReservationServicesPositions()
        {
            Guid source;
            var api = Lab(out source);
            api.SetReservationServicePosition(source.ToString(), "V1", 3, 4);
            string[,] layout;
            string xml;
            api.GetReservationServicesPositions(source, out layout, out xml);
            Assert.Equal(new[] { "V1", "3", "4" }, Row(layout, 1));
            // No service in Source has the alias V9.
            Assert.Equal(EntityNotFound, Refusal(() => api.SetReservationServicePosition(source.ToString(), "V9", 1, 1)));
        }

        [Fact]
        public void SetServiceDriverAndGetServicesByCategoryAndName()
        {
            Guid source;
            var api = Lab(out source);
            // After this call Disk appears in the listings under category Storage, just as Lab's
            // call makes Vlan available under Networking.
            api.SetServiceDriver("Storage/Disk", "DiskDriver");
            // With null category and null name, every service is listed, in the order the services
            // were set up.
            Assert.Equal(new[] { "Vlan", "Disk" }, Column(Services(api, null, null)[0], "Name"));
            Assert.Equal(new[] { "Disk" }, Column(Services(api, "Storage", null)[0], "Name"));
            Assert.Equal(new[] { "1", "Id", "String", "False", "", "" }, Row(Services(api, "Networking", "Vlan")[1], 1));
            // A category paired with the name of a service from another category matches nothing,
            // leaving only the header row.
            Assert.Equal(1, Services(api, "Storage", "Vlan")[0].GetLength(0));
            // An answer without its list of services gives the same header-only tables.
            string[,] services, attributes;
            ApiCommandResultHelper.ConvertServicesListToMatrixRepresentation(new ServicesListInfo(), out services, out attributes);
            Assert.Equal(new[] { 1, 1 }, new[] { services.GetLength(0), attributes.GetLength(0) });
        }

        [Fact]
        public void AddServiceToReservationUnderItsAlias()
        {
            Guid source;
            var api = Lab(out source);
            // An empty alias gives the new instance the service name, Vlan, as its alias, next to
            // Lab's V1.
            api.AddServiceToReservation(source, "Vlan", "", null);
            var details = Details(api, source);
            Assert.Equal(new[] { "V1", "Vlan" }, Column(details.Services, "Alias"));
            // V1 is already an alias in Source. Disk was never set up in this test, so asking for
            // it gives EntityNotFound.
            Assert.Equal(EntityWithTheSameNameAlreadyExists, Refusal(() => api.AddServiceToReservation(source, "Vlan", "V1", null)));
            Assert.Equal(EntityNotFound, Refusal(() => api.AddServiceToReservation(source, "Disk", "D1", null)));
        }

        [Fact]
        public void RemoveServicesFromReservation()
        {
            Guid source;
            var api = Lab(out source);
            api.RemoveServicesFromReservation(source, new[] { "V1" });
            Assert.Equal(1, Details(api, source).Services.GetLength(0));
            Assert.Equal(EntityNotFound, Refusal(() => api.RemoveServicesFromReservation(source, new[] { "V1" })));
        }

        [Fact]
        public void SetServiceAttributesValues()
        {
            Guid source;
            var api = Lab(out source);
            api.SetServiceAttributesValues(source.ToString(), "V1", new[,] { { "Id", "8" }, { "Name", "blue" } });
            var attributes = Details(api, source).ServiceAttributes;
            // Id is overwritten from 7 to 8 in place, and Name, which V1 did not have, is added as
            // a second row under the same service index.
            Assert.Equal(new[] { "1", "Id", "8", "1", "Name", "blue" }, Row(attributes, 1).Concat(Row(attributes, 2)));
        }

        [Fact]
        public void SetServiceLiveStatus()
        {
            Guid source;
            var api = Lab(out source);
            api.SetServiceLiveStatus(source, "V1", "Online", "up");
            // The call is checked only through this refusal for the unknown alias V9.
            Assert.Equal(EntityNotFound, Refusal(() => api.SetServiceLiveStatus(source, "V9", "Online", "up")));
        }

        [Fact]
        public void AddAppToReservationMakesTheNameUnique()
        {
            Guid source;
            var api = Lab(out source);
            string name, xml;
            api.AddAppToReservation(source.ToString(), "web", 0, 0, out name, out xml);
            // Source already has an app named web, so the new one becomes web_1, and both are
            // listed.
            Assert.Equal("web_1", name);
            Assert.Equal(new[] { "web", "web_1" }, Column(Details(api, source).Apps, "Name"));
        }

        [Fact]
        public void EditAppsInReservationKeepsTheRequest()
        {
            Guid source;
            var api = Lab(out source);
            string xml;
            api.EditAppsInReservation(source.ToString(), "rename web", out xml);
            // The answer echoes the edit request string back in its XML.
            Assert.Contains("<string>rename web</string>", xml);
        }

        [Fact]
        public void RemoveAppFromReservation()
        {
            Guid source;
            var api = Lab(out source);
            api.RemoveAppFromReservation(source.ToString(), "web");
            Assert.Equal(1, Details(api, source).Apps.GetLength(0));
            // Once web is gone the app table has only its header, and removing web again is
            // refused.
            Assert.Equal(EntityNotFound, Refusal(() => api.RemoveAppFromReservation(source.ToString(), "web")));
        }

        [Fact]
        public void GetAppsDetailsInReservation()
        {
            Guid source;
            var api = Lab(out source);
            string xml;
            api.GetAppsDetailsInReservation(source.ToString(), new[] { "web" }, out xml);
            Assert.Contains("<Name>web</Name>", xml);
            Assert.Contains("<Model>web</Model>", xml);
            // Asking for an app that Source does not hold fails the whole call.
            Assert.Equal(EntityNotFound, Refusal(() => api.GetAppsDetailsInReservation(source.ToString(), new[] { "db" }, out xml)));
        }

        [Fact]
        public void PrepareAndCleanupSandboxConnectivity()
        {
            Guid source;
            var api = Lab(out source);
            string xml;
            api.PrepareSandboxConnectivity(source, out xml);
            // The answers name the reservation by its name, Source. The last call uses a random
            // reservation id that no reservation has.
            Assert.Contains("reservation 'Source' is prepared", xml);
            api.CleanupSandboxConnectivity(source, out xml);
            Assert.Contains("reservation 'Source' is cleaned up", xml);
            Assert.Equal(EntityNotFound, Refusal(() => api.PrepareSandboxConnectivity(Guid.NewGuid(), out xml)));
        }

        [Fact]
        public void AbstractResourcesTableGroupsRequiredAttributesByName()
        {
            TestShellAPICore.Init();
            string[,] resources, attributes, required;
            ApiCommandResultHelper.ConvertTopologyAbstractResourcesToMatrixRepresentation(new[]
            {
                new TopologyAbstractResourceInfo
                {
                    ResourceFamilyName = "Server", ResourceModelName = "Rack", Alias = "Any", Valid = true, Quantity = 2,
                    Attributes = new[] { new TopologyAbstractResourceInfoAbstractResourceAttribute { Name = "OS", Value = "Linux", Type = AttributeType.String } },
                    RequiredAttributes = new[] { "4", "8" }
                        .Select(value => new TopologyAbstractResourceInfoAbstractResourceRequiredAttribute { Name = "Cpus", Value = value, Type = AttributeType.Numeric }).ToArray()
                }
            }, out resources, out attributes, out required);
            // The alias Any ties the resource row to its rows in the attributes and
            // required-attributes tables. The quantity 2 is the last column.
            Assert.Equal(new[] { "1", "Server", "Rack", "Any", "False", "True", "2" }, Row(resources, 1));
            Assert.Equal(new[] { "1", "Any", "OS", "Linux", "String" }, Row(attributes, 1));
            // The two Cpus requirements, 4 and 8, are merged into one row with their values joined
            // by a line break. That is why the table has only a header and one data row.
            Assert.Equal(new[] { "1", "Any", "Cpus", "4" + Environment.NewLine + "8", "Numeric" }, Row(required, 1));
            Assert.Equal(2, required.GetLength(0));
        }

        [Fact]
        public void ServicesTableWithAndWithoutAttributes()
        {
            TestShellAPICore.Init();
            string[,] services, attributes;
            ApiCommandResultHelper.ConvertServicesAndAttributesToMatrixRepresentation(new[]
            {
                new ServiceInstance { ServiceName = "Vlan", Alias = "V1", Attributes = new[] { new AttributeValueInfo { Name = "Id", Value = "7" } } },
                new ServiceInstance { ServiceName = "Vlan", Alias = "V2" }
            }, out services, out attributes);
            // V2 has no attributes but still gets its own row, numbered 2, in the services table.
            Assert.Equal(new[] { "2", "Vlan", "V2" }, Row(services, 2));
            Assert.Equal(new[] { "1", "Id", "7" }, Row(attributes, 1));
            // The attributes table holds the header and V1's Id only. V2 adds no row.
            Assert.Equal(2, attributes.GetLength(0));
        }

        /// <summary>
        /// Folders Lab (switch Sw1 with port P1, server Srv1 with OS=Linux) and Topologies; service
        /// Vlan in category Networking; bob's running reservation Source with Sw1, Srv1 shared, service
        /// V1 (Id=7), app web at (1, 2) and global input Speed=10G, saved as Topologies/Web.
        /// </summary>
        private TestShellAPICore Lab(out Guid source)
        {
            var api = LogOn();
            // bob must exist before he can own Source.
            api.AddNewUser("bob", "pw", "bob@lab", true, false);
            api.CreateFolder("Lab");
            api.CreateFolder("Topologies");
            // Each row gives family, model, name, address, folder and parent. P1 has no folder and
            // Lab/Sw1 as its parent, so its full path is Lab/Sw1/P1.
            api.CreateResources(new[,]
            {
                { "Switch", "L1", "Sw1", "10.0.0.1", "Lab", "", "" },
                { "Port", "L1 Port", "P1", "1", "", "Lab/Sw1", "" },
                { "Server", "Rack", "Srv1", "10.0.0.2", "Lab", "", "" }
            });
            api.SetAttributeValue("Lab/Srv1", "OS", "Linux");
            // Makes the service Vlan available under Networking, so that AddServiceToReservation
            // can add it below.
            api.SetServiceDriver("Networking/Vlan", "VlanDriver");
            // Source starts empty, with the global input Speed=10G.
            source = Immediate(api, "Source", "bob", new[,] { { "Speed", "10G" } });
            string[,] conflicts;
            string name, xml;
            // Sw1 is NotShared and Srv1 is Shared. This difference is why other reservations later
            // report a conflict on Sw1 only.
            api.AddResourcesToReservation(source, new[] { "Lab/Sw1" }, Shareability.NotShared, out conflicts, out xml);
            api.AddResourcesToReservation(source, new[] { "Lab/Srv1" }, Shareability.Shared, out conflicts, out xml);
            api.AddServiceToReservation(source, "Vlan", "V1", new[,] { { "Id", "7" } });
            api.AddAppToReservation(source.ToString(), "web", 1, 2, out name, out xml);
            // The last argument is true here, as it is for the All topology in the routes test.
            api.SaveReservationAsTopology(source.ToString(), "Topologies", "Web", true, out xml);
            return api;
        }

        private static Guid Reserve(TestShellAPICore api, string name, string topology)
        {
            // Reservations made from a topology belong to admin and pass no global inputs.
            return Immediate(api, name, "admin", null, topology);
        }

        private static Guid Immediate(TestShellAPICore api, string name, string owner, string[,] global = null, string topology = null)
        {
            Guid id;
            string xml;
            // Each reservation starts now and runs 60 minutes. A null topology or global table
            // leaves that part out.
            api.CreateImmediateReservation(name, owner, 60, false, false, 0, topology, global, null, null, out id, out xml);
            return id;
        }

        private static string[][,] Services(TestShellAPICore api, string category, string name)
        {
            string[,] services, attributes;
            string xml;
            api.GetServices(category, name, out services, out attributes, out xml);
            // Index 0 is the services table and index 1 its attributes table.
            return new[] { services, attributes };
        }

        private sealed class Topology
        {
            public string Owner, Driver, Alias;
            public string[,] Resources, Attributes, Global, Requirements, Additional, Parent, Services, ServiceAttributes, Apps;
            public string[][,] Empty;
        }

        /// <summary>
        /// Empty holds the abstract resource, route and connector tables.
        /// </summary>
        private static Topology TopologyDetails(TestShellAPICore api, string path)
        {
            // The seven slots receive the seven tables that the tests read only through Empty.
            var t = new Topology { Empty = new string[7][,] };
            var e = t.Empty;
            string instructions, type, state, xml;
            // The out-parameters must stay in the order of GetTopologyDetails. Instructions, type,
            // state and the XML are read but not kept.
            api.GetTopologyDetails(path, out t.Owner, out instructions, out t.Resources, out t.Attributes, out e[0], out e[1], out e[2], out e[3], out e[4],
                out t.Driver, out t.Global, out t.Requirements, out t.Additional, out e[5], out e[6], out t.Alias, out type, out state, out t.Parent,
                out t.Services, out t.ServiceAttributes, out t.Apps, out xml);
            return t;
        }

        private sealed class ReservationDetails
        {
            public string[,] Resources, Topologies, TopologyResources, TopologyRoutes, Instructions, TopologyAttributes, Services, ServiceAttributes, Apps;
        }

        private static ReservationDetails Details(TestShellAPICore api, Guid id)
        {
            var d = new ReservationDetails();
            string name, description, start, end, status, provisioning, domain, xml;
            string[,] conflicts, segments, connected, connectedSegments, routes, routeSegments, users, connectors, connectorAttributes, liveStatus;
            // The order follows GetReservationDetails. Only the tables that ReservationDetails
            // names are kept, and the locals hold the rest.
            api.GetReservationDetails(id, out name, out description, out start, out end, out status, out provisioning, out d.Resources, out conflicts,
                out d.Topologies, out d.TopologyResources, out d.TopologyRoutes, out segments, out d.Instructions, out connected, out connectedSegments,
                out routes, out routeSegments, out users, out domain, out d.TopologyAttributes, out connectors, out connectorAttributes, out liveStatus,
                out d.Services, out d.ServiceAttributes, out d.Apps, out xml);
            return d;
        }
    }
}
