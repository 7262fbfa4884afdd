// A stand-in for the resource-management server (see README): reservations operations, not served yet.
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
        public ApiCommandResult SetReservationLiveStatus(Guid reservationId, string liveStatusName, string additionalInfo)
        {
            return NotServed("SetReservationLiveStatus");
        }

        public ApiCommandResult GetReservationsLiveStatus(String[] reservationsId)
        {
            return NotServed("GetReservationsLiveStatus");
        }

        public ApiCommandResult LockResource(Guid reservationId, string resourceFullPath)
        {
            return NotServed("LockResource");
        }

        public ApiCommandResult UnlockResource(Guid reservationId, string resourceFullPath)
        {
            return NotServed("UnlockResource");
        }

        public ApiCommandResult GetLockedResources(string user, string machine, string folderFullName)
        {
            return NotServed("GetLockedResources");
        }

        public ApiCommandResult LockResources(Guid reservationId, string[] resourcesFullPath)
        {
            return NotServed("LockResources");
        }

        public ApiCommandResult UnlockResources(Guid reservationId, string[] resourcesFullPath)
        {
            return NotServed("UnlockResources");
        }

        public ApiCommandResult ReleaseResourcesFromReservation(Guid reservationId, string[] resourcesFullName)
        {
            return NotServed("ReleaseResourcesFromReservation");
        }

        public ApiCommandResult CreateReservation(string reservationName, string owner, DateTime startTime, DateTime endTime, bool notifyOnStart, bool notifyOnEnd, int notificationMinutesBeforeEnd, string topologyFullPath = null, UpdateTopologyGlobalInputsRequest[] globalInputs = null, UpdateTopologyRequirementsInputsRequest[] requirementsInputs = null, UpdateTopologyAdditionalInfoInputsRequest[] additionalInfoInputs = null)
        {
            return NotServed("CreateReservation");
        }

        public ApiCommandResult CreateImmediateReservation(string reservationName, string owner, int durationInMinutes, bool notifyOnStart, bool notifyOnEnd, int notificationMinutesBeforeEnd, string topologyFullPath = null, UpdateTopologyGlobalInputsRequest[] globalInputs = null, UpdateTopologyRequirementsInputsRequest[] requirementsInputs = null, UpdateTopologyAdditionalInfoInputsRequest[] additionalInfoInputs = null)
        {
            return NotServed("CreateImmediateReservation");
        }

        public ApiCommandResult AddResourcesToReservation(Guid reservationId, string[] resourcesFullPath, bool? shared)
        {
            return NotServed("AddResourcesToReservation");
        }

        public ApiCommandResult RemoveResourcesFromReservation(string reservationId, string[] resourcesFullPath)
        {
            return NotServed("RemoveResourcesFromReservation");
        }

        public ApiCommandResult EndReservation(Guid reservationId, bool unmap)
        {
            return NotServed("EndReservation");
        }

        public ApiCommandResult TerminateReservation(Guid reservationId)
        {
            return NotServed("TerminateReservation");
        }

        public ApiCommandResult DeleteReservation(Guid reservationId, bool unmap)
        {
            return NotServed("DeleteReservation");
        }

        public ApiCommandResult GetCurrentReservations(string reservationOwner)
        {
            return NotServed("GetCurrentReservations");
        }

        public ApiCommandResult GetReservationDetails(Guid reservationId)
        {
            return NotServed("GetReservationDetails");
        }

        public ApiCommandResult GetReservationInputs(Guid reservationId)
        {
            return NotServed("GetReservationInputs");
        }

        public ApiCommandResult UpdateReservationGlobalInputs(Guid reservationId, UpdateTopologyGlobalInputsRequest[] globalInputs)
        {
            return NotServed("UpdateReservationGlobalInputs");
        }

        public ApiCommandResult UpdateReservationDescription(Guid reservationId, string description)
        {
            return NotServed("UpdateReservationDescription");
        }

        public ApiCommandResult GetScheduledReservations(DateTime fromTime, DateTime untilTime)
        {
            return NotServed("GetScheduledReservations");
        }

        public ApiCommandResult RecheckConflicts(Guid reservationId)
        {
            return NotServed("RecheckConflicts");
        }

        public ApiCommandResult ExtendReservation(Guid reservationId, int minutesToAdd)
        {
            return NotServed("ExtendReservation");
        }

        public ApiCommandResult GetReservationRemainingTime(Guid reservationId)
        {
            return NotServed("GetReservationRemainingTime");
        }

        public ApiCommandResult SetResourceSharedState(Guid reservationId, string[] resourcesFullName, bool isShared)
        {
            return NotServed("SetResourceSharedState");
        }

        public ApiCommandResult GetResourceAvailability(string[] resourcesNames, bool showAllDomains)
        {
            return NotServed("GetResourceAvailability");
        }

        public ApiCommandResult GetResourceAvailabilityInTimeRange(string[] resourcesNames, DateTime startTime, DateTime endTime, bool showAllDomains)
        {
            return NotServed("GetResourceAvailabilityInTimeRange");
        }

        public ApiCommandResult AddPermittedUsersToReservation(Guid reservationId, string[] usernames)
        {
            return NotServed("AddPermittedUsersToReservation");
        }

        public ApiCommandResult RemovePermittedUsersFromReservation(Guid reservationId, string[] usernames)
        {
            return NotServed("RemovePermittedUsersFromReservation");
        }

        public ApiCommandResult WriteMessageToReservationOutput(Guid reservationId, string message)
        {
            return NotServed("WriteMessageToReservationOutput");
        }
    }
}
