/*
 * Tests the inventory calls of TestShellAPICore: folders, resources, attributes, exclusion,
 * physical connections, port mappings, search, live status, family export and templates. Each test
 * builds a fresh API through Lab, so no state carries from one test to the next. Results come back
 * as string matrices: row 0 holds the column names and the data start at row 1, so a GetLength(0)
 * of 1 means an empty result. The private helpers each make one API call, drop the out parameters
 * a test does not need, and return only the matrix or column being checked. Refused calls are
 * checked by the TestShellAPIErrorCode that Refusal yields.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using ValraLor.Contracts.ResourceManagement;
using ValraLor.ResourceManagement.Service.APIService;
using Xunit;

namespace TestShellAPICore.Tests
{
    /// <summary>
    /// LogOn, Refusal, Cell, Column, Row and Server are used unqualified below and are reached
    /// through the StandIn base class.
    /// </summary>
    public class InventoryTests : StandIn
    {
        [Fact]
        public void CreateFolderAndGetFolderContentShowWhatIsDirectlyUnderAPath()
        {
            var api = Lab();
            // One call with a three-level path also creates the missing Sub level, as the Lab/Sub
            // listing below shows.
            api.CreateFolder("Lab/Sub/Deep");

            Assert.Equal(new[] { "Lab:Folder" }, Content(api, ""));
            // Folders come before resources. Only the top-level resources of Lab appear here,
            // because P1 and P2 sit under Sw1 and show only in the Lab/Sw1 listing.
            Assert.Equal(new[] { "Sub:Folder", "Sw1:Resource", "Srv1:Resource" }, Content(api, "Lab"));
            Assert.Equal(new[] { "Deep:Folder" }, Content(api, "Lab/Sub"));
            Assert.Equal(new[] { "P1:Resource", "P2:Resource" }, Content(api, "Lab/Sw1"));
        }

        [Fact]
        public void DeleteFolderDeletesAnEmptyFolder()
        {
            var api = Lab();
            api.CreateFolder("Spare");
            api.DeleteFolder("Spare");
            Assert.Equal(new[] { "Lab:Folder" }, Content(api, ""));
            // Lab still holds resources, so deleting it is refused, while the empty Spare folder
            // was removed.
            Assert.Equal(TestShellAPIErrorCode.InvalidArgument, Refusal(() => api.DeleteFolder("Lab")));
        }

        [Fact]
        public void CreateResourceMakesAChildOfItsParentAndReturnsIt()
        {
            var api = Lab();
            string[,] resource, attributes;
            string resultXml;
            api.CreateResource("Port", "L1 Port", "P3", "3", null, "Lab/Sw1", "third", out resource, out attributes, out resultXml);

            // Two rows are the header plus P3 alone. Its ParentIndex is -1 because its parent is
            // not in this matrix, and the attributes matrix is header-only.
            Assert.Equal(2, resource.GetLength(0));
            Assert.Equal("P3", Cell(resource, 1, "Name"));
            Assert.Equal("-1", Cell(resource, 1, "ParentIndex"));
            Assert.Equal("10.0.0.1/3", Cell(resource, 1, "FullAddress"));
            Assert.Equal("10.0.0.1", Cell(resource, 1, "RootAddress"));
            Assert.Equal("Lab", Cell(resource, 1, "FolderFullPath"));
            Assert.Equal("third", Cell(resource, 1, "Description"));
            Assert.Equal(1, attributes.GetLength(0));
            // Skip(1) drops Sw1, which is row 1 of the details. The new port is listed after the
            // existing ones.
            Assert.Equal(new[] { "P1", "P2", "P3" }, Column(Details(api, "Lab/Sw1"), "Name").Skip(1));
        }

        [Fact]
        public void CreateResourcesCreatesEveryRowInOrder()
        {
            var api = Lab();
            var list = List(api, "Lab");
            // The list is depth-first: each resource is followed by its children, in creation
            // order.
            Assert.Equal(new[] { "Sw1", "P1", "P2", "Srv1", "Nic" }, Column(list, "Name"));
            Assert.Equal(new[] { "Switch", "Port", "Port", "Server", "Port" }, Column(list, "ResourceFamilyName"));
            Assert.Equal(new[] { "L1", "L1 Port", "L1 Port", "Rack", "NIC" }, Column(list, "ResourceModelName"));
            Assert.Equal("10.0.0.2/eth0", Cell(list, 5, "FullAddress"));
        }

        [Fact]
        public void GetResourceDetailsShowsTheResourceAndItsChildren()
        {
            // A bare resource name without its folder still finds Sw1.
            var details = Details(Lab(), "Sw1");
            Assert.Equal(new[] { "1", "2", "3" }, Column(details, "Index"));
            // Each child's ParentIndex points to the Index of Sw1, 1, and the root row gets -1.
            Assert.Equal(new[] { "-1", "1", "1" }, Column(details, "ParentIndex"));
            Assert.Equal(new[] { "Sw1", "P1", "P2" }, Column(details, "Name"));
            Assert.Equal("switch", Cell(details, 1, "Description"));
            Assert.Equal("False", Cell(details, 1, "Locked"));
            Assert.Equal("", Cell(details, 1, "LockInfo_ReservationName"));
            // Sibling ports get distinct unique identifiers.
            Assert.NotEqual(Cell(details, 2, "UniqueIdentifier"), Cell(details, 3, "UniqueIdentifier"));
        }

        [Fact]
        public void GetResourceListListsTheResourcesUnderAFolder()
        {
            var api = Lab();
            api.CreateFolder("Lab/Sub");
            CreateResource(api, "Server", "Rack", "Srv2", "10.0.0.3", "Lab/Sub", null);

            // Listing Lab/Sub yields only Srv2, so a folder's listing does not include resources
            // of other folders.
            Assert.Equal(new[] { "Lab/Sub" }, Column(List(api, "Lab/Sub"), "FolderFullPath"));
            // A null folder lists resources from every folder, here with Srv2 last.
            Assert.Equal(new[] { "Sw1", "P1", "P2", "Srv1", "Nic", "Srv2" }, Column(List(api, null), "Name"));
            // Even with an empty folder argument, the list has 15 columns.
            Assert.Equal(15, List(api, "").GetLength(1));
        }

        [Fact]
        public void RenameAndUpdatesChangeTheResourceAndThePathsBelowIt()
        {
            var api = Lab();
            // After the rename, every later call must address the switch as Lab/Core.
            api.RenameResource("Lab/Sw1", "Core");
            api.UpdateResourceAddress("Lab/Core", "10.9.9.9");
            api.UpdateResourceDescription("Lab/Core", "core switch");

            var details = Details(api, "Lab/Core");
            Assert.Equal("Core", Cell(details, 1, "Name"));
            Assert.Equal("core switch", Cell(details, 1, "Description"));
            Assert.Equal("10.9.9.9/1", Cell(Details(api, "Lab/Core/P1"), 1, "FullAddress"));
            Assert.Equal(TestShellAPIErrorCode.EntityNotFound, Refusal(() => Details(api, "Lab/Sw1")));
            // Srv1 already exists in folder Lab, so the name clash is refused.
            Assert.Equal(TestShellAPIErrorCode.EntityWithTheSameNameAlreadyExists, Refusal(() => api.RenameResource("Lab/Core", "Srv1")));
        }

        [Fact]
        public void DeleteResourceAndDeleteResourcesRemoveResourcesWithTheirChildrenAndConnections()
        {
            var api = Lab();
            // The connection is made first so that the checks below can show it being cleared when
            // Nic goes away with Srv1.
            api.UpdatePhysicalConnection("Lab/Sw1/P1", "Lab/Srv1/Nic", false);
            api.DeleteResource("Lab/Sw1/P2");
            api.DeleteResources(new[] { "Lab/Srv1" });

            Assert.Equal(new[] { "Sw1", "P1" }, Column(List(api, "Lab"), "Name"));
            Assert.Equal("", Cell(Details(api, "Lab/Sw1/P1"), 1, "Connected To"));
            api.DeleteResources(new[] { "Lab/Sw1" });
            // Deleting Sw1 also removes its remaining port P1, which leaves only the header row.
            Assert.Equal(1, List(api, "Lab").GetLength(0));
        }

        [Fact]
        public void SetAttributeValueIsWhatGetAttributeValueAndTheDetailsShow()
        {
            var api = Lab();
            api.SetAttributeValue("Lab/Sw1", "Vendor", "Acme");
            api.SetAttributeValue("Lab/Sw1/P1", "Speed", "10G");

            string value, resultXml;
            api.GetAttributeValue("Lab/Sw1", "Vendor", out value, out resultXml);
            Assert.Equal("Acme", value);
            var attributes = Attributes(api, "Lab/Sw1");
            // The attributes of Sw1 include those of its children. The first cell is the owning
            // resource's Index from the details (Sw1 1, P1 2), followed by the name, attribute,
            // value and type.
            Assert.Equal(new[] { "1", "Sw1", "Vendor", "Acme", "String" }, Row(attributes, 1));
            Assert.Equal(new[] { "2", "P1", "Speed", "10G", "String" }, Row(attributes, 2));
            Assert.Equal(TestShellAPIErrorCode.AttributeNotFound, Refusal(() => api.GetAttributeValue("Lab/Sw1", "Colour", out value, out resultXml)));
        }

        [Fact]
        public void SetAttributesValuesSetsSeveralAttributesOfOneResource()
        {
            var api = Lab();
            api.SetAttributesValues(new[,] { { "Lab/Srv1", "OS", "Linux" }, { "Lab/Srv1/Nic", "MAC", "00:11" }, { "Lab/Srv1", "RAM", "64" } });

            var attributes = Attributes(api, "Lab/Srv1");
            // The rows are grouped by resource, not by input order, so OS and RAM of Srv1 come
            // before MAC of Nic.
            Assert.Equal(new[] { "OS", "RAM", "MAC" }, Column(attributes, "AttributeName"));
            Assert.Equal(new[] { "Linux", "64", "00:11" }, Column(attributes, "AttributeValue"));
        }

        [Fact]
        public void ExcludeAndIncludeShowInTheExcludedColumn()
        {
            var api = Lab();
            api.ExcludeResource("Lab/Sw1");
            api.ExcludeResources(new[] { "Lab/Sw1/P1", "Lab/Srv1" });
            // Exclusion applies to each resource on its own and is not inherited. In list order
            // (Sw1, P1, P2, Srv1, Nic) the excluded ones are Sw1, P1 and Srv1.
            Assert.Equal(new[] { "True", "True", "False", "True", "False" }, Column(List(api, "Lab"), "Excluded"));

            api.IncludeResource("Lab/Sw1");
            api.IncludeResources(new[] { "Lab/Sw1/P1" });
            Assert.Equal(new[] { "False", "False", "False" }, Column(Details(api, "Lab/Sw1"), "Excluded"));
            // Srv1 was not included again, so it stays excluded.
            Assert.Equal("True", Cell(Details(api, "Lab/Srv1"), 1, "Excluded"));
        }

        [Fact]
        public void UpdatePhysicalConnectionConnectsBothWaysReplacesOnlyWithOverrideAndDisconnects()
        {
            var api = Lab();
            // One call connects both ends, as the two reads below show.
            api.UpdatePhysicalConnection("Lab/Sw1/P1", "Lab/Srv1/Nic", false);
            Assert.Equal("Lab/Srv1/Nic", ConnectedTo(api, "Lab/Sw1/P1"));
            Assert.Equal("Lab/Sw1/P1", ConnectedTo(api, "Lab/Srv1/Nic"));

            Assert.Equal(TestShellAPIErrorCode.ConnectionAlreadyExists,
                Refusal(() => api.UpdatePhysicalConnection("Lab/Sw1/P1", "Lab/Sw1/P2", false)));
            // With the override flag, P1 is linked to P2 and Nic loses its link.
            api.UpdatePhysicalConnection("Lab/Sw1/P1", "Lab/Sw1/P2", true);
            Assert.Equal("Lab/Sw1/P2", ConnectedTo(api, "Lab/Sw1/P1"));
            Assert.Equal("", ConnectedTo(api, "Lab/Srv1/Nic"));

            // An empty second endpoint disconnects P2, which also clears the far end, P1.
            api.UpdatePhysicalConnection("Lab/Sw1/P2", "", false);
            Assert.Equal("", ConnectedTo(api, "Lab/Sw1/P1"));
        }

        [Fact]
        public void UpdatePhysicalConnectionsConnectsEveryRow()
        {
            var api = Lab();
            CreateResource(api, "Port", "NIC", "Nic2", "eth1", null, "Lab/Srv1");
            api.UpdatePhysicalConnections(new[,] { { "Lab/Sw1/P1", "Lab/Srv1/Nic", "10G" }, { "Lab/Sw1/P2", "Lab/Srv1/Nic2", "1G" } }, false);
            Assert.Equal("Lab/Srv1/Nic", ConnectedTo(api, "Lab/Sw1/P1"));
            Assert.Equal("Lab/Srv1/Nic2", ConnectedTo(api, "Lab/Sw1/P2"));

            // Each row with an empty second endpoint disconnects its first resource and the far
            // end as well.
            api.UpdatePhysicalConnections(new[,] { { "Lab/Sw1/P1", "" }, { "Lab/Sw1/P2", "" } }, false);
            Assert.Equal("", ConnectedTo(api, "Lab/Srv1/Nic2"));
        }

        [Fact]
        public void UpdateConnectionWeightShowsInTheDetailsXml()
        {
            var api = Lab();
            api.UpdatePhysicalConnection("Lab/Sw1/P1", "Lab/Srv1/Nic", false);
            // The endpoints are given in the reverse order of the connection, and the weight is
            // still found because the link runs both ways.
            api.UpdateConnectionWeight("Lab/Srv1/Nic", "Lab/Sw1/P1", 7);

            string[,] resource, attributes;
            string resultXml;
            api.GetResourceDetails("Lab/Sw1/P1", false, out resource, out attributes, out resultXml);
            // Connections in the details XML holds one ResourceInfoConnection element per link,
            // with the far end's FullPath and the Weight.
            var connection = XElement.Parse(resultXml).Element("Connections").Element("ResourceInfoConnection");
            Assert.Equal("Lab/Srv1/Nic", (string)connection.Element("FullPath"));
            Assert.Equal(7, (int)connection.Element("Weight"));
            // P1 and P2 are not connected, so there is no weight to update.
            Assert.Equal(TestShellAPIErrorCode.ConnectionNotFound, Refusal(() => api.UpdateConnectionWeight("Lab/Sw1/P1", "Lab/Sw1/P2", 1)));
        }

        [Fact]
        public void MapPortsAndUnMapPortsShowInTheResourceMappings()
        {
            var api = Lab();
            CreateResource(api, "Port", "L1 Port", "P3", "3", null, "Lab/Sw1");
            api.MapPorts("Lab/Sw1/P1", "Lab/Sw1/P2", MappingType.Bidirectional);
            // P3 is the source and P1 the target, giving the second, one-way mapping.
            api.MapPorts("Lab/Sw1/P3", "Lab/Sw1/P1", MappingType.Unidirectional);

            Assert.Equal(new[] { "Source", "Target", "RouteType" }, Row(Mappings(api, "Lab/Sw1/P2"), 0));
            // Row 1 repeats the source and target as given to MapPorts and shows the route type as
            // "bi".
            Assert.Equal(new[] { "Lab/Sw1/P1", "Lab/Sw1/P2", "bi" }, Row(Mappings(api, "Lab/Sw1/P2"), 1));
            // Asking for Sw1 returns the mappings of its ports, in the order they were made.
            Assert.Equal(new[] { "bi", "uni" }, Column(Mappings(api, "Lab/Sw1"), "RouteType"));
            Assert.Equal(TestShellAPIErrorCode.MappingError,
                Refusal(() => api.MapPorts("Lab/Sw1/P2", "Lab/Srv1/Nic", MappingType.Bidirectional)));

            // The ports are named in the reverse order of the mapping, and the bidirectional
            // mapping is still removed.
            api.UnMapPorts("Lab/Sw1/P2", "Lab/Sw1/P1");
            Assert.Equal(new[] { "uni" }, Column(Mappings(api, "Lab/Sw1"), "RouteType"));
            // One row is the header alone, so P2 has no mappings left.
            Assert.Equal(1, Mappings(api, "Lab/Sw1/P2").GetLength(0));
        }

        [Fact]
        public void FindResourcesFiltersByEveryCriterion()
        {
            var api = Lab();
            api.SetAttributeValue("Lab/Sw1", "Vendor", "Acme");
            api.UpdatePhysicalConnection("Lab/Sw1/P1", "Lab/Srv1/Nic", false);
            var id = Cell(Details(api, "Lab/Srv1"), 1, "UniqueIdentifier");

            // Find returns the FullPath column. Family Port alone matches all three ports, in
            // listing order.
            Assert.Equal(new[] { "Lab/Sw1/P1", "Lab/Sw1/P2", "Lab/Srv1/Nic" }, Find(api, "Port", null, null, null, false, false, null, null, 0));
            Assert.Equal(new[] { "Lab/Srv1/Nic" }, Find(api, "Port", "NIC", null, null, false, false, null, null, 0));
            Assert.Equal(new[] { "Lab/Sw1" }, Find(api, null, null, new[,] { { "Vendor", "Acme" } }, null, false, false, null, null, 0));
            // The exact match on Sw1 returns the switch alone, and the next call adds its children
            // through the sub-resources flag.
            Assert.Equal(new[] { "Lab/Sw1" }, Find(api, null, null, null, "Sw1", true, false, null, null, 0));
            Assert.Equal(new[] { "Lab/Sw1", "Lab/Sw1/P1", "Lab/Sw1/P2" }, Find(api, null, null, null, "Sw1", true, true, null, null, 0));
            // The lowercase "p" matches P1 and P2 when the match is not exact, so matching ignores
            // case here.
            Assert.Equal(new[] { "Lab/Sw1/P1", "Lab/Sw1/P2" }, Find(api, null, null, null, "p", false, false, null, null, 0));
            Assert.Equal(new[] { "Lab/Srv1", "Lab/Srv1/Nic" }, Find(api, null, null, null, null, false, false, "10.0.0.2", null, 0));
            Assert.Equal(new[] { "Lab/Srv1" }, Find(api, null, null, null, null, false, false, null, id, 0));
            // A limit of 2 keeps the first two matches in listing order.
            Assert.Equal(new[] { "Lab/Sw1", "Lab/Sw1/P1" }, Find(api, null, null, null, null, false, false, null, null, 2));

            string[,] resources, reservations, usageSummary;
            string resultXml;
            // This call asks for a one-hour window and an exact match on Nic, so that the
            // time-based tables are filled.
            api.FindResources(null, null, DateTime.Now, DateTime.Now.AddHours(1), null, false, "Nic", true, false, null, null, 0,
                out resources, out reservations, out usageSummary, out resultXml);
            // FullName gives the path without the folder, and ConnectedTo shows P1's full path.
            Assert.Equal(new[] { "1", "Nic", "Srv1/Nic", "10.0.0.2/eth0", "Lab/Sw1/P1", "False" },
                new[] { "Index", "Name", "FullName", "FullAddress", "ConnectedTo", "Excluded" }.Select(column => Cell(resources, 1, column)));
            // Nothing is reserved, so the reservations and usage summary tables hold only their
            // headers.
            Assert.Equal(1, reservations.GetLength(0));
            Assert.Equal(1, usageSummary.GetLength(0));
        }

        [Fact]
        public void SetResourceLiveStatusIsWhatGetResourceLiveStatusShows()
        {
            var api = Lab();
            string name, info, resultXml;
            api.SetResourceLiveStatus("Lab/Sw1", "Online", "all ports up", out resultXml);
            // The echoed XML carries the new status name.
            Assert.Contains("<liveStatusName>Online</liveStatusName>", resultXml);

            api.GetResourceLiveStatus("Lab/Sw1", out name, out info, out resultXml);
            Assert.Equal("Online", name);
            Assert.Equal("all ports up", info);
        }

        [Fact]
        public void ExportFamiliesAndModelsGivesTheFamiliesModelsAndAttributesInUse()
        {
            var api = Lab();
            api.SetAttributeValue("Lab/Sw1", "Vendor", "Acme");
            api.SetAttributeValue("Lab/Sw1/P1", "Speed", "10G");
            // Deleting Srv1 removes the Server family and the NIC model from use.
            api.DeleteResource("Lab/Srv1");

            string resultXml;
            api.ExportFamiliesAndModels(out resultXml);
            var families = XElement.Parse(resultXml).Element("Families").Elements("Family").ToList();
            // The export has no namespace declarations.
            Assert.DoesNotContain("xmlns", resultXml);
            // Only the families still in use are exported: Switch first, then Port.
            Assert.Equal(new[] { "Switch", "Port" }, families.Select(family => (string)family.Attribute("Name")));
            Assert.Equal(new[] { "L1 Port" }, families[1].Elements("Model").Select(model => (string)model.Attribute("Name")));
            // The Speed attribute set on P1 appears under its model, L1 Port.
            Assert.Equal("Speed", (string)families[1].Element("Model").Element("Attribute").Attribute("Name"));
        }

        [Fact]
        public void AbstractTemplatesComeFromTheServersFileAndCanBeDeleted()
        {
            // LogOn alone, without Lab, is used here. The template list starts with only a header
            // row.
            var api = LogOn();
            string[,] templates;
            string resultXml;
            api.GetAbstractTemplateList(out templates, out resultXml);
            Assert.Equal(1, templates.GetLength(0));

            // The templates are written as an XmlSerializer array to a temporary file that
            // Server.LoadTemplates reads. The file is deleted once loaded.
            var file = Path.GetTempFileName();
            using (var stream = File.Create(file))
            {
                new XmlSerializer(typeof(AbstractTemplateShortInfo[])).Serialize(stream, new[]
                {
                    new AbstractTemplateShortInfo { Name = "Any switch", ResourceFamilyName = "Switch", ResourceModelName = "L1", Owner = "admin", Valid = true },
                    new AbstractTemplateShortInfo { Name = "Any server", ResourceFamilyName = "Server", ResourceModelName = "Rack", DomainName = "Global" }
                });
            }
            Server.LoadTemplates(file);
            File.Delete(file);

            api.GetAbstractTemplateList(out templates, out resultXml);
            // Properties left unset come back as null cells, which are mapped to empty strings for
            // the comparison.
            Assert.Equal(new[] { "Any switch", "", "Switch", "L1", "", "admin", "True", "" }, Row(templates, 1).Select(cell => cell ?? ""));
            api.DeleteResourceTemplate("Any switch");
            api.GetAbstractTemplateList(out templates, out resultXml);
            Assert.Equal(new[] { "Any server" }, Column(templates, "Name"));
            // A second delete of the same template is refused because it no longer exists.
            Assert.Equal(TestShellAPIErrorCode.EntityNotFound, Refusal(() => api.DeleteResourceTemplate("Any switch")));
        }

        [Fact]
        public void TheLibraryChecksMatrixShapesAndTheRowLimit()
        {
            var api = Lab();
            // The column count of each matrix is checked first, and each check has its own fixed
            // message.
            Assert.Equal("The resources matrix must have 7 columns (Resource Family, Model, Name, Address, Folder, Parent, Description).",
                Assert.Throws<TestShellAPIException>(() => api.CreateResources(new string[1, 6])).Message);
            Assert.Equal("The resources, attributes and values matrix must have 3 columns (Resource, Attribute Name, Attribute Value).",
                Assert.Throws<TestShellAPIException>(() => api.SetAttributesValues(new string[1, 2])).Message);
            Assert.Equal("The physical connections matrix must have 2 columns (ResourceA, ResourceB).",
                Assert.Throws<TestShellAPIException>(() => api.UpdatePhysicalConnections(new string[1, 4], false)).Message);

            // 10001 rows are one more than the row limit allows.
            var rows = new string[10001, 3];
            for (var i = 0; i < 10001; i++)
            {
                rows[i, 0] = "Lab/Sw1";
                rows[i, 1] = "A" + i;
                rows[i, 2] = i.ToString();
            }
            Assert.Equal("The maximum length of the matrix must be lower than 10000.",
                Assert.Throws<TestShellAPIException>(() => api.SetAttributesValues(rows)).Message);

            var limit = new string[10000, 3];
            // Array.Copy works in row-major order, so 30000 elements are exactly the first 10000
            // rows.
            Array.Copy(rows, limit, limit.Length);
            api.SetAttributesValues(limit);
            // The 10000 attributes A0 to A9999 on Sw1 plus the header give 10001 rows, because Lab
            // sets no other attributes.
            Assert.Equal(10001, Attributes(api, "Lab/Sw1").GetLength(0));
        }

        [Fact]
        public void ARefusalReachesTheCallerWithItsErrorCode()
        {
            var api = Lab();
            // Another Sw1 in folder Lab clashes by full path, and the message quotes that path.
            var duplicate = Assert.Throws<TestShellAPIException>(() => CreateResource(api, "Switch", "L1", "Sw1", "10.0.0.9", "Lab", null));
            Assert.Equal(TestShellAPIErrorCode.EntityWithTheSameNameAlreadyExists, duplicate.ErrorCode);
            Assert.Equal("'Lab/Sw1' already exists", duplicate.Message);

            var unknown = Assert.Throws<TestShellAPIException>(() => api.SetAttributeValue("Lab/Nowhere", "Vendor", "Acme"));
            Assert.Equal(TestShellAPIErrorCode.EntityNotFound, unknown.ErrorCode);
            Assert.Equal("Resource 'Lab/Nowhere' was not found", unknown.Message);
        }

        /// <summary>
        /// Folder Lab with switch Sw1 (ports P1, P2) and server Srv1 (port Nic).
        /// </summary>
        private TestShellAPICore Lab()
        {
            var api = LogOn();
            api.CreateFolder("Lab");
            // The columns are family, model, name, address, folder, parent and description. Ports
            // leave the folder empty and give a parent path, while top-level resources give a
            // folder and an empty parent.
            api.CreateResources(new[,]
            {
                { "Switch", "L1", "Sw1", "10.0.0.1", "Lab", "", "switch" },
                { "Port", "L1 Port", "P1", "1", "", "Lab/Sw1", "" },
                { "Port", "L1 Port", "P2", "2", "", "Lab/Sw1", "" },
                { "Server", "Rack", "Srv1", "10.0.0.2", "Lab", "", "server" },
                { "Port", "NIC", "Nic", "eth0", "", "Lab/Srv1", "" }
            });
            return api;
        }

        /// <summary>
        /// Creates a resource with an empty description and discards the returned matrices and XML.
        /// </summary>
        private static void CreateResource(TestShellAPICore api, string family, string model, string name, string address, string folder, string parent)
        {
            string[,] resource, attributes;
            string resultXml;
            api.CreateResource(family, model, name, address, folder, parent, "", out resource, out attributes, out resultXml);
        }

        /// <summary>
        /// Returns the details matrix: the resource in row 1, followed by its children.
        /// </summary>
        private static string[,] Details(TestShellAPICore api, string path)
        {
            string[,] resource, attributes;
            string resultXml;
            api.GetResourceDetails(path, false, out resource, out attributes, out resultXml);
            return resource;
        }

        private static string[,] Attributes(TestShellAPICore api, string path)
        {
            string[,] resource, attributes;
            string resultXml;
            api.GetResourceDetails(path, false, out resource, out attributes, out resultXml);
            return attributes;
        }

        /// <summary>
        /// A null folder lists every folder, as one test shows.
        /// </summary>
        private static string[,] List(TestShellAPICore api, string folder)
        {
            string[,] resources;
            string resultXml;
            api.GetResourceList(folder, out resources, out resultXml);
            return resources;
        }

        /// <summary>
        /// Returns each folder entry as "name:type". Range(1, n - 1) skips the header row, so a
        /// header-only result gives an empty array.
        /// </summary>
        private static string[] Content(TestShellAPICore api, string path)
        {
            string[,] content;
            string resultXml;
            api.GetFolderContent(path, false, out content, out resultXml);
            return Enumerable.Range(1, content.GetLength(0) - 1).Select(row => content[row, 0] + ":" + content[row, 1]).ToArray();
        }

        /// <summary>
        /// Returns the mappings of one resource, including those of its ports when that resource is
        /// a switch.
        /// </summary>
        private static string[,] Mappings(TestShellAPICore api, string resource)
        {
            string[,] mappings;
            string resultXml;
            api.GetResourceMappings(new[] { resource }, out mappings, out resultXml);
            return mappings;
        }

        /// <summary>
        /// Reads the "Connected To" cell of the resource's details row, which is empty when there
        /// is no link.
        /// </summary>
        private static string ConnectedTo(TestShellAPICore api, string path)
        {
            return Cell(Details(api, path), 1, "Connected To");
        }

        /// <summary>
        /// Returns the FullPath column of the matches. The search passes no time range.
        /// </summary>
        private static string[] Find(TestShellAPICore api, string family, string model, string[,] attributes, string name, bool exact,
            bool subResources, string address, string id, int maxResults)
        {
            string[,] resources, reservations, usageSummary;
            string resultXml;
            api.FindResources(family, model, null, null, attributes, false, name, exact, subResources, address, id, maxResults,
                out resources, out reservations, out usageSummary, out resultXml);
            return Column(resources, "FullPath");
        }
    }
}
