// A stand-in for the resource-management server (see README): topologies, their categories, the
// diagram layout of reservations, services and apps (Model.Topologies.cs). A topology is saved from
// a reservation and reserved into others; what it brings there (resources, routes, connectors,
// services, apps) is marked with it, so that reloading or releasing it finds them. A service name
// that SetServiceDriver gets as Category/Name puts the model in that category.
using System;
using System.Collections.Generic;
using System.Linq;
using ValraLor.Contracts.ResourceManagement;
using BRAVEBEX.TestShell.Server.ResourceManagement.Service.Domain.TopologyAggregate;
using ValraLor.ResourceManagement.Service.APIService;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Attributes;

namespace ResourceManagementServer
{
    public partial class ResourceManagementService
    {
        /// <summary>
        /// Keeps topologies and service models in two in-memory lists and answers topology,
        /// category, service, app and diagram-position calls from them and from the reservations.
        /// Calls that take a topology path look it up through TopologyAt, which refuses an unknown
        /// path, and most public calls run inside Serve. ActivateTopology,
        /// AddTopologyToReservation, ReloadTopology and reservation creation all go through
        /// Reserve: it first takes out what that topology put into the reservation, then adds the
        /// topology's resources, copies of its routes, connectors, services and apps, and the
        /// inputs the reservation lacks, and answers the conflicts among its resources.
        /// SaveReservationAsTopology goes the other way, copying the reservation's contents into a
        /// new topology. SetServiceDriver splits a Category/Name service name at its last slash.
        /// </summary>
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

        /// <summary>
        /// Makes the model when it is new; an empty driver name removes the model's driver.
        /// </summary>
        public ApiCommandResult SetServiceDriver(string serviceName, string driverName)
        {
            var slash = serviceName.LastIndexOf('/');
            var name = serviceName.Substring(slash + 1);
            var model = m_ServiceModels.FirstOrDefault(candidate => candidate.Name == name);
            if (model == null)
            {
                model = new StandInServiceModel { Name = name };
                m_ServiceModels.Add(model);
            }
            if (slash > 0)
            {
                model.Category = serviceName.Substring(0, slash);
            }
            model.Driver = string.IsNullOrEmpty(driverName) ? null : driverName;
            return Ok();
        }

        public ApiCommandResult UpdateTopologyDriver(string topologyFullPath, string driverName)
        {
            return Serve(() =>
            {
                TopologyAt(topologyFullPath).Driver = string.IsNullOrEmpty(driverName) ? null : driverName;
                return Ok();
            });
        }

        public ApiCommandResult PrepareSandboxConnectivity(Guid reservationId)
        {
            return SetConnectivity(reservationId, "prepared");
        }

        public ApiCommandResult CleanupSandboxConnectivity(Guid reservationId)
        {
            return SetConnectivity(reservationId, "cleaned up");
        }

        /// <summary>
        /// Keeps the text with the reservation and answers the details of all its apps.
        /// </summary>
        public ApiCommandResult EditAppsInReservation(string reservationId, string editAppsRequests)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                reservation.AppEditRequests.Add(editAppsRequests);
                return Ok(AppsDetails(reservation, reservation.Apps));
            });
        }

        /// <summary>
        /// Reserves the topology and answers it as activated by the caller.
        /// </summary>
        public ApiCommandResult ActivateTopology(Guid reservationId, string topologyFullName)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var topology = TopologyAt(topologyFullName);
                CheckNotCompleted(reservation);
                Reserve(reservation, topology);
                return Ok(new ActiveTopologyInfo
                {
                    Name = reservation.Name,
                    Topology = topology.FullPath,
                    Username = m_Caller.Name,
                    MachineName = CallerMachine(),
                    Resources = topology.Resources.Select(entry => entry.Resource).Select(resource => new ActiveTopologyResourceInfo
                    {
                        Name = resource.FullPath,
                        Address = resource.Address,
                        FullAddress = resource.FullAddress,
                        RootAddress = resource.Root.Address,
                        ResourceFamilyName = resource.Model.Family.Name,
                        ResourceModelName = resource.Model.Name,
                        FolderFullPath = resource.Folder.FullPath,
                        Alias = resource.Name,
                        LockInfo = LockOf(resource),
                        Locked = LockOf(resource) != null,
                        ResourceAttributes = resource.Attributes
                            .Select(attribute => new ActiveTopologyResourceInfoResourceAttribute { Name = attribute.Key, Value = attribute.Value, Type = AttributeType.String }).ToArray()
                    }).ToArray(),
                    Routes = topology.Routes.Select(route => route.Info()).ToArray(),
                    Connectors = topology.Connectors.Select(connector => connector.Info()).ToArray()
                });
            });
        }

        /// <summary>
        /// Saves what the reservation holds (released resources left out; without
        /// includeInactiveRoutes, the routes that are not connected too) as a topology in the folder
        /// (blank = root) owned by the reservation's owner, and answers its details.
        /// </summary>
        public ApiCommandResult SaveReservationAsTopology(string reservationId, string folderFullPath, string topologyName, bool includeInactiveRoutes)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var folder = FindFolder(folderFullPath) ?? throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Folder '{0}' was not found", folderFullPath);
                var topology = new StandInTopology { Name = topologyName, FolderPath = folder.FullPath, Owner = reservation.Owner, Parent = reservation.Topologies.FirstOrDefault() };
                if (m_Topologies.Any(other => other.FullPath == topology.FullPath))
                {
                    throw Refuse(TestShellAPIErrorCode.EntityWithTheSameNameAlreadyExists, "Topology '{0}' already exists", topology.FullPath);
                }
                topology.Resources.AddRange(reservation.Resources.Where(entry => !entry.Released)
                    .Select(entry => new StandInReservedResource { Resource = entry.Resource, Shared = entry.Shared }));
                topology.Routes.AddRange(reservation.Routes.Where(route => includeInactiveRoutes || route.Connected).Select(route => route.Copy()));
                topology.Connectors.AddRange(reservation.Connectors.Select(connector => connector.Copy()));
                topology.Services.AddRange(reservation.Services.Select(service => service.Copy(null)));
                topology.Apps.AddRange(reservation.Apps.Select(app => app.Copy(null)));
                KeepInputs(topology.GlobalInputs, reservation.GlobalInputs, true);
                KeepInputs(topology.RequirementsInputs, reservation.RequirementsInputs, true);
                KeepInputs(topology.AdditionalInfoInputs, reservation.AdditionalInfoInputs, true);
                m_Topologies.Add(topology);
                return Ok(TopologyDetails(topology));
            });
        }

        public ApiCommandResult GetTopologyDetails(string topologyFullName)
        {
            return Serve(() => Ok(TopologyDetails(TopologyAt(topologyFullName))));
        }

        public ApiCommandResult DeleteTopology(string topologyFullName)
        {
            return Serve(() =>
            {
                var topology = TopologyAt(topologyFullName);
                m_Topologies.Remove(topology);
                m_Domains.ForEach(domain => domain.Topologies.Remove(topology));
                return Ok();
            });
        }

        /// <summary>
        /// Releases the resources the topology brought into the reservation.
        /// </summary>
        public ApiCommandResult ReleaseTopologyResources(Guid reservationId, string topologyFullName)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var topology = ReservedTopology(reservation, topologyFullName);
                foreach (var entry in reservation.Resources.Where(entry => entry.Topology == topology))
                {
                    entry.Released = true;
                    entry.LockedAt = null;
                }
                Recheck(reservation);
                return Ok();
            });
        }

        /// <summary>
        /// The full paths of the topologies in the caller's running reservations.
        /// </summary>
        public ApiCommandResult GetActiveTopologyNames()
        {
            var topologies = m_Reservations.Where(reservation => reservation.IsRunning && reservation.Owner == m_Caller).SelectMany(reservation => reservation.Topologies);
            return Ok(new TopologyListInfo { Topologies = topologies.Select(topology => topology.FullPath).Distinct().ToArray() });
        }

        /// <summary>
        /// Keeps the inputs given (their values override the topology's) and reserves the topology.
        /// </summary>
        public ApiCommandResult AddTopologyToReservation(Guid reservationId, string topologyFullName, UpdateTopologyGlobalInputsRequest[] globalInputs = null, UpdateTopologyRequirementsInputsRequest[] requirementsInputs = null, UpdateTopologyAdditionalInfoInputsRequest[] additionalInfoInputs = null)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var topology = TopologyAt(topologyFullName);
                CheckNotCompleted(reservation);
                KeepInputs(reservation.GlobalInputs, (globalInputs ?? new UpdateTopologyGlobalInputsRequest[0])
                    .Select(input => new StandInInput { Name = input.ParamName, Value = input.Value }), true);
                KeepInputs(reservation.RequirementsInputs, (requirementsInputs ?? new UpdateTopologyRequirementsInputsRequest[0])
                    .Select(input => new StandInInput { ResourceName = input.ResourceName, Name = input.ParamName, Value = input.Value, Type = input.Type }), true);
                KeepInputs(reservation.AdditionalInfoInputs, (additionalInfoInputs ?? new UpdateTopologyAdditionalInfoInputsRequest[0])
                    .Select(input => new StandInInput { ResourceName = input.ResourceName, Name = input.ParamName, Value = input.Value }), true);
                return Ok(new ReserveTopologyResponseInfo { Conflicts = Reserve(reservation, topology) });
            });
        }

        /// <summary>
        /// Takes out what the topology brought into the reservation and reserves it again as it is now.
        /// </summary>
        public ApiCommandResult ReloadTopology(Guid reservationId, string topologyFullName)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var topology = ReservedTopology(reservation, topologyFullName);
                CheckNotCompleted(reservation);
                return Ok(new ReserveTopologyResponseInfo { Conflicts = Reserve(reservation, topology) });
            });
        }

        public ApiCommandResult GetReservationServicesPositions(Guid reservationId)
        {
            return Serve(() =>
            {
                var services = ReservationWithId(reservationId).Services.Where(service => service.Position != null);
                return Ok(Layout(services.Select(service => Layout(service.Alias, service.Position))));
            });
        }

        /// <summary>
        /// The resources placed with SetReservationResourcePosition, then the apps given a place.
        /// </summary>
        public ApiCommandResult GetReservationResourcesPositions(string reservationId)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var resources = reservation.Resources.Where(entry => entry.Position != null).Select(entry => Layout(entry.Resource.FullPath, entry.Position));
                var apps = reservation.Apps.Where(app => app.Position != null).Select(app => Layout(app.Name, app.Position));
                return Ok(Layout(resources.Concat(apps)));
            });
        }

        public ApiCommandResult SetReservationResourcePosition(string reservationId, string resourceFullName, double x, double y)
        {
            return Serve(() =>
            {
                Entries(ReservationWithId(reservationId), new[] { resourceFullName })[0].Position = new[] { x, y };
                return Ok();
            });
        }

        public ApiCommandResult UpdateTopologyOwner(string topologyName, string ownerName)
        {
            return Serve(() =>
            {
                TopologyAt(topologyName).Owner = UserNamed(ownerName);
                return Ok();
            });
        }

        /// <summary>
        /// The category names of every topology.
        /// </summary>
        public ApiCommandResult GetTopologyCategories()
        {
            return Ok(new CategoryListInfo { Categories = m_Topologies.SelectMany(topology => topology.Categories).Select(category => category.Name).Distinct().ToArray() });
        }

        public ApiCommandResult GetCategoriesOfTopology(string topologyPath)
        {
            return Serve(() => Ok(new CategoriesOfTopologyInfo { Categories = TopologyAt(topologyPath).Categories.ToArray() }));
        }

        /// <summary>
        /// The topologies with the category and, when a value is given, that value.
        /// </summary>
        public ApiCommandResult GetTopologiesByCategory(string categoryName, string categoryValue)
        {
            var topologies = m_Topologies.Where(topology => topology.Categories.Any(category => category.Name == categoryName && (string.IsNullOrEmpty(categoryValue) || category.Value == categoryValue)));
            return Ok(new TopologiesByCategoryInfo { Topologies = topologies.Select(topology => topology.FullPath).ToArray() });
        }

        /// <summary>
        /// Sets the category's value, replacing the one it had.
        /// </summary>
        public ApiCommandResult SetTopologyCategory(string topologyFullPath, string categoryName, string categoryValue)
        {
            return Serve(() =>
            {
                var categories = TopologyAt(topologyFullPath).Categories;
                var category = categories.FirstOrDefault(candidate => candidate.Name == categoryName);
                if (category == null)
                {
                    category = new CategoryInfo { Name = categoryName };
                    categories.Add(category);
                }
                category.Value = categoryValue;
                return Ok();
            });
        }

        public ApiCommandResult RemoveTopologyCategory(string topologyFullPath, string categoryName)
        {
            return Serve(() =>
            {
                var categories = TopologyAt(topologyFullPath).Categories;
                categories.Remove(categories.FirstOrDefault(category => category.Name == categoryName)
                    ?? throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Topology '{0}' has no category '{1}'", topologyFullPath, categoryName));
                return Ok();
            });
        }

        /// <summary>
        /// The service models in the category and with the name, each where given.
        /// </summary>
        public ApiCommandResult GetServices(string categoryName = null, string serviceName = null)
        {
            var models = m_ServiceModels.Where(model => (string.IsNullOrEmpty(categoryName) || model.Category == categoryName) && (string.IsNullOrEmpty(serviceName) || model.Name == serviceName));
            return Ok(new ServicesListInfo
            {
                Services = models.Select(model => new ServiceInfo
                {
                    Name = model.Name,
                    Description = string.Empty,
                    Attributes = model.Attributes.Select(attribute => new ServiceAttribute { Name = attribute, Type = "String", DefaultValue = string.Empty, PossibleValues = string.Empty }).ToArray()
                }).ToArray()
            });
        }

        /// <summary>
        /// Adds an instance of the model under the alias (the model's name when blank), unique in the reservation.
        /// </summary>
        public ApiCommandResult AddServiceToReservation(Guid reservationId, string serviceName, string alias, AttributeNameValue[] attributes)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var service = new StandInServiceInstance
                {
                    Model = m_ServiceModels.FirstOrDefault(model => model.Name == serviceName) ?? throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Service '{0}' was not found", serviceName),
                    Alias = string.IsNullOrEmpty(alias) ? serviceName : alias
                };
                if (reservation.Services.Any(other => other.Alias == service.Alias))
                {
                    throw Refuse(TestShellAPIErrorCode.EntityWithTheSameNameAlreadyExists, "Reservation '{0}' has a service '{1}' already", reservation.Name, service.Alias);
                }
                SetServiceAttributes(service, attributes);
                reservation.Services.Add(service);
                return Ok();
            });
        }

        public ApiCommandResult RemoveServicesFromReservation(Guid reservationId, string[] services)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                services.Select(alias => ServiceAliased(reservation, alias)).ToList().ForEach(service => reservation.Services.Remove(service));
                return Ok();
            });
        }

        public ApiCommandResult SetServiceLiveStatus(Guid reservationId, string serviceAlias, string liveStatusName, string additionalInfo)
        {
            return Serve(() =>
            {
                var service = ServiceAliased(ReservationWithId(reservationId), serviceAlias);
                service.LiveStatusName = liveStatusName;
                service.LiveStatusDescription = additionalInfo;
                return Ok();
            });
        }

        public ApiCommandResult SetReservationServicePosition(string reservationId, string serviceAlias, double x, double y)
        {
            return Serve(() =>
            {
                ServiceAliased(ReservationWithId(reservationId), serviceAlias).Position = new[] { x, y };
                return Ok();
            });
        }

        public ApiCommandResult SetServiceAttributesValues(string reservationId, string serviceAlias, AttributeNameValue[] attributeRequests)
        {
            return Serve(() =>
            {
                SetServiceAttributes(ServiceAliased(ReservationWithId(reservationId), serviceAlias), attributeRequests);
                return Ok();
            });
        }

        /// <summary>
        /// Reserves the app under its name, made unique in the reservation with a number (app_1, app_2...).
        /// </summary>
        public ApiCommandResult AddAppToReservation(string reservationId, string appName, double? positionX, double? positionY)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var app = new StandInApp
                {
                    Name = UniqueName(appName, reservation.Apps.Select(other => other.Name)),
                    Template = appName,
                    Position = positionX.HasValue && positionY.HasValue ? new[] { positionX.Value, positionY.Value } : null
                };
                reservation.Apps.Add(app);
                return Ok(new AddAppToReservationResponseInfo { ReservedAppName = app.Name });
            });
        }

        public ApiCommandResult RemoveAppFromReservation(string reservationId, string appName)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                reservation.Apps.Remove(AppNamed(reservation, appName));
                return Ok();
            });
        }

        public ApiCommandResult GetAppsDetailsInReservation(string reservationId, string[] appNames)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                return Ok(AppsDetails(reservation, appNames.Select(name => AppNamed(reservation, name))));
            });
        }

        partial void ReserveTopologyAtCreation(StandInReservation reservation, string topologyFullPath, ref bool reserved)
        {
            var topology = m_Topologies.FirstOrDefault(candidate => candidate.FullPath == topologyFullPath);
            if (topology != null)
            {
                Reserve(reservation, topology);
                reserved = true;
            }
        }

        partial void FillReservationShortInfo(StandInReservation reservation, ReservationShortInfo info)
        {
            info.Topologies = reservation.Topologies.Select(topology => topology.FullPath).ToArray();
        }

        /// <summary>
        /// Topologies are listed by full path; their resources and attributes name them by
        /// name. A resource's availability is that of its row in the reservation's resources.
        /// </summary>
        partial void FillReservationDescription(StandInReservation reservation, ReservationDescriptionInfo description)
        {
            var entries = reservation.Resources.Where(entry => entry.Topology != null).ToList();
            description.TopologiesInfo = reservation.Topologies.Select(ShortInfo).ToArray();
            description.TopologiesInstructionsInfo = reservation.Topologies
                .Select(topology => new TopologyInstructionsInfo { TopologyName = topology.FullPath, Instructions = string.Empty }).ToArray();
            description.TopologiesReservedResources = entries.Select(entry => new TopologyReservedResourceInfo
            {
                TopologyName = entry.Topology.Name,
                Name = entry.Resource.FullPath,
                Alias = entry.Resource.Name,
                FolderFullPath = entry.Resource.Folder.FullPath,
                FullAddress = entry.Resource.FullAddress,
                Availability = description.Resources.First(row => row.Name == entry.Resource.FullPath).Availability,
                ResourceFamilyName = entry.Resource.Model.Family.Name,
                ResourceModelName = entry.Resource.Model.Name,
                Shared = entry.Shared,
                Locked = entry.Locked,
                Released = entry.Released
            }).ToArray();
            description.TopologiesResourcesAttributeInfo = entries.SelectMany(entry => entry.Resource.Attributes.Select(attribute => new TopologiesResourcesAttributesInfo
            {
                TopologyName = entry.Topology.Name,
                Name = entry.Resource.FullPath,
                Alias = entry.Resource.Name,
                AttributeName = attribute.Key,
                AttributeValue = new[] { attribute.Value },
                Usage = AttributeUsage.Set
            })).ToArray();
            description.Services = reservation.Services.Select(Instance).ToArray();
            description.Apps = reservation.Apps.Select(app => new ReservationAppResource { Name = app.Name, LogicalResource = Logical(app) }).ToArray();
        }

        /// <summary>
        /// Reserves the topology in the reservation, after taking out what it brought there before:
        /// its resources as AddResourcesToReservation would (shared as in the topology), copies of
        /// its routes and connectors with their Topology set to its name, copies of its services and
        /// apps (aliases and names made unique), and its inputs that the reservation lacks. Answers
        /// the conflicts of its resources.
        /// </summary>
        private ResourceConflictInfo[] Reserve(StandInReservation reservation, StandInTopology topology)
        {
            reservation.Topologies.Remove(topology);
            reservation.Resources.RemoveAll(entry => entry.Topology == topology);
            reservation.Routes.RemoveAll(route => route.Topology == topology.Name);
            reservation.Connectors.RemoveAll(connector => connector.Topology == topology.Name);
            reservation.Services.RemoveAll(service => service.Topology == topology);
            reservation.Apps.RemoveAll(app => app.Topology == topology);

            reservation.Topologies.Add(topology);
            var resources = topology.Resources.Select(kept =>
            {
                var entry = reservation.EntryOf(kept.Resource);
                if (entry == null)
                {
                    entry = new StandInReservedResource { Resource = kept.Resource, Shared = kept.Shared };
                    reservation.Resources.Add(entry);
                }
                entry.Topology = entry.Topology ?? topology;
                entry.Released = false;
                return entry.Resource;
            }).ToList();
            foreach (var route in topology.Routes.Select(route => route.Copy()))
            {
                route.Topology = topology.Name;
                reservation.Routes.Add(route);
            }
            foreach (var connector in topology.Connectors.Select(connector => connector.Copy()))
            {
                connector.Topology = topology.Name;
                reservation.Connectors.Add(connector);
            }
            foreach (var service in topology.Services.Select(service => service.Copy(topology)))
            {
                service.Alias = UniqueName(service.Alias, reservation.Services.Select(other => other.Alias));
                reservation.Services.Add(service);
            }
            foreach (var app in topology.Apps.Select(app => app.Copy(topology)))
            {
                app.Name = UniqueName(app.Name, reservation.Apps.Select(other => other.Name));
                reservation.Apps.Add(app);
            }
            KeepInputs(reservation.GlobalInputs, topology.GlobalInputs, false);
            KeepInputs(reservation.RequirementsInputs, topology.RequirementsInputs, false);
            KeepInputs(reservation.AdditionalInfoInputs, topology.AdditionalInfoInputs, false);

            Recheck(reservation);
            reservation.Conflicts.ForEach(conflict => conflict.Topology = reservation.EntryOf(conflict.Resource).Topology?.Name ?? string.Empty);
            return ConflictInfos(reservation.Conflicts.Where(conflict => resources.Contains(conflict.Resource)));
        }

        /// <summary>
        /// Adds copies of the inputs the list lacks (by resource and name); with overwrite, also sets
        /// the values of those it has.
        /// </summary>
        private static void KeepInputs(List<StandInInput> kept, IEnumerable<StandInInput> inputs, bool overwrite)
        {
            foreach (var input in inputs)
            {
                var same = kept.FirstOrDefault(candidate => candidate.ResourceName == input.ResourceName && candidate.Name == input.Name);
                if (same == null)
                {
                    kept.Add(input.Copy());
                }
                else if (overwrite)
                {
                    same.Value = input.Value;
                }
            }
        }

        private StandInTopology ReservedTopology(StandInReservation reservation, string topologyFullPath)
        {
            return reservation.Topologies.FirstOrDefault(topology => topology.FullPath == topologyFullPath)
                ?? throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Topology '{0}' is not in reservation '{1}'", topologyFullPath, reservation.Name);
        }

        private static StandInServiceInstance ServiceAliased(StandInReservation reservation, string alias)
        {
            return reservation.Services.FirstOrDefault(service => service.Alias == alias)
                ?? throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Reservation '{0}' has no service '{1}'", reservation.Name, alias);
        }

        private static StandInApp AppNamed(StandInReservation reservation, string name)
        {
            return reservation.Apps.FirstOrDefault(app => app.Name == name)
                ?? throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Reservation '{0}' has no app '{1}'", reservation.Name, name);
        }

        /// <summary>
        /// Sets the values, and adds the names the service's model does not have yet to its attributes.
        /// </summary>
        private static void SetServiceAttributes(StandInServiceInstance service, AttributeNameValue[] attributes)
        {
            foreach (var attribute in attributes ?? new AttributeNameValue[0])
            {
                service.Attributes[attribute.Name] = attribute.Value ?? string.Empty;
                if (!service.Model.Attributes.Contains(attribute.Name))
                {
                    service.Model.Attributes.Add(attribute.Name);
                }
            }
        }

        /// <summary>
        /// The name, or the first of name_1, name_2... that is not taken.
        /// </summary>
        private static string UniqueName(string name, IEnumerable<string> taken)
        {
            var names = new HashSet<string>(taken);
            var unique = name;
            for (var number = 1; names.Contains(unique); number++)
            {
                unique = name + "_" + number;
            }
            return unique;
        }

        private ApiCommandResult SetConnectivity(Guid reservationId, string state)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                reservation.ConnectivityState = state;
                return Ok(new CommandExecutionCompletedResultInfo { Output = string.Format("The connectivity of reservation '{0}' is {1}", reservation.Name, state) });
            });
        }

        private static ReservationAppsDetailsInfo AppsDetails(StandInReservation reservation, IEnumerable<StandInApp> apps)
        {
            return new ReservationAppsDetailsInfo
            {
                Apps = apps.Select(app => new ReservationAppResource { Name = app.Name, LogicalResource = Logical(app) }).ToArray(),
                EditRequests = reservation.AppEditRequests.ToArray()
            };
        }

        /// <summary>
        /// The stand-in knows no app families: the model is the app asked for.
        /// </summary>
        private static LogicalResourceInfo Logical(StandInApp app)
        {
            return new LogicalResourceInfo { Family = string.Empty, Model = app.Template };
        }

        private static ServiceInstance Instance(StandInServiceInstance service)
        {
            return new ServiceInstance
            {
                ServiceName = service.Model.Name,
                Alias = service.Alias,
                Attributes = service.Attributes.Select(attribute => new AttributeValueInfo { Name = attribute.Key, Value = attribute.Value }).ToArray()
            };
        }

        private static TopologyShortInfo ShortInfo(StandInTopology topology)
        {
            return new TopologyShortInfo { Name = topology.FullPath, Alias = topology.Name, Type = TopologysType.Regular, State = TopologysState.Ready };
        }

        private static ResourceDiagramLayoutInfo Layout(string name, double[] position)
        {
            return new ResourceDiagramLayoutInfo { ResourceName = name, X = position[0], Y = position[1] };
        }

        private static ReservationDiagramLayoutResponseInfo Layout(IEnumerable<ResourceDiagramLayoutInfo> layouts)
        {
            return new ReservationDiagramLayoutResponseInfo { ResourceDiagramLayouts = layouts.ToArray() };
        }

        private TopologyInfo TopologyDetails(StandInTopology topology)
        {
            return new TopologyInfo
            {
                Name = topology.FullPath,
                Alias = topology.Name,
                Owner = topology.Owner.Name,
                Instructions = string.Empty,
                Driver = topology.Driver,
                Type = TopologysType.Regular.ToString(),
                State = TopologysState.Ready.ToString(),
                ParentTopology = topology.Parent == null ? null : ShortInfo(topology.Parent),
                Resources = topology.Resources.Select(entry => entry.Resource).Select(resource => new TopologyResourceInfo
                {
                    Name = resource.FullPath,
                    Address = resource.Address,
                    FullAddress = resource.FullAddress,
                    RootAddress = resource.Root.Address,
                    ResourceFamilyName = resource.Model.Family.Name,
                    ResourceModelName = resource.Model.Name,
                    FolderFullPath = resource.Folder.FullPath,
                    Alias = resource.Name,
                    LockInfo = LockOf(resource),
                    Locked = LockOf(resource) != null,
                    Excluded = resource.Excluded,
                    ResourceAttributes = resource.Attributes
                        .Select(attribute => new TopologyResourceInfoResourceAttribute { Name = attribute.Key, Value = attribute.Value, Type = AttributeType.String }).ToArray()
                }).ToArray(),
                AbstractResources = new TopologyAbstractResourceInfo[0],
                Routes = topology.Routes.Select(route => route.Info()).ToArray(),
                GlobalInputs = topology.GlobalInputs
                    .Select(input => new TopologyGlobalInputsInfo { ParamName = input.Name, DefaultValue = input.Value, Description = string.Empty, PossibleValues = input.PossibleValues }).ToArray(),
                RequirementsInputs = topology.RequirementsInputs.Select(input => new TopologyRequirementsInputsInfo
                {
                    ResourceName = input.ResourceName, ParamName = input.Name, DefaultValue = input.Value, Description = string.Empty,
                    LinkedToGlobal = input.LinkedToGlobal, PossibleValues = input.PossibleValues, InputType = input.Type
                }).ToArray(),
                AdditionalInfoInputs = topology.AdditionalInfoInputs.Select(input => new TopologyAdditionalInfoInputsInfo
                {
                    ResourceName = input.ResourceName, ParamName = input.Name, DefaultValue = input.Value, Description = string.Empty,
                    LinkedToGlobal = input.LinkedToGlobal, PossibleValues = input.PossibleValues
                }).ToArray(),
                Connectors = topology.Connectors.Select(connector => connector.Info()).ToArray(),
                Services = topology.Services.Select(Instance).ToArray(),
                Apps = topology.Apps.Select(app => new TopologyAppResourceInfo { Name = app.Name, LogicalResource = Logical(app) }).ToArray()
            };
        }
    }
}
