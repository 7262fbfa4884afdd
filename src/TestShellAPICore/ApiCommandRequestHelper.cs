/*
 * Turns two-dimensional string tables, one request per row, into the request and DTO arrays that
 * the resource management service contracts take. Each method reads fixed column positions from a
 * string[,] and builds one object per row, and the methods share no state between calls. Most
 * parsers return an empty array for a null table, while the topology input converters and the
 * service converter return null. Some methods filter or group rows: attribute conversion and the
 * user converter drop rows with an empty name, and the attribute-update parser gathers rows by
 * resource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Attributes;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Connections;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Routes;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Users;
using BRAVEBEX.Contracts.ResourceManagement.Service;
using BRAVEBEX.TestShell.Server.ResourceManagement.Plugins.ApiPlugin;
using BRAVEBEX.TestShell.Server.ResourceManagement.Service.Domain.ServiceAggregate;
using BRAVEBEX.TestShell.Server.ResourceManagement.Service.Domain.TopologyAggregate;

namespace TestShellAPICore
{
    internal static class ApiCommandRequestHelper
    {
        public const int DefaultLayoutX = 100;
        public const int DefaultLayoutY = 100;

        /// <summary>
        /// Lazy iterator that reads column 0 as the name and column 1 as the value. Rows whose name
        /// is null or empty are skipped, so a 3-row table with a blank middle name yields two
        /// pairs. Because the body runs only when enumerated, nothing is read until a caller
        /// iterates or calls ToArray.
        /// </summary>
        public static IEnumerable<AttributeNameValue> ConverMatrixToAttributeValueInfo(string[,] attributeValueMatrix)
        {
            for (long i = 0; i < attributeValueMatrix.GetLongLength(0); i++)
            {
                var name = attributeValueMatrix[i, 0];
                var value = attributeValueMatrix[i, 1];
                if (string.IsNullOrEmpty(name))
                {
                    continue;
                }

                yield return new AttributeNameValue(name, value);
            }
        }

        /// <summary>
        /// Each row needs seven columns in the order family, model, name, address, folder full
        /// path, parent resource full path, description; the values are passed on as they are.
        /// </summary>
        public static ResourceInfoDto[] ParseResourceCreationRequests(string[,] resourceCreationMatrix)
        {
            // A null table gives an empty array rather than null, so callers can pass it straight
            // on.
            if (resourceCreationMatrix == null)
            {
                return new ResourceInfoDto[] { };
            }

            var result = new List<ResourceInfoDto>();

            // No row is skipped, even a blank one. A table with fewer than seven columns throws
            // IndexOutOfRangeException on the first row.
            for (int i = 0; i < resourceCreationMatrix.GetLength(0); i++)
            {
                var family = resourceCreationMatrix[i, 0];
                var model = resourceCreationMatrix[i, 1];
                var name = resourceCreationMatrix[i, 2];
                var address = resourceCreationMatrix[i, 3];
                var folderFullPath = resourceCreationMatrix[i, 4];
                var parentFullPath = resourceCreationMatrix[i, 5];
                var description = resourceCreationMatrix[i, 6];
                result.Add(new ResourceInfoDto(family, model, name, address, folderFullPath, parentFullPath, description));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Column 0 is the source and column 1 is the target. A third column, when present, carries
        /// the speed.
        /// </summary>
        public static PhysicalConnectionUpdateRequest[] ParsePhysicalConnectioUpdateRequests(string[,] physicalConnectionUpdateMatrix)
        {
            if (physicalConnectionUpdateMatrix == null)
            {
                return new PhysicalConnectionUpdateRequest[] { };
            }

            var result = new List<PhysicalConnectionUpdateRequest>();
            var columnCount = physicalConnectionUpdateMatrix.GetLength(1);
            for (int i = 0; i < physicalConnectionUpdateMatrix.GetLength(0); i++)
            {
                var source = physicalConnectionUpdateMatrix[i, 0];
                var target = physicalConnectionUpdateMatrix[i, 1];
                string speed = null;
                // Speed is read only when the table has exactly three columns. With two columns,
                // or with four or more, every request gets a null speed.
                if (columnCount == 3)
                {
                    speed = physicalConnectionUpdateMatrix[i, 2];
                }

                result.Add(new PhysicalConnectionUpdateRequest(source, target, speed));
            }
            return result.ToArray();
        }

        /// <summary>
        /// Rows are columns resource name, attribute name and attribute value, and they are grouped
        /// so that each resource yields one request holding all of its attributes.
        /// </summary>
        public static ResourceAttributesUpdateRequest[] ParseResourcesAttributesUpdateRequest(string[,] resourcesAttributesUpdateRequests)
        {
            if (resourcesAttributesUpdateRequests == null)
            {
                return new ResourceAttributesUpdateRequest[] { };
            }

            var dict = new Dictionary<string, List<AttributeNameValue>>();
            for (int i = 0; i < resourcesAttributesUpdateRequests.GetLength(0); i++)
            {
                var resourceName = resourcesAttributesUpdateRequests[i, 0];
                var attributeName = resourcesAttributesUpdateRequests[i, 1];
                var attributeValue = resourcesAttributesUpdateRequests[i, 2];
                // The resource is registered before the attribute-name check, so a row with an
                // empty attribute name still produces a request. For example, rows (R1,A,1),
                // (R1,,) and (R2,,) give R1 with [A=1] and R2 with an empty list. A null resource
                // name makes the dictionary throw ArgumentNullException.
                if (!dict.ContainsKey(resourceName))
                {
                    dict.Add(resourceName, new List<AttributeNameValue>());
                }

                if (!string.IsNullOrEmpty(attributeName))
                {
                    dict[resourceName].Add(new AttributeNameValue(attributeName, attributeValue));
                }
            }
            return dict.Select(resourceAttributesEntity => new ResourceAttributesUpdateRequest(resourceAttributesEntity.Key, resourceAttributesEntity.Value.ToArray()))
                             .ToArray();
        }

        /// <summary>
        /// Each row needs four columns: source resource, target resource, direction, alias.
        /// </summary>
        public static SetConnectorRequest[] ParseSetConnectorRequests(string[,] setConnectorRequests)
        {
            if (setConnectorRequests == null)
            {
                return new SetConnectorRequest[] { };
            }

            var result = new List<SetConnectorRequest>();
            // Each row becomes one connector request. The text values, including direction, are
            // passed on without checking.
            for (int i = 0; i < setConnectorRequests.GetLength(0); i++)
            {
                var sourceResourceFullName = setConnectorRequests[i, 0];
                var targetResourceFullName = setConnectorRequests[i, 1];
                var direction = setConnectorRequests[i, 2];
                var alias = setConnectorRequests[i, 3];
                result.Add(new SetConnectorRequest(sourceResourceFullName, targetResourceFullName, direction, alias));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Reads three columns per row: source resource name, target resource name and the new
        /// alias.
        /// </summary>
        public static UpdateRouteAliasRequest[] UpdateRouteAliases(string[,] routeAliases)
        {
            var updateRouteAliasRequests = new List<UpdateRouteAliasRequest>();
            for (int i = 0; i < routeAliases.GetLength(0); i++)
            {
                var sourceResourceName = routeAliases[i, 0];
                var targetResourceName = routeAliases[i, 1];
                var alias = routeAliases[i, 2];
                updateRouteAliasRequests.Add(new UpdateRouteAliasRequest
                {
                    SourceResourceName = sourceResourceName,
                    TargetResourceName = targetResourceName,
                    Alias = alias
                });
            }

            return updateRouteAliasRequests.ToArray();
        }

        /// <summary>
        /// ToArray forces the lazy iterator, so rows with empty names are dropped here. A null
        /// table gives an empty array.
        /// </summary>
        public static AttributeNameValue[] ConvertAttributesValuesArrayToAttributeNameValueArray(string[,] attributeValues)
        {
            return attributeValues != null ? ConverMatrixToAttributeValueInfo(attributeValues).ToArray() : new AttributeNameValue[] { };
        }

        public static UpdateTopologyGlobalInputsRequest[] ConvertMatrixRepresentationToUpdateTopologyGlobalInputsRequests(string[,] matrix)
        {
            // Unlike the Parse methods, a null table returns null here.
            if (matrix == null)
            {
                return null;
            }

            // get rows count
            var rowsCount = matrix.Length / 2; //2 is the number of fixed columns
            var requests = new List<UpdateTopologyGlobalInputsRequest>();
            for (int rowIndex = 0; rowIndex < rowsCount; rowIndex++)
            {
                requests.Add(new UpdateTopologyGlobalInputsRequest { ParamName = matrix[rowIndex, 0], Value = matrix[rowIndex, 1] });
            }
            return requests.ToArray();
        }

        public static UpdateTopologyAdditionalInfoInputsRequest[] ConvertMatrixRepresentationToUpdateTopologyAdditionalInfoInputsRequests(string[,] matrix)
        {
            if (matrix == null)
            {
                return null;
            }

            // get rows count
            var rowsCount = matrix.Length / 3; //3 is the number of fixed columns
            var requests = new List<UpdateTopologyAdditionalInfoInputsRequest>();
            for (int rowIndex = 0; rowIndex < rowsCount; rowIndex++)
            {
                requests.Add(new UpdateTopologyAdditionalInfoInputsRequest { ResourceName = matrix[rowIndex, 0], ParamName = matrix[rowIndex, 1], Value = matrix[rowIndex, 2] });
            }
            return requests.ToArray();
        }

        public static UpdateTopologyRequirementsInputsRequest[] ConvertMatrixRepresentationToUpdateTopologyRequirementsInputsRequests(string[,] matrix)
        {
            if (matrix == null)
            {
                return null;
            }

            // get rows count
            var rowsCount = matrix.Length / 4; //4 is the number of fixed columns
            var requests = new List<UpdateTopologyRequirementsInputsRequest>();
            for (int rowIndex = 0; rowIndex < rowsCount; rowIndex++)
            {
                // The fourth column must name an InputType member. Enum.Parse is case-sensitive
                // here and also accepts numeric strings, and it throws ArgumentException for any
                // other text, which aborts the whole conversion.
                requests.Add(new UpdateTopologyRequirementsInputsRequest { ResourceName = matrix[rowIndex, 0], ParamName = matrix[rowIndex, 1], Value = matrix[rowIndex, 2], Type = (ValraLor.ResourceManagement.Service.APIService.InputType)Enum.Parse(typeof(ValraLor.ResourceManagement.Service.APIService.InputType), matrix[rowIndex, 3]) });
            }
            return requests.ToArray();
        }

        public static CreateServiceResourceRequest[] ConvertServicesAndAttributesMatrixToCreateServiceResourceRequest(string[,] services, string[,] serviceAttributes)
        {
            // The services table has three columns: a key, the service name and the alias. The key
            // is used only to match attribute rows.
            if (services == null)
            {
                return null;
            }

            var createServiceResourceRequests = new List<CreateServiceResourceRequest>();
            for (int rowIndex = 0; rowIndex < (services.Length / 3); rowIndex++) // 3 is the number of fixed columns in the services table
            {
                var key = services[rowIndex, 0];
                var createServiceResourceRequest = new CreateServiceResourceRequest
                {
                    ServiceName = services[rowIndex, 1],
                    Alias = services[rowIndex, 2]
                };

                if (serviceAttributes != null)
                {
                    // For each service, every attribute row is scanned and kept when its column 0
                    // equals the service key by ordinal string equality. For example, service key
                    // s1 with attribute rows (s1,Port,80) and (s2,Port,90) gets only Port=80. Cost
                    // grows with services times attribute rows.
                    var serviceAttributesEntries = Enumerable.Range(0, serviceAttributes.GetLength(0))
                                                             .Where(o => serviceAttributes[o, 0] == key)
                                                             .Select(o => new AttributeNameValue { Name = serviceAttributes[o, 1], Value = serviceAttributes[o, 2] });
                    createServiceResourceRequest.Attributes = serviceAttributesEntries.ToArray();
                }
                else
                {
                    // With no attribute table, each service still gets an empty array, so
                    // Attributes is never left null on this path.
                    createServiceResourceRequest.Attributes = new AttributeNameValue[] { };
                }
                createServiceResourceRequests.Add(createServiceResourceRequest);
            }

            return createServiceResourceRequests.ToArray();
        }

        public static UserUpdateRequest[] ConvertUserMaxValuesToUserUpdateRequest(string[,] users)
        {
            var userMaxValues = new List<UserUpdateRequest>();

            // Columns are user name, max concurrent reservations and max reservation duration.
            // Rows with an empty user name are dropped entirely.
            for (int i = 0; i < users.GetLength(0); i++)
            {
                var userName = users[i, 0];
                if (!string.IsNullOrEmpty(userName))
                {
                    var userUpdateRequest = new UserUpdateRequest { Username = userName };

                    var maxConcurrentReservations = users[i, 1];
                    // Empty limit cells leave the property at its default, so only the limits that
                    // were supplied are set. Values stay as strings and are not validated here.
                    if (!string.IsNullOrEmpty(maxConcurrentReservations))
                    {
                        userUpdateRequest.MaxConcurrentReservations = maxConcurrentReservations;
                    }

                    var maxReservationDuration = users[i, 2];
                    if (!string.IsNullOrEmpty(maxReservationDuration))
                    {
                        userUpdateRequest.MaxReservationDuration = maxReservationDuration;
                    }

                    userMaxValues.Add(userUpdateRequest);
                }
            }

            return userMaxValues.ToArray();
        }

        public static InputNameValue[] ParseCommandInputs(string[,] commandInputs)
        {
            if (commandInputs == null)
            {
                return new InputNameValue[] { };
            }

            var result = new List<InputNameValue>();

            // Every row becomes an input, even one with an empty name, unlike the attribute
            // conversion above.
            for (int i = 0; i < commandInputs.GetLength(0); i++)
            {
                var input = new InputNameValue
                {
                    Name = commandInputs[i, 0],
                    Value = commandInputs[i, 1]
                };
                result.Add(input);
            }

            return result.ToArray();
        }
    }
}
