// A stand-in for the resource-management server (see README): topologies operations, not served yet.
using System;
using System.Collections.Generic;
using System.Linq;
using ValraLor.Contracts.ResourceManagement;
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
        private readonly List<StandInTopology> m_Topologies = new List<StandInTopology>();
        private readonly List<StandInServiceModel> m_ServiceModels = new List<StandInServiceModel>();

        /// <summary>
        /// The topology at a full path (Folder/Sub/Topology); an unknown one is refused.
        /// </summary>
        private StandInTopology TopologyAt(string fullPath)
        {
            var topology = m_Topologies.FirstOrDefault(candidate => candidate.FullPath == fullPath);
            if (topology == null)
            {
                throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Topology '{0}' was not found", fullPath);
            }
            return topology;
        }

        public ApiCommandResult SetServiceDriver(string serviceName, string driverName)
        {
            return NotServed("SetServiceDriver");
        }

        public ApiCommandResult UpdateTopologyDriver(string topologyFullPath, string driverName)
        {
            return NotServed("UpdateTopologyDriver");
        }

        public ApiCommandResult PrepareSandboxConnectivity(Guid reservationId)
        {
            return NotServed("PrepareSandboxConnectivity");
        }

        public ApiCommandResult CleanupSandboxConnectivity(Guid reservationId)
        {
            return NotServed("CleanupSandboxConnectivity");
        }

        public ApiCommandResult EditAppsInReservation(string reservationId, string editAppsRequests)
        {
            return NotServed("EditAppsInReservation");
        }

        public ApiCommandResult ActivateTopology(Guid reservationId, string topologyFullName)
        {
            return NotServed("ActivateTopology");
        }

        public ApiCommandResult SaveReservationAsTopology(string reservationId, string folderFullPath, string topologyName, bool includeInactiveRoutes)
        {
            return NotServed("SaveReservationAsTopology");
        }

        public ApiCommandResult GetTopologyDetails(string topologyFullName)
        {
            return NotServed("GetTopologyDetails");
        }

        public ApiCommandResult DeleteTopology(string topologyFullName)
        {
            return NotServed("DeleteTopology");
        }

        public ApiCommandResult ReleaseTopologyResources(Guid reservationId, string topologyFullName)
        {
            return NotServed("ReleaseTopologyResources");
        }

        public ApiCommandResult GetActiveTopologyNames()
        {
            return NotServed("GetActiveTopologyNames");
        }

        public ApiCommandResult AddTopologyToReservation(Guid reservationId, string topologyFullName, UpdateTopologyGlobalInputsRequest[] globalInputs = null, UpdateTopologyRequirementsInputsRequest[] requirementsInputs = null, UpdateTopologyAdditionalInfoInputsRequest[] additionalInfoInputs = null)
        {
            return NotServed("AddTopologyToReservation");
        }

        public ApiCommandResult ReloadTopology(Guid reservationId, string topologyFullName)
        {
            return NotServed("ReloadTopology");
        }

        public ApiCommandResult GetReservationServicesPositions(Guid reservationId)
        {
            return NotServed("GetReservationServicesPositions");
        }

        public ApiCommandResult GetReservationResourcesPositions(string reservationId)
        {
            return NotServed("GetReservationResourcesPositions");
        }

        public ApiCommandResult SetReservationResourcePosition(string reservationId, string resourceFullName, double x, double y)
        {
            return NotServed("SetReservationResourcePosition");
        }

        public ApiCommandResult UpdateTopologyOwner(string topologyName, string ownerName)
        {
            return NotServed("UpdateTopologyOwner");
        }

        public ApiCommandResult GetTopologyCategories()
        {
            return NotServed("GetTopologyCategories");
        }

        public ApiCommandResult GetCategoriesOfTopology(string topologyPath)
        {
            return NotServed("GetCategoriesOfTopology");
        }

        public ApiCommandResult GetTopologiesByCategory(string categoryName, string categoryValue)
        {
            return NotServed("GetTopologiesByCategory");
        }

        public ApiCommandResult SetTopologyCategory(string topologyFullPath, string categoryName, string categoryValue)
        {
            return NotServed("SetTopologyCategory");
        }

        public ApiCommandResult RemoveTopologyCategory(string topologyFullPath, string categoryName)
        {
            return NotServed("RemoveTopologyCategory");
        }

        public ApiCommandResult GetServices(string categoryName = null, string serviceName = null)
        {
            return NotServed("GetServices");
        }

        public ApiCommandResult AddServiceToReservation(Guid reservationId, string serviceName, string alias, AttributeNameValue[] attributes)
        {
            return NotServed("AddServiceToReservation");
        }

        public ApiCommandResult RemoveServicesFromReservation(Guid reservationId, string[] services)
        {
            return NotServed("RemoveServicesFromReservation");
        }

        public ApiCommandResult SetServiceLiveStatus(Guid reservationId, string serviceAlias, string liveStatusName, string additionalInfo)
        {
            return NotServed("SetServiceLiveStatus");
        }

        public ApiCommandResult SetReservationServicePosition(string reservationId, string serviceAlias, double x, double y)
        {
            return NotServed("SetReservationServicePosition");
        }

        public ApiCommandResult SetServiceAttributesValues(string reservationId, string serviceAlias, AttributeNameValue[] attributeRequests)
        {
            return NotServed("SetServiceAttributesValues");
        }

        public ApiCommandResult AddAppToReservation(string reservationId, string appName, double? positionX, double? positionY)
        {
            return NotServed("AddAppToReservation");
        }

        public ApiCommandResult RemoveAppFromReservation(string reservationId, string appName)
        {
            return NotServed("RemoveAppFromReservation");
        }

        public ApiCommandResult GetAppsDetailsInReservation(string reservationId, string[] appNames)
        {
            return NotServed("GetAppsDetailsInReservation");
        }
    }
}
