// A stand-in for the resource-management server (see README): reservations. A reservation holds
// resources for a time range (Model.Reservations.cs) and its status follows the stand-in's clock. A
// resource that an overlapping reservation also holds, not both shared, is a conflict; conflicts are
// kept with the reservation when its resources change and found again by RecheckConflicts. Later
// groups of operations fill their parts of the answers through the partial-method hooks below.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using BRAVEBEX.TestShell.Server.ResourceManagement.Service.Domain.TopologyAggregate;
using ValraLor.Contracts.ResourceManagement;
using ValraLor.ResourceManagement.Service.APIService;

namespace ResourceManagementServer
{
    public partial class ResourceManagementService
    {
        private const string UsageReserved = "Reserved";
        private const string UsageShared = "Shared";
        private const string UsageFree = "Not In Reservation";

        private readonly List<StandInReservation> m_Reservations = new List<StandInReservation>();

        /// <summary>
        /// Where the topologies reserve the topology that CreateReservation or CreateImmediateReservation
        /// names (with its inputs already kept in the reservation), and set reserved. A topology left
        /// unreserved is refused as not found. The reservation is not yet in m_Reservations.
        /// </summary>
        partial void ReserveTopologyAtCreation(StandInReservation reservation, string topologyFullPath, ref bool reserved);

        /// <summary>
        /// Where later groups fill their parts of a reservation's short info (e.g. Topologies, already
        /// an empty array), after this file filled the rest; it is also called for the details.
        /// </summary>
        partial void FillReservationShortInfo(StandInReservation reservation, ReservationShortInfo info);

        /// <summary>
        /// Where the topologies fill the tables of GetReservationDetails that are theirs (topologies,
        /// instructions, services, apps), set to empty arrays before.
        /// </summary>
        partial void FillReservationDescription(StandInReservation reservation, ReservationDescriptionInfo description);

        /// <summary>
        /// Where the routes fill the route and connector tables of GetReservationDetails, set to
        /// empty arrays before (a partial method has one body, so the topologies have the hook above).
        /// </summary>
        partial void FillReservationRouteTables(StandInReservation reservation, ReservationDescriptionInfo description);

        /// <summary>
        /// Where the routes remove the mappings of the reservation's routes, when it is ended or
        /// deleted with unmap.
        /// </summary>
        partial void UnmapReservationRoutes(StandInReservation reservation);

        public ApiCommandResult SetReservationLiveStatus(Guid reservationId, string liveStatusName, string additionalInfo)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                reservation.LiveStatusName = liveStatusName;
                reservation.LiveStatusDescription = additionalInfo;
                return Ok();
            });
        }

        public ApiCommandResult GetReservationsLiveStatus(String[] reservationsId)
        {
            return Serve(() => Ok(new ReservationLiveStatusInfo { ReservationLiveStatuses = reservationsId.Select(ReservationWithId).Select(LiveStatusOf).ToArray() }));
        }

        public ApiCommandResult LockResource(Guid reservationId, string resourceFullPath)
        {
            return LockResources(reservationId, new[] { resourceFullPath });
        }

        public ApiCommandResult UnlockResource(Guid reservationId, string resourceFullPath)
        {
            return UnlockResources(reservationId, new[] { resourceFullPath });
        }

        /// <summary>
        /// The reservations with locks that match every filter given (a folder takes its sub-folders too).
        /// </summary>
        public ApiCommandResult GetLockedResources(string user, string machine, string folderFullName)
        {
            var folder = string.Join("/", SplitPath(folderFullName));
            Func<StandInReservation, StandInReservedResource, bool> matches = (reservation, entry) => entry.Locked && reservation.Holding(entry.Resource) == entry
                && (string.IsNullOrEmpty(user) || entry.LockedBy == user) && (string.IsNullOrEmpty(machine) || entry.LockMachine == machine)
                && (folder.Length == 0 || (entry.Resource.Folder.FullPath + "/").StartsWith(folder + "/", StringComparison.Ordinal));
            var reservations = m_Reservations.Where(reservation => reservation.Resources.Any(entry => matches(reservation, entry))).Select(reservation => new ReservationInfo
            {
                Name = reservation.Name,
                Owner = reservation.Owner.Name,
                Created = FormatDate(reservation.Created),
                LockedResources = reservation.Resources.Where(entry => matches(reservation, entry)).Select(entry => new ReservationLockedResource
                {
                    Name = entry.Resource.Name,
                    Address = entry.Resource.Address,
                    FullAddress = entry.Resource.FullAddress,
                    RootAddress = entry.Resource.Root.Address,
                    ResourceModelName = entry.Resource.Model.Name,
                    FolderFullPath = entry.Resource.Folder.FullPath,
                    Excluded = entry.Resource.Excluded
                }).ToArray()
            });
            return Ok(new ReservationListInfo { Reservations = reservations.ToArray() });
        }

        /// <summary>
        /// Locks resources of a running reservation for the caller; a resource that another
        /// reservation has locked is refused.
        /// </summary>
        public ApiCommandResult LockResources(Guid reservationId, string[] resourcesFullPath)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                if (!reservation.IsRunning)
                {
                    throw Refuse(reservation.Status == ReservationStatus.Pending ? TestShellAPIErrorCode.ReservationPending : TestShellAPIErrorCode.ReservationComplete,
                        "Reservation '{0}' is not running", reservation.Name);
                }
                var entries = Entries(reservation, resourcesFullPath);
                foreach (var entry in entries)
                {
                    if (entry.Released)
                    {
                        throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Resource '{0}' was released from reservation '{1}'", entry.Resource.FullPath, reservation.Name);
                    }
                    var holder = m_Reservations.FirstOrDefault(other => other != reservation && other.Holding(entry.Resource)?.Locked == true);
                    if (holder != null)
                    {
                        throw Refuse(TestShellAPIErrorCode.ResourceUsedInConflictingReservation, "Resource '{0}' is locked by reservation '{1}'", entry.Resource.FullPath, holder.Name);
                    }
                }
                foreach (var entry in entries)
                {
                    entry.LockedAt = entry.LockedAt ?? DateTime.UtcNow;
                    entry.LockedBy = m_Caller.Name;
                    entry.LockMachine = CallerMachine();
                }
                return Ok();
            });
        }

        public ApiCommandResult UnlockResources(Guid reservationId, string[] resourcesFullPath)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var entries = Entries(reservation, resourcesFullPath);
                var unlocked = entries.FirstOrDefault(entry => !entry.Locked);
                if (unlocked != null)
                {
                    throw Refuse(TestShellAPIErrorCode.ResourceNotLocked, "Resource '{0}' is not locked in reservation '{1}'", unlocked.Resource.FullPath, reservation.Name);
                }
                entries.ForEach(Unlock);
                return Ok();
            });
        }

        /// <summary>
        /// Released resources stay listed in the reservation but no longer hold anything.
        /// </summary>
        public ApiCommandResult ReleaseResourcesFromReservation(Guid reservationId, string[] resourcesFullName)
        {
            return ChangeEntries(reservationId.ToString(), resourcesFullName, (reservation, entry) =>
            {
                entry.Released = true;
                Unlock(entry);
            });
        }

        public ApiCommandResult CreateReservation(string reservationName, string owner, DateTime startTime, DateTime endTime, bool notifyOnStart, bool notifyOnEnd, int notificationMinutesBeforeEnd, string topologyFullPath = null, UpdateTopologyGlobalInputsRequest[] globalInputs = null, UpdateTopologyRequirementsInputsRequest[] requirementsInputs = null, UpdateTopologyAdditionalInfoInputsRequest[] additionalInfoInputs = null)
        {
            return Serve(() =>
            {
                var reservation = new StandInReservation
                {
                    Name = reservationName,
                    Description = string.Empty,
                    Owner = string.IsNullOrEmpty(owner) ? m_Caller : UserNamed(owner),
                    Domain = m_CallerDomain,
                    Start = Utc(startTime),
                    End = Utc(endTime),
                    NotifyOnStart = notifyOnStart,
                    NotifyOnEnd = notifyOnEnd,
                    NotificationMinutesBeforeEnd = notificationMinutesBeforeEnd
                };
                CheckTimes(reservation, reservation.End);
                reservation.GlobalInputs.AddRange((globalInputs ?? new UpdateTopologyGlobalInputsRequest[0])
                    .Select(input => new StandInInput { Name = input.ParamName, Value = input.Value }));
                reservation.RequirementsInputs.AddRange((requirementsInputs ?? new UpdateTopologyRequirementsInputsRequest[0])
                    .Select(input => new StandInInput { ResourceName = input.ResourceName, Name = input.ParamName, Value = input.Value, Type = input.Type }));
                reservation.AdditionalInfoInputs.AddRange((additionalInfoInputs ?? new UpdateTopologyAdditionalInfoInputsRequest[0])
                    .Select(input => new StandInInput { ResourceName = input.ResourceName, Name = input.ParamName, Value = input.Value }));
                if (!string.IsNullOrEmpty(topologyFullPath))
                {
                    var reserved = false;
                    ReserveTopologyAtCreation(reservation, topologyFullPath, ref reserved);
                    if (!reserved)
                    {
                        throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Topology '{0}' was not found", topologyFullPath);
                    }
                }
                m_Reservations.Add(reservation);
                return Ok(new CreateReservationResponseInfo { Reservation = Summary<ReservationShortInfo>(reservation) });
            });
        }

        public ApiCommandResult CreateImmediateReservation(string reservationName, string owner, int durationInMinutes, bool notifyOnStart, bool notifyOnEnd, int notificationMinutesBeforeEnd, string topologyFullPath = null, UpdateTopologyGlobalInputsRequest[] globalInputs = null, UpdateTopologyRequirementsInputsRequest[] requirementsInputs = null, UpdateTopologyAdditionalInfoInputsRequest[] additionalInfoInputs = null)
        {
            var now = DateTime.UtcNow;
            return CreateReservation(reservationName, owner, now, now.AddMinutes(durationInMinutes), notifyOnStart, notifyOnEnd, notificationMinutesBeforeEnd,
                topologyFullPath, globalInputs, requirementsInputs, additionalInfoInputs);
        }

        /// <summary>
        /// Adds resources with the shared state asked; without one a new resource is not shared and
        /// one already in the reservation keeps its state. Answers the conflicts of those resources.
        /// </summary>
        public ApiCommandResult AddResourcesToReservation(Guid reservationId, string[] resourcesFullPath, bool? shared)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                CheckNotCompleted(reservation);
                var entries = ResourcesAt(resourcesFullPath).Select(resource =>
                {
                    var entry = reservation.EntryOf(resource);
                    if (entry == null)
                    {
                        entry = new StandInReservedResource { Resource = resource };
                        reservation.Resources.Add(entry);
                    }
                    entry.Shared = shared ?? entry.Shared;
                    entry.Released = false;
                    return entry;
                }).ToList();
                Recheck(reservation);
                return Ok(new ReserveResourcesResponseInfo { Conflicts = ConflictInfos(ConflictsOf(reservation, entries)) });
            });
        }

        public ApiCommandResult RemoveResourcesFromReservation(string reservationId, string[] resourcesFullPath)
        {
            return ChangeEntries(reservationId, resourcesFullPath, (reservation, entry) => reservation.Resources.Remove(entry));
        }

        public ApiCommandResult EndReservation(Guid reservationId, bool unmap)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                CheckNotCompleted(reservation);
                reservation.ActualEnd = DateTime.UtcNow;
                reservation.Resources.ForEach(Unlock);
                if (unmap)
                {
                    UnmapReservationRoutes(reservation);
                }
                return Ok();
            });
        }

        /// <summary>
        /// Ends the reservation at once, leaving the mappings of its routes as they are.
        /// </summary>
        public ApiCommandResult TerminateReservation(Guid reservationId)
        {
            return EndReservation(reservationId, false);
        }

        /// <summary>
        /// Removes a reservation that is not running.
        /// </summary>
        public ApiCommandResult DeleteReservation(Guid reservationId, bool unmap)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                if (reservation.IsRunning)
                {
                    throw Refuse(TestShellAPIErrorCode.ReservationIsRunning, "Reservation '{0}' is running; end it first", reservation.Name);
                }
                if (unmap)
                {
                    UnmapReservationRoutes(reservation);
                }
                m_Reservations.Remove(reservation);
                return Ok();
            });
        }

        /// <summary>
        /// The running reservations of the owner; of everyone without one.
        /// </summary>
        public ApiCommandResult GetCurrentReservations(string reservationOwner)
        {
            return Serve(() =>
            {
                var owner = string.IsNullOrEmpty(reservationOwner) ? null : UserNamed(reservationOwner);
                var reservations = m_Reservations.Where(reservation => reservation.IsRunning && (owner == null || reservation.Owner == owner));
                return Ok(new GetActiveReservationsResponseInfo { Reservations = reservations.Select(Summary<ReservationShortInfo>).ToArray() });
            });
        }

        public ApiCommandResult GetReservationDetails(Guid reservationId)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var description = Summary<ReservationDescriptionInfo>(reservation);
                description.Resources = reservation.Resources.Select(entry => new ReservedResourceInfo
                {
                    Name = entry.Resource.FullPath,
                    FolderFullPath = entry.Resource.Folder.FullPath,
                    FullAddress = entry.Resource.FullAddress,
                    Availability = reservation.Conflicts.Any(conflict => conflict.Resource == entry.Resource) ? "Not Available" : "Available",
                    ResourceFamilyName = entry.Resource.Model.Family.Name,
                    ResourceModelName = entry.Resource.Model.Name,
                    Shared = entry.Shared,
                    Locked = entry.Locked,
                    Released = entry.Released
                }).ToArray();
                description.Conflicts = ConflictInfos(reservation.Conflicts);
                description.ReservationLiveStatus = LiveStatusOf(reservation);
                description.TopologiesInstructionsInfo = new TopologyInstructionsInfo[0];
                description.Apps = new ReservationAppResource[0];
                description.ActiveRoutesInfo = new RouteInfo[0];
                description.RequestedRoutesInfo = new RouteInfo[0];
                description.TopologiesInfo = new TopologyShortInfo[0];
                description.TopologiesReservedResources = new TopologyReservedResourceInfo[0];
                description.TopologiesRouteInfo = new TopologyRoutesInfo[0];
                description.TopologiesResourcesAttributeInfo = new TopologiesResourcesAttributesInfo[0];
                description.Connectors = new Connector[0];
                description.Services = new ServiceInstance[0];
                FillReservationDescription(reservation, description);
                FillReservationRouteTables(reservation, description);
                return Ok(new GetReservationDescriptionResponseInfo { ReservationDescription = description });
            });
        }

        public ApiCommandResult GetReservationInputs(Guid reservationId)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                return Ok(new GetReservationInputsResponseInfo
                {
                    GlobalInputs = reservation.GlobalInputs
                        .Select(input => new ReservedTopologyGlobalInputsInfo { ParamName = input.Name, Value = input.Value, PossibleValues = input.PossibleValues }).ToArray(),
                    RequiredInputs = reservation.RequirementsInputs.Select(input => new ReservedTopologyRequiredInputsInfo
                        { ResourceName = input.ResourceName, ParamName = input.Name, Value = input.Value, Type = input.Type, LinkedToGlobal = input.LinkedToGlobal }).ToArray(),
                    AdditionalInfoInputs = reservation.AdditionalInfoInputs.Select(input => new ReservedTopologyAdditionalInfoInputsInfo
                        { ResourceName = input.ResourceName, ParamName = input.Name, Value = input.Value, PossibleValues = input.PossibleValues, LinkedToGlobal = input.LinkedToGlobal }).ToArray()
                });
            });
        }

        /// <summary>
        /// Sets the values of global inputs the reservation has; one it lacks refuses them all.
        /// </summary>
        public ApiCommandResult UpdateReservationGlobalInputs(Guid reservationId, UpdateTopologyGlobalInputsRequest[] globalInputs)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var updates = (globalInputs ?? new UpdateTopologyGlobalInputsRequest[0]).Select(update => new
                {
                    Input = reservation.GlobalInputs.FirstOrDefault(input => input.Name == update.ParamName)
                        ?? throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Reservation '{0}' has no global input '{1}'", reservation.Name, update.ParamName),
                    update.Value
                }).ToList();
                updates.ForEach(update => update.Input.Value = update.Value);
                return Ok();
            });
        }

        public ApiCommandResult UpdateReservationDescription(Guid reservationId, string description)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                reservation.Description = description;
                reservation.Modified = DateTime.UtcNow;
                return Ok();
            });
        }

        /// <summary>
        /// Every reservation, completed ones too, whose time overlaps the range.
        /// </summary>
        public ApiCommandResult GetScheduledReservations(DateTime fromTime, DateTime untilTime)
        {
            var reservations = m_Reservations.Where(reservation => reservation.Overlaps(Utc(fromTime), Utc(untilTime)));
            return Ok(new GetReservationsInRangeResponseInfo { Reservations = reservations.Select(Summary<ReservationShortInfo>).ToArray() });
        }

        public ApiCommandResult RecheckConflicts(Guid reservationId)
        {
            return Serve(() =>
            {
                Recheck(ReservationWithId(reservationId));
                return Ok();
            });
        }

        public ApiCommandResult ExtendReservation(Guid reservationId, int minutesToAdd)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                CheckNotCompleted(reservation);
                var end = reservation.End.AddMinutes(minutesToAdd);
                CheckTimes(reservation, end);
                reservation.End = end;
                reservation.Modified = DateTime.UtcNow;
                Recheck(reservation);
                return Ok();
            });
        }

        /// <summary>
        /// The minutes until the end from now or, while pending, from the start; none once completed.
        /// </summary>
        public ApiCommandResult GetReservationRemainingTime(Guid reservationId)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var from = reservation.Start > DateTime.UtcNow ? reservation.Start : DateTime.UtcNow;
                var remaining = reservation.Status == ReservationStatus.Complete ? 0 : (reservation.End - from).TotalMinutes;
                return Ok(new GetReservationRemainingTimeInfo { RemainingTimeInMinutes = remaining });
            });
        }

        public ApiCommandResult SetResourceSharedState(Guid reservationId, string[] resourcesFullName, bool isShared)
        {
            return ChangeEntries(reservationId.ToString(), resourcesFullName, (reservation, entry) =>
            {
                CheckNotCompleted(reservation);
                entry.Shared = isShared;
            });
        }

        /// <summary>
        /// The resources with the reservations that hold them from now on.
        /// </summary>
        public ApiCommandResult GetResourceAvailability(string[] resourcesNames, bool showAllDomains)
        {
            return WithResources(resourcesNames, resources => Ok(new FindResourceListInfo { Resources = resources.Select(resource => FindInfo(resource, null, null)).ToArray() }));
        }

        public ApiCommandResult GetResourceAvailabilityInTimeRange(string[] resourcesNames, DateTime startTime, DateTime endTime, bool showAllDomains)
        {
            return WithResources(resourcesNames, resources => Ok(new FindResourceListInfo { Resources = resources.Select(resource => FindInfo(resource, startTime, endTime)).ToArray() }));
        }

        public ApiCommandResult AddPermittedUsersToReservation(Guid reservationId, string[] usernames)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                reservation.PermittedUsers.AddRange(UsersNamed(usernames).Distinct().Where(user => !reservation.PermittedUsers.Contains(user)));
                return Ok();
            });
        }

        public ApiCommandResult RemovePermittedUsersFromReservation(Guid reservationId, string[] usernames)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                reservation.PermittedUsers.RemoveAll(UsersNamed(usernames).Contains);
                return Ok();
            });
        }

        public ApiCommandResult WriteMessageToReservationOutput(Guid reservationId, string message)
        {
            return Serve(() =>
            {
                ReservationWithId(reservationId).Output.Add(message);
                return Ok();
            });
        }

        partial void FindLock(StandInResource resource, ref ResourceLockInfo lockInfo)
        {
            var entry = m_Reservations.Select(reservation => reservation.Holding(resource)).FirstOrDefault(held => held != null && held.Locked);
            if (entry != null)
            {
                var reservation = m_Reservations.First(candidate => candidate.Resources.Contains(entry));
                lockInfo = new ResourceLockInfo { ReservationName = reservation.Name, Username = entry.LockedBy, MachineName = entry.LockMachine, Created = FormatDate(entry.LockedAt.Value) };
            }
        }

        /// <summary>
        /// The reservations that hold the resource in the time range (from now on without one), the
        /// resource's status in it and, for a resource with sub-resources, the status of those.
        /// </summary>
        partial void FillReservationColumns(FindResourceInfo info, StandInResource resource, DateTime? fromTime, DateTime? untilTime)
        {
            var from = fromTime.HasValue ? Utc(fromTime.Value) : DateTime.UtcNow;
            var until = untilTime.HasValue ? Utc(untilTime.Value) : DateTime.MaxValue;
            info.Reservations = HoldersOf(resource, from, until).Select(holder => new FindResourceReservationInfo
            {
                ReservationId = holder.Key.Id.ToString(),
                ReservationName = holder.Key.Name,
                Owner = holder.Key.Owner.Name,
                StartTime = FormatDate(holder.Key.Start),
                EndTime = FormatDate(holder.Key.EffectiveEnd),
                Shared = holder.Value.Shared
            }).ToArray();
            info.ReservedStatus = UsageOf(resource, from, until);
            if (resource.Children.Count > 0)
            {
                var usage = resource.SelfAndDescendants().Skip(1).Select(child => UsageOf(child, from, until)).ToList();
                info.UsageSummary = new ResourceUsageSummaryInfo
                {
                    NumOfReserved = usage.Count(status => status == UsageReserved),
                    NumOfShared = usage.Count(status => status == UsageShared),
                    NumOfNotInReservation = usage.Count(status => status == UsageFree)
                };
            }
        }

        /// <summary>
        /// The reservation with that id; an unknown one is refused as not found.
        /// </summary>
        private StandInReservation ReservationWithId(Guid id)
        {
            return m_Reservations.FirstOrDefault(reservation => reservation.Id == id)
                ?? throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Reservation '{0}' was not found", id);
        }

        private StandInReservation ReservationWithId(string id)
        {
            Guid guid;
            return Guid.TryParse(id, out guid) ? ReservationWithId(guid) : throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Reservation '{0}' was not found", id);
        }

        /// <summary>
        /// The resources at the paths, in their order; an unknown one is refused as not found.
        /// </summary>
        private List<StandInResource> ResourcesAt(string[] paths)
        {
            return paths.Select(path => FindResource(path) ?? throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Resource '{0}' was not found", path)).ToList();
        }

        /// <summary>
        /// The reservation's entries for the resources at the paths; a resource that is not in the
        /// reservation is refused as not found.
        /// </summary>
        private List<StandInReservedResource> Entries(StandInReservation reservation, string[] paths)
        {
            return ResourcesAt(paths).Select(resource => reservation.EntryOf(resource)
                ?? throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Resource '{0}' is not in reservation '{1}'", resource.FullPath, reservation.Name)).ToList();
        }

        private ApiCommandResult ChangeEntries(string reservationId, string[] paths, Action<StandInReservation, StandInReservedResource> change)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                Entries(reservation, paths).ForEach(entry => change(reservation, entry));
                Recheck(reservation);
                return Ok();
            });
        }

        private static void CheckNotCompleted(StandInReservation reservation)
        {
            if (reservation.Status == ReservationStatus.Complete)
            {
                throw Refuse(TestShellAPIErrorCode.ReservationComplete, "Reservation '{0}' has completed", reservation.Name);
            }
        }

        /// <summary>
        /// The end, a new one or the reservation's own, must follow the start, and the owner's limits
        /// (UpdateUsersLimitations) hold.
        /// </summary>
        private void CheckTimes(StandInReservation reservation, DateTime end)
        {
            var owner = reservation.Owner;
            if (end <= reservation.Start)
            {
                throw Refuse(TestShellAPIErrorCode.InvalidEndTime, "The end {0} is not after the start {1}", FormatDate(end), FormatDate(reservation.Start));
            }
            if (owner.MaxReservationDuration < (end - reservation.Start).TotalMinutes)
            {
                throw Refuse(TestShellAPIErrorCode.InvalidEndTime, "User '{0}' may reserve for {1} minutes at most", owner.Name, owner.MaxReservationDuration);
            }
            var concurrent = m_Reservations.Count(other => other != reservation && other.Owner == owner && other.Status != ReservationStatus.Complete && other.Overlaps(reservation.Start, end));
            if (owner.MaxConcurrentReservations <= concurrent)
            {
                throw Refuse(TestShellAPIErrorCode.InsufficientPermissions, "User '{0}' may have {1} reservations at a time at most", owner.Name, owner.MaxConcurrentReservations);
            }
        }

        private void Recheck(StandInReservation reservation)
        {
            reservation.Conflicts.Clear();
            reservation.Conflicts.AddRange(ConflictsOf(reservation, reservation.Resources));
        }

        /// <summary>
        /// The entries that another reservation, not completed and overlapping in time, also holds
        /// where not both hold it shared.
        /// </summary>
        private IEnumerable<StandInConflict> ConflictsOf(StandInReservation reservation, IEnumerable<StandInReservedResource> entries)
        {
            return from entry in entries.Where(entry => !entry.Released)
                   from other in m_Reservations.Where(other => other != reservation && other.Overlaps(reservation.Start, reservation.EffectiveEnd))
                   let held = other.Holding(entry.Resource)
                   where held != null && !(held.Shared && entry.Shared)
                   select new StandInConflict { Resource = entry.Resource, With = other, SharedByOther = held.Shared };
        }

        private static ResourceConflictInfo[] ConflictInfos(IEnumerable<StandInConflict> conflicts)
        {
            return conflicts.Select(conflict => new ResourceConflictInfo
            {
                ResourceName = conflict.Resource.FullPath,
                ConflictType = conflict.SharedByOther ? UsageShared : UsageReserved,
                Topology = conflict.Topology,
                ConflictWith = conflict.With.Name,
                ConflictWithUser = conflict.With.Owner.Name,
                ConflictStarted = FormatDate(conflict.With.Start),
                ConflictPlannedEndTime = FormatDate(conflict.With.End)
            }).ToArray();
        }

        /// <summary>
        /// The reservations that hold the resource at some time in the range, with their entries.
        /// </summary>
        private List<KeyValuePair<StandInReservation, StandInReservedResource>> HoldersOf(StandInResource resource, DateTime from, DateTime until)
        {
            return m_Reservations.Where(reservation => reservation.Overlaps(from, until))
                .Select(reservation => new KeyValuePair<StandInReservation, StandInReservedResource>(reservation, reservation.EntryOf(resource)))
                .Where(holder => holder.Value != null && !holder.Value.Released).ToList();
        }

        private string UsageOf(StandInResource resource, DateTime from, DateTime until)
        {
            var holders = HoldersOf(resource, from, until);
            return holders.Count == 0 ? UsageFree : holders.All(holder => holder.Value.Shared) ? UsageShared : UsageReserved;
        }

        /// <summary>
        /// The short info of the reservation, or of a type derived from it, with the short fields filled.
        /// </summary>
        private T Summary<T>(StandInReservation reservation) where T : ReservationShortInfo, new()
        {
            var status = reservation.Status;
            var info = new T
            {
                Id = reservation.Id.ToString(),
                Name = reservation.Name,
                Description = reservation.Description,
                Owner = reservation.Owner.Name,
                StartTime = FormatDate(reservation.Start),
                EndTime = FormatDate(reservation.End),
                ActualEndTime = status == ReservationStatus.Complete ? FormatDate(reservation.EffectiveEnd) : string.Empty,
                CreateDate = FormatDate(reservation.Created),
                ModificationDate = FormatDate(reservation.Modified),
                Booked = true,
                Status = status,
                ProvisioningStatus = ReservationProvisioningStatus.NotRun,
                RecurrenceType = RecurrenceType.None,
                DomainName = reservation.Domain.Name,
                ReservationLiveStatusName = reservation.LiveStatusName,
                ReservationLiveStatusDescription = reservation.LiveStatusDescription,
                Topologies = new string[0],
                PermittedUsers = reservation.PermittedUsers.Select(user => user.Name).ToArray()
            };
            FillReservationShortInfo(reservation, info);
            return info;
        }

        private static ReservationLiveStatus LiveStatusOf(StandInReservation reservation)
        {
            return new ReservationLiveStatus
            {
                ReservationId = reservation.Id.ToString(),
                ReservationLiveStatusName = reservation.LiveStatusName,
                ReservationLiveStatusDescription = reservation.LiveStatusDescription
            };
        }

        /// <summary>
        /// The address of the machine the current call comes from.
        /// </summary>
        /// <summary>
        /// Unlocks the entry, keeping the time it was locked for the utilization report.
        /// </summary>
        private void Unlock(StandInReservedResource entry)
        {
            if (entry.Locked)
            {
                m_LockHistory.Add(new StandInUsage { Resource = entry.Resource, User = entry.LockedBy, Machine = entry.LockMachine, From = entry.LockedAt.Value, Until = DateTime.UtcNow });
                entry.LockedAt = null;
            }
        }

        private static string CallerMachine()
        {
            var endpoint = OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
            return endpoint == null ? string.Empty : endpoint.Address;
        }
    }
}
