/*
 * Holds a catalog of fixed English help texts, one public string constant for each parameter or
 * returned value of a shell API, with nothing computed at run time. Two kinds of constant sit side
 * by side. Most are full descriptions. The others are short suffixes whose names end in Example;
 * each starts with a space so it can be appended after a description that ends a sentence. Many
 * texts also use a matrix notation for multi-row values: rows are split by semicolons, and quoted
 * values are split by commas, all inside braces and brackets.
 */
namespace TestShellAPICore
{
	/// <summary>
	/// Has only const string members and no instance state, so members are read through the type
	/// name. Being constants, they can appear wherever C# needs a constant expression, such as
	/// attribute arguments. Their values are copied into each consuming assembly when it compiles,
	/// so an edited text only shows up in another assembly after that assembly is rebuilt.
	/// </summary>
	public class ParameterDescription
	{
		/// <summary>
		/// Texts that start with Specify describe a value the caller supplies. Texts that start
		/// with The, All or a noun describe something handed back. Names do not always tell which
		/// kind a constant is (Users, for one, is worded as a retrieval), so read the text before
		/// reusing a constant for another parameter.
		/// </summary>
		public const string DriverFilePath = "Specify the path to the driver file";
		public const string ScriptFilePath = "Specify the path to the script file";
		public const string ResourceRenameFullPath = "Specify a new resource name.";
		/// <summary>
		/// Has exactly the same text as Route further down. The two are separate literals, so
		/// changing one leaves the other as it is.
		/// </summary>
		public const string AddRoutes = "Routes and route values associated with the activated topologies.";
		public const string SegmentsDisconnected = "The segments details of the disconnected routes.";
		public const string RouteDisconnected = "The routes that were disconnected.";
		public const string TopologyRoutes = "Routes and route endpoints associated with the specified topology.";
		public const string TopologyConnectors = "Visual connectors associated with the specified topology.";
		public const string ReservationConnectors = "Visual connectors associated with the specified reservation.";
		public const string ConnectorAttributes = "Attribute name and attribute value for the specified connector.";
		/// <summary>
		/// The example is typed out in full here and again as ReservationConnectorsMatrixExample on
		/// the next line, so the two must be edited together to stay alike. Each row holds four
		/// quoted values: source, target, direction and alias. The row closes with a semicolon
		/// before the bracket.
		/// </summary>
		public const string ReservationConnectorsMatrix = "List of connectors to set in the reservation. For example: {['SourceResourceFullPath', 'TargetResourceFullPath', 'Direction', 'Alias';]}.";
		/// <summary>
		/// Opens with a space so it can follow a sentence. Appending it to "List of connectors to
		/// set in the reservation." gives, character for character, the text of
		/// ReservationConnectorsMatrix.
		/// </summary>
		public const string ReservationConnectorsMatrixExample = " For example: {['SourceResourceFullPath', 'TargetResourceFullPath', 'Direction', 'Alias';]}.";
		public const string ScheduledReservationsShortInfo = "Scheduled reservations for the provided time range.";
		public const string GetReservationEndTime = "The end time and date for the specified reservation.";
		public const string PowerOnCommandOutput = "The power on results.";
		public const string PowerOffCommandOutput = "The power off results.";
		/// <summary>
		/// Differs from Reservations further down only in its opening, "All" against "Retrieves
		/// all".
		/// </summary>
		public const string ReservationsByAttribute = "All reservations for the resources that match the specified query conditions.";
		public const string ResourcesByAttribute = "All resources that match the specified query conditions.";
		public const string DiagramLayout = "All the resources and their positions in the diagram.";
		public const string ListOfResources = "Specify a list of resources.";
		public const string ResourceDetailsAttributes = "Attributes and attribute values for the specified resource.";
		public const string ResourceMatrix = "Details associated with the specified resource.";
		public const string UserDetails = "User settings for the specified user.";
		public const string ConnectedSegments = "The segments details of the connected routes.";
		public const string ConnectedRoutes = "The routes that were connected.";
		public const string RemovedSegments = "The list of removed segments.";
		public const string RemovedRoutes = "The list of removed routes.";
		public const string RemovedConnectors = "The list of removed connectors.";
		/// <summary>
		/// This constant and IsRoutesShared on the next line give the same sharing rule in singular
		/// and plural form. Pick the one that matches whether the parameter takes one route or
		/// several.
		/// </summary>
		public const string IsRouteShared = "Specify whether this route is shared. Shared routes can be used in more than one reservation.";
		public const string IsRoutesShared = "Specify whether these routes are shared. Shared routes can be used in more than one reservation.";
		public const string Segments = "The segments details for the specified route.";
		/// <summary>
		/// Reads as a description of a whole operation rather than of one value. It states
		/// replacement rather than addition: the listed groups become the user's entire membership.
		/// </summary>
		public const string GroupsNamesUpdate = "Use this method to update a user's group memberships. Activating this method will replace the user’s memberships with the specified list of groups.";
		/// <summary>
		/// In a regular C# literal each doubled backslash yields one backslash, so users see
		/// br1\p1. The example has two rows of two endpoints, and each row closes with a semicolon.
		/// </summary>
		public const string EndpointsToRemove = "The list of removed endpoints. For example: {['br1\\p1','br2\\p1';'multi-router1\\p3','br3\\p5';]}";
		public const string NewUserPassword = "Specify the user’s new login password.";
		public const string IsShared = "Specify whether to allow sharing of the resource.";
		public const string EmailUpdate = "The new email address to update to.";
		public const string UserNameUpdate = "The UserName of the user you want to update.";
		/// <summary>
		/// Each example row has three quoted values in the order the sentence names them: username,
		/// maximum concurrent reservations and maximum duration. Numbers are quoted just like the
		/// names. The final row has no trailing semicolon, as in several other examples here.
		/// </summary>
		public const string UserUpdateLimitationsDescription = "List of Username, MaxConcurrentReservations and MaxReservationDuration of the users you wish to update. For example: {['Username1','1','1';'Username2','12','10']}";
		/// <summary>
		/// Documents a behavior on empty input as well as a format: per the text, an empty folder
		/// path means trying to save under the root.
		/// </summary>
		public const string FolderFullPathToSaveUnder = "Full container folder path where the new topology will be saved. leaving the folder path empty will try saving the topology under the root. For example: FolderName/FolderNameA.";
		/// <summary>
		/// Curly apostrophes such as the one here are non-ASCII characters. The source file's
		/// encoding has to be kept when saving, or they can turn into other characters.
		/// </summary>
		public const string ServerDateTime = "The server’s UTC date and time.";
		public const string ConnectorAlias = "Specify the connector’s alias.";
		public const string RouteAlias = "Specify the route’s alias.";
		public const string RouteAliases = "Specify the routes aliases.";
		public const string ErrorMessage = "Returns any error messages from the resource synchronization.";
		public const string DomainName = "Specify the name of the domain.";
		public const string SourceDomains = "Specify the names of the source domains.";
		public const string TargetDomain = "Specify the name of the target domain.";
		public const string DomainTopologiesFolder = "The topologies folder of the domain.";
		public const string DomainDescription = "Specify the description of the domain.";
		public const string DomainsNames = "All domains associated with the specified group.";
		public const string NewTopologyName = "Specify the new name for the new topology.";
		public const string Groups = "Retrieves all groups in the system, together with the description for each group.";
		/// <summary>
		/// Nearly repeats UserDetails above, but worded as a retrieval rather than as a value.
		/// </summary>
		public const string Users = "Retrieves user settings for the specified user.";
		public const string UserName = "Specify the name of the user.";
		/// <summary>
		/// The allowed choices (Lock or Mapping here, and Resource, User or Machine on the next
		/// line) appear only inside the text. Nothing in this class checks them.
		/// </summary>
		public const string UtilizationReportType = "Specify the report type: Lock or Mapping.";
		public const string GroupBy = "Specify how to group the utilization results: Resource, User, or Machine";
		/// <summary>
		/// Its text speaks of including child resource utilization, so it overlaps
		/// IncludeChildResources on the next line. Choose between them by the text, not by the
		/// name.
		/// </summary>
		public const string ShowDetails = "Specify whether to include child resources utilization.";
		public const string IncludeChildResources = "Specify whether to include child resources.";
		public const string ResourceFullName = "Specify the resource full name. For example: ResourceName/Port.";
		public const string FromDate = "Specify the start time and date.";
		public const string ToDate = "Specify the end time and date.";
		public const string GroupsNames = "Specify an array of one or more groups.";
		public const string ViewOnlyGroupsInDomain = "Specify if the array of group should be added with view only permissions.";
		public const string NewGroupName = "Specify the new group name.";
		public const string UserNames = "Specify an array of one or more users.";
		public const string GroupDescription = "Provide a short description of the group.";
		public const string GroupName = "Specify the name of the group.";
		public const string IsAdmin = "Add the user to the System Administrators group.";
		public const string IsActive = "Grant or deny active access to the application.";
		public const string Email = "Specify the user’s email address.";
		public const string MatrixOfResourcesforTopology = "Resources and resource values associated with the specified topology.";
		public const string ResourceListMatrix = "Resources and resource values for the specified path.";
		public const string ActivateTopologyMatrixOfResources = "List of resources and resource values associated with the activated topology.";
		public const string MatrixOfAttributes = "Attributes and attribute values for resources associated with the specified topology.";
		public const string ResourceAttribtuesMatrix = "Attributes and attribute values associated with the new resource.";
		public const string ResultXml = "Specify the variable for the XML output.";
		/// <summary>
		/// Built from two literals joined with +. C# folds them into one constant at compile time,
		/// so the result is still a const usable anywhere the others are. The three choices are
		/// Source, Target and All, each defined in the second literal.
		/// </summary>
		public const string ApplyChangesTo = "Specify on which resources to apply the attribute changes: Source/Target/All." +
					"Source refers to the resource connected to the source endpoint of the route. Target refers to the resource connected to the target endpoint of the route. All encompasses all route resources. .";
		public const string ResourceFullPath = "Specify the resource name. You can also include the full path from the root to the resource before the resource name, separated by slashes. For example: FolderName/RouterA/Port1.";
		/// <summary>
		/// Repeats ResourceFullPath word for word and adds one sentence: a blank value means
		/// disconnecting the existing source connection. Edits to the shared wording have to be
		/// made in both.
		/// </summary>
		public const string ConnectionTargetFullPath = "Specify the resource name. You can also include the full path from the root to the resource before the resource name, separated by slashes. For example: FolderName/RouterA/Port1. You may leave this parameter blank if you wish to disconnect the existing source resource connection.";
		public const string LiveStatusName = "The name of the reservation live status.";
		public const string AdditionalInfo = "Reservation live status additional info.";
		public const string LiveStatuses = "Reservations live status parameters.";
        /// <summary>
        /// Two literals folded into one constant at compile time. A row whose second value is
        /// empty, as in 'ResourceA','', is described as disconnecting that resource, so an empty
        /// cell in this matrix carries its own meaning.
        /// </summary>
        public const string PhysicalConnections = "Specify a matrix of physical connections to update. For example: {['ResourceA','ResourceB';'ResourceC',ResourceD']}." +
												   " Specifying a resource with an empty connection will disconnect it. For example this command will disconnect 'ResourceA' and 'ResourceC': {['ResourceA','';'ResourceC',']}";
        public const string TopologyFullPath = "Specify the topology name. Include the full path from the root to the topology, separated by slashes. For example: FolderName/Topologies/TopologyName.";
		public const string TopologyName = "Specify the topology name.";
		/// <summary>
		/// Plural form of TopologyFullPath, with the same path rule and the same example, but
		/// worded for a list of topologies.
		/// </summary>
		public const string TopologiesFullPath = "Specify a list of topology names. Include the full path from the root to the topology, separated by slashes. For example: FolderName/Topologies/TopologyName.";
		public const string FolderFullPath = "Specify the full folder name. Include the full path from the root to a specific folder, separated by slashes. For example: ResourceFamilyFolder/ResourceModelFolder.";
		public const string ShowAllDomains = "Show all domains associated with the logged in user.";
		public const string MaxResults = "Specify the maximum number of resources to return.";
		public const string ResourcesFullPath = "Specify a list of resource names. You can also include the full path from the root to the resource before the resource name, separated by slashes. For example: FolderName/ResourceName";
		/// <summary>
		/// Each example row has seven quoted values in a fixed order: family, model, name, address,
		/// folder path, parent path, description. The row closes with a semicolon inside the
		/// bracket.
		/// </summary>
		public const string ResourcesCreationRequest = "Specify a matrix of resources to add. For example: {['Resource Family','Resource Model','Resource Name','Resource Address','Folder Full Path','Parent Resource Full Path','Resource Description';]}";
		public const string AttributeName = "Specify the attribute name.";
		public const string AttributeValue = "The attribute value.";
		/// <summary>
		/// The same example also exists on its own as AttributeValuesExample. The two are separate
		/// literals and must be changed together.
		/// </summary>
		public const string AttributeValues = "Specify an array of one or more attributes and attribute values. For example: {['AttributeName1', 'AttributeValue1';'AttributeName2', 'AttributeValue2']}.";
		/// <summary>
		/// Three values per row: target, attribute name and new value. The example is repeated
		/// separately as ResourcesAttributesValuesExample.
		/// </summary>
		public const string ResourcesAttributesValues = "Specify a matrix of resources, attribute names, and new attribute values. For example: {['ServiceName', 'AttributeName','AttributeValue';'ResourceFullName2', 'AttributeName2','AttributeValue2']}.";
		/// <summary>
		/// Three values per row: route source, route target and alias. The example is kept
		/// separately as UpdateRoutesRequestExample as well.
		/// </summary>
		public const string UpdateRoutesRequests = "Specify a matrix of route source, route target and alias. For example: {['SourceResourceFullName', 'TargetFullName','Alias';'SourceResourceFullName2', 'TargetFullName2','Alias2']}.";
		public const string LogonUserName = "Username to logon with.";
		public const string UserPassword = "Specify the user’s login password.";
		public const string SecureLogon = "Specify the token.";
		/// <summary>
		/// Documents a fallback: when no domain is given, the text says the user is logged in to
		/// the global default domain.
		/// </summary>
		public const string UserDomain = "Specify the name of the domain. If no domain is specified, it logs the user in to the global (default) domain.";
		public const string ReservedTopologyNames = "The list of active topologies reserved for the current user.";
		public const string NewAttributeValue = "Specify the attribute’s value.";
		/// <summary>
		/// Terse forms such as SourcePort and DestinationPort are worded as labels. The FullPath
		/// variants next to them word the same port as an input to supply.
		/// </summary>
		public const string SourcePort = "Source port.";
		public const string SourcePortFullPath = "Specify the source port.";
		public const string DestinationPort = "Destination port.";
		public const string DestinationPortFullPath = "Specify the destination port.";
		public const string MappingType = "Specify bidirectional or unidirectional as the mapping type.";
		public const string MaxHops = "Specify the maximum number of allowed hops.";
		public const string FirstPort = "First port.";
		public const string SecondPort = "Second port.";
		/// <summary>
		/// The text calls the first port the source and the second port the destination, and both
		/// use the same four-level sample path.
		/// </summary>
		public const string FirstPortFullPath = "Specify the source port. (i.e Folder1/Chassis1/Blade1/Port1).";
		public const string SecondPortFullPath = "Specify the destination port. (i.e Folder1/Chassis1/Blade1/Port1).";
		public const string ActivatedTopology = "The activated topology and its associated values.";
		public const string AbstractResources = "Abstract resources and their associated values for the specified topology.";
		public const string AbstractResourcesAttributes = "Attributes and attribute values for all abstract resources associated with the specified topology.";
		/// <summary>
		/// Describes the output shape: an attribute with several possible values takes one row per
		/// value, so the row count can exceed the number of attributes.
		/// </summary>
		public const string AbstractResourcesRequiredAttributes = "Required attributes and attribute values for all abstract resources associated with the specified topology (multiple possible values for a single attribute are displayed in different rows).";
		public const string Route = "Routes and route values associated with the activated topologies.";
		public const string GetReservationTopologyRoutes = "Topology routes in the specified reservation.";
		/// <summary>
		/// This and the next two texts share their final sentence about routes being made of one or
		/// more segments. Only the kind of route differs: topology, connected, or all reservation
		/// routes.
		/// </summary>
		public const string TopologySegments = "Segment details for topology routes in the specified reservation. Each route is comprised of one or more segments.";
		public const string ConnectedRouteSegments = "Segment details for connected routes in the specified reservation. Each route is comprised of one or more segments.";
		public const string ReservationRouteSegments = "Segment details for routes in the specified reservation. Each route is comprised of one or more segments.";
		public const string EndpointsToConnect = "The routes’ endpoints to connect.";
		public const string Mappings = "All mappings associated with the listed resources.";
		public const string EndpointsToDisconnect = "The routes endpoints to disconnect.";
		public const string UseOnlyUnlockedResources = "Use only unlocked resources.";
		public const string OverrideActiveRoutes = "Specify whether the new route can override existing routes.";
		public const string FolderOrResourceFullPath = "Specify the full folder name. Include the root to a specific folder, separated by slashes. For example: ResourceFamilyFolder/ResourceModelFolder";
		public const string Content = "Content and content parameters for the specified resource.";
		public const string ResourceFamily = "Specify the name of the resource family.";
		public const string ResourceModel = "Specify the name of the resource model.";
		public const string ResourceUniqueIdentifier = "Specify the unique identifier of the resource model.";
		public const string ExactName = "Specify whether to search the exact given name or not.";
		public const string IncludeSubResources = "Specify whether to retrieve the sub resources once the parent matches the name.";
		public const string LockCount = "The number of resources.";
		/// <summary>
		/// Names two choices as the strings 'Yes' and 'No'. 'Yes' limits the operation to unlocked
		/// resources, and 'No' also lets previously locked ones be used.
		/// </summary>
		public const string ResourceLockingOptions = "Choose between the resource locking options: 'Yes' for use unlocked resource only or 'No' to allow use of previously locked resources.";
		public const string LockingUser = "Specify a user name to retrieve locked resources for that user.";
		public const string LockingMachine = "Specify a machine name to retrieve locked resources for that computer.";
		public const string Reservations = "Retrieves all reservations for the resources that match the specified query conditions.";
		public const string TheNameOfTheResource = "Specify the resource name.";
		public const string TheAddressOfTheResource = "Specify the resource’s new address.";
		public const string ResourceAddress = "Specify the resource address.";
		/// <summary>
		/// Unlike ResourceAddress above, a partial value is allowed here. The sample '192.168.' is
		/// only the leading part of an address.
		/// </summary>
		public const string ResourceAddressSearch = "Specify the resource address. Can be partial (e.g. '192.168.').";
		public const string ParentResourceFullPath = "Specify the full path from the root to a parent resource, separated by slashes. For example: Traffic Generators/Generic.";
		/// <summary>
		/// From here through UpdateRoutesRequestExample, each constant is a suffix that opens with
		/// a space and "For example:". For instance, TheNameOfTheResource followed by this suffix
		/// reads "Specify the resource name. For example: FolderName/ResourceName or ResourceName."
		/// </summary>
		public const string ResourceFullPathExample = " For example: FolderName/ResourceName or ResourceName.";
		public const string TopologyFullPathExample = " For example: FolderName/TopologyName.";
		public const string FolderFullPathExample = " For example: FolderName/FolderNameA.";
		/// <summary>
		/// A single-row list: two quoted paths split by a comma, with no semicolon, because a
		/// one-dimensional list has no further rows.
		/// </summary>
		public const string ResourcesFullPathExample = " For example: {['FolderName/ResourceName1', 'FolderName/ResourceName2']}.";
		/// <summary>
		/// Two columns per row, source then target, with rows split by a semicolon.
		/// </summary>
		public const string EndpointsExample = " For example: {['FolderName/Source1', 'FolderName/Target1';'FolderName/Source2', 'FolderName/Target2']}.";
        public const string AttributeValuesExample = " For example: {['AttributeName1', 'AttributeValue1';'AttributeName2', 'AttributeValue2']}.";
		public const string ResourcesAttributesValuesExample = " For example: {['ServiceName', 'AttributeName','AttributeValue';'ResourceFullName2', 'AttributeName2','AttributeValue2']}.";
		public const string UpdateRoutesRequestExample = " For example: {['SourceResourceFullName', 'TargetFullName','Alias';'SourceResourceFullName2', 'TargetFullName2','Alias2']}.";
		public const string ConnectionWeight = "Specify a number to represent the connection weight between the specified resources.";
		/// <summary>
		/// Both this text and ReservationDescription state replacement: the new text overwrites the
		/// current description rather than being appended.
		/// </summary>
		public const string ResourceDescription = "Provide an updated description of the resource. This text will replace the current description.";
		public const string GetReservationDescription = "The description of the reservation associated with the specified reservation ID.";
		public const string ReservationDescription = "Provide an updated description of the reservation. This text will replace the current description.";
		public const string CreateResourceDescription = "Provide a short description to help identify the resource.";
		public const string ReservationName = "Specify the name of the reservation.";
		public const string GetReservationName = "The name of the reservation associated with the specified reservation ID.";
		public const string ReservationOwner = "Specify the user name of the reservation owner.";
		public const string TopologyOwner = "Specify the topology owner.";
		/// <summary>
		/// The unit is minutes, as with MinutesToAdd and ReservationRemainingTimeInMinutes below.
		/// PowerCycleDelay, in contrast, is in seconds.
		/// </summary>
		public const string ReservationDurationInMinutes = "Specify the length of the reservation. (in minutes)";
		public const string ReservationId = "Specifies the string that represents the reservation’s unique identifier.";
		
		public const string ReservationsId = "Specifies a string array that represents reservation unique identifiers";
		/// <summary>
		/// Same wording as ReservationId, with an added condition for when no reservation ID is
		/// passed.
		/// </summary>
		public const string PowerReservationId = "Specify the string that represents the reservation’s unique identifier. If not passed the resource must be excluded";
		public const string SpecifyReservationId = "Specify the reservation ID.";
		public const string ReservationStartTime = "The start time of the reservation.";
		public const string GetReservationStartTime = "The start time and date for the specified reservation.";
		public const string ReservationEndTime = "The end time of the reservation.";
		public const string ResourceConflicts = "Resource conflicts and their associated values for the specified reservation.";
		public const string UnmapOptions = "Specify whether to keep mappings or release mapped resources when deleting the reservation.";
		/// <summary>
		/// Documents behavior on an empty owner: without one, the text says all current
		/// reservations are returned.
		/// </summary>
		public const string ReservationsShortInfo = "All current reservations for the specified owner, or all current reservations (if no owner is specified).";
		public const string ReservationResources = "Resources and their associated values for the specified reservation.";
		public const string DomainResources = "Resources and their associated values for the specified domain.";
		public const string ReservationTopologies = "Topologies and their associated values for the specified reservation.";
		public const string DomainTopologies = "Topologies and their associated values for the specified domain.";
		public const string DomainGroups = "Groups and their associated values for the specified domain.";
		public const string TopologyResources = "Topology resources and their associated values for the specified reservation.";
		public const string TopologyResourcesAttributes = "Topology resources and their associated attribute changes for the specified reservation. If no attribute value was selected, all possible values are returned instead.";
		public const string ScheduledFromTime = "Specify from which time and date to search.";
		public const string ScheduledUntilTime = "Specify until which time and date to search.";
		public const string FindResourceFromTime = "Specify from which time and date to check the resource's availability.";
		public const string FindResourceUntilTime = "Specify until which time and date to check the resource's availability.";
		public const string CommandName = "Specify the name of the command.";
		/// <summary>
		/// Takes a flat list of values in one row. CommandInputValues on the next line takes name
		/// and value pairs, one pair per row.
		/// </summary>
		public const string CommandParameterValues = "Specify the list of parameters values required for executing the command. For example: {['Value1','Value2']} ";
		public const string CommandInputValues = "Specify a matrix of input names and values required for executing the command. For example: {['Input1','Value1';]} ";
		public const string PrintOutput = "Defines whether to print the command output in the reservation command output window.";
		public const string CommandOutput = "The command results.";
		public const string PowerCycleCommandOutput = "The power cycle results.";
		public const string DriverName = "Specify the name of the driver.";
		public const string ScriptName = "Specify the name of the script.";
		public const string TopologyDriverNameOut = "The name of the driver associated with this topology.";
		/// <summary>
		/// Documents behavior on blank input: leaving the list empty is described as acting on
		/// every power port of the resource. ConnectedPortsFullPath on the next line follows the
		/// same pattern for connected ports.
		/// </summary>
		public const string PowerPortsFullPath = "Specify the list of power ports to use in this operation. Include the full path from the root resource to each power port, separated by slashes. For example: Switch20/Blade5/PowerPort1. Leave blank to perform the power operation on all of the specified resource’s power ports.";
		public const string ConnectedPortsFullPath = "Specify the list of connected ports to use in this operation. Include the full path from the root resource to each port, separated by slashes. For example: Switch20/Blade5/PowerPort1. Leave blank to perform the connected operation on all of the specified resource’s connected ports.";
		public const string PowerCycleDelay = "Specify the number of seconds to delay between each power cycle.";
		/// <summary>
		/// A two-row matrix with an attribute name and a value in each row. The second row has no
		/// trailing semicolon.
		/// </summary>
		public const string AttributeRequests = "Specify a matrix of attributes and associated attribute values. For example: {['Email','mail1@mail.example';'Duplex','Half']}";
		public const string Commands = "All commands for drivers associated with the specified resource.";
		public const string CommandParameters = "Parameters associated with each command.";
		public const string TopologyCommands = "All commands for driver associated with a topology in the specified reservation.";
		public const string MinutesToAdd = "Specify the number of minutes to add to the specified reservation.";
		/// <summary>
		/// Both resource coordinates and, below, app coordinates refer to the top left corner, so a
		/// position pair places that corner rather than a center.
		/// </summary>
		public const string X = "Specify the x coordinate of the resource's top left corner.";
		public const string Y = "Specify the y coordinate of the resource's top left corner.";
		public const string AppPositionX = "Specify the x coordinate of the app's top left corner.";
		public const string AppPositionY = "Specify the y coordinate of the app's top left corner.";
		/// <summary>
		/// The value is described as a JSON array of app requests, not the matrix notation used
		/// elsewhere in this class.
		/// </summary>
		public const string EditAppsRequestJson = "Represents array of apps requests in json format (See API documentation for more details).";
		public const string ReservationRemainingTimeInMinutes = "The number of minutes remaining until the reservation ends.";
		/// <summary>
		/// The path here is given without the root, while ConsolePortsFullPath two lines below asks
		/// for the full path from the root.
		/// </summary>
		public const string ConsolePortFullPath = "Full path of a console port, without the root, with or without the folders, separated by slashes For example: FolderName/ResourceName or ResourceName.";
		public const string ConsoleBaudRate = "Specify the baud rate to apply to the ports.";
		public const string ConsolePortsFullPath = "Specify a list of console ports according to their location in the Resource Explorer. Include the full path from the root to each console port, separated by slashes. For example: Console/Ports/PortName.";
		/// <summary>
		/// Per the text, 0 turns the alert off. A value of 15 would mean the owner is alerted 15
		/// minutes before the reservation ends.
		/// </summary>
		public const string ReservationNotificationMinutesBeforeEnd = "Indicate the number of minutes before the end of the reservation to send out a Notify On End alert to the reservation owner. (0 = disabled)";
		public const string ReservationStartNotification = "Indicate whether to notify the reservation owner when the reservation starts.";
		public const string ReservationEndNotification = "Indicate whether to notify the reservation owner when the reservation ends.";
		public const string GetReservationConnectedRoutes = "Routes currently connected in the specified reservation.";
		public const string GetReservationRoutes = "Routes in the specified reservation.";
		public const string IncludeInactiveRoutes = "Include disconnected routes in the created topology";
		public const string Instructions = "Topology instructions";
		public const string UsageSummary = "Show the usage summary for the top level resources ";
		public const string PermittedUsers = "A list of users who are permitted to access the reservation.";
		public const string ProvisioningStatus = "Indicates the current provisioning status.";
		public const string ReservationStatus = "Indicates the current reservation status.";
		/// <summary>
		/// Differs from DriverName by giving empty input a meaning: leaving the value empty is
		/// described as removing the associated driver.
		/// </summary>
		public const string DriverNameDefaultRemoves = "Specify the name of the driver. Leave empty to remove associated driver.";
		public const string CategoryName = "Specify the name of the category.";
		public const string SubCategory = "Specify the sub category.";
		public const string Categories = "Specify a list of categories found.";
		public const string AbstractTemplates = "Specify a matrix of abstract templates";
		/// <summary>
		/// Each of these three has a Parameter counterpart below, made of the same text with an
		/// example suffix appended.
		/// </summary>
		public const string GlobalInputs = "Global inputs associated with the specified topology.";
		public const string AdditionalInfoInputs = "Additional info inputs associated with the specified topology";
		public const string RequirementsInputs = "Requirements inputs associated with the specified topology";

		/// <summary>
		/// The \" escapes produce literal double quotes, so users see "[Any]" in quotes. That token
		/// stands for any input value.
		/// </summary>
		public const string TopologyInputsAnyExample = " For any input value, use \"[Any]\".";
		/// <summary>
		/// Lists the three allowed InputType values. The value appears as the fourth column in the
		/// requirements example.
		/// </summary>
		public const string TopologyInputsInputTypeExample = " InputType can be one of the following: Attributes/Models/Quantity.";

		/// <summary>
		/// Two values per row: input name and value. The additional info example below adds a
		/// resource name in front, making three columns, and the requirements example adds
		/// InputType at the end, making four.
		/// </summary>
		public const string GlobalInputsParameterExample = " For example: {['InputName1', 'InputValue1'; 'InputName2', 'InputValue2']}. For any input value, use \"[Any]\".";
		public const string AdditionalInfoInputsParameterExample = " For example: {['ResourceName1', 'InputName1', 'InputValue1'; 'ResourceName2', 'InputName2', 'InputValue2']}. For any input value, use \"[Any]\".";
		/// <summary>
		/// Equals the four-column example followed by TopologyInputsAnyExample and
		/// TopologyInputsInputTypeExample, but it is written out as one literal rather than joined
		/// from them.
		/// </summary>
		public const string RequirementsInputsParameterExample = " For example: {['ResourceName1', 'InputName1', 'InputValue1', 'InputType1'; 'ResourceName2', 'InputName2', 'InputValue2', 'InputType2']}. For any input value, use \"[Any]\". InputType can be one of the following: Attributes/Models/Quantity.";

		/// <summary>
		/// Equals GlobalInputs followed by GlobalInputsParameterExample, character for character.
		/// The two Parameter texts below match their base texts plus suffixes in the same way.
		/// </summary>
		public const string GlobalInputsParameter = "Global inputs associated with the specified topology. For example: {['InputName1', 'InputValue1'; 'InputName2', 'InputValue2']}. For any input value, use \"[Any]\".";
		public const string AdditionalInfoInputsParameter = "Additional info inputs associated with the specified topology For example: {['ResourceName1', 'InputName1', 'InputValue1'; 'ResourceName2', 'InputName2', 'InputValue2']}. For any input value, use \"[Any]\".";
		public const string RequirementsInputsParameter = "Requirements inputs associated with the specified topology For example: {['ResourceName1', 'InputName1', 'InputValue1', 'InputType1'; 'ResourceName2', 'InputName2', 'InputValue2', 'InputType2']}. For any input value, use \"[Any]\". InputType can be one of the following: Attributes/Models/Quantity.";

		public const string ReservedGlobalInputs = "Global inputs associated with the specified reservation.";
		public const string ReservedAdditionalInfoInputs = "Additional info inputs associated with the specified reservation";
		public const string ReservedRequirementsInputs = "Requirements inputs associated with the specified reservation";

		/// <summary>
		/// Equals ReservedGlobalInputs followed by GlobalInputsParameterExample, so the reservation
		/// form reuses the topology input example wording.
		/// </summary>
		public const string ReservedGlobalInputsParameter = "Global inputs associated with the specified reservation. For example: {['InputName1', 'InputValue1'; 'InputName2', 'InputValue2']}. For any input value, use \"[Any]\".";

		/// <summary>
		/// Describes 'No' as all-or-nothing: a single port that is already connected cancels the
		/// whole operation, rather than skipping that port.
		/// </summary>
		public const string OverrideExistingConnections = "Overriding existing connections will automatically remove existing physical connection if they conflict with the requested new connections. If set to 'No', an error message will be displayed if any port is already connected and the operation will be cancelled ";
		public const string TopologyType = "The Type of the topology.";
		public const string TopologyState = "The State of the topology.";
		public const string ParentTopology = "The Topology from which this topology was created.";
		public const string GroupRole = "Specify the role of the group.";
		/// <summary>
		/// Offers Ignore as a fourth value that keeps the current role. AddGroupRole on the next
		/// line lists only the three real roles.
		/// </summary>
		public const string UpdateGroupRole = "Specify the role of the group, possible values: External, Regular, DomainAdmin or Ignore (to keep the current role).";
		public const string AddGroupRole = "Specify the role of the group, possible values: External, Regular, DomainAdmin.";
		public const string ServiceName = "Specify the name of the service.";
		public const string AppName = "Specify the name of the app.";
		public const string AppNames = "Specify the names of the apps.";
		/// <summary>
		/// Distinguishes the alias from ServiceName above. Per the text, the alias identifies a
		/// service inside an environment and can be read back from environment details.
		/// </summary>
		public const string ServiceAlias = "Specify the alias of the service. The service alias is its identifier in the environment context. It can be retrieved via the environment details API and is displayed visually on the diagram.";
		public const string Services = "All services that match the specified query conditions. For example: {['ServiceExample']}";
		public const string ServiceAttributes = "All service attributes that match the specified query conditions. For example: {['AttributeName1','AttributeValue1';'AttributeName2','AttributeValue2';]}";
		public const string Tag = "The tag on the connected command to trigger. Connected command tags are used to define categories of functionality (e.g 'virtualization', 'power').";
		public const string TopologyAlias = "The Alias on the topology.";
		public const string TimeZone = "Set the time zone that is used on the current machine.";
		public const string TimeZones = "Gets an list of time zones that the server supports.";
		/// <summary>
		/// The literal sits on the next line but is a single string. It links the expected value to
		/// CommandTargetType: a resource's name for resources, and a service's alias for services.
		/// </summary>
		public const string CommandTargetName =
			"Specify the name of the target according to the target type: for resources - specify the resouce's name, for services - the service's alias.";
		public const string CommandTargetType = "Specify the target type for command execution.";
		public const string ResourceTemplateName = "Specify the name of the resource template.";
		public const string Apps = "Apps associated with the specified reservation.";
		/// <summary>
		/// Worded for an environment, while Apps on the line above is worded for a reservation.
		/// </summary>
		public const string AppsInTopology = "Apps associated with the specified environment.";
	}
}
