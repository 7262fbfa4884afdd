// A stand-in for the resource-management server (see README): the routes and connectors it keeps in
// memory, in reservations and in the topologies saved from them. A route joins two endpoints along
// physical connections; a connector is a drawn link between two items of a reservation. The classes
// are partial so that each group of operations adds its own members beside its code.
using System.Collections.Generic;
using System.Linq;
using ValraLor.ResourceManagement.Service.APIService;

namespace ResourceManagementServer
{
    public partial class StandInRoute
    {
        public StandInResource Source;
        public StandInResource Target;

        /// <summary>
        /// The mapping type: "bi" or "uni".
        /// </summary>
        public string Type;

        public string Alias;
        public bool Shared;

        /// <summary>
        /// True while the route is connected (active), false while it is only requested.
        /// </summary>
        public bool Connected;

        /// <summary>
        /// The topology the route came with, null for a route of the reservation itself.
        /// </summary>
        public string Topology;

        /// <summary>
        /// The connections the route goes along, in order, as (from, to) pairs.
        /// </summary>
        public List<StandInResource[]> Segments = new List<StandInResource[]>();

        /// <summary>
        /// The attribute values set through the route; SetRouteAttributes sets them on its resources too.
        /// </summary>
        public Dictionary<string, string> Attributes = new Dictionary<string, string>();

        /// <summary>
        /// A copy that shares nothing mutable with this route, for saving and reserving topologies;
        /// it is not connected, since the mappings stay with this route.
        /// </summary>
        public StandInRoute Copy()
        {
            var copy = (StandInRoute)MemberwiseClone();
            copy.Segments = Segments.Select(segment => (StandInResource[])segment.Clone()).ToList();
            copy.Attributes = new Dictionary<string, string>(Attributes);
            copy.Connected = false;
            return copy;
        }

        /// <summary>
        /// The resources along the route in order: its source, then the far end of each segment.
        /// </summary>
        public IEnumerable<StandInResource> Path()
        {
            return new[] { Source }.Concat(Segments.Select(segment => segment[1]));
        }

        /// <summary>
        /// The segments from one port of a resource to another port of the same root resource (a
        /// switch): the L1 mappings that connecting the route makes.
        /// </summary>
        public IEnumerable<StandInResource[]> Passes()
        {
            return Segments.Where(segment => segment[0].Root == segment[1].Root);
        }

        /// <summary>
        /// Whether the route has these two endpoints, in either order.
        /// </summary>
        public bool Joins(StandInResource endA, StandInResource endB)
        {
            return (Source == endA && Target == endB) || (Source == endB && Target == endA);
        }

        public RouteInfo Info()
        {
            return new RouteInfo
            {
                Source = Source.FullPath,
                Target = Target.FullPath,
                RouteType = Type,
                Alias = Alias,
                Shared = Shared,
                Segments = Segments.Select(segment => new RouteSegmentInfo { Source = segment[0].FullPath, Target = segment[1].FullPath }).ToArray()
            };
        }
    }

    public partial class StandInConnector
    {
        /// <summary>
        /// The names of the items it links, as the caller gave them.
        /// </summary>
        public string Source;
        public string Target;

        public string Direction;
        public string Alias;

        /// <summary>
        /// The topology the connector came with, null for a connector of the reservation itself.
        /// </summary>
        public string Topology;

        public Dictionary<string, string> Attributes = new Dictionary<string, string>();

        /// <summary>
        /// A copy that shares nothing mutable with this connector.
        /// </summary>
        public StandInConnector Copy()
        {
            var copy = (StandInConnector)MemberwiseClone();
            copy.Attributes = new Dictionary<string, string>(Attributes);
            return copy;
        }

        /// <summary>
        /// Whether the connector links these two items, in either order.
        /// </summary>
        public bool Joins(string endA, string endB)
        {
            return (Source == endA && Target == endB) || (Source == endB && Target == endA);
        }

        public Connector Info()
        {
            return new Connector
            {
                Source = Source,
                Target = Target,
                Direction = Direction,
                Alias = Alias,
                Attributes = Attributes.Select(attribute => new AttributeValueInfo { Name = attribute.Key, Value = attribute.Value }).ToArray()
            };
        }
    }

    public partial class StandInReservation
    {
        public readonly List<StandInRoute> Routes = new List<StandInRoute>();
        public readonly List<StandInConnector> Connectors = new List<StandInConnector>();
    }

    public partial class StandInTopology
    {
        public readonly List<StandInRoute> Routes = new List<StandInRoute>();
        public readonly List<StandInConnector> Connectors = new List<StandInConnector>();
    }
}
