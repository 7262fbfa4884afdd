// A stand-in for the resource-management server (see README): the topologies, services and apps it
// keeps in memory. A topology is saved from a reservation and can be reserved again; a service model
// comes into being when SetServiceDriver first names it, and a reservation holds instances of it; an
// app is reserved under a name made unique in its reservation. The classes are partial so that each
// group of operations adds its own members beside its code.
using System.Collections.Generic;

namespace ResourceManagementServer
{
    public partial class StandInTopology
    {
        public string Name;

        /// <summary>
        /// Folder/Sub, empty for the root.
        /// </summary>
        public string FolderPath;

        public StandInUser Owner;

        /// <summary>
        /// The name of the driver UpdateTopologyDriver gave it, null while it has none.
        /// </summary>
        public string Driver;

        public readonly List<StandInServiceInstance> Services = new List<StandInServiceInstance>();
        public readonly List<StandInApp> Apps = new List<StandInApp>();

        /// <summary>
        /// Folder/Sub/Topology.
        /// </summary>
        public string FullPath
        {
            get { return string.IsNullOrEmpty(FolderPath) ? Name : FolderPath + "/" + Name; }
        }
    }

    public partial class StandInServiceModel
    {
        public string Name;

        /// <summary>
        /// The name of the driver SetServiceDriver gave it.
        /// </summary>
        public string Driver;
    }

    /// <summary>
    /// A service in a reservation or topology, known there by its alias.
    /// </summary>
    public partial class StandInServiceInstance
    {
        public StandInServiceModel Model;
        public string Alias;

        /// <summary>
        /// Attribute values by name, in the order they were first set.
        /// </summary>
        public readonly Dictionary<string, string> Attributes = new Dictionary<string, string>();
    }

    /// <summary>
    /// An app in a reservation or topology, known there by its name.
    /// </summary>
    public partial class StandInApp
    {
        public string Name;
    }

    public partial class StandInReservation
    {
        /// <summary>
        /// The topologies reserved in the reservation, in the order they were added.
        /// </summary>
        public readonly List<StandInTopology> Topologies = new List<StandInTopology>();

        public readonly List<StandInServiceInstance> Services = new List<StandInServiceInstance>();
        public readonly List<StandInApp> Apps = new List<StandInApp>();
    }
}
