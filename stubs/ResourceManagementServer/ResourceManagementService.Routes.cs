// A stand-in for the resource-management server (see README): routes and connectors in reservations.
// A route joins two endpoints in the reservation (a port counts when its root resource is held) along
// the shortest path of cables and passes from one port of a root resource (a switch) to another; the
// path's steps are its segments. Connecting it maps its passes in the inventory's m_Mappings,
// disconnecting unmaps them; connecting over a resource of another connected route is refused unless
// the caller overrides, which disconnects that one. A connector is a drawn link between two items of
// the reservation (resources, service aliases, app names).
using System;
using System.Collections.Generic;
using System.Linq;
using ValraLor.Contracts.ResourceManagement;
using ValraLor.ResourceManagement.Service.APIService;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Attributes;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Connections;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Routes;

namespace ResourceManagementServer
{
    public partial class ResourceManagementService
    {
        /// <summary>
        /// The routes the endpoints would get, nothing kept.
        /// </summary>
        public ApiCommandResult GetRoutesSolution(Guid reservationId, string[] sourceResourcesFullName, string[] targetResourcesFullName, string mappingType, int maxHops, bool isShared)
        {
            return Serve(() => Routes(Plan(ReservationWithId(reservationId), sourceResourcesFullName, targetResourcesFullName, mappingType, maxHops, string.Empty, isShared)));
        }

        /// <summary>
        /// Adds the routes, requested and not connected.
        /// </summary>
        public ApiCommandResult AddRoutesToReservation(Guid reservationId, string[] sourceResourcesFullName, string[] targetResourcesFullName, string mappingType, int maxHops, string routeAlias, bool isShared)
        {
            return Serve(() => AddRoutes(ReservationWithId(reservationId), sourceResourcesFullName, targetResourcesFullName, mappingType, maxHops, routeAlias, isShared, null));
        }

        public ApiCommandResult CreateRouteInReservation(string reservationId, string sourceResourceFullName, string targetResourceFullName, bool overrideActiveRoutes, string mappingType, int maxHops, string routeAlias, bool isShared)
        {
            return CreateRoutesInReservation(reservationId, new[] { sourceResourceFullName }, new[] { targetResourceFullName }, overrideActiveRoutes, mappingType, maxHops, routeAlias, isShared);
        }

        /// <summary>
        /// Adds the routes and connects them.
        /// </summary>
        public ApiCommandResult CreateRoutesInReservation(string reservationId, string[] sourceResourcesFullName, string[] targetResourcesFullName, bool overrideActiveRoutes, string mappingType, int maxHops, string routeAlias, bool isShared)
        {
            return Serve(() => AddRoutes(ReservationWithId(reservationId), sourceResourcesFullName, targetResourcesFullName, mappingType, maxHops, routeAlias, isShared, overrideActiveRoutes));
        }

        /// <summary>
        /// Connects routes of the reservation between the endpoints (source, target, source, target...)
        /// with that mapping type.
        /// </summary>
        public ApiCommandResult ConnectRoutesInReservation(Guid reservationId, string[] endpoints, string mappingType)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                CheckNotCompleted(reservation);
                var routes = RoutesAt(reservation, endpoints, CheckedType(mappingType));
                Free(routes, false);
                routes.Where(route => !route.Connected).ToList().ForEach(Map);
                return Routes(routes);
            });
        }

        /// <summary>
        /// Disconnects the routes between the endpoints; they stay requested.
        /// </summary>
        public ApiCommandResult DisconnectRoutesInReservation(Guid reservationId, string[] endpoints)
        {
            return Serve(() =>
            {
                var routes = RoutesAt(ReservationWithId(reservationId), endpoints, null);
                routes.ForEach(Unmap);
                return Routes(routes);
            });
        }

        /// <summary>
        /// Disconnects the routes of that mapping type between the endpoints and removes them.
        /// </summary>
        public ApiCommandResult RemoveRoutesFromReservation(Guid reservationId, string[] endpoints, string mappingType)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var routes = RoutesAt(reservation, endpoints, CheckedType(mappingType));
                routes.ForEach(Unmap);
                reservation.Routes.RemoveAll(routes.Contains);
                return Routes(routes);
            });
        }

        /// <summary>
        /// The connected routes, of every reservation, through the resource or its sub-resources.
        /// </summary>
        public ApiCommandResult GetRouteSegments(String resource)
        {
            return Serve(() =>
            {
                var resources = ResourcesAt(new[] { resource })[0].SelfAndDescendants().ToList();
                return Routes(m_Reservations.SelectMany(reservation => reservation.Routes)
                    .Where(route => route.Connected && route.Path().Any(resources.Contains)));
            });
        }

        public ApiCommandResult UpdateRouteAliasesInReservation(string reservationId, UpdateRouteAliasRequest[] routeAliases)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var updates = routeAliases.Select(request => new
                {
                    Routes = RoutesAt(reservation, new[] { request.SourceResourceName, request.TargetResourceName }, null),
                    request.Alias
                }).ToList();
                updates.ForEach(update => update.Routes.ForEach(route => route.Alias = update.Alias ?? string.Empty));
                return Ok();
            });
        }

        public ApiCommandResult SetRouteAttributes(Guid reservationId, string sourceResourceFullName, string targetResourceFullName, string routeAttributesChangeTarget, string[] attributeRequests)
        {
            return Serve(() => SetRouteAttributes(RoutesAt(ReservationWithId(reservationId), new[] { sourceResourceFullName, targetResourceFullName }, null),
                routeAttributesChangeTarget, attributeRequests));
        }

        public ApiCommandResult SetRouteAttributesViaAlias(Guid reservationId, string routeAlias, string routeAttributesChangeTarget, string[] attributeRequests)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var routes = reservation.Routes.Where(route => route.Alias == routeAlias).ToList();
                if (routes.Count == 0)
                {
                    throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Reservation '{0}' has no route with alias '{1}'", reservation.Name, routeAlias);
                }
                return SetRouteAttributes(routes, routeAttributesChangeTarget, attributeRequests);
            });
        }

        /// <summary>
        /// Adds connectors, or updates those between the same items; answers them.
        /// </summary>
        public ApiCommandResult SetConnectorsInReservation(Guid reservationId, SetConnectorRequest[] connectors)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                foreach (var request in connectors)
                {
                    CheckItem(reservation, request.SourceResourceFullName);
                    CheckItem(reservation, request.TargetResourceFullName);
                    CheckedType(request.Direction);
                }
                var set = connectors.Select(request =>
                {
                    var connector = reservation.Connectors.FirstOrDefault(candidate => candidate.Joins(request.SourceResourceFullName, request.TargetResourceFullName));
                    if (connector == null)
                    {
                        connector = new StandInConnector { Source = request.SourceResourceFullName, Target = request.TargetResourceFullName };
                        reservation.Connectors.Add(connector);
                    }
                    connector.Direction = request.Direction;
                    connector.Alias = request.Alias ?? string.Empty;
                    return connector;
                }).ToList();
                return Connectors(reservation, set);
            });
        }

        /// <summary>
        /// Removes the connectors between the endpoints (source, target, source, target...); answers them.
        /// </summary>
        public ApiCommandResult RemoveConnectorsFromReservation(Guid reservationId, string[] endpoints)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var removed = Enumerable.Range(0, endpoints.Length / 2)
                    .SelectMany(pair => ConnectorsAt(reservation, endpoints[2 * pair], endpoints[2 * pair + 1])).Distinct().ToList();
                reservation.Connectors.RemoveAll(removed.Contains);
                return Connectors(reservation, removed);
            });
        }

        public ApiCommandResult UpdateConnectorAliasInReservation(Guid reservationId, string sourceResourceFullName, string targetResourceFullName, string direction, string alias)
        {
            return Serve(() =>
            {
                var connectors = ConnectorsAt(ReservationWithId(reservationId), sourceResourceFullName, targetResourceFullName);
                var type = CheckedType(direction);
                connectors.ForEach(connector =>
                {
                    connector.Direction = type;
                    connector.Alias = alias;
                });
                return Ok();
            });
        }

        public ApiCommandResult SetConnectorAttributes(Guid reservationId, string sourceResourceFullName, string targetResourceFullName, AttributeNameValue[] attributeRequests)
        {
            return Serve(() => SetConnectorAttributes(ConnectorsAt(ReservationWithId(reservationId), sourceResourceFullName, targetResourceFullName), attributeRequests));
        }

        public ApiCommandResult SetConnectorAttributesViaAlias(Guid reservationId, string connectorAlias, AttributeNameValue[] attributeRequests)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var connectors = reservation.Connectors.Where(connector => connector.Alias == connectorAlias).ToList();
                if (connectors.Count == 0)
                {
                    throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Reservation '{0}' has no connector with alias '{1}'", reservation.Name, connectorAlias);
                }
                return SetConnectorAttributes(connectors, attributeRequests);
            });
        }

        /// <summary>
        /// Requested: the reservation's own routes; active: its connected routes; the topologies'
        /// routes grouped by topology; and every connector.
        /// </summary>
        partial void FillReservationRouteTables(StandInReservation reservation, ReservationDescriptionInfo description)
        {
            description.RequestedRoutesInfo = reservation.Routes.Where(route => route.Topology == null).Select(route => route.Info()).ToArray();
            description.ActiveRoutesInfo = reservation.Routes.Where(route => route.Connected).Select(route => route.Info()).ToArray();
            description.TopologiesRouteInfo = reservation.Routes.Where(route => route.Topology != null).GroupBy(route => route.Topology)
                .Select(routes => new TopologyRoutesInfo { TopologyName = routes.Key, Routes = routes.Select(route => route.Info()).ToArray() }).ToArray();
            description.Connectors = reservation.Connectors.Select(connector => ConnectorInfo(reservation, connector)).ToArray();
        }

        partial void UnmapReservationRoutes(StandInReservation reservation)
        {
            reservation.Routes.ForEach(Unmap);
        }

        /// <summary>
        /// Adds the planned routes in place of the reservation's routes between the same endpoints;
        /// with connect set, connects them, overriding active routes when it is true.
        /// </summary>
        private ApiCommandResult AddRoutes(StandInReservation reservation, string[] sources, string[] targets, string mappingType, int maxHops, string alias, bool shared, bool? connect)
        {
            var routes = Plan(reservation, sources, targets, mappingType, maxHops, alias ?? string.Empty, shared);
            if (connect != null)
            {
                Free(routes, connect.Value);
            }
            var replaced = reservation.Routes.Where(old => routes.Any(route => old.Joins(route.Source, route.Target))).ToList();
            var active = replaced.FirstOrDefault(old => old.Connected);
            if (active != null)
            {
                throw Refuse(TestShellAPIErrorCode.RouteIsCurrentlyConnected, "The route from '{0}' to '{1}' is connected", active.Source.FullPath, active.Target.FullPath);
            }
            reservation.Routes.RemoveAll(replaced.Contains);
            reservation.Routes.AddRange(routes);
            if (connect != null)
            {
                routes.ForEach(Map);
            }
            return Routes(routes);
        }

        /// <summary>
        /// New routes from each source to the target of the same index, through at most maxHops
        /// connections; the endpoints must be in the reservation.
        /// </summary>
        private List<StandInRoute> Plan(StandInReservation reservation, string[] sources, string[] targets, string mappingType, int maxHops, string alias, bool shared)
        {
            CheckNotCompleted(reservation);
            var type = CheckedType(mappingType);
            if (sources.Length != targets.Length)
            {
                throw Refuse(TestShellAPIErrorCode.InvalidArgument, "{0} sources and {1} targets do not pair", sources.Length, targets.Length);
            }
            var ends = ResourcesAt(sources.Concat(targets).ToArray());
            var outside = ends.FirstOrDefault(end => !InReservation(reservation, end));
            if (outside != null)
            {
                throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Resource '{0}' is not in reservation '{1}'", outside.FullPath, reservation.Name);
            }
            return Enumerable.Range(0, sources.Length).Select(i => new StandInRoute
            {
                Source = ends[i],
                Target = ends[sources.Length + i],
                Type = type,
                Alias = alias,
                Shared = shared,
                Segments = PathOf(ends[i], ends[sources.Length + i], maxHops)
            }).ToList();
        }

        /// <summary>
        /// The segments of a shortest path (breadth-first) of at most maxHops steps, each a cable or a
        /// pass from one port of a root resource to another, but for the source's and the target's
        /// roots; none is NoAvailableRoute.
        /// </summary>
        private static List<StandInResource[]> PathOf(StandInResource source, StandInResource target, int maxHops)
        {
            var previous = new Dictionary<StandInResource, StandInResource> { { source, null } };
            var frontier = new List<StandInResource> { source };
            for (var hops = 0; hops < maxHops && !previous.ContainsKey(target); hops++)
            {
                var next = new List<StandInResource>();
                foreach (var resource in frontier)
                {
                    var cables = resource.Connections.Select(connection => connection.Other(resource));
                    var passes = resource.Parent == null || resource.Root == source.Root || resource.Root == target.Root ? Enumerable.Empty<StandInResource>()
                        : resource.Root.SelfAndDescendants().Where(port => port.Parent != null && port != resource);
                    foreach (var neighbour in cables.Concat(passes).Where(neighbour => !previous.ContainsKey(neighbour)))
                    {
                        previous[neighbour] = resource;
                        next.Add(neighbour);
                    }
                }
                frontier = next;
            }
            if (!previous.ContainsKey(target))
            {
                throw Refuse(TestShellAPIErrorCode.NoAvailableRoute, "No route of at most {0} hops joins '{1}' to '{2}'", maxHops, source.FullPath, target.FullPath);
            }
            var segments = new List<StandInResource[]>();
            for (var at = target; at != source; at = previous[at])
            {
                segments.Insert(0, new[] { previous[at], at });
            }
            return segments;
        }

        /// <summary>
        /// Disconnects the connected routes, of any reservation, that go over a resource of these
        /// routes; without overrideActive they refuse the routes instead.
        /// </summary>
        private void Free(List<StandInRoute> routes, bool overrideActive)
        {
            var resources = routes.SelectMany(route => route.Path()).ToList();
            var active = m_Reservations.SelectMany(reservation => reservation.Routes)
                .Where(other => other.Connected && !routes.Contains(other) && other.Path().Any(resources.Contains)).ToList();
            if (active.Count > 0 && !overrideActive)
            {
                throw Refuse(TestShellAPIErrorCode.RouteIsCurrentlyConnected, "The route from '{0}' to '{1}' is connected over the same resources",
                    active[0].Source.FullPath, active[0].Target.FullPath);
            }
            active.ForEach(Unmap);
        }

        private void Map(StandInRoute route)
        {
            route.Connected = true;
            m_Mappings.AddRange(route.Passes().Select(pass => new StandInMapping { Source = pass[0], Target = pass[1], Type = route.Type, User = m_Caller.Name, Machine = CallerMachine() }));
        }

        private void Unmap(StandInRoute route)
        {
            if (route.Connected)
            {
                route.Connected = false;
                RemoveMappings(mapping => route.Passes().Any(pass => mapping.Joins(pass[0], pass[1])));
            }
        }

        /// <summary>
        /// The reservation's routes between each pair of endpoints (source, target, source, target...),
        /// of the mapping type unless it is null; a pair without one is refused.
        /// </summary>
        private List<StandInRoute> RoutesAt(StandInReservation reservation, string[] endpoints, string mappingType)
        {
            var ends = ResourcesAt(endpoints);
            return Enumerable.Range(0, ends.Count / 2).SelectMany(pair =>
            {
                var routes = reservation.Routes.Where(route => route.Joins(ends[2 * pair], ends[2 * pair + 1]) && (mappingType == null || route.Type == mappingType)).ToList();
                return routes.Count > 0 ? routes : throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Reservation '{0}' has no {1} route between '{2}' and '{3}'",
                    reservation.Name, mappingType, endpoints[2 * pair], endpoints[2 * pair + 1]);
            }).Distinct().ToList();
        }

        /// <summary>
        /// Sets name and value pairs (name, value, name, value...) on the routes and on their
        /// resources between the endpoints: All of them, or the one next to the Source or Target.
        /// </summary>
        private static ApiCommandResult SetRouteAttributes(List<StandInRoute> routes, string changeTarget, string[] attributeRequests)
        {
            if (attributeRequests.Length % 2 != 0)
            {
                throw Refuse(TestShellAPIErrorCode.InvalidArgument, "Route attributes come as name and value pairs");
            }
            var resources = routes.SelectMany(route =>
            {
                var between = route.Path().Skip(1).Take(route.Segments.Count - 1).ToList();
                switch (changeTarget)
                {
                    case "All":
                        return between;
                    case "Source":
                        return between.Take(1);
                    case "Target":
                        return between.Skip(between.Count - 1);
                    default:
                        throw Refuse(TestShellAPIErrorCode.InvalidArgument, "Route attributes go to All, Source or Target, not '{0}'", changeTarget);
                }
            }).ToList();
            for (var i = 0; i < attributeRequests.Length; i += 2)
            {
                routes.ForEach(route => route.Attributes[attributeRequests[i]] = attributeRequests[i + 1]);
                resources.ForEach(resource => resource.Attributes[attributeRequests[i]] = attributeRequests[i + 1]);
            }
            return Ok();
        }

        private static ApiCommandResult SetConnectorAttributes(List<StandInConnector> connectors, AttributeNameValue[] attributeRequests)
        {
            foreach (var attribute in attributeRequests)
            {
                connectors.ForEach(connector => connector.Attributes[attribute.Name] = attribute.Value ?? string.Empty);
            }
            return Ok();
        }

        /// <summary>
        /// The reservation's connectors between the two items; none is refused.
        /// </summary>
        private static List<StandInConnector> ConnectorsAt(StandInReservation reservation, string source, string target)
        {
            var connectors = reservation.Connectors.Where(connector => connector.Joins(source, target)).ToList();
            return connectors.Count > 0 ? connectors
                : throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Reservation '{0}' has no connector between '{1}' and '{2}'", reservation.Name, source, target);
        }

        /// <summary>
        /// A connector links resources in the reservation, service aliases or app names of it.
        /// </summary>
        private void CheckItem(StandInReservation reservation, string name)
        {
            var resource = FindResource(name);
            if (!(resource != null && InReservation(reservation, resource)) && !reservation.Services.Any(service => service.Alias == name)
                && !reservation.Apps.Any(app => app.Name == name))
            {
                throw Refuse(TestShellAPIErrorCode.EntityNotFound, "'{0}' is not in reservation '{1}'", name, reservation.Name);
            }
        }

        /// <summary>
        /// Whether the reservation holds the resource or a resource above it.
        /// </summary>
        private static bool InReservation(StandInReservation reservation, StandInResource resource)
        {
            return new[] { resource }.Concat(resource.Ancestors()).Any(held => reservation.Holding(held) != null);
        }

        private static string CheckedType(string mappingType)
        {
            return mappingType == "bi" || mappingType == "uni" ? mappingType
                : throw Refuse(TestShellAPIErrorCode.InvalidArgument, "The mapping type must be 'bi' or 'uni', not '{0}'", mappingType);
        }

        private static ApiCommandResult Routes(IEnumerable<StandInRoute> routes)
        {
            return Ok(new EndPointConnectionInfo { Routes = routes.Select(route => route.Info()).ToArray() });
        }

        private ApiCommandResult Connectors(StandInReservation reservation, IEnumerable<StandInConnector> connectors)
        {
            return Ok(new VisualConnectorsInfo { Connectors = connectors.Select(connector => ConnectorInfo(reservation, connector)).ToArray() });
        }

        /// <summary>
        /// The connector's info; its state is Connected while a connected route of the reservation
        /// joins the two resources it links.
        /// </summary>
        private Connector ConnectorInfo(StandInReservation reservation, StandInConnector connector)
        {
            var info = connector.Info();
            var source = FindResource(connector.Source);
            var target = FindResource(connector.Target);
            info.State = reservation.Routes.Any(route => route.Connected && source != null && route.Joins(source, target)) ? "Connected" : "Disconnected";
            return info;
        }
    }
}
