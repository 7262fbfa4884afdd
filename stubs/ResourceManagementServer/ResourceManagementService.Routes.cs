// A stand-in for the resource-management server (see README): routes operations, not served yet.
using System;
using BRAVEBEX.Contracts.ResourceManagement.Service;
using BRAVEBEX.TestShell.Server.ResourceManagement.Service.Domain.TopologyAggregate;
using ValraLor.ResourceManagement.Service.APIService;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Attributes;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Connections;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Routes;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Users;

namespace ResourceManagementServer
{
    public partial class ResourceManagementService
    {
        public ApiCommandResult DisconnectRoutesInReservation(Guid reservationId, string[] endpoints)
        {
            return NotServed("DisconnectRoutesInReservation");
        }

        public ApiCommandResult GetRouteSegments(String resource)
        {
            return NotServed("GetRouteSegments");
        }

        public ApiCommandResult CreateRouteInReservation(string reservationId, string sourceResourceFullName, string targetResourceFullName, bool overrideActiveRoutes, string mappingType, int maxHops, string routeAlias, bool isShared)
        {
            return NotServed("CreateRouteInReservation");
        }

        public ApiCommandResult CreateRoutesInReservation(string reservationId, string[] sourceResourcesFullName, string[] targetResourcesFullName, bool overrideActiveRoutes, string mappingType, int maxHops, string routeAlias, bool isShared)
        {
            return NotServed("CreateRoutesInReservation");
        }

        public ApiCommandResult UpdateConnectorAliasInReservation(Guid reservationId, string sourceResourceFullName, string targetResourceFullName, string direction, string alias)
        {
            return NotServed("UpdateConnectorAliasInReservation");
        }

        public ApiCommandResult UpdateRouteAliasesInReservation(string reservationId, UpdateRouteAliasRequest[] routeAliases)
        {
            return NotServed("UpdateRouteAliasesInReservation");
        }

        public ApiCommandResult SetRouteAttributes(Guid reservationId, string sourceResourceFullName, string targetResourceFullName, string routeAttributesChangeTarget, string[] attributeRequests)
        {
            return NotServed("SetRouteAttributes");
        }

        public ApiCommandResult SetConnectorAttributes(Guid reservationId, string sourceResourceFullName, string targetResourceFullName, AttributeNameValue[] attributeRequests)
        {
            return NotServed("SetConnectorAttributes");
        }

        public ApiCommandResult SetRouteAttributesViaAlias(Guid reservationId, string routeAlias, string routeAttributesChangeTarget, string[] attributeRequests)
        {
            return NotServed("SetRouteAttributesViaAlias");
        }

        public ApiCommandResult SetConnectorAttributesViaAlias(Guid reservationId, string connectorAlias, AttributeNameValue[] attributeRequests)
        {
            return NotServed("SetConnectorAttributesViaAlias");
        }

        public ApiCommandResult AddRoutesToReservation(Guid reservationId, string[] sourceResourcesFullName, string[] targetResourcesFullName, string mappingType, int maxHops, string routeAlias, bool isShared)
        {
            return NotServed("AddRoutesToReservation");
        }

        public ApiCommandResult GetRoutesSolution(Guid reservationId, string[] sourceResourcesFullName, string[] targetResourcesFullName, string mappingType, int maxHops, bool isShared)
        {
            return NotServed("GetRoutesSolution");
        }

        public ApiCommandResult RemoveRoutesFromReservation(Guid reservationId, string[] endpoints, string mappingType)
        {
            return NotServed("RemoveRoutesFromReservation");
        }

        public ApiCommandResult RemoveConnectorsFromReservation(Guid reservationId, string[] endpoints)
        {
            return NotServed("RemoveConnectorsFromReservation");
        }

        public ApiCommandResult ConnectRoutesInReservation(Guid reservationId, string[] endpoints, string mappingType)
        {
            return NotServed("ConnectRoutesInReservation");
        }

        public ApiCommandResult SetConnectorsInReservation(Guid reservationId, SetConnectorRequest[] connectors)
        {
            return NotServed("SetConnectorsInReservation");
        }
    }
}
