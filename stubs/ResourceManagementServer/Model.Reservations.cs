// A stand-in for the resource-management server (see README): the reservations it keeps in memory.
// A reservation holds resources for a time range; its status follows the stand-in's clock. The
// classes are partial so that later groups of operations (topologies, routes, commands) add their
// own members beside their code.
using System;
using System.Collections.Generic;
using System.Linq;
using ValraLor.ResourceManagement.Service.APIService;

namespace ResourceManagementServer
{
    public partial class StandInReservation
    {
        public readonly Guid Id = Guid.NewGuid();
        public readonly DateTime Created = DateTime.UtcNow;
        public DateTime Modified = DateTime.UtcNow;
        public string Name;
        public string Description;
        public StandInUser Owner;
        public StandInDomain Domain;
        public DateTime Start;
        public DateTime End;

        /// <summary>
        /// Set when the reservation is ended before its end.
        /// </summary>
        public DateTime? ActualEnd;

        public bool NotifyOnStart;
        public bool NotifyOnEnd;
        public int NotificationMinutesBeforeEnd;
        public string LiveStatusName;
        public string LiveStatusDescription;

        /// <summary>
        /// The resources in the reservation, in the order they were added.
        /// </summary>
        public readonly List<StandInReservedResource> Resources = new List<StandInReservedResource>();

        public readonly List<StandInUser> PermittedUsers = new List<StandInUser>();

        /// <summary>
        /// The conflicts found when resources were last added or changed, or at the last recheck.
        /// </summary>
        public readonly List<StandInConflict> Conflicts = new List<StandInConflict>();

        /// <summary>
        /// The messages written to the reservation's output, oldest first.
        /// </summary>
        public readonly List<string> Output = new List<string>();

        public readonly List<StandInInput> GlobalInputs = new List<StandInInput>();
        public readonly List<StandInInput> RequirementsInputs = new List<StandInInput>();
        public readonly List<StandInInput> AdditionalInfoInputs = new List<StandInInput>();

        public DateTime EffectiveEnd
        {
            get { return ActualEnd ?? End; }
        }

        /// <summary>
        /// Pending before its start, Active (Started) while it runs, Complete after its end or once ended.
        /// </summary>
        public ReservationStatus Status
        {
            get
            {
                var now = DateTime.UtcNow;
                return now >= EffectiveEnd ? ReservationStatus.Complete : now < Start ? ReservationStatus.Pending : ReservationStatus.Active;
            }
        }

        public bool IsRunning
        {
            get { return Status == ReservationStatus.Active; }
        }

        public bool Overlaps(DateTime from, DateTime until)
        {
            return Start < until && from < EffectiveEnd;
        }

        /// <summary>
        /// The reservation's entry for the resource, released or not; null when it is not in it.
        /// </summary>
        public StandInReservedResource EntryOf(StandInResource resource)
        {
            return Resources.FirstOrDefault(entry => entry.Resource == resource);
        }

        /// <summary>
        /// The entry for the resource while the reservation still holds it (not completed, not released).
        /// </summary>
        public StandInReservedResource Holding(StandInResource resource)
        {
            var entry = EntryOf(resource);
            return entry == null || entry.Released || Status == ReservationStatus.Complete ? null : entry;
        }
    }

    public partial class StandInReservedResource
    {
        public StandInResource Resource;
        public bool Shared;

        /// <summary>
        /// Released resources stay listed in the reservation but no longer hold the resource.
        /// </summary>
        public bool Released;

        /// <summary>
        /// The lock: who took it from which machine and when; LockedAt is null while unlocked.
        /// </summary>
        public DateTime? LockedAt;
        public string LockedBy;
        public string LockMachine;

        public bool Locked
        {
            get { return LockedAt != null; }
        }
    }

    /// <summary>
    /// A resource of a reservation that another reservation holds at an overlapping time, where
    /// not both hold it shared.
    /// </summary>
    public partial class StandInConflict
    {
        public StandInResource Resource;
        public StandInReservation With;

        /// <summary>
        /// Whether the other reservation holds it shared (so this one holds it not shared).
        /// </summary>
        public bool SharedByOther;

        /// <summary>
        /// The topology of this reservation the resource came with, if any.
        /// </summary>
        public string Topology = string.Empty;
    }

    /// <summary>
    /// A reservation input: global inputs have no resource name, requirement inputs a type.
    /// </summary>
    public partial class StandInInput
    {
        public string ResourceName;
        public string Name;
        public string Value;
        public InputType Type;
        public string LinkedToGlobal = string.Empty;
        public string[] PossibleValues = new string[0];
    }
}
