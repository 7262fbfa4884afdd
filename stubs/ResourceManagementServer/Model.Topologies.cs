// A stand-in for the resource-management server (see README): the topologies, services and apps it
// keeps in memory. A topology is saved from a reservation and can be reserved again; a service model
// comes into being when SetServiceDriver first names it, and a reservation holds instances of it; an
// app is reserved under a name made unique in its reservation. What a reserved topology brings into a
// reservation is marked with it there. The classes are partial so that each group of operations adds
// its own members beside its code.
using System.Collections.Generic;
using ValraLor.ResourceManagement.Service.APIService;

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
        /// The first topology reserved in the reservation it was saved from, if any.
        /// </summary>
        public StandInTopology Parent;

        /// <summary>
        /// The resources with their shared state, as the reservation held them when it was saved.
        /// </summary>
        public readonly List<StandInReservedResource> Resources = new List<StandInReservedResource>();

        public readonly List<StandInInput> GlobalInputs = new List<StandInInput>();
        public readonly List<StandInInput> RequirementsInputs = new List<StandInInput>();
        public readonly List<StandInInput> AdditionalInfoInputs = new List<StandInInput>();

        /// <summary>
        /// A value (sub category) for each category name, in the order they were set.
        /// </summary>
        public readonly List<CategoryInfo> Categories = new List<CategoryInfo>();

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

        /// <summary>
        /// The category SetServiceDriver named before the model's name (Category/Name), if any.
        /// </summary>
        public string Category;

        /// <summary>
        /// The names of the attributes its instances were given, in the order first given.
        /// </summary>
        public readonly List<string> Attributes = new List<string>();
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

        /// <summary>
        /// Its place in the reservation's diagram (x, y), null until set.
        /// </summary>
        public double[] Position;

        public string LiveStatusName;
        public string LiveStatusDescription;

        /// <summary>
        /// The topology it came with into a reservation, null for one added by itself.
        /// </summary>
        public StandInTopology Topology;

        public StandInServiceInstance Copy(StandInTopology topology)
        {
            var copy = new StandInServiceInstance { Model = Model, Alias = Alias, Position = Position, Topology = topology };
            foreach (var attribute in Attributes)
            {
                copy.Attributes.Add(attribute.Key, attribute.Value);
            }
            return copy;
        }
    }

    /// <summary>
    /// An app in a reservation or topology, known there by its name.
    /// </summary>
    public partial class StandInApp
    {
        public string Name;

        /// <summary>
        /// The app's name as AddAppToReservation asked for it: the model of its logical resource.
        /// </summary>
        public string Template;

        /// <summary>
        /// Its place in the reservation's diagram (x, y), null when none was given.
        /// </summary>
        public double[] Position;

        /// <summary>
        /// The topology it came with into a reservation, null for one added by itself.
        /// </summary>
        public StandInTopology Topology;

        public StandInApp Copy(StandInTopology topology)
        {
            return new StandInApp { Name = Name, Template = Template, Position = Position, Topology = topology };
        }
    }

    public partial class StandInReservation
    {
        /// <summary>
        /// The topologies reserved in the reservation, in the order they were added.
        /// </summary>
        public readonly List<StandInTopology> Topologies = new List<StandInTopology>();

        public readonly List<StandInServiceInstance> Services = new List<StandInServiceInstance>();
        public readonly List<StandInApp> Apps = new List<StandInApp>();

        /// <summary>
        /// The texts EditAppsInReservation was sent, oldest first.
        /// </summary>
        public readonly List<string> AppEditRequests = new List<string>();

        /// <summary>
        /// What PrepareSandboxConnectivity or CleanupSandboxConnectivity did last, null before either.
        /// </summary>
        public string ConnectivityState;
    }

    public partial class StandInReservedResource
    {
        /// <summary>
        /// The topology the resource came with into the reservation, if any.
        /// </summary>
        public StandInTopology Topology;

        /// <summary>
        /// Its place in the reservation's diagram (x, y), null until set.
        /// </summary>
        public double[] Position;
    }

    public partial class StandInInput
    {
        public StandInInput Copy()
        {
            return (StandInInput)MemberwiseClone();
        }
    }
}
