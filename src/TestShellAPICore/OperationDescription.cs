/*
 * Gathers one-sentence descriptions of server operations as string constants, and most member
 * names match the operation their text describes, such as Logon, CreateReservation or
 * ExecuteCommand. No member computes anything; the strings are fixed at compile time and consumers
 * read them by name. Some texts refer to other operations or to parameter names as plain words
 * that the compiler never checks. Six carry a leading "[Deprecated]" marker, and most of those
 * have a counterpart that describes the same action without it. Because the values are const, an
 * edited text reaches callers in other assemblies only after they are rebuilt.
 */
using System;
using System.Linq;

namespace TestShellAPICore
{
    /// <summary>
    /// Only public const string members are declared, so an instance carries no data and every
    /// value is reached through the type name.
    /// </summary>
    public class OperationDescription
    {

        // Groups
        public const string GetGroupsDetails = "Retrieves all groups, including members and associated domains for each group.";

        /// <summary>
        /// The text fixes the order of the action: the topology and its resources are re-evaluated
        /// first, then the topology is removed and added back to the same reservation.
        /// </summary>
        public const string ReloadTopology = "Removes and adds the specified topology back to the reservation, after re-evaluating it and all its resources.";

        public const string UpdateResourceDescription = "Modifies the description for a specified resource.";

        public const string UpdateReservationDescription = "Modifies the description for a specified reservation.";

        public const string SetRouteAttributesViaAlias = "Sets attributes and associated values for a route specified via its alias.";

        public const string SetConnectorAttributes = "Sets attributes and associated values for a connector specified via its source & target path.";

        public const string SetConnectorAttributesViaAlias = "Sets attributes and associated values for a connector specified via its alias.";

        public const string RemoveGroupsFromDomain = "Remove groups from a domain.";

        public const string AddTestShellDomainToGroup = "Adds the specified domain to one or more groups.";

        // Domains
        public const string GetGroupDomains = "Retrieves all domains associated with a group.";

        /// <summary>
        /// Describes leaving the folder path blank as the way to save the new topology directly
        /// under the root, rather than treating a blank path as an error.
        /// </summary>
        public const string SaveReservationAsTopology = "Creates a topology from an existing reservation. Leave the folder path blank to save the topology directly under the root.";

        /// <summary>
        /// Names two parameters, resourceFullName and resourceModel, in camel case and describes
        /// leaving both blank as selecting all resources; renaming those parameters elsewhere would
        /// leave this wording out of step.
        /// </summary>
        public const string GenerateUtilizationReport = "Generates a utilization report for the specified resources. To generate a report for all resources, leave the resourceFullName and resourceModel parameters blank.";

        public const string AddGroupsToDomain = "Add groups to a domain.";

        public const string AddResourcesToDomain = "Add resources to a domain.";

        public const string CopyDomainsResources = "Copy resources from a list of source domains to a target domain.";

        public const string AddTopologiesToDomain = "Adds a list of one or more topologies to a domain.";

        public const string UpdateDomainTopologiesFolder = "Update the domain’s topologies folder.";

        public const string UpdateTopologyOwner = "Update the topology owner.";

        public const string GetDomainDetails = "Retrieves a domain's details including groups, topologies and resources associated with the specified domain.";

        public const string RemoveTopologiesFromDomain = "Removes a list of one or more topologies from a domain.";

        public const string RemoveResourcesFromDomain = "Remove resources from a domain.";

        public const string DeleteDomain = "Deletes a domain.";

        public const string AddNewDomain = "Adds a new domain.";

        public const string ExportFamiliesAndModels = "Exports the resource families, models, attributes and structure configuration.";

        public const string GetAllUserDetails = "Retrieves all users and their settings.";

        public const string GetUserDetails = "Retrieves the specified user's configuration settings and associated domains.";

        public const string DeleteGroup = "Deletes the specified group.";


        public const string DeleteUser = "Deletes the specified user.";

        /// <summary>
        /// "Replaces existing user's groups" marks this as a full replacement of the group list.
        /// AddUsersToGroup and RemoveUsersFromGroup describe incremental changes to one group
        /// instead.
        /// </summary>
        public const string UpdateUserGroups = "Update an existing user's groups (replaces existing user's groups).";

        public const string UpdateGroup = "Modifies the group name and description.";


        public const string UpdateUser = "Configures a user’s email and activity settings.";

        /// <summary>
        /// The two limits are named in the text as MaxConcurrentReservations and
        /// MaxReservationDuration; those spellings are plain words and are not tied to any member
        /// by the compiler.
        /// </summary>
        public const string UpdateUsersLimitations = "Updates MaxConcurrentReservations and MaxReservationDuration.";



        public const string AddAppToReservation = "Adds an application to the reservation.";

        public const string EditAppsInReservation = "Edits applications in the reservation.";

        public const string RemoveAppFromReservation = "Removes an application from the reservation.";

        public const string GetAppsDetailsInReservation = "Retrieves the specified apps details from the reservation.";

        public const string RemoveUsersFromGroup = "Removes a list of one or more users from the specified group.";

        public const string AddUsersToGroup = "Adds a list of one or more users to the specified group.";

        public const string AddNewGroup = "Adds a new users group.";

        /// <summary>
        /// Points readers to AddUsersToGroup for domain access. That reference is plain text, so
        /// renaming the AddUsersToGroup constant or its operation does not update this sentence.
        /// </summary>
        public const string AddNewUser = "Configures user login details and permissions. Use AddUsersToGroup to specify the user’s domain access.";

        /// <summary>
        /// Describes two defaults: with no user, the current user is logged in, and with no domain,
        /// the global domain is used. SecureLogon below takes a token and keeps only the domain
        /// default, while LogonDefault relies on the current user definitions.
        /// </summary>
        public const string Logon = "Logs in a user. If no user is specified, this method logs in the current user. If no domain is specified, this method logs the user in to the global (default) domain.";

        public const string SecureLogon = "Logs in a user using a token. If no domain is specified, this method logs the user in to the global (default) domain.";

        public const string LogonDefault = "Logs in a user, with current user definitions.";

        public const string Logoff = "Logs out the current user.";

        public const string GetResourceDetails = "Retrieves resource descriptions for the specified resource, and a matrix of all its associated attributes and attribute values.";

        public const string GetResourceLiveStatus = "Gets the live status of the resource.";

        public const string Test = "Test.";

        public const string SetResourceLiveStatus = "Sets the live status of the resource.";

        public const string SetReservationLiveStatus = "Sets the live status of the reservation.";

        public const string GetReservationsLiveStatus = "Get the live status of the reservations.";

        public const string GetAttributeValue = "Retrieves the value of the specified attribute";

        public const string GetActiveTopologyNames = "Retrieves all active reserved topologies for the current (logged in) user.";

        public const string GetTopologyCategories = "Retrieves all Topology Categories.";

        public const string GetCategoriesOfTopology = "Retrieves all categories of a given topology.";

        public const string GetTopologiesByCategory = "Retrieves full topology path for each topology that contains the given category name (and sub category if entered).";

        public const string SetTopologyCategory = "Sets a category to given topology.";

        public const string RemoveTopologyCategory = "Removes a category from given topology.";

        /// <summary>
        /// Describes releasing resources before a reservation ends. ReleaseTopologyResources below
        /// adds that a reservation does not end until every used resource is released, so the two
        /// texts describe steps of one lifecycle.
        /// </summary>
        public const string ReleaseResourcesFromReservation = "Releases occupied testing resources that would not otherwise be available until the end of the current reservation.";

        public const string ReleaseTopologyResources = "Releases resources used in a topology. A reservation will not end until all used resources are released.";


        public const string SetAttributeValue = "Sets the value of the specified attribute.";

        public const string SetAttributesValues = "Sets new attribute values for the specified resources.";

        public const string GetResourceList = "Retrieves resources and resource values for the specified folder path.";

        public const string MapPorts = "Maps a pair of ports on a physical (L1) switch.";

        public const string UnMapPorts = "Removes existing mapping between a pair of physical (L1) switch ports.";

        public const string LockResource = "Locks a specified resource.";

        public const string UnlockResource = "Unlocks the specified resource.";

        public const string ActivateTopology = "Activates a specified topology.";

        public const string GetTopologyDetails = "Retrieves all resources and attributes associated with the specified topology.";

        /// <summary>
        /// Describes three steps in order: finding a route between the endpoints, locking its
        /// resources and creating mappings, limited to resources reserved to the logged-in user.
        /// </summary>
        public const string SetRoutes = "Connects a list of endpoints by finding a route between them, locking the resources in the route and creating mappings. Will only connect endpoints using resources reserved to the logged-in user .";

        /// <summary>
        /// States what disconnecting leaves in place: resources are unlocked and mappings removed,
        /// but the route resources stay in the reservation. ConnectRoutes further down describes
        /// the inverse and requires the routes to exist already.
        /// </summary>
        public const string DisconnectRoutesInReservation = "Disconnects requested routes. It unlocks the resources (if locked), and removes route mappings, but does not remove the route resources from the reservation.";

        public const string GetFolderContent = "Retrieves content for the specified path.";

        /// <summary>
        /// Locking of resource according to attribute value
        /// </summary>
        public const string LockResourceByAttribute = "Lock resource from a given family and path, by one attribute value or more, The procedure will lock the interface on the path that contain an attribute with the following name and value.";

        /// <summary>
        /// Three optional filters are described: user, computer and folder. With none given, the
        /// text promises locked resources across all users, machines and folders.
        /// </summary>
        public const string GetLockedResources = "Retrieves locked resources for a specific user, a specific computer, or a specific folder. If none of these are specified, this method retrieves the list of locked resources for all users, on all machines, in all folders.";

        public const string CreateResource = "Adds a new resource.";

        public const string CreateResources = "Adds multiple new resources.";

        public const string UpdatePhysicalConnection = "Define a physical connection (cable link) between two resources.";

        public const string UpdatePhysicalConnections = "Define physical connections (cable links) between resources.";

        public const string DeleteTopology = "Deletes the specified topology.";

        public const string DeleteResource = "Deletes the specified resource.";

        public const string DeleteResources = "Deletes the specified resources.";

        public const string LockResources = "Locks multiple resources.";

        public const string CreateFolder = "Adds a new folder to the specified path.";

        public const string DeleteFolder = "Deletes the specified folder.";

        public const string UnlockResources = "Unlocks multiple resources.";

        public const string GetResourceMappings = "Retrieves mappings for a list of one or more resources.";

        public const string CreateRouteInReservation = "Creates a route between the specified source and target resources.";

        public const string CreateRoutes = "Create routes between the listed source and target resources. Routes will be created for each pair of source and target resources.";

        /// <summary>
        /// Separates adding from connecting. Routes are added for all source and target pairs, with
        /// extra connectivity ports when needed, and the text sends callers to
        /// ConnectRoutesInReservation for the connect step; that name is plain text, and the
        /// connect action in this class is described under ConnectRoutes.
        /// </summary>
        public const string AddRoutesToReservation = "Adds (but does not connect) routes between all pairs of source and target endpoints, adding additional connectivity ports when required. Use ConnectRoutesInReservation to connect the routes.";

        /// <summary>
        /// Describes the operation as leaving the reservation untouched: routes are calculated and
        /// their details returned, with nothing saved, connected or modified.
        /// </summary>
        public const string GetRoutesSolution = "Calculates possible routes between the supplied endpoints and returns their details, without saving, connecting or modifying the reservation in any way";

        public const string SetConnectorsInReservation = "Adds connectors between source and target or update existing ones.";

        public const string UpdateConnectorAliasInReservation = "Update connector alias in reservation.";

        public const string SetRouteAttributes = "Sets attributes and associated values for a specified route.";

        public const string GetRouteSegments = "Retrieves all the ports on the route from the selected endpoint to the target endpoint.";

        public const string IncludeResource = "Includes a specified resource.";

        public const string IncludeResources = "Includes the specified resources.";

        public const string ExcludeResources = "Excludes the specified resources.";

        public const string ExcludeResource = "Excludes a specified resource.";

        public const string UpdateConnectionWeight = "Sets a weight score on a physical connection between two resources. Weights are used to optimized route resolution in physical switch scenarios.";

        /// <summary>
        /// Differs from CreateReservation below only in that the text says the reservation starts
        /// immediately.
        /// </summary>
        public const string CreateImmediateReservation = "Defines a reservation to be started immediately.";

        public const string CreateReservation = "Defines a new reservation.";

        /// <summary>
        /// Adding and removing are described asymmetrically. Adding reserves resources to be
        /// locked, while RemoveResourcesFromReservation both unlocks the resources and removes
        /// them.
        /// </summary>
        public const string AddResourcesToReservation = "Reserves resources to be locked.";

        public const string RemoveResourcesFromReservation = "Unlocks and removes resources from a reservation.";

        public const string AddTopologyToReservation = "Reserves the specified topology.";

        /// <summary>
        /// EndReservation, TerminateReservation and DeleteReservation describe three distinct
        /// exits: ending with an optional unlock and release, terminating only while the
        /// reservation is in teardown, and deleting with an optional release of resources.
        /// </summary>
        public const string EndReservation = "Ends the specified reservation and optionally, unlocks and releases all reservation resources.";

        public const string TerminateReservation = "Terminates the specified reservation if the reservation is in a state of teardown.";

        public const string DeleteReservation = "Deletes the specified reservation and optionally, releases all reservation resources.";

        /// <summary>
        /// The owner is optional; without it the text promises all current reservations, but in
        /// both cases only within the current domain.
        /// </summary>
        public const string GetCurrentReservations = "Retrieves current reservations for the specified owner in the current domain. If an owner is not provided, this method retrieves all current reservations in current domain.";

        public const string GetReservationDescription = "Retrieves all details and parameters for a specified reservation, including its resources, routes and route segments, topologies, and reservation conflicts.";

        public const string GetReservationInputs = "Retrieves all topology inputs for a specified reservation.";

        public const string UpdateReservationGlobalInputs = "Updates the unlinked global inputs in a specified reservation.";        


        public const string GetScheduledReservations = "Retrieves all reservations scheduled between the specified start and end times.";

        public const string RecheckConflicts = "Updates the list of available resources for a reservation.";

        public const string UpdateResourceAddress = "Modifies the address for a specified resource.";

        public const string RenameResource = "Renames the specified resource.";

        /// <summary>
        /// The "[Deprecated]" prefix is part of the value itself, so any text shown from this
        /// constant carries the marker. ExecuteCommand below describes the same action for a target
        /// rather than a driver.
        /// </summary>
        public const string ExecuteResourceCommand = "[Deprecated] Executes a command for the specified driver.";

        public const string EnqueueResourceCommand = "[Deprecated] Enqueues a command to be executed for the specified driver.";

        public const string ExecuteCommand = "Executes a command for the specified target.";

        public const string EnqueueCommand = "Enqueues a command to be executed for the specified target.";

        /// <summary>
        /// Lists the reset in order: the running command is cancelled, queued executions are
        /// removed, then the driver returns to its initial state.
        /// </summary>
        public const string ResetResourceDriver = "Cancel the currently executing command, remove all pending command executions and reset the driver to its initial state.";

        public const string UpdateResourceDriver = "Updates the driver for a specified resource.";

        /// <summary>
        /// Describes an empty driver value as removing the service model's driver rather than
        /// setting a new one.
        /// </summary>
        public const string SetServiceDriver = "Sets the driver for a specified service model, if empty, removes its driver.";

        public const string GetServerDateAndTime = "Retrieves the server’s UTC date and time.";

        public const string PowerOnResource = "Powers on resource power ports.";

        public const string ExecuteResourceConnectedCommand = "Executes a command via one of the resources connected to the target resource.";

        public const string PowerOffResource = "Powers off specified power ports.";

        public const string PowerCycleResource = "Cycles the power options for resource power ports.";

        public const string GetResourceCommands = "Retrieves driver commands and parameters for a specified resource.";

        public const string GetServiceCommands = "Retrieves driver commands and parameters for a specified service.";


        /// <summary>
        /// Has the same wording as GetEnvironmentCommands apart from the "[Deprecated]" prefix, so
        /// the two operations read as the same action on a reservation.
        /// </summary>
        public const string GetTopologyCommands = "[Deprecated] Retrieves driver commands and parameters for a specified reservation.";

        public const string GetEnvironmentCommands = "Retrieves driver commands and parameters for a specified reservation.";

        public const string ExecuteTopologyCommand = "[Deprecated] Executes a command for the specified reservation.";

        public const string ExecuteEnvironmentCommand = "Executes a command for the specified reservation.";

        public const string EnqueueTopologyCommand = "[Deprecated] Enqueues a command to be executed for the specified reservation.";

        public const string FindResources = "Retrieves resources that match all the specified search parameters, and all current reservations associated with the search results.";

        public const string FindResourcesInTimeRange = "Retrieves resources that match all the specified search parameters, and all reservations in the specified time range associated with the search results.";

        public const string SetReservationResourcePosition = "Sets the location of a specified resource in the reservation diagram.";

        public const string GetReservationResourcesPositions = "Retrieves the x/y coordinates for all resources in the reservation's diagram.";

        public const string GetReservationServicesPositions = "Retrieves the x/y coordinates for all services in the reservation's diagram.";


        public const string ExtendReservation = "Extends the duration of the specified reservation.";

        /// <summary>
        /// The text documents a sentinel: a reservation running overtime reports -1 minutes, so a
        /// reader must take -1 as overtime rather than as a remaining count.
        /// </summary>
        public const string GetReservationRemainingTime = "Retrieves the number of minutes remaining until the end of a specified reservation. If the reservation is running overtime, the remaining time will be reported as -1 minutes.";

        public const string LogoutTNSession = "Logs the user out from a console port TN session.";

        public const string ClearAndResetConsole = "Clears and resets specified resource console ports.";

        public const string SetConsoleForXModem = "Sets one or more consoles for Xmodem.";

        public const string SetBaudRate = "Sets the baud rate for one or more console ports.";

        public const string SyncResourceFromDevice = "Synchronizes the specified resource with current device settings and mappings.";

        public const string SyncResourceToDevice = "Updates device settings and mappings from the specified resource.";

        public const string AutoLoad = "AutoLoad the specified resource with current device settings and mappings.";

        public const string SetResourceSharedState = "Sets the resource sharing state.";

        public const string UpdateUserPassword = "Changes a user’s password.";

        /// <summary>
        /// Requires the routes to exist in the reservation before connecting. This pairs with
        /// AddRoutesToReservation, whose text describes adding routes without connecting them.
        /// </summary>
        public const string ConnectRoutes = "Connects requested routes. It locks the resources and adds route mappings. The routes must already exist in the reservation.";

        public const string ArchiveDomain = "Archives a specified domain and deletes any scheduled or recurring reservations.";

        /// <summary>
        /// Describes restoring a domain's resources, topologies and groups, but not its deleted
        /// reservations. ArchiveDomain above says archiving deletes scheduled and recurring
        /// reservations, so those stay gone after archiving and restoring.
        /// </summary>
        public const string UnarchiveDomain = "Restores an archived domain, including its associated resources, topologies and groups. New reservations can be initiated however, deleted reservations will not be restored.";

        public const string GetResourceAvailability = "Get resource availability for the resources.";

        public const string GetResourceAvailabilityInTimeRange = "Get resource availability for the resources in the specified time range.";

        /// <summary>
        /// Limits removal to endpoints using resources reserved to the logged-in user, the same
        /// limit SetRoutes states for connecting.
        /// </summary>
        public const string RemoveRoutesFromReservation = "Disconnects a list of endpoints and removes the mapped route between them. Will only disconnect endpoints using resources reserved to the logged-in user .";

        public const string RemoveConnectorsFromReservation = "Removes the connectors between given end points.";

        public const string SetGroupDomainPermission = "Sets the group permission within the domain.";

        public const string UpdateRouteAliasesInReservation = "Update route aliases in Reservation";

        public const string AddPermittedUsersToReservation = "Add users to the reservation's permitted users list.";

        public const string RemovePermittedUsersFromReservation = "Remove users from the reservation's permitted users list.";

		public const string UpdateTopologyDriver = "Updates the driver for a specified topology.";

        public const string GetAbstractTemplateList = "Retrieves abstract templates";

        /// <summary>
        /// With no filters, the text describes returning every service rather than none.
        /// </summary>
        public const string GetServices = "Returns the list of services matching the search filters, or all the services in case no filters were specified.";

        public const string AddServicesToReservation = "Add service resources to existing reservation.";
        public const string AddServiceToReservation = "Add service resource to existing reservation.";

        public const string RemoveServicesFromReservation = "Remove service resources from existing reservation.";

        public const string SetServiceLiveStatus = "Sets the live status of the service.";

        public const string SetReservationServicePosition = "Sets the location of a specified service in the reservation diagram.";

        public const string SetServiceAttributesValues = "Sets attributes and associated values for a service specified via its alias and reservation id.";

        public const string ExecuteServiceCommand = "[Deprecated] Executes a command for the specified service driver.";

        /// <summary>
        /// ExecuteServiceCommand above carries the deprecated marker, while this text describes
        /// running a service driver command under an app.
        /// </summary>
        public const string ExecuteAppCommand = "Executes a command for the specified service driver under an app.";

        public const string GetResourceConnectedCommands = "Gets commands which are added to the resource from connected resources such as power or virtualization.";

        public const string WriteMessageToReservationOutput = "Allows sending output to the command output window in a reservation.";

        /// <summary>
        /// Cross-references GetServerTimeZones and says the zone id comes from the first column of
        /// its list, as TimeZones below repeats. The chosen zone then governs date and time values
        /// in the other methods.
        /// </summary>
        public const string TimeZone = "Set the time zone that is used on the current machine. Any date/time info that is used in the following methods will use this time zone. To get the list of supported time zones, use the first column values from GetServerTimeZones method.";

        public const string TimeZones = "Gets a list of time zones that the server supports. You can use the first column of one of these values with the SetServerConnectionTimeZone. use the first column as the Id";

        public const string DeleteResourceTemplate = "Deletes a specific resource template.";

        public const string UpdateDriver = "Uploads a new version of an existing driver";

        public const string UpdateScript = "Uploads a new version of an existing script";

        public const string PrepareSandboxConnectivity = "Prepare the connectivity on the reservation cloud provider";

        /// <summary>
        /// Describes cleanup as undoing what PrepareSandboxConnectivity created, so the two texts
        /// form a prepare-then-clean-up pair on the cloud provider.
        /// </summary>
        public const string CleanupSandboxConnectivity = "Cleanup the connectivity that was created on the cloud provider unsing the PrepareSandboxConnectivity command";
    }
}
