// A stand-in for the resource-management server (see README): what it keeps in memory. The
// classes are partial so that each group of operations adds what it keeps beside its own code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ResourceManagementServer
{
    public partial class StandInUser
    {
        public string Name;
        public string Password;
        public string Email;
        public bool IsAdmin;
        public bool IsActive;

        /// <summary>
        /// The limits UpdateUsersLimitations sets, null while none is set; CreateReservation enforces them.
        /// </summary>
        public int? MaxConcurrentReservations;

        /// <summary>
        /// In minutes.
        /// </summary>
        public int? MaxReservationDuration;
    }

    /// <summary>
    /// A time a resource was locked or mapped, kept for the utilization report.
    /// </summary>
    public partial class StandInUsage
    {
        public StandInResource Resource;
        public string User;
        public string Machine;
        public DateTime From;
        public DateTime Until;
    }

    public partial class StandInGroup
    {
        public const string DomainAdminRole = "DomainAdmin";

        public string Name;
        public string Description;

        /// <summary>
        /// External, Regular or DomainAdmin.
        /// </summary>
        public string Role;

        public readonly List<StandInUser> Users = new List<StandInUser>();
    }

    public partial class StandInDomain
    {
        public readonly Guid Id = Guid.NewGuid();
        public string Name;
        public string Description;
        public string TopologiesFolder;
        public bool IsArchived;

        /// <summary>
        /// The groups whose users may work in the domain, in the order they were added.
        /// </summary>
        public readonly List<StandInGroup> Groups = new List<StandInGroup>();

        /// <summary>
        /// Those of Groups that only view the domain.
        /// </summary>
        public readonly HashSet<StandInGroup> ViewOnlyGroups = new HashSet<StandInGroup>();

        /// <summary>
        /// The resources added to the domain, in the order they were added.
        /// </summary>
        public readonly List<StandInResource> Resources = new List<StandInResource>();

        public readonly List<StandInTopology> Topologies = new List<StandInTopology>();

        /// <summary>
        /// Every user is in the Global domain; in the others, the users of its groups.
        /// </summary>
        public bool HasMember(StandInUser user)
        {
            return Name == ResourceManagementService.GlobalDomainName || Groups.Any(group => group.Users.Contains(user));
        }

        /// <summary>
        /// A user in a DomainAdmin group of the domain is its admin.
        /// </summary>
        public bool IsAdministeredBy(StandInUser user)
        {
            return Groups.Any(group => group.Role == StandInGroup.DomainAdminRole && group.Users.Contains(user));
        }
    }
}
