/*
 * Turns result objects from the resource management API into two-dimensional string tables, where
 * most tables hold column titles in row 0 and one record in each later row. A typical public
 * Convert method sizes its arrays up front from counts taken from the input, writes the header
 * with CopyToMatrix, and then fills rows from small private value builders. Each value builder's
 * fixed slot order must match the column list that titles those values. When a method produces
 * several tables, child rows point to parent rows through a 1-based index column such as
 * ResourceIndex or CommandIndex, because the tables are not nested. A few members instead build
 * error messages or read the XmlEnum names of status enums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using ValraLor.Infrastructure.Common.Helpers;
using ValraLor.ResourceManagement.Service.APIService;

namespace TestShellAPICore
{
    /// <summary>
    /// Holds only static methods and no fields, so calls share no state and can be made in any
    /// order.
    /// </summary>
    public static class ApiCommandResultHelper
    {
        /// <summary>
        /// Flattens a resource and all its descendants into two tables. The resources table has one
        /// row per node with its own index and its parent's index. The attributes table has one row
        /// per attribute, tagged with its owner's index. For example, a root R with children A and
        /// B, where A has a child C, gives rows R(1,-1), A(2,1), B(3,1), C(4,2).
        /// </summary>
        public static void ConvertResourceWithChildrenToMatrixRepresentation(ResourceInfo resourceInfoObj,
            out string[,] resourcesMatrix,
            out string[,] attributesMatrix)
        {
            // Breadth-first order puts the root first, then its children, then grandchildren.
            // Index numbers and row order both follow this sequence.
            var resourceNodes = GetResourceNodeRecursive(resourceInfoObj).ToArray();

            // Sets a Resource Index for each resource
            var resourceIndex = 0;
            // Maps each node to a 1-based index in traversal order. If the same ResourceInfo
            // instance is reached twice in the tree, Add throws ArgumentException.
            var resourceDictionary = new Dictionary<ResourceInfo, int>();
            foreach (var node in resourceNodes)
                resourceDictionary.Add(node.m_Resource, ++resourceIndex);

            // Fill in the resource matrix
            var resourceHeaderColumns = new[] {"Index", "ParentIndex"}.Concat(GetResourceDetailsColumns()).ToArray();

            // One header row plus one row per node. There are 2 + 17 = 19 columns: Index and
            // ParentIndex, then the detail columns.
            resourcesMatrix = new string[resourceNodes.Length + 1, resourceHeaderColumns.Length];
            CopyToMatrix(resourceHeaderColumns, resourcesMatrix, 0);

            // Counting attributes over every node sizes the table exactly, because the fill loop
            // below visits the same nodes and writes one row per attribute. Changing which nodes
            // are visited in only one place would leave rows empty or overflow the array.
            var resourceAttributeCount = resourceNodes.SelectMany(resourceNode => resourceNode.m_Resource.ResourceAttributes).Count();
            var attributeHeaderColumns = new[] {"ResourceIndex"}.Concat(GetBasicResourceAttributeColumns()).ToArray();
            attributesMatrix = new string[resourceAttributeCount + 1,  attributeHeaderColumns.Length];
            // Writes the header cell by cell. This has the same effect as CopyToMatrix on row 0.
            for (int i = 0; i < attributeHeaderColumns.Length; i++)
            {
                attributesMatrix[0, i] = attributeHeaderColumns[i];
            }

            // The counter is incremented before each copy, so the first attribute lands in row 1
            // and the last in row resourceAttributeCount. Row 0 keeps the header.
            int attributeRowIndex = 0;
            for (int i = 0; i < resourceNodes.Length; i++)
            {
                var resourceNode = resourceNodes[i];
                var resource = resourceNode.m_Resource;
                // Only the root has a null parent and gets "-1". Every other parent was visited
                // earlier in the breadth-first walk, so it is already in the dictionary.
                var parentResourceIndex = resourceNode.m_ParentResource == null
                    ? "-1"
                    : resourceDictionary[resourceNode.m_ParentResource].ToString();
                // A row is the node's own index, its parent index, and the 17 values from
                // GetResourceDetailsValues, in that order.
                var values = new[] {resourceDictionary[resource].ToString(), parentResourceIndex}.Concat(GetResourceDetailsValues(resource)).ToArray();
                CopyToMatrix(values, resourcesMatrix, i + 1);

                // Collect Resource Attributes
                foreach (var resourceAttribute in resource.ResourceAttributes)
                {
                    attributeRowIndex++;
                    // Each attribute row starts with the owning resource's index. It then holds
                    // the resource name, attribute name, value and type, matching the
                    // ResourceIndex header plus GetBasicResourceAttributeColumns.
                    var attributesValues = new[] { resourceDictionary[resource].ToString() }.Concat(GetBasicResourcAttributeValues(resourceAttribute, resource.Name)).ToArray();
                    CopyToMatrix(attributesValues, attributesMatrix, attributeRowIndex);
                }
            }
        }

        /// <summary>
        /// Produces a single table of short resource info with no index column: a header row of 15
        /// columns, then one row per resource in array order.
        /// </summary>
        public static string[,] ConvertResourceListToMatrixRepresentation(ResourceListInfo resourceListInfo)
        {
            var headerColumns = GetResourceListColumns();
            var resourcesMatrix = new string[resourceListInfo.Resources.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, resourcesMatrix, 0);

            for (var i = 0; i < resourceListInfo.Resources.Length; i++)
            {
                var values = GetResourceListValues(resourceListInfo.Resources[i]);
                CopyToMatrix(values, resourcesMatrix, i + 1);
            }

            return resourcesMatrix;
        }

        /// <summary>
        /// Builds three linked tables. Topologies get a 1-based Index. Their resources carry
        /// ActiveTopologyIndex and the topology name. Attributes carry the resource's running
        /// index. With fullDescription false, only the topologies table gets data rows.
        /// </summary>
        public static void ConvertActiveTopologiesToMatrixRepresentation(IEnumerable<ActiveTopologyInfo> activeTopologies,
            out string[,] activeTopologiesMatrix, out string[,] resourcesMatrix, out string[,] attributesMatrix, bool fullDescription)
        {
            // The topology table has Index plus four basic columns, so its width is 5.
            var headerColumns = new[] { "Index" }.Concat(GetBasicActiveTopologyColumns()).ToArray();
            activeTopologiesMatrix = new string[activeTopologies.Count() + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, activeTopologiesMatrix, 0);

            var resourceIndex = 0;

            // Null Resources is treated as no resources, both here for sizing and in the fill loop
            // below, so the row count and the rows written agree.
            var activeTopologyResources = activeTopologies.SelectMany(activeTopology => activeTopology.Resources ?? Enumerable.Empty<ActiveTopologyResourceInfo>());
            var resourceCount = activeTopologyResources.Count();

            var resourcesHeaderColumns = new[] { "Index", "ActiveTopologyIndex", "TopologyReservationName" }.Concat(GetBasicActiveTopologyResourceColumns()).ToArray();
            // The resource and attribute tables are sized for every resource even when
            // fullDescription is false. In that case only their header rows are written and the
            // remaining rows stay null.
            resourcesMatrix = new string[resourceCount + 1, resourcesHeaderColumns.Length];
            CopyToMatrix(resourcesHeaderColumns, resourcesMatrix, 0);

            var attributeCount = activeTopologyResources.SelectMany(resource => resource.ResourceAttributes).Count();
            var attributesHeaderColumns = new[] { "ResourceIndex" }.Concat(GetBasicResourceAttributeColumns()).ToArray();
            attributesMatrix = new string[attributeCount + 1, attributesHeaderColumns.Length];
            CopyToMatrix(attributesHeaderColumns, attributesMatrix, 0);
            var attributeIndex = 0;

            // Count() and ElementAt(i) read the sequence repeatedly by position, so the input must
            // yield the same topologies in the same order each time it is enumerated.
            for (int i = 0; i < activeTopologies.Count(); i++)
            {
                var activeTopology = activeTopologies.ElementAt(i);

                // Column 0 is the topology's 1-based position, the value that resource rows below
                // repeat as ActiveTopologyIndex.
                var parentBasicValues = new[] { (i + 1).ToString() }.Concat(GetBasicActiveTopologyValues(activeTopology)).ToArray();
                CopyToMatrix(parentBasicValues, activeTopologiesMatrix, i + 1);

                if (fullDescription)
                {
                    // Collect Resource Attributes
                    foreach (var resource in activeTopology.Resources ?? Enumerable.Empty<ActiveTopologyResourceInfo>())
                    {
                        // resourceIndex runs across all topologies rather than restarting. For
                        // example, with two resources under topology 1 and one under topology 2,
                        // the rows are 1 and 2 with ActiveTopologyIndex 1, then row 3 with
                        // ActiveTopologyIndex 2.
                        resourceIndex++;
                        var basicResourceValues =
                            new[] {resourceIndex.ToString(), (i + 1).ToString(), activeTopology.Name}.Concat(GetBasicActiveTopologyResourceValues(resource))
                                .ToArray();
                        CopyToMatrix(basicResourceValues, resourcesMatrix, resourceIndex);

                        foreach (var resourceAttribute in resource.ResourceAttributes)
                        {
                            var attributesValues = new[] { resourceIndex.ToString() }.Concat(GetBasicActiveTopologyResourcAttributeValues(resourceAttribute, resource.Name)).ToArray();
                            // Pre-increment puts the first attribute in row 1. The counter also
                            // runs across all topologies, matching the combined count used to size
                            // the table.
                            CopyToMatrix(attributesValues, attributesMatrix, ++attributeIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a resource table with a 1-based Index and an attribute table whose ResourceIndex
        /// column points back to it. Rows follow the enumeration order of resources.
        /// </summary>
        public static void ConvertTopologyResourcesToMatrixRepresentation(IEnumerable<TopologyResourceInfo> resources,
            out string[,] resourcesMatrix, out string[,] attributesMatrix)
        {
            // The table is 16 columns wide: Index plus the 15 topology resource columns.
            var headerColumns = new[] {"Index"}.Concat(GetBasicTopologyResourceColumns()).ToArray();
            resourcesMatrix = new string[resources.Count() + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, resourcesMatrix, 0);

            var attributesHeaderColumns = new[] { "ResourceIndex" }.Concat(GetBasicResourceAttributeColumns()).ToArray();
            // The total attribute count over all resources sizes the attribute table. The loop
            // writes exactly one row per attribute, starting at row 1.
            var attributeCount = resources.SelectMany(resource => resource.ResourceAttributes).Count();
            attributesMatrix = new string[attributeCount + 1, attributesHeaderColumns.Length];
            CopyToMatrix(attributesHeaderColumns, attributesMatrix, 0);
            int attributeIndex = 0;

            for (int i = 0; i < resources.Count(); i++)
            {
                var resource = resources.ElementAt(i);
                var resourceIndex = (i + 1).ToString();
                resourcesMatrix[i + 1, 0] = resourceIndex;
                // The index string computed above becomes the first value, so column 0 of this row
                // and the ResourceIndex of its attribute rows hold the same text.
                var basicResourceValues = new[] { resourceIndex }.Concat(GetBasicTopologyResourceValues(resource)).ToArray();
                CopyToMatrix(basicResourceValues, resourcesMatrix, i + 1);

                foreach (var resourceAttribute in resource.ResourceAttributes)
                {
                    var attributesValues = new[] {resourceIndex}.Concat(GetBasicTopologyResourcAttributeValues(resourceAttribute, resource.Name)).ToArray();
                    CopyToMatrix(attributesValues, attributesMatrix, ++attributeIndex);
                }
            }
        }

        /// <summary>
        /// Builds three tables for abstract resources: the resources, their attributes, and their
        /// required attributes merged by name. A null collection yields three tables that contain
        /// only a header row.
        /// </summary>
        public static void ConvertTopologyAbstractResourcesToMatrixRepresentation(
            ICollection<TopologyAbstractResourceInfo> abstractResources, out string[,] abstractResourcesMatrix,
            out string[,] attributesMatrix, out string[,] requiredAttributesMatrix)
        {
            var headerColumns = new[] {"Index"}.Concat(GetBasicTopologyAbstractResourceColumns()).ToArray();
            // With a null collection the table has just the header row, so callers always receive
            // a non-null array.
            abstractResourcesMatrix = abstractResources == null
                ? new string[1, headerColumns.Length]
                : new string[abstractResources.Count() + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, abstractResourcesMatrix, 0);

            var attributeHeaderColumns = new[] {"AbstractResourceIndex"}.Concat(GetBasicResourceAttributeColumns()).ToArray();
            // The count is zero when the collection is null. In that case the fill loop below is
            // skipped entirely.
            var attributeCount = abstractResources == null
                ? 0
                : abstractResources.SelectMany(resource => resource.Attributes).Count();
            attributesMatrix = new string[attributeCount + 1, attributeHeaderColumns.Length];
            CopyToMatrix(attributeHeaderColumns, attributesMatrix, 0);
            var attributeIndex = 0;

            var requiredAttributeHeaderColumns = new[] {"AbstractResourceIndex"}.Concat(GetBasicResourceAttributeColumns()).ToArray();
            // This count must equal the number of name groups that the GroupBy below produces for
            // each resource, because one row is written per group. A mismatch would leave rows
            // null or write past the end of the array.
            var requiredAttributeCount = abstractResources == null
                ? 0
                : abstractResources.SelectMany(resource => resource.RequiredAttributes.Distinct(attribute => attribute.Name)).Count();
            requiredAttributesMatrix = new string[requiredAttributeCount + 1, requiredAttributeHeaderColumns.Length];
            CopyToMatrix(requiredAttributeHeaderColumns, requiredAttributesMatrix, 0);
            var requiredAttributeIndex = 0;

            if (abstractResources != null)
            {
                for (int i = 0; i < abstractResources.Count; i++)
                {
                    var abstractResource = abstractResources.ElementAt(i);

                    // The 1-based position is shared by the resource row and by every attribute
                    // and required-attribute row of that resource.
                    var abstractResourceIndex = (i + 1).ToString();
                    abstractResourcesMatrix[i + 1, 0] = abstractResourceIndex;
                    var basicAbstractResourceValues = new[] {abstractResourceIndex}.Concat(GetBasicTopologyAbstractResourceValues(abstractResource)).ToArray();
                    CopyToMatrix(basicAbstractResourceValues, abstractResourcesMatrix, i + 1);

                    // Resource Attributes
                    foreach (var attribute in abstractResource.Attributes)
                    {
                        // Attribute rows use the abstract resource's Alias in the name slot where
                        // other attribute tables use the resource name.
                        var attributesValues = new[] {abstractResourceIndex}.Concat(GetBasicTopologyAbstractResourceAttributeValues(attribute, abstractResource.Alias)).ToArray();
                        CopyToMatrix(attributesValues, attributesMatrix, ++attributeIndex);
                    }

                    // Resource Required Attributes
                    var requiredAttributesGroups = abstractResource.RequiredAttributes.GroupBy(attribute => attribute.Name);
                    foreach (var requiredAttributesGroup in requiredAttributesGroups)
                    {
                        // Name and Type come from the first entry in each group, and the values of
                        // all entries are joined with Environment.NewLine by FormatPossibleValues.
                        var requiredAttribute = new TopologyAbstractResourceInfoAbstractResourceRequiredAttribute
                        {
                            Name = requiredAttributesGroup.First().Name,
                            Value = FormatPossibleValues(requiredAttributesGroup.Select(o => o.Value).ToArray()),
                            Type = requiredAttributesGroup.First().Type
                        };

                        var requiredAttributeValues = new[] { abstractResourceIndex }.Concat(GetBasicTopologyAbstractResourceRequiredAttributeValues(requiredAttribute, abstractResource.Alias)).ToArray();
                        CopyToMatrix(requiredAttributeValues, requiredAttributesMatrix, ++requiredAttributeIndex);
                    }
                }
            }
        }


        /// <summary>
        /// Returns the five route values in the order of GetBasicRouteColumns: source, target,
        /// type, alias and shared.
        /// </summary>
        private static IEnumerable<string> GetBasicTopologyRouteInfoValues(RouteInfo route)
        {
            return new[] { route.Source, route.Target, route.RouteType, route.Alias, route.Shared.ToString() };
        }

        /// <summary>
        /// Returns the two segment values in the order of GetBasicSegmentColumns.
        /// </summary>
        private static IEnumerable<string> GetBasicTopologyRouteSegmentInfoValues(RouteSegmentInfo segment)
        {
            return new[] { segment.Source, segment.Target };
        }

        /// <summary>
        /// Builds a route table and a segment table. Each segment row carries the 1-based index of
        /// its route, so the two tables link by RouteIndex.
        /// </summary>
        public static void ConvertRoutesToMatrixRepresentation(IEnumerable<RouteInfo> routes, out string[,] routesMatrix,
            out string[,] segmentsMatrix)
        {
            // Six columns is Index plus the five route columns, and the header written below fills
            // all of them.
            var columnCount = 6;
            routesMatrix = new string[routes.Count() + 1, columnCount];
            var headerColumns = new[] { "Index" }.Concat(GetBasicRouteColumns()).ToArray();
            CopyToMatrix(headerColumns, routesMatrix, 0);

            var segments = routes.SelectMany(route => route.Segments);
            var segmentsCount = segments.Count();
            // Three columns is RouteIndex plus the two segment columns.
            segmentsMatrix = new string[segmentsCount + 1, 3];
            var segmentHeaderColumns = new[] { "RouteIndex" }.Concat(GetBasicSegmentColumns()).ToArray();
            CopyToMatrix(segmentHeaderColumns, segmentsMatrix, 0);
            // Starts at 1 so segment rows begin below the header. It post-increments after each
            // copy and is never reset between routes.
            var segmentindex = 1;

            // Routes are read by position through ElementAt, so the sequence must enumerate in a
            // stable order.
            for (int i = 0; i < routes.Count(); i++)
            {
                var route = routes.ElementAt(i);
                var routeIndex = (i + 1).ToString();
                var basicValues = new[] { routeIndex }.Concat(GetBasicTopologyRouteInfoValues(route)).ToArray();
                CopyToMatrix(basicValues, routesMatrix, i + 1);

                foreach (var segment in route.Segments)
                {
                    var segmentValues = new[] { routeIndex }.Concat(GetBasicTopologyRouteSegmentInfoValues(segment)).ToArray();
                    CopyToMatrix(segmentValues, segmentsMatrix, segmentindex++);
                }
            }
        }

        /// <summary>
        /// Writes one row per topology in array order, with Type and State rendered through
        /// ToString. A zero-length array yields a table with only the header.
        /// </summary>
        public static void ConvertTopologyShrotInfoToMatrix(TopologyShortInfo[] topologyShortInfos,
            out string[,] topologiesMatrix)
        {
            var headerColumns = new[]
            {
                "Index", "Name", "Alias", "Type", "State"
            };
            topologiesMatrix = new string[topologyShortInfos.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, topologiesMatrix, 0);
            // Pre-increment at the copy makes the rows start at 1, and the Index column written
            // before it adds one, so it starts at 1 too.
            var topologyIndex = 0;
            foreach (var topologyShortInfo in topologyShortInfos)
            {
                var values = new[]
                {
                    (topologyIndex + 1).ToString(),
                    topologyShortInfo.Name,
                    topologyShortInfo.Alias,
                    topologyShortInfo.Type.ToString(),
                    topologyShortInfo.State.ToString()
                };
                CopyToMatrix(values, topologiesMatrix, ++topologyIndex);
            }
        }

        

        /// <summary>
        /// Turns each route into one row listing the endpoint names along its segments, without a
        /// header row. The width is the longest such path, and shorter rows end in null cells.
        /// </summary>
        public static void ConvertRoutesToMatrix(EndPointConnectionInfo endPointConnectionInfo, out string[,] routes)
        {
            if (endPointConnectionInfo != null && endPointConnectionInfo.Routes.Length > 0)
            {
                // Each route's segments are flattened into source and target names, and repeats
                // are dropped. For example, segments A to B and B to C give the path A, B, C.
                var result =
                    endPointConnectionInfo.Routes.Select(
                        route => (route.Segments.SelectMany(segment => new[] { segment.Source, segment.Target })).Distinct().ToArray()).ToList();

                // Max is safe here because the guard above ensures at least one route, so result
                // is non-empty.
                int maxPathColumns = result.Max(path => path.Length);
                // header is going to be added outside this function
                routes = new string[endPointConnectionInfo.Routes.Length, maxPathColumns];

                for (int i = 0; i < result.Count; i++)
                {
                    string[] path = result[i];
                    for (int j = 0; j < path.Count(); j++)
                    {
                        // Cells past a path's own length are left null in rows shorter than
                        // maxPathColumns.
                        routes[i, j] = path.ElementAt(j);
                    }
                }
            }
            else
            {
                // A null input or an empty route list gives a 0 by 0 array rather than null, so
                // callers can still read its dimensions.
                routes = new string[0, 0];
            }
        }

        /// <summary>
        /// Reads columns 0 and 1 of every row, including row 0, and returns them as source, target
        /// pairs in row order. For example, rows [a, b] and [c, d] give a, b, c, d. The input needs
        /// at least two columns.
        /// </summary>
        public static string[] GetEndPointsFlattened(string[,] endpoints)
        {
            var endPointsFlat = new List<string>();
            var rows = endpoints.GetLength(0);

            for (int i = 0; i < rows; i++)
            {
                var source = endpoints[i, 0];
                var target = endpoints[i, 1];
                endPointsFlat.Add(source);
                endPointsFlat.Add(target);
            }
            return endPointsFlat.ToArray();
        }


        /// <summary>
        /// Builds a fixed three-column table of name, type and permission, with one row per content
        /// entry in array order.
        /// </summary>
        public static string[,] ConvertContentListInfoObjectToMatrix(ContentListInfo contentListInfo)
        {
            var resultMatrix = new string[contentListInfo.ContentArray.Length + 1, 3];
            resultMatrix[0, 0] = "Name";
            resultMatrix[0, 1] = "Type";
            resultMatrix[0, 2] = "Permission";
            for (int i = 0; i < contentListInfo.ContentArray.Length; i++)
            {
                resultMatrix[i + 1, 0] = contentListInfo.ContentArray[i].Name;
                resultMatrix[i + 1, 1] = contentListInfo.ContentArray[i].Type;
                resultMatrix[i + 1, 2] = contentListInfo.ContentArray[i].Permission;
            }

            return resultMatrix;
        }

        /// <summary>
        /// Builds a reservation table with a 1-based Index and a locked-resource table. Each
        /// locked-resource row repeats the reservation's index and name so it can be matched to its
        /// reservation.
        /// </summary>
        public static void ConvertReservationsToMatrix(IEnumerable<ReservationInfo> reservations, out string[,] reservationsMatrix,
            out string[,] resourcesMatrix)
        {
            // Four columns: Index plus Name, Owner and Created.
            var headerColumns = new[] { "Index" }.Concat(GetBasicReservationColumns()).ToArray();
            reservationsMatrix = new string[reservations.Count() + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, reservationsMatrix, 0);

            var lockedResourceColumns = new[]
            {
                "ReservationIndex", "ReservationName", "Name", "Address", "FullAddress", "RootAddress", "ResourceModelName", "FolderFullPath", "Excluded"
            };
            var lockedResources = reservations.SelectMany(reservation => reservation.LockedResources);
            // The total number of locked resources over all reservations sizes the second table.
            // Rows are then filled by the running resourceIndex.
            var lockedResourcesCount = lockedResources.Count();
            resourcesMatrix = new string[lockedResourcesCount + 1, lockedResourceColumns.Length];
            CopyToMatrix(lockedResourceColumns, resourcesMatrix, 0);
            var resourceIndex = 0;

            // Reservations are read by position through ElementAt, so the sequence must enumerate
            // in a stable order.
            for (int i = 0; i < reservations.Count(); i++)
            {
                var reservation = reservations.ElementAt(i);
                var reservationIndex = (i + 1).ToString();
                reservationsMatrix[i + 1, 0] = reservationIndex;
                var reservationValues = new[] { reservationIndex }.Concat(GetBasicReservationValues(reservation)).ToArray();
                CopyToMatrix(reservationValues, reservationsMatrix, i + 1);

                foreach (var lockedResource in reservation.LockedResources)
                {
                    // These seven values follow the last seven entries of lockedResourceColumns.
                    // With the two-value prefix below, a row fills all nine columns.
                    var basicValues = new[] {lockedResource.Name, lockedResource.Address, lockedResource.FullAddress, lockedResource.RootAddress, lockedResource.ResourceModelName,
                        lockedResource.FolderFullPath, lockedResource.Excluded.ToString()};

                    var values = new[] { reservationIndex, reservation.Name }.Concat(basicValues).ToArray();
                    // Pre-increment places the first locked resource at row 1. The counter runs
                    // across all reservations.
                    CopyToMatrix(values, resourcesMatrix, ++resourceIndex);
                }
            }
        }


        /// <summary>
        /// Produces the four attribute cells in the order of GetBasicResourceAttributeColumns, with
        /// the owner's name passed in first.
        /// </summary>
        private static IEnumerable<string> GetBasicResourcAttributeValues(ResourceInfoResourceAttribute attribute, string resourceName)
        {
            return new[] { resourceName, attribute.Name, attribute.Value, attribute.Type.ToString() };
        }

        /// <summary>
        /// Fills 17 slots whose fixed positions must match GetResourceDetailsColumns. Adding a
        /// column there without a matching slot here would shift every later value.
        /// </summary>
        private static IEnumerable<string> GetResourceDetailsValues(ResourceInfo resource)
        {
            var resourceValues = new string[GetResourceDetailsColumns().Length];
            resourceValues[0] = resource.Name;
            resourceValues[1] = resource.Address;
            resourceValues[2] = resource.FullAddress;
            resourceValues[3] = resource.RootAddress;
            resourceValues[4] = resource.ResourceFamilyName;
            resourceValues[5] = resource.ResourceModelName;
            resourceValues[6] = resource.FolderFullPath;
            resourceValues[7] = resource.Locked.ToString();
            // LockInfo is read only when Locked is true. An unlocked resource gets four empty
            // strings, so LockInfo may be null for it.
            if (resource.Locked)
            {
                resourceValues[8] = resource.LockInfo.ReservationName;
                resourceValues[9] = resource.LockInfo.Username;
                resourceValues[10] = resource.LockInfo.MachineName;
                resourceValues[11] = resource.LockInfo.Created.ToString();
            }
            else
            {
                resourceValues[8] = string.Empty;
                resourceValues[9] = string.Empty;
                resourceValues[10] = string.Empty;
                resourceValues[11] = string.Empty;
            }
            resourceValues[12] = resource.Excluded.ToString();
            resourceValues[13] = resource.Permission;
            resourceValues[14] = resource.UniqeIdentifier;

            // Connection paths are joined with commas. For example, two connections give
            // "Root/A,Root/B", and a resource with no connections gets an empty cell.
            var connectedTo = string.Join(",", resource.Connections.Select(o => o.FullPath));
            resourceValues[15] = resource.Connections.Length > 0 ? connectedTo : string.Empty;
            resourceValues[16] = resource.Description;
            return resourceValues;
        }

        /// <summary>
        /// Same layout as the first 15 detail slots, but with no Connected To or Description cells.
        /// </summary>
        private static string[] GetResourceListValues(ResourceShortInfo resource)
        {
            // The fixed indices follow the order of GetResourceListColumns.
            var resourceValues = new string[GetResourceListColumns().Length];
            resourceValues[0] = resource.Name;
            resourceValues[1] = resource.Address;
            resourceValues[2] = resource.FullAddress;
            resourceValues[3] = resource.RootAddress;
            resourceValues[4] = resource.ResourceFamilyName;
            resourceValues[5] = resource.ResourceModelName;
            resourceValues[6] = resource.FolderFullPath;
            resourceValues[7] = resource.Locked.ToString();
            // The lock fields come from LockInfo only for locked resources and are empty strings
            // otherwise.
            if (resource.Locked)
            {
                resourceValues[8] = resource.LockInfo.ReservationName;
                resourceValues[9] = resource.LockInfo.Username;
                resourceValues[10] = resource.LockInfo.MachineName;
                resourceValues[11] = resource.LockInfo.Created.ToString();
            }
            else
            {
                resourceValues[8] = string.Empty;
                resourceValues[9] = string.Empty;
                resourceValues[10] = string.Empty;
                resourceValues[11] = string.Empty;
            }
            resourceValues[12] = resource.Excluded.ToString();
            resourceValues[13] = resource.Permission;
            resourceValues[14] = resource.UniqeIdentifier;
            return resourceValues;
        }

        /// <summary>
        /// The four slots follow GetBasicActiveTopologyColumns: reservation name, topology, user
        /// and machine.
        /// </summary>
        private static IEnumerable<string> GetBasicActiveTopologyValues(ActiveTopologyInfo activeTopology)
        {
            var basicActiveTopologyValues = new string[GetBasicActiveTopologyColumns().Length];
            basicActiveTopologyValues[0] = activeTopology.Name;
            basicActiveTopologyValues[1] = activeTopology.Topology;
            basicActiveTopologyValues[2] = activeTopology.Username;
            basicActiveTopologyValues[3] = activeTopology.MachineName;
            return basicActiveTopologyValues;
        }

        /// <summary>
        /// Thirteen slots follow GetBasicActiveTopologyResourceColumns. Slot 12 is Alias, and there
        /// is no Excluded column in this layout.
        /// </summary>
        private static IEnumerable<string> GetBasicActiveTopologyResourceValues(ActiveTopologyResourceInfo resource)
        {
            var basicResourceValues = new string[GetBasicActiveTopologyResourceColumns().Length];
            basicResourceValues[0] = resource.Name;
            basicResourceValues[1] = resource.Address;
            basicResourceValues[2] = resource.FullAddress;
            basicResourceValues[3] = resource.RootAddress;
            basicResourceValues[4] = resource.ResourceFamilyName;
            basicResourceValues[5] = resource.ResourceModelName;
            basicResourceValues[6] = resource.FolderFullPath;
            basicResourceValues[7] = resource.Locked.ToString();
            if (resource.Locked)
            {
                basicResourceValues[8] = resource.LockInfo.ReservationName;
                basicResourceValues[9] = resource.LockInfo.Username;
                basicResourceValues[10] = resource.LockInfo.MachineName;
                basicResourceValues[11] = resource.LockInfo.Created.ToString();
            }
            else
            {
                basicResourceValues[8] = string.Empty;
                basicResourceValues[9] = string.Empty;
                basicResourceValues[10] = string.Empty;
                basicResourceValues[11] = string.Empty;
            }
            basicResourceValues[12] = resource.Alias;

            return basicResourceValues;
        }

        private static IEnumerable<string> GetBasicActiveTopologyResourcAttributeValues(ActiveTopologyResourceInfoResourceAttribute attribute, string resourceName)
        {
            return new[] { resourceName, attribute.Name, attribute.Value, attribute.Type.ToString() };
        }

        /// <summary>
        /// Fifteen slots follow GetBasicTopologyResourceColumns, ending with Excluded, Alias and
        /// WillBeLocked.
        /// </summary>
        private static IEnumerable<string> GetBasicTopologyResourceValues(TopologyResourceInfo resource)
        {
            var basicTopologyResourceValues = new string[GetBasicTopologyResourceColumns().Length];
            basicTopologyResourceValues[0] = resource.Name;
            basicTopologyResourceValues[1] = resource.Address;
            basicTopologyResourceValues[2] = resource.FullAddress;
            basicTopologyResourceValues[3] = resource.RootAddress;
            basicTopologyResourceValues[4] = resource.ResourceFamilyName;
            basicTopologyResourceValues[5] = resource.ResourceModelName;
            basicTopologyResourceValues[6] = resource.FolderFullPath;
            basicTopologyResourceValues[7] = resource.Locked.ToString();
            // Lock details are copied only for locked resources. Otherwise the four lock cells are
            // empty strings.
            if (resource.Locked)
            {
                basicTopologyResourceValues[8] = resource.LockInfo.ReservationName;
                basicTopologyResourceValues[9] = resource.LockInfo.Username;
                basicTopologyResourceValues[10] = resource.LockInfo.MachineName;
                basicTopologyResourceValues[11] = resource.LockInfo.Created.ToString();
            }
            else
            {
                basicTopologyResourceValues[8] = string.Empty;
                basicTopologyResourceValues[9] = string.Empty;
                basicTopologyResourceValues[10] = string.Empty;
                basicTopologyResourceValues[11] = string.Empty;
            }
            basicTopologyResourceValues[12] = resource.Excluded.ToString();
            basicTopologyResourceValues[13] = resource.Alias;
            basicTopologyResourceValues[14] = resource.WillBeLocked.ToString();
            return basicTopologyResourceValues;
        }

        private static IEnumerable<string> GetBasicTopologyResourcAttributeValues(TopologyResourceInfoResourceAttribute attribute, string resourceName)
        {
            return new[] { resourceName, attribute.Name, attribute.Value, attribute.Type.ToString() };
        }

        /// <summary>
        /// Six slots follow GetBasicTopologyAbstractResourceColumns. There is no name slot, so
        /// Alias identifies the abstract resource.
        /// </summary>
        private static IEnumerable<string> GetBasicTopologyAbstractResourceValues(
            TopologyAbstractResourceInfo abstractResource)
        {
            var basicTopologyAbstractResourceValues = new string[GetBasicTopologyAbstractResourceColumns().Length];
            basicTopologyAbstractResourceValues[0] = abstractResource.ResourceFamilyName;
            basicTopologyAbstractResourceValues[1] = abstractResource.ResourceModelName;
            basicTopologyAbstractResourceValues[2] = abstractResource.Alias;
            basicTopologyAbstractResourceValues[3] = abstractResource.WillBeLocked.ToString();
            basicTopologyAbstractResourceValues[4] = abstractResource.Valid.ToString();
            basicTopologyAbstractResourceValues[5] = abstractResource.Quantity.ToString();
            return basicTopologyAbstractResourceValues;
        }

        /// <summary>
        /// A name and value pair, used for both connector attributes and service instance
        /// attributes.
        /// </summary>
        private static IEnumerable<string> GetAttributeInfoValues(AttributeValueInfo attribute)
        {
            return new[] { attribute.Name, attribute.Value };
        }

        private static IEnumerable<string> GetBasicTopologyAbstractResourceAttributeValues(
            TopologyAbstractResourceInfoAbstractResourceAttribute attribute, string abstractResourceAlias)
        {
            return new[] { abstractResourceAlias, attribute.Name, attribute.Value, attribute.Type.ToString() };
        }

        /// <summary>
        /// By the time this is called, Value already holds the merged values of all same-named
        /// required attributes.
        /// </summary>
        private static IEnumerable<string> GetBasicTopologyAbstractResourceRequiredAttributeValues(
            TopologyAbstractResourceInfoAbstractResourceRequiredAttribute attribute, string abstractResourceAlias)
        {
            return new[] { abstractResourceAlias, attribute.Name, attribute.Value, attribute.Type.ToString() };
        }

        /// <summary>
        /// Three slots follow GetBasicReservationColumns, with Created rendered by ToString.
        /// </summary>
        private static IEnumerable<string> GetBasicReservationValues(ReservationInfo reservation)
        {
            var basicReservationValues = new string[GetBasicReservationColumns().Length];
            basicReservationValues[0] = reservation.Name;
            basicReservationValues[1] = reservation.Owner;
            basicReservationValues[2] = reservation.Created.ToString();
            return basicReservationValues;
        }

        /// <summary>
        /// This is the shared tail of every attribute table header. Each attribute value helper
        /// returns its cells in this same order, owner name first.
        /// </summary>
        private static IEnumerable<string> GetBasicResourceAttributeColumns()
        {
            return new[] { "ResourceName", "AttributeName", "AttributeValue", "AttributeType" };
        }

        /// <summary>
        /// Seventeen titles. Positions 0 to 16 are the fixed slots written by
        /// GetResourceDetailsValues.
        /// </summary>
        private static string[] GetResourceDetailsColumns()
        {
            return new[]
            {
                "Name", "Address", "FullAddress", "RootAddress", "ResourceFamilyName", "ResourceModelName", "FolderFullPath", "Locked",
                "LockInfo_ReservationName", "LockInfo_Username", "LockInfo_MachineName", "LockInfo_Created", "Excluded", "Permission", "UniqueIdentifier",
                "Connected To", "Description"
            };
        }
        
        /// <summary>
        /// Fifteen titles, matching the slots written by GetResourceListValues.
        /// </summary>
        private static string[] GetResourceListColumns()
        {
            return new[]
            {
                "Name", "Address", "FullAddress", "RootAddress", "ResourceFamilyName", "ResourceModelName", "FolderFullPath", "Locked",
                "LockInfo_ReservationName", "LockInfo_Username", "LockInfo_MachineName", "LockInfo_Created", "Excluded", "Permission", "UniqueIdentifier"
            };
        }

        private static string[] GetBasicActiveTopologyColumns()
        {
            return new[] { "TopologyReservationName", "TopologyName", "Username", "MachineName" };
        }

        private static string[] GetBasicActiveTopologyResourceColumns()
        {
            return new[]
            {
                "Name", "Address", "FullAddress", "RootAddress", "ResourceFamilyName", "ResourceModelName", "FolderFullPath", "Locked",
                "LockInfo_ReservationName", "LockInfo_Username", "LockInfo_MachineName", "LockInfo_Created", "Alias"
            };
        }
        
        private static string[] GetBasicTopologyResourceColumns()
        {
            return new[]
            {
                "Name", "Address", "FullAddress", "RootAddress", "ResourceFamilyName", "ResourceModelName", "FolderFullPath", "Locked",
                "LockInfo_ReservationName", "LockInfo_Username", "LockInfo_MachineName", "LockInfo_Created", "Excluded", "Alias", "WillBeLocked"
            };
        }

        private static string[] GetBasicTopologyAbstractResourceColumns()
        {
            return new[] { "ResourceFamilyName", "ResourceModelName", "Alias", "WillBeLocked", "Valid", "Quantity" };
        }

        private static string[] GetBasicReservationColumns()
        {
            return new[] { "Name", "Owner", "Created" };
        }

        private static string[] GetBasicDomainTopologyInfoColumns()
        {
            return new[] { "Name", "Description" };
        }

        private static string[] GetBasicDomainResourceInfoColumns()
        {
            return new[] { "Name", "Path" };
        }

        private static string[] GetBasicDomainGroupInfoColumns()
        {
            return new[] { "Name", "Description", "Role" };
        }

        private static string[] GetBasicResourceConflictInfoColumns()
        {
            return new[] { "ResourceName", "ConflictType", "Topology", "ConflictWith", "ConflictWithUser", "ConflictStarted", "ConflictPlannedEndTime" };
        }

        private static string[] GetBasicAppsInfoColumns()
        {
            return new[] { "Name", "LogicalResourceFamily", "LogicalResourceModel" };
        }

        /// <summary>
        /// Seventeen titles, matching the slots written by GetBasicReservationShortInfoValues.
        /// </summary>
        private static string[] GetBasicReservationShortInfoColumns()
        {
            return new[]
            {
                "Id", "Name", "Description", "Start", "End", "Owner", "Booked", "Status", "RecurrenceType", "Topologies", "ActualEndTime",
                "CreateDate", "ModificationDate", "ProvisioningStatus", "DomainName", "ReservationsLiveStatus", "ReservationsLiveStatusDescription"
            };
        }

        private static string[] GetBasicReservationLiveStatusInfoColumns()
        {
            return new[] { "Id", "LiveStatusName", "LiveStatusDescription" };
        }

        /// <summary>
        /// Five titles, matching the values from GetBasicTopologyRouteInfoValues.
        /// </summary>
        private static string[] GetBasicRouteColumns()
        {
            return new[]
            {
                "Source", "Target", "RouteType", "Alias", "Shared"
            };
        }
        private static string[] GetVisualConnectorsColumns()
        {
            return new[]
            {
                "Source", "Target", "Direction", "Alias", "State"
            };
        }
        private static string[] GetVisualConnectorAttributesColumns()
        {
            return new[]
            {
                "Name", "Value"
            };
        }
        private static string[] GetServicesColumns()
        {
            return new[]
            {
                "Index", "Name", "Description"
            };
        }
        private static string[] GetServiceAttributesColumns()
        {
            return new[]
            {
                "Index","Name", "Type", "IsRequired", "DefaultValue", "PossibleValues"
            };
        }
        private static string[] GetServiceInstanceColumns()
        {
            return new[]
            {
                "ServiceName", "Alias"
            };
        }
        private static string[] GetServiceInstanceAttributesColumns()
        {
            return new[]
            {
                "Name", "Value"
            };
        }
        
        private static string[] GetBasicSegmentColumns()
        {
            return new[]
            {
                "Source", "Target"
            };
        }

        /// <summary>
        /// Writes values into columns 0 to values.Length - 1 of the given row. Columns beyond that
        /// keep their previous content. A longer array than the row width, or a row outside the
        /// matrix, throws IndexOutOfRangeException.
        /// </summary>
        private static void CopyToMatrix(string[] values, string[,] matrix, int rowIndex)
        {
            for (int i = 0; i < values.Length; i++)
            {
                matrix[rowIndex, i] = values[i];
            }
        }

        

        /// <summary>
        /// Pairs a resource with the resource it was found under during traversal, so parent
        /// indices can be looked up later.
        /// </summary>
        private class ResourceInfoNode
        {
            internal readonly ResourceInfo m_Resource;
            internal readonly ResourceInfo m_ParentResource;

            public ResourceInfoNode(ResourceInfo resource, ResourceInfo parentResource)
            {
                m_Resource = resource;
                m_ParentResource = parentResource;
            }
        }

        /// <summary>
        /// Walks the tree breadth-first with a queue and returns nodes in visit order, root first
        /// with a null parent.
        /// </summary>
        private static IEnumerable<ResourceInfoNode> GetResourceNodeRecursive(ResourceInfo resource)
        {
            var result = new List<ResourceInfoNode>(new[] { new ResourceInfoNode(resource, null) });
            var resources = new Queue<ResourceInfo>();
            resources.Enqueue(resource);

            while (resources.Count > 0)
            {
                var parentResource = resources.Dequeue();
                // A null child list is treated as a leaf.
                if (parentResource.ChildResources != null)
                {
                    foreach (var childResource in parentResource.ChildResources)
                    {
                        // Children are added to the result in the order they appear under their
                        // parent, and each is queued so that its own children follow later.
                        result.Add(new ResourceInfoNode(childResource, parentResource));
                        resources.Enqueue(childResource);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds one row per group with Name, Description and Role. A null Description becomes an
        /// empty string.
        /// </summary>
        public static string[,] ConvertDomainGroupListToMatrixRepresentation(DomainInfoGroup[] groups)
        {
            var headerColumns = GetBasicDomainGroupInfoColumns();
            var groupsMatrix = new string[groups.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, groupsMatrix, 0);

            for (var i = 0; i < groups.Length; i++)
            {
                var values = GetBasicDomainGroupInfoValues(groups[i]).ToArray();
                CopyToMatrix(values, groupsMatrix, i + 1);
            }

            return groupsMatrix;
        }

        /// <summary>
        /// Builds one row per topology with Name and Description. A null Description becomes an
        /// empty string.
        /// </summary>
        public static string[,] ConvertDomainTopologyListToMatrixRepresentation(DomainInfoTopology[] topologies)
        {
            var headerColumns = GetBasicDomainTopologyInfoColumns();
            var topologiesMatrix = new string[topologies.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, topologiesMatrix, 0);

            for (var i = 0; i < topologies.Length; i++)
            {
                var values = GetBasicDomainTopologyInfoValues(topologies[i]).ToArray();
                CopyToMatrix(values, topologiesMatrix, i + 1);
            }

            return topologiesMatrix;
        }

        /// <summary>
        /// Builds one row per resource with Name and Path. A null Path becomes an empty string.
        /// </summary>
        public static string[,] ConvertDomainResourceListToMatrixRepresentation(DomainInfoResource[] resources)
        {
            var headerColumns = GetBasicDomainResourceInfoColumns();
            var resourcesMatrix = new string[resources.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, resourcesMatrix, 0);

            for (var i = 0; i < resources.Length; i++)
            {
                var values = GetBasicDomainResourceInfoValues(resources[i]).ToArray();
                CopyToMatrix(values, resourcesMatrix, i + 1);
            }

            return resourcesMatrix;
        }

        /// <summary>
        /// Builds one row per conflict with seven cells. Only the two time cells are replaced by
        /// empty strings when null.
        /// </summary>
        public static string[,] ConvertResourceConflictListToMatrixRepresentation(ResourceConflictInfo[] conflicts)
        {
            var headerColumns = GetBasicResourceConflictInfoColumns();
            var conflictsMatrix = new string[conflicts.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, conflictsMatrix, 0);

            for (var i = 0; i < conflicts.Length; i++)
            {
                var values = GetBasicResourceConflictInfoValues(conflicts[i]).ToArray();
                CopyToMatrix(values, conflictsMatrix, i + 1);
            }

            return conflictsMatrix;
        }

        /// <summary>
        /// Builds a three-column app table for topology apps and returns it through an out
        /// parameter. The overload below returns the same layout for reservation apps.
        /// </summary>
        public static void ConvertAppsToMatrixRepresentation(TopologyAppResourceInfo[] appResourceInfos, out string[,] apps)
        {
            var headerColumns = GetBasicAppsInfoColumns();
            var appsMatrix = new string[appResourceInfos.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, appsMatrix, 0);

            for (var i = 0; i < appResourceInfos.Length; i++)
            {
                var values = GetBasicAppInfoValues(appResourceInfos[i]).ToArray();
                CopyToMatrix(values, appsMatrix, i + 1);
            }

            apps = appsMatrix;
        }

        public static string[,] ConvertAppsToMatrixRepresentation(ReservationAppResource[] reservationAppResources)
        {
            var headerColumns = GetBasicAppsInfoColumns();
            var appsMatrix = new string[reservationAppResources.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, appsMatrix, 0);

            for (var i = 0; i < reservationAppResources.Length; i++)
            {
                var values = GetBasicAppInfoValues(reservationAppResources[i]).ToArray();
                CopyToMatrix(values, appsMatrix, i + 1);
            }

            return appsMatrix;
        }

        private static IEnumerable<string> GetBasicDomainGroupInfoValues(DomainInfoGroup domainGroupInfo)
        {
            var basicDomainGroupInfoValues = new string[GetBasicDomainGroupInfoColumns().Length];
            basicDomainGroupInfoValues[0] = domainGroupInfo.Name;
            basicDomainGroupInfoValues[1] = (domainGroupInfo.Description ?? string.Empty);
            basicDomainGroupInfoValues[2] = domainGroupInfo.Role;
            return basicDomainGroupInfoValues;
        }

        private static IEnumerable<string> GetBasicDomainTopologyInfoValues(DomainInfoTopology domainTopologyInfo)
        {
            var basicDomainInfoValues = new string[GetBasicDomainTopologyInfoColumns().Length];
            basicDomainInfoValues[0] = domainTopologyInfo.Name;
            basicDomainInfoValues[1] = (domainTopologyInfo.Description ?? string.Empty);
            return basicDomainInfoValues;
        }

        private static IEnumerable<string> GetBasicDomainResourceInfoValues(DomainInfoResource domainResourceInfo)
        {
            var basicDomainInfoValues = new string[GetBasicDomainResourceInfoColumns().Length];
            basicDomainInfoValues[0] = domainResourceInfo.Name;
            basicDomainInfoValues[1] = (domainResourceInfo.Path ?? string.Empty);
            return basicDomainInfoValues;
        }

        private static IEnumerable<string> GetBasicResourceConflictInfoValues(ResourceConflictInfo resourceConflictInfo)
        {
            var basicResourceConflictInfoValues = new string[GetBasicResourceConflictInfoColumns().Length];
            basicResourceConflictInfoValues[0] = resourceConflictInfo.ResourceName;
            basicResourceConflictInfoValues[1] = resourceConflictInfo.ConflictType;
            basicResourceConflictInfoValues[2] = resourceConflictInfo.Topology;
            basicResourceConflictInfoValues[3] = resourceConflictInfo.ConflictWith;
            basicResourceConflictInfoValues[4] = resourceConflictInfo.ConflictWithUser;
            basicResourceConflictInfoValues[5] = (resourceConflictInfo.ConflictStarted ?? string.Empty);
            basicResourceConflictInfoValues[6] = (resourceConflictInfo.ConflictPlannedEndTime ?? string.Empty);
            return basicResourceConflictInfoValues;
        }

        /// <summary>
        /// Family and Model are read from LogicalResource, which must be present.
        /// </summary>
        private static IEnumerable<string> GetBasicAppInfoValues(TopologyAppResourceInfo appResource)
        {
            var values = new string[GetBasicAppsInfoColumns().Length];
            values[0] = appResource.Name;
            values[1] = appResource.LogicalResource.Family;
            values[2] = appResource.LogicalResource.Model;

            return values;
        }

        private static IEnumerable<string> GetBasicAppInfoValues(ReservationAppResource reservationAppResource)
        {
            var values = new string[GetBasicAppsInfoColumns().Length];
            values[0] = reservationAppResource.Name;
            values[1] = reservationAppResource.LogicalResource.Family;
            values[2] = reservationAppResource.LogicalResource.Model;

            return values;
        }


        /// <summary>
        /// Builds the reservations table and a second table that pairs each reservation Id with
        /// each of its permitted users.
        /// </summary>
        public static void ConvertsReservationShortInfoListToMatrixRepresentation(ReservationShortInfo[] reservations, out string[,] reservationsMatix, out string[,] usersMatix)
        {
            var headerColumns = GetBasicReservationShortInfoColumns();
            reservationsMatix = new string[reservations.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, reservationsMatix, 0);

            for (var i = 0; i < reservations.Length; i++)
            {
                var values = GetBasicReservationShortInfoValues(reservations[i]).ToArray();
                CopyToMatrix(values, reservationsMatix, i + 1);
            }
            usersMatix = GetReservationsPermittedUsersMatix(reservations);
        }

        /// <summary>
        /// The SelectMany result selector emits one [Id, user] pair per permitted user. For
        /// example, reservation r1 with users u1 and u2 gives rows r1,u1 and r1,u2.
        /// </summary>
        private static string[,] GetReservationsPermittedUsersMatix(ReservationShortInfo[] reservations)
        {
            var usersList = reservations.SelectMany(r => r.PermittedUsers, (r, u) => new[] { r.Id, u });
            var usersMatix = new string[usersList.Count() + 1, 2];
            CopyToMatrix(new[] { "ReservationId", "UserName" }, usersMatix, 0);
            for (var i = 0; i < usersList.Count(); i++)
            {
                // Each pair is exactly two cells, which matches the fixed width of 2.
                CopyToMatrix(usersList.ElementAt(i), usersMatix, i + 1);
            }

            return usersMatix;
        }

        /// <summary>
        /// Keeps only the text after the last slash. For example, "Lab/Racks/Topo" gives "Topo". A
        /// slash at position 0 does not count, so "/Topo" stays unchanged.
        /// </summary>
        private static string RemovePathPrefixIfExists(string fullName)
        {
            var lastIndexOf = fullName.LastIndexOf("/");
            return lastIndexOf > 0 ? fullName.Substring(lastIndexOf + 1) : fullName;
        }

        /// <summary>
        /// Builds four linked tables for a reservation: topologies with a 1-based index, their
        /// reserved resources, their routes, and those routes' segments. Resources and routes refer
        /// to topologies by TopologyIndex, and segments refer to routes by RouteIndex.
        /// </summary>
        public static void ConvertReservedTopologyDetailsToMatrixRepresentation(
            ReservationDescriptionInfo reservationDescriptionInfo,
            out string[,] topologies,
            out string[,] topologyResources,
            out string[,] routes,
            out string[,] segments)
        {
            var index = 0;
            // ++index inside the value selector numbers topologies 1, 2, 3 in TopologiesInfo
            // order. Duplicate names make ToDictionary throw ArgumentException.
            var topologiesIndex = reservationDescriptionInfo.TopologiesInfo.ToDictionary(topologyShortInfo => topologyShortInfo.Name, topologyShortInfo => ++index);
            var topologiesByName = reservationDescriptionInfo.TopologiesInfo.ToDictionary(
                topologyShortInfo => topologyShortInfo.Name,
                topologyShortInfo => topologyShortInfo);

            //create topology index to name id
            var headerColumns = new[] { "Index", "Name", "Alias", "Type", "State" };
            // Sizing uses the dictionary count, which equals the number of topologies because
            // names are unique.
            topologies = new string[topologiesIndex.Count + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, topologies, 0);

            for (var i = 0; i < topologiesIndex.Count; i++)
            {
                var topologyEntry = topologiesIndex.ElementAt(i);
                var topologyIndex = topologyEntry.Value.ToString();
                var topologyName = topologyEntry.Key;
                // Alias, Type and State come from the second dictionary so that rows can be built
                // from the name alone.
                var topologyAlias = topologiesByName[topologyName].Alias;
                var topologyType = topologiesByName[topologyName].Type.ToString();
                var topologyState = topologiesByName[topologyName].State.ToString();

                var values = new[] { topologyIndex, topologyName, topologyAlias, topologyType, topologyState };

                CopyToMatrix(values, topologies, i + 1);
            }

            // Re-keys by short name, so later lookups use names with any folder prefix removed.
            // Two topologies with the same final segment would make ToDictionary throw.
            topologiesIndex = topologiesIndex.ToDictionary(x => RemovePathPrefixIfExists(x.Key), x => x.Value);

            //create resource matrix
            var reservedResources = reservationDescriptionInfo.TopologiesReservedResources;
            // GroupBy keeps groups in the order their keys first appear, so rows for one topology
            // end up adjacent.
            var groups = reservedResources.GroupBy(o => o.TopologyName);

            var resourceHeaderColumns = new[]
            {
                "TopologyIndex", "Name", "FullAddress", "Shared", "Availability", "Locked", "Released", "Alias",
                "ResourceFamilyName", "ResourceModelName"
            };
            // Sized to the total number of reserved resources, which equals the number of rows the
            // grouped loop writes.
            topologyResources = new string[reservedResources.Length + 1, resourceHeaderColumns.Length];
            CopyToMatrix(resourceHeaderColumns, topologyResources, 0);

            var topologyResourceIndex = 1;
            foreach (var group in groups)
            {
                var topologyName = group.Key;
                // The resource's TopologyName must match a short topology name built above, or
                // this lookup throws KeyNotFoundException.
                var topologyIndx = topologiesIndex[topologyName];
                foreach (var res in group)
                {
                    var resValues = new[]
                    {
                        topologyIndx.ToString(), res.Name, res.FullAddress, res.Shared.ToString(),
                        res.Availability, res.Locked.ToString(), res.Released.ToString(),
                        res.Alias, res.ResourceFamilyName,
                        res.ResourceModelName
                    };
                    // Post-increment starting at 1 writes the first resource below the header.
                    CopyToMatrix(resValues, topologyResources, topologyResourceIndex++);
                }
            }

            //create routes matrix by appling the routes model to get toplogy index
            var routeInfo = reservationDescriptionInfo.TopologiesRouteInfo.SelectMany(o => o.Routes).ToArray();
            var segmentsInfo = routeInfo.SelectMany(o => o.Segments).ToArray();

            var routesHeaderColumns = new[] { "Index", "TopologyIndex" }.Concat(GetBasicRouteColumns()).ToArray();
            routes = new string[routeInfo.Length + 1, routesHeaderColumns.Length];
            CopyToMatrix(routesHeaderColumns, routes, 0);

            var segmentHeaderColumns = new[] { "RouteIndex" }.Concat(GetBasicSegmentColumns()).ToArray();
            segments = new string[segmentsInfo.Length + 1, segmentHeaderColumns.Length];
            CopyToMatrix(segmentHeaderColumns, segments, 0);

            var topologiesRouteInfo = reservationDescriptionInfo.TopologiesRouteInfo;
            // Route infos that share a TopologyName are merged into one group, and their routes
            // are numbered consecutively.
            var routeGroups = topologiesRouteInfo.GroupBy(o => o.TopologyName);
            var routesIndex = 1;
            var segmentsIndex = 1;
            foreach (var routeGroup in routeGroups)
            {
                var topologyName = routeGroup.Key;
                var topologyIndx = topologiesIndex[topologyName];

                var allRoutes = routeGroup.SelectMany(o => o.Routes);
                foreach (var route in allRoutes)
                {
                    var routeValues = new[]
                    {
                            routesIndex.ToString(), topologyIndx.ToString()
                        }.Concat(GetBasicTopologyRouteInfoValues(route)).ToArray();

                    // The same routesIndex is the row number and the Index cell, and its segment
                    // rows copy it as their RouteIndex.
                    CopyToMatrix(routeValues, routes, routesIndex);

                    foreach (var segmentInfo in route.Segments)
                    {
                        var segmentValues = new[] { routesIndex.ToString() }.Concat(GetBasicTopologyRouteSegmentInfoValues(segmentInfo)).ToArray();
                        CopyToMatrix(segmentValues, segments, segmentsIndex++);
                    }

                    // Incremented only after the route's segments are written, so those segments
                    // carry this route's index.
                    routesIndex++;
                }
            }
        }

        /// <summary>
        /// Builds an attribute table whose TopologyIndex is looked up from a topologies table in
        /// the layout made by ConvertReservedTopologyDetailsToMatrixRepresentation: index in column
        /// 0, name in column 1, header in row 0.
        /// </summary>
        public static string[,] ConvertTopologiesResourcesAttributeInfoListToMatrixRepresentation(
            TopologiesResourcesAttributesInfo[] resourcesAttributesInfos, string[,] topologies)
        {
            var headerColumns = new[] { "TopologyIndex", "Name", "Alias", "AttributeName", "AttributeValue", "Usage" };
            var resourceAttributeMatrix = new string[resourcesAttributesInfos.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, resourceAttributeMatrix, 0);

            var topologiesToIndexDic = new Dictionary<string, string>();

            // Starts at 1 to skip the header row. Names are shortened by TrimPath, and duplicate
            // short names make Add throw.
            for (int i = 1; i < topologies.GetLength(0); i++)
            {
                topologiesToIndexDic.Add(TrimPath(topologies[i, 1]), topologies[i, 0]);
            }

            for (int i = 0; i < resourcesAttributesInfos.Length; i++)
            {
                var info = resourcesAttributesInfos[i];
                // Each TopologyName is shortened the same way as the keys. An unknown topology
                // throws KeyNotFoundException. AttributeValue entries are joined with newlines
                // into one cell.
                var values = new[]
                {
                    topologiesToIndexDic[TrimPath(info.TopologyName)], info.Name, info.Alias, info.AttributeName,
                    FormatPossibleValues(info.AttributeValue),
                    info.Usage.ToString()
                };
                CopyToMatrix(values, resourceAttributeMatrix, i + 1);
            }

            return resourceAttributeMatrix;
        }

        /// <summary>
        /// Returns the text after the last slash, or the whole string when there is none. For
        /// example, "A/B/C" gives "C" and "/C" gives "C".
        /// </summary>
        private static string TrimPath(this string fullpath)
        {
            var index = fullpath.LastIndexOf('/');
            return fullpath.Substring(index == -1 ? 0 : index + 1);
        }

        /// <summary>
        /// Builds one row per reserved resource with nine cells in header order, and no index
        /// column.
        /// </summary>
        public static string[,] ConvertReservedResourceInfoListToMatrixRepresentation(ReservedResourceInfo[] resources)
        {
            var headerColumns = new[]
            {
                "Name", "FolderFullPath", "FullAddress", "Shared", "Availability", "Locked", "Released",
                "ResourceFamilyName", "ResourceModelName"
            };
            var resourcesMatrix = new string[resources.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, resourcesMatrix, 0);

            for (var i = 0; i < resources.Length; i++)
            {
                var res = resources[i];
                var values = new[]
                {
                    res.Name, res.FolderFullPath, res.FullAddress, res.Shared.ToString(), res.Availability,
                    res.Locked.ToString(), res.Released.ToString(), res.ResourceFamilyName, res.ResourceModelName
                };
                CopyToMatrix(values, resourcesMatrix, i + 1);
            }

            return resourcesMatrix;
        }

        /// <summary>
        /// Seventeen slots follow GetBasicReservationShortInfoColumns. Status and
        /// ProvisioningStatus use their XmlEnum names instead of enum names, and Topologies are
        /// joined with commas.
        /// </summary>
        private static IEnumerable<string> GetBasicReservationShortInfoValues(ReservationShortInfo reservation)
        {
            var basicReservationValues = new string[GetBasicReservationShortInfoColumns().Length];
            basicReservationValues[0] = reservation.Id;
            basicReservationValues[1] = reservation.Name;
            basicReservationValues[2] = reservation.Description;
            basicReservationValues[3] = reservation.StartTime.ToString();
            basicReservationValues[4] = reservation.EndTime.ToString();
            basicReservationValues[5] = reservation.Owner;
            basicReservationValues[6] = reservation.Booked.ToString();
            basicReservationValues[7] = GetReservationStatusXmlEnumValue(reservation.Status);
            basicReservationValues[8] = reservation.RecurrenceType.ToString();
            basicReservationValues[9] = string.Join(",", reservation.Topologies);
            basicReservationValues[10] = reservation.ActualEndTime;
            basicReservationValues[11] = reservation.CreateDate.ToString();
            basicReservationValues[12] = reservation.ModificationDate.ToString();
            basicReservationValues[13] =
                GetReservationProvisioningStatusXmlEnumValue(reservation.ProvisioningStatus);
            basicReservationValues[14] = reservation.DomainName;
            basicReservationValues[15] = reservation.ReservationLiveStatusName;
            basicReservationValues[16] = reservation.ReservationLiveStatusDescription;
            return basicReservationValues;
        }

        /// <summary>
        /// Returns the XmlEnumAttribute on an enum member. If it is missing, throws an Exception
        /// naming the declaring type and member.
        /// </summary>
        private static XmlEnumAttribute GetXmlEnumAttribute(System.Reflection.MemberInfo memberInfo)
        {
            var attrType = typeof(XmlEnumAttribute);
            var attribute = System.Attribute.GetCustomAttribute(memberInfo, attrType);
            if (attribute == null)
            {
                string containterName = memberInfo.DeclaringType == null
                    ? "<null>"
                    : memberInfo.DeclaringType.Name;
                string message = "Could not find attribute " + attrType.Name +
                                 " on member " + containterName + "." + memberInfo.Name;
                throw new Exception(message);
            }
            return (XmlEnumAttribute)attribute;
        }

        /// <summary>
        /// ToString gives the member name, GetMember finds it, and the XmlEnum name is returned. An
        /// undefined numeric value matches no member, so First throws InvalidOperationException.
        /// </summary>
        public static string GetReservationStatusXmlEnumValue(ReservationStatus status)
        {
            var info = typeof(ReservationStatus).GetMember(status.ToString()).First();
            var attribute = GetXmlEnumAttribute(info);
            return attribute.Name;
        }

        /// <summary>
        /// Works the same way as GetReservationStatusXmlEnumValue, for provisioning status values.
        /// </summary>
        public static string GetReservationProvisioningStatusXmlEnumValue(ReservationProvisioningStatus provisioningStatus)
        {
            var info = typeof(ReservationProvisioningStatus).GetMember(provisioningStatus.ToString()).First();
            var attribute = GetXmlEnumAttribute(info);
            return attribute.Name;
        }

        /// <summary>
        /// Produces a first line with the error name in quotes, then the description on the next
        /// line.
        /// </summary>
        public static string FormatExecutionFailedResult(CommandExecutionFailedResultInfo resultInfo)
        {
            var sb = new StringBuilder();
            sb.AppendFormat("Command execution failed with '{0}' error.", resultInfo.ErrorName);
            sb.AppendLine();
            sb.Append(resultInfo.ErrorDescription);
            return sb.ToString();
        }

        /// <summary>
        /// Builds a command table and a parameter table. Parameter rows carry their command's
        /// 1-based index. For example, commands with 2 and 1 parameters give parameter rows 1 and 2
        /// with CommandIndex 1, and row 3 with CommandIndex 2.
        /// </summary>
        public static void ConvertResourceCommandInfoListToMatrixRepresentation(ResourceCommandListInfo commandsInfo,
            out string[,] commandsMatrix, out string[,] parametersMatrix)
        {
            var commandHeaderColumns = new[] { "Index", "Name", "Description", "DisplayName" };
            var parametersHeaderColumns = new[]
            {
                "CommandIndex", "Name", "Description",
                "Type", "Mandatory", "DefaultValue", "EnumValues"
            };
            commandsMatrix = new string[commandsInfo.Commands.Length + 1, commandHeaderColumns.Length];
            CopyToMatrix(commandHeaderColumns, commandsMatrix, 0);

            // The total parameter count sizes the table. The nested loop writes one row per
            // parameter in command order.
            var parameters = commandsInfo.Commands.SelectMany(x => x.Parameters).ToArray();
            parametersMatrix = new string[parameters.Length + 1, parametersHeaderColumns.Length];
            CopyToMatrix(parametersHeaderColumns, parametersMatrix, 0);

            var parameterRowOffset = 0;

            for (var i = 0; i < commandsInfo.Commands.Length; i++)
            {
                var command = commandsInfo.Commands[i];
                var commandIndex = i + 1;
                var commandValues = new[]
                {commandIndex.ToString(), command.Name, command.Description, command.DisplayName};
                CopyToMatrix(commandValues, commandsMatrix, commandIndex);

                for (int j = 0; j < command.Parameters.Length; j++)
                {
                    var parameter = command.Parameters[j];
                    // Incremented before the copy so the first parameter lands in row 1, and never
                    // reset between commands.
                    parameterRowOffset++;
                    var values = new[]
                        {commandIndex.ToString(), parameter.Name, parameter.Description, parameter.Type,
                            parameter.Mandatory.ToString(), parameter.DefaultValue, parameter.EnumValues};
                    CopyToMatrix(values, parametersMatrix, parameterRowOffset);
                }
            }
        }

        /// <summary>
        /// Same layout as the resource command table, with an extra Tag cell in column 2 of each
        /// command row.
        /// </summary>
        public static void ConvertResourceConnectedCommandInfoListToMatrixRepresentation(
            ResourceCommandListInfo commandsInfo,
            out string[,] commandsMatrix, out string[,] parametersMatrix)
        {
            var commandHeaderColumns = new[] { "Index", "Name", "Tag", "Description", "DisplayName" };
            var parametersHeaderColumns = new[]
            {
                "CommandIndex", "Name", "Description",
                "Type", "Mandatory", "DefaultValue", "EnumValues"
            };
            commandsMatrix = new string[commandsInfo.Commands.Length + 1, commandHeaderColumns.Length];
            CopyToMatrix(commandHeaderColumns, commandsMatrix, 0);

            var parameters = commandsInfo.Commands.SelectMany(x => x.Parameters).ToArray();
            parametersMatrix = new string[parameters.Length + 1, parametersHeaderColumns.Length];
            CopyToMatrix(parametersHeaderColumns, parametersMatrix, 0);

            var parameterRowOffset = 0;

            for (var i = 0; i < commandsInfo.Commands.Length; i++)
            {
                var command = commandsInfo.Commands[i];
                var commandIndex = i + 1;
                var commandValues = new[]
                {commandIndex.ToString(), command.Name, command.Tag, command.Description, command.DisplayName};
                CopyToMatrix(commandValues, commandsMatrix, commandIndex);

                for (int j = 0; j < command.Parameters.Length; j++)
                {
                    var parameter = command.Parameters[j];
                    parameterRowOffset++;
                    var values = new[]
                        {commandIndex.ToString(), parameter.Name, parameter.Description, parameter.Type,
                            parameter.Mandatory.ToString(), parameter.DefaultValue, parameter.EnumValues};
                    CopyToMatrix(values, parametersMatrix, parameterRowOffset);
                }
            }
        }

        /// <summary>
        /// The environment command variant adds DisplayName to both tables. Parameter rows
        /// therefore have eight cells.
        /// </summary>
        public static void ConvertTopologyCommandInfoListToMatrixRepresentation(EnvironmentCommandListInfo commandsInfo,
            out string[,] commandsMatrix, out string[,] parametersMatrix)
        {
            var commandHeaderColumns = new[] { "Index", "Name", "DisplayName", "Description" };
            var parametersHeaderColumns = new[]
            {
                "CommandIndex", "Name", "DisplayName", "Description",
                "Type", "Mandatory", "DefaultValue", "EnumValues"
            };
            commandsMatrix = new string[commandsInfo.Commands.Length + 1, commandHeaderColumns.Length];
            CopyToMatrix(commandHeaderColumns, commandsMatrix, 0);

            var parameters = commandsInfo.Commands.SelectMany(x => x.Parameters).ToArray();
            parametersMatrix = new string[parameters.Length + 1, parametersHeaderColumns.Length];
            CopyToMatrix(parametersHeaderColumns, parametersMatrix, 0);

            var parameterRowOffset = 0;

            for (var i = 0; i < commandsInfo.Commands.Length; i++)
            {
                var command = commandsInfo.Commands[i];
                var commandIndex = i + 1;
                var commandValues = new[]
                {commandIndex.ToString(), command.Name, command.DisplayName, command.Description};
                CopyToMatrix(commandValues, commandsMatrix, commandIndex);

                for (int j = 0; j < command.Parameters.Length; j++)
                {
                    var parameter = command.Parameters[j];
                    parameterRowOffset++;
                    var values = new[]
                        {commandIndex.ToString(), parameter.Name, parameter.DisplayName, parameter.Description,
                         parameter.Type, parameter.Mandatory.ToString(), parameter.DefaultValue, parameter.EnumValues};
                    CopyToMatrix(values, parametersMatrix, parameterRowOffset);
                }
            }
        }

        /// <summary>
        /// The topology command variant has no DisplayName. Command rows have three cells and
        /// parameter rows seven.
        /// </summary>
        public static void ConvertTopologyCommandInfoListToMatrixRepresentation(TopologyCommandListInfo commandsInfo,
           out string[,] commandsMatrix, out string[,] parametersMatrix)
        {
            var commandHeaderColumns = new[] { "Index", "Name", "Description" };
            var parametersHeaderColumns = new[]
            {
                "CommandIndex", "Name", "Description",
                "Type", "Mandatory", "DefaultValue", "EnumValues"
            };
            commandsMatrix = new string[commandsInfo.Commands.Length + 1, commandHeaderColumns.Length];
            CopyToMatrix(commandHeaderColumns, commandsMatrix, 0);

            var parameters = commandsInfo.Commands.SelectMany(x => x.Parameters).ToArray();
            parametersMatrix = new string[parameters.Length + 1, parametersHeaderColumns.Length];
            CopyToMatrix(parametersHeaderColumns, parametersMatrix, 0);

            var parameterRowOffset = 0;

            for (var i = 0; i < commandsInfo.Commands.Length; i++)
            {
                var command = commandsInfo.Commands[i];
                var commandIndex = i + 1;
                var commandValues = new[]
                {commandIndex.ToString(), command.Name, command.Description};
                CopyToMatrix(commandValues, commandsMatrix, commandIndex);

                for (int j = 0; j < command.Parameters.Length; j++)
                {
                    var parameter = command.Parameters[j];
                    parameterRowOffset++;
                    var values = new[]
                        {commandIndex.ToString(), parameter.Name, parameter.Description, parameter.Type,
                            parameter.Mandatory.ToString(), parameter.DefaultValue, parameter.EnumValues};
                    CopyToMatrix(values, parametersMatrix, parameterRowOffset);
                }
            }
        }

        /// <summary>
        /// Builds three tables from a find-resources response: resources with a 1-based Index,
        /// their reservations, and usage summaries. Child rows link by ResourceIndex and also
        /// repeat the resource's FullName.
        /// </summary>
        public static void ConvertFindResourceInfoListToMatrixRepresentation(FindResourceListInfo responseInfo,
            out string[,] resourcesMatrix, out string[,] reservationsMatrix, out string[,] usageSummaryMatrix)
        {
            var headerColumns = new[]
            {
                "Index", "Name", "Description", "Address", "FullName",
                "FullAddress", "ResourceFamilyName", "ResourceModelName", "ReservedStatus", "Excluded", "Permission", "ConnectedTo", "FullPath"
            };
            var reservationsHeaderColumns = new[]
            {
                "ResourceIndex",
                "ResourceName",
                "ReservationId",
                "ReservationName",
                "Owner",
                "StartTime",
                "EndTime", "Shared"
            };
            var usageSummaryHeaderColumns = new[]
            {
                "ResourceIndex",
                "ResourceName",
                "NumOfReserved",
                "NumOfShared",
                "NumOfNotInReservation"
            };

            resourcesMatrix = new string[responseInfo.Resources.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, resourcesMatrix, 0);

            // The total reservation count over all resources sizes the reservations table, filled
            // by the running reservationsRowOffset.
            var reservations = responseInfo.Resources.SelectMany(x => x.Reservations).ToArray();
            reservationsMatrix = new string[reservations.Length + 1, reservationsHeaderColumns.Length];
            CopyToMatrix(reservationsHeaderColumns, reservationsMatrix, 0);

            // Only resources with a summary get a row, so summary row numbers need not match
            // resource indices. ResourceIndex is the link.
            var usageSummaryCount = responseInfo.Resources.Count(o => o.UsageSummary != null);

            usageSummaryMatrix = new string[usageSummaryCount + 1, usageSummaryHeaderColumns.Length];
            CopyToMatrix(usageSummaryHeaderColumns, usageSummaryMatrix, 0);

            var reservationsRowOffset = 0;
            var summaryRowOffset = 0;
            for (var i = 0; i < responseInfo.Resources.Length; i++)
            {
                var resource = responseInfo.Resources[i];
                var resourceIndex = i + 1;
                var resourceValues = new[]
                {
                    resourceIndex.ToString(), resource.Name, resource.Description, resource.Address,
                    resource.FullName, resource.FullAddress, resource.ResourceFamilyName,
                    resource.ResourceModelName, resource.ReservedStatus, resource.Excluded.ToString(),
                    resource.Permission, resource.ConnectedTo, resource.FullPath
                };

                CopyToMatrix(resourceValues, resourcesMatrix, resourceIndex);

                for (var j = 0; j < resource.Reservations.Length; j++)
                {
                    var reservation = resource.Reservations[j];
                    reservationsRowOffset++;
                    var reservationValues = new[]
                    {
                        resourceIndex.ToString(), resource.FullName, reservation.ReservationId,
                        reservation.ReservationName, reservation.Owner, reservation.StartTime, reservation.EndTime,
                        reservation.Shared.ToString()
                    };
                    CopyToMatrix(reservationValues, reservationsMatrix, reservationsRowOffset);
                }

                var usageSummary = resource.UsageSummary;
                if (usageSummary != null)
                {
                    var summaryValues = new[]
                    {
                        resourceIndex.ToString(),
                        resource.FullName,
                        usageSummary.NumOfReserved.ToString(), usageSummary.NumOfShared.ToString(), usageSummary.NumOfNotInReservation.ToString()
                    };
                    // Pre-increment places the first summary in row 1. Resources without a summary
                    // leave no gap.
                    CopyToMatrix(summaryValues, usageSummaryMatrix, ++summaryRowOffset);
                }
            }
        }

        /// <summary>
        /// One failed result reuses the single-error format. Otherwise a header line is followed by
        /// one "Name: Description" line per failure. With no failures, only the header line is
        /// returned.
        /// </summary>
        public static string FormaExecutionResultsListAsError(CommandExecutionResultListInfo resultInfo)
        {
            // OfType keeps only failed results and skips other result kinds in the list.
            var failedResults = resultInfo.Results.OfType<CommandExecutionFailedResultInfo>();
            if (failedResults.Count() == 1)
            {
                return FormatExecutionFailedResult(failedResults.First());
            }

            var sb = new StringBuilder();
            sb.AppendFormat("Command execution failed with the following errors:");
            foreach (var failedResult in failedResults)
            {
                sb.AppendLine();
                sb.AppendFormat("{0}: {1}", failedResult.ErrorName, failedResult.ErrorDescription);
            }

            return sb.ToString();
        }


        /// <summary>
        /// Builds one row per domain with name, description and Id in array order.
        /// </summary>
        public static string[,] ConvertTestShellDomainToMatrix(TestShellDomainInfo[] testShellDomains)
        {
            var headerColumns = new[] { "Name", "Description", "Id" };
            var testShellDomainsMatrix = new string[testShellDomains.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, testShellDomainsMatrix, 0);

            for (int i = 0; i < testShellDomains.Length; i++)
            {
                CopyToMatrix(new[] { testShellDomains[i].Name, testShellDomains[i].Description, testShellDomains[i].Id }, testShellDomainsMatrix, i + 1);
            }

            return testShellDomainsMatrix;
        }
        /// <summary>
        /// Builds one row per layout entry with the resource name and X and Y rendered by ToString.
        /// </summary>
        public static string[,] ConvertDiagramLayoutToMatrix(ResourceDiagramLayoutInfo[] diagramLayout)
        {
            var headerColumns = new[] { "Name", "X", "Y" };
            var diagramLayoutMatrix = new string[diagramLayout.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, diagramLayoutMatrix, 0);

            for (int i = 0; i < diagramLayout.Length; i++)
            {
                CopyToMatrix(new[] { diagramLayout[i].ResourceName, diagramLayout[i].X.ToString(), diagramLayout[i].Y.ToString() }, diagramLayoutMatrix, i + 1);
            }

            return diagramLayoutMatrix;
        }

        /// <summary>
        /// Builds a single-column table of user names under a Name header.
        /// </summary>
        public static string[,] ConvertUserListToMatrix(string[] users)
        {
            var headerColumns = new[] { "Name" };
            var userMatrix = new string[users.Count() + 1, 1];
            CopyToMatrix(headerColumns, userMatrix, 0);

            for (int i = 0; i < users.Count(); i++)
            {
                CopyToMatrix(new[] { users[i] }, userMatrix, i + 1);
            }

            return userMatrix;
        }

        /// <summary>
        /// Builds a two-column table pairing each topology name with its instructions.
        /// </summary>
        public static string[,] ConvertToplogiesInstructionsToMatrixRepresentation(TopologyInstructionsInfo[] topologyInstructionsInfo)
        {
            var headerColumns = new[] { "Topology name", "Instructions" };
            var topologysInstructionsMatrix = new string[topologyInstructionsInfo.Count() + 1, 2];
            CopyToMatrix(headerColumns, topologysInstructionsMatrix, 0);

            for (int i = 0; i < topologyInstructionsInfo.Count(); i++)
            {
                CopyToMatrix(new[] { topologyInstructionsInfo[i].TopologyName, topologyInstructionsInfo[i].Instructions }, topologysInstructionsMatrix, i + 1);
            }

            return topologysInstructionsMatrix;
        }

        /// <summary>
        /// Builds one eight-cell row per template, with Valid rendered by ToString.
        /// </summary>
        public static string[,] ConvertAbstractTemplateShortInfoListToMatrixRepresentation(AbstractTemplateShortInfo[] templates)
        {
            var headerColumns = new[] { "Name", "Description", "ResourceFamilyName", "ResourceModelName", "DomainName", "Owner", "Valid", "CreateDate" };
            var templatesMatrix = new string[templates.Count() + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, templatesMatrix, 0);

            for (int i = 0; i < templates.Count(); i++)
            {
                var t = templates[i];
                CopyToMatrix(new[] { t.Name, t.Description, t.ResourceFamilyName, t.ResourceModelName, t.DomainName, t.Owner, t.Valid.ToString(), t.CreateDate }, templatesMatrix, i + 1);
            }

            return templatesMatrix;
        }

        /// <summary>
        /// Puts the given titles in row 0 and each data array in the following row. A data row
        /// longer than titles throws IndexOutOfRangeException, and a shorter one leaves trailing
        /// nulls.
        /// </summary>
        public static string[,] ConvertToTitledMaxtrix(string[] titles, string[][] data)
        {
            var resultMatrix = new string[data.Length + 1, titles.Length];
            CopyToMatrix(titles, resultMatrix, 0);

            for (int i = 0; i < data.Length; i++)
            {
                CopyToMatrix(data[i], resultMatrix, i + 1);
            }

            return resultMatrix;
        }

        /// <summary>
        /// Builds one row per global input. PossibleValues are joined with newlines into one cell.
        /// </summary>
        public static string[,] ConvertGlobalTopologyInputsToMatrixRepresentation(TopologyGlobalInputsInfo[] globalInputs)
        {
            var headerColumns = new[] { "Param Name", "Default Value", "Possible Values", "Description" };
            var globalInputsMatrix = new string[globalInputs.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, globalInputsMatrix, 0);

            for (int i = 0; i < globalInputs.Length; i++)
            {
                var t = globalInputs[i];
                CopyToMatrix(new[] { t.ParamName, t.DefaultValue, FormatPossibleValues(t.PossibleValues), t.Description }, globalInputsMatrix, i + 1);
            }

            return globalInputsMatrix;
        }

        /// <summary>
        /// Builds a connector table without an index column. Attributes are not included.
        /// </summary>
        public static string[,] ConvertConnectorsToMatrixRepresentation(Connector[] connectors)
        {
            var headerColumns = GetVisualConnectorsColumns();
            var connectorsMatrix = new string[connectors.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, connectorsMatrix, 0);

            for (int i = 0; i < connectors.Length; i++)
            {
                var connector = connectors[i];
                CopyToMatrix(new[] { connector.Source, connector.Target, connector.Direction, connector.Alias, connector.State }, connectorsMatrix, i + 1);
            }

            return connectorsMatrix;
        }

        /// <summary>
        /// Builds a connector table with a 1-based Index and an attribute table that links back
        /// through ConnectorIndex. Connectors with null Attributes are skipped both when counting
        /// and when filling.
        /// </summary>
        public static void ConvertConnectorsAndAttributesToMatrixRepresentation(IEnumerable<Connector> connectors, out string[,] connectorsMatrix, out string[,] connectorAttributesMatrix)
        {
            var headerColumns = new[] { "Index" }.Concat(GetVisualConnectorsColumns()).ToArray();
            connectorsMatrix = new string[connectors.Count() + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, connectorsMatrix, 0);

            var attributesHeaderColumns = new[] { "ConnectorIndex" }.Concat(GetVisualConnectorAttributesColumns()).ToArray();
            var attributeCount = connectors.Where(connector => connector.Attributes != null).SelectMany(connector => connector.Attributes).Count();
            connectorAttributesMatrix = new string[attributeCount + 1, attributesHeaderColumns.Length];
            CopyToMatrix(attributesHeaderColumns, connectorAttributesMatrix, 0);
            int attributeIndex = 0;

            // Connectors are read by position through ElementAt, so the sequence must enumerate in
            // a stable order.
            for (int i = 0; i < connectors.Count(); i++)
            {
                var connector = connectors.ElementAt(i);
                var connectorIndex = (i + 1).ToString();
                CopyToMatrix(new[] {connectorIndex, connector.Source, connector.Target, connector.Direction, connector.Alias, connector.State }, connectorsMatrix, i + 1);

                if (connector.Attributes != null)
                {
                    foreach (var attribute in connector.Attributes)
                    {
                        var attributesValues = new[] { connectorIndex }.Concat(GetAttributeInfoValues(attribute)).ToArray();
                        // Pre-increment puts the first attribute at row 1. The counter runs across
                        // all connectors.
                        CopyToMatrix(attributesValues, connectorAttributesMatrix, ++attributeIndex);
                    }
                }
            }
        }
        
        /// <summary>
        /// Builds a service instance table with a 1-based Index and an attribute table linked by
        /// ServiceInstanceIndex. Instances with null Attributes add no attribute rows.
        /// </summary>
        public static void ConvertServicesAndAttributesToMatrixRepresentation(IEnumerable<ServiceInstance> serviceInstances, out string[,] servicesMatrix, out string[,] serviceAttributesMatrix)
        {
            var headerColumns = new[] { "Index" }.Concat(GetServiceInstanceColumns()).ToArray();
            servicesMatrix = new string[serviceInstances.Count() + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, servicesMatrix, 0);
            var attributesHeaderColumns = new[] { "ServiceInstanceIndex" }.Concat(GetServiceInstanceAttributesColumns()).ToArray();
            var attributeCount = serviceInstances.Where(instance => instance.Attributes != null).SelectMany(instance => instance.Attributes).Count();
            serviceAttributesMatrix = new string[attributeCount + 1, attributesHeaderColumns.Length];
            CopyToMatrix(attributesHeaderColumns, serviceAttributesMatrix, 0);
            var attributeIndex = 0;

            for (int i = 0; i < serviceInstances.Count(); i++)
            {
                var instance = serviceInstances.ElementAt(i);
                var instanceIndex = (i + 1).ToString();
                // Three cells fill Index, ServiceName and Alias, which is the whole header width.
                CopyToMatrix(new[] {instanceIndex, instance.ServiceName, instance.Alias}, servicesMatrix, i + 1);
                if (instance.Attributes != null)
                {
                    foreach (var attribute in instance.Attributes)
                    {
                        var attributesValues = new[] { instanceIndex }.Concat(GetAttributeInfoValues(attribute)).ToArray();
                        CopyToMatrix(attributesValues, serviceAttributesMatrix, ++attributeIndex);
                    } 
                }
            }
        }
        
        /// <summary>
        /// Builds one six-cell row per additional-info input, with PossibleValues joined by
        /// newlines.
        /// </summary>
        public static string[,] ConvertAdditionalInfoTopologyInputsToMatrixRepresentation(TopologyAdditionalInfoInputsInfo[] additionalInfoInputs)
        {
            var headerColumns = new[] { "Resource Name", "Param Name", "Default Value", "Possible Values", "Description", "Linked To Global" };
            var additionalInfoInputsMatrix = new string[additionalInfoInputs.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, additionalInfoInputsMatrix, 0);

            for (int i = 0; i < additionalInfoInputs.Length; i++)
            {
                var t = additionalInfoInputs[i];
                CopyToMatrix(new[] { t.ResourceName, t.ParamName, t.DefaultValue, FormatPossibleValues(t.PossibleValues), t.Description, t.LinkedToGlobal }, additionalInfoInputsMatrix, i + 1);
            }

            return additionalInfoInputsMatrix;
        }

        /// <summary>
        /// Builds one seven-cell row per requirements input, with InputType rendered by ToString.
        /// </summary>
        public static string[,] ConvertRequirementsTopologyInputsToMatrixRepresentation(TopologyRequirementsInputsInfo[] requirementsInputs)
        {
            var headerColumns = new[] { "Resource Name", "Param Name", "Default Value", "Possible Values", "Input Type", "Description", "Linked To Global" };
            var requirementsInputsMatrix = new string[requirementsInputs.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, requirementsInputsMatrix, 0);

            for (int i = 0; i < requirementsInputs.Length; i++)
            {
                var t = requirementsInputs[i];
                CopyToMatrix(new[] { t.ResourceName, t.ParamName, t.DefaultValue, FormatPossibleValues(t.PossibleValues), t.InputType.ToString(), t.Description, t.LinkedToGlobal }, requirementsInputsMatrix, i + 1);
            }

            return requirementsInputsMatrix;

        }

        /// <summary>
        /// Builds one row per reserved global input: name, value, and newline-joined possible
        /// values.
        /// </summary>
        public static string[,] ConvertReservedTopologyGlobalInputsToMatrixRepresentation(ReservedTopologyGlobalInputsInfo[] globalInputs)
        {
            var headerColumns = new[] { "Param Name", "Value", "Possible Values" };
            var globalInputsMatrix = new string[globalInputs.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, globalInputsMatrix, 0);

            for (int i = 0; i < globalInputs.Length; i++)
            {
                var t = globalInputs[i];
                CopyToMatrix(new[] { t.ParamName, t.Value, FormatPossibleValues(t.PossibleValues) }, globalInputsMatrix, i + 1);
            }

            return globalInputsMatrix;
        }

        /// <summary>
        /// Builds one five-cell row per reserved additional-info input, with possible values joined
        /// by newlines.
        /// </summary>
        public static string[,] ConvertReservedTopologyAdditionalInfoInputsToMatrixRepresentation(ReservedTopologyAdditionalInfoInputsInfo[] additionalInfoInputs)
        {
            var headerColumns = new[] { "Resource Name", "Param Name", "Value", "Possible Values", "Linked To Global" };
            var additionalInfoInputsMatrix = new string[additionalInfoInputs.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, additionalInfoInputsMatrix, 0);

            for (int i = 0; i < additionalInfoInputs.Length; i++)
            {
                var t = additionalInfoInputs[i];
                CopyToMatrix(new[] { t.ResourceName, t.ParamName, t.Value, FormatPossibleValues(t.PossibleValues), t.LinkedToGlobal }, additionalInfoInputsMatrix, i + 1);
            }

            return additionalInfoInputsMatrix;
        }

        /// <summary>
        /// Builds one five-cell row per reserved required input, with Type rendered by ToString.
        /// </summary>
        public static string[,] ConvertReservedTopologyRequiredInputsToMatrixRepresentation(ReservedTopologyRequiredInputsInfo[] requiredInputs)
        {
            var headerColumns = new[] { "Resource Name", "Param Name", "Value", "Input Type", "Linked To Global" };
            var requiredInputsMatrix = new string[requiredInputs.Length + 1, headerColumns.Length];
            CopyToMatrix(headerColumns, requiredInputsMatrix, 0);

            for (int i = 0; i < requiredInputs.Length; i++)
            {
                var t = requiredInputs[i];
                CopyToMatrix(new[] { t.ResourceName, t.ParamName, t.Value, t.Type.ToString(), t.LinkedToGlobal }, requiredInputsMatrix, i + 1);
            }
            return requiredInputsMatrix;
        }

        /// <summary>
        /// Joins values with the platform newline into a single cell. For example, ["a", "b"] gives
        /// "a", newline, "b". A null array makes string.Join throw ArgumentNullException.
        /// </summary>
        private static string FormatPossibleValues(string[] possibleValues)
        {
            return string.Join(Environment.NewLine, possibleValues);
        }

        /// <summary>
        /// Builds a three-column table of reservation Id, live status name and description.
        /// </summary>
        public static string[,] ConvertLiveStatusListToMatrixRepresentation(ReservationLiveStatus[] reservationLiveStatuses)
        {
            var headerColumns = GetBasicReservationLiveStatusInfoColumns();
            var liveStatusesMatrix = new string[(reservationLiveStatuses.Length + 1), headerColumns.Length];
            CopyToMatrix(headerColumns, liveStatusesMatrix, 0);

            // The loop runs over matrix rows 1 to Length, so the source index is i - 1.
            for (int i = 1; i < reservationLiveStatuses.Length + 1; i++)
            {
                liveStatusesMatrix[i, 0] = reservationLiveStatuses[i - 1].ReservationId;
                liveStatusesMatrix[i, 1] = reservationLiveStatuses[i - 1].ReservationLiveStatusName;
                liveStatusesMatrix[i, 2] = reservationLiveStatuses[i - 1].ReservationLiveStatusDescription;
            }
            return liveStatusesMatrix;
        }

        /// <summary>
        /// Builds a service table with a 1-based Index and an attribute table linked through that
        /// Index.
        /// </summary>
        public static void ConvertServicesListToMatrixRepresentation(ServicesListInfo servicesList, out string[,] servicesMatrix, out string[,] serviceAttributesMatrix)
        {
            var servicesHeaderColumns = GetServicesColumns();
            var serviceAttributesHeaderColumns = GetServiceAttributesColumns();
            var services = servicesList.Services ?? new ServiceInfo[0];
            // A missing list counts as empty. The branch's nulls are overwritten below, so an empty
            // list gives tables that contain only a header.
            if (services.IsNullOrEmpty())
            {
                servicesList = null;
                servicesMatrix = null;
            }
            // Every service's Attributes are flattened to size the attribute table, so each
            // service must have a non-null Attributes array.
            var attributes = services.SelectMany(o => o.Attributes).ToArray();

            servicesMatrix = new string[services.Length + 1, servicesHeaderColumns.Length];
            serviceAttributesMatrix = new string[attributes.Length + 1, serviceAttributesHeaderColumns.Length];
            CopyToMatrix(servicesHeaderColumns, servicesMatrix, 0);
            CopyToMatrix(serviceAttributesHeaderColumns, serviceAttributesMatrix, 0);
            var attributeRowOffset = 0;

            for (int serviceRowOffset = 0; serviceRowOffset < services.Length; serviceRowOffset++)
            {
                var newIndex = serviceRowOffset + 1;
                var service = services[serviceRowOffset];
                // Three cells fill Index, Name and Description, the full width of
                // GetServicesColumns.
                CopyToMatrix(new[] { newIndex.ToString(), service.Name, service.Description }, servicesMatrix, serviceRowOffset + 1);
                foreach (var attribute in services[serviceRowOffset].Attributes)
                {
                    var attributeValues = new[]
                    {
                        newIndex.ToString(), attribute.Name, attribute.Type, attribute.IsRequired.ToString(), attribute.DefaultValue, attribute.PossibleValues
                    };
                    // Post-increment plus 1 writes to row offset + 1 and then advances, so
                    // attributes fill rows 1, 2, 3 in order below the header.
                    CopyToMatrix(attributeValues, serviceAttributesMatrix, attributeRowOffset++ + 1);
                }
            }
        }

        /// <summary>
        /// Returns one row per time zone with Id and DisplayName. There is no header row, so row 0
        /// holds the first zone.
        /// </summary>
        public static string[,] ConvertTimeZoneToArray(TimeZoneDefinition[] timeZones)
        {
            var results = new string[timeZones.Length,2];
            for (int i = 0; i < timeZones.Length; i++)
            {
                var timeZone = timeZones[i];
                results[i, 0] = timeZone.Id;
                results[i, 1] = timeZone.DisplayName;
            }

            return results;
        }
    }
}
