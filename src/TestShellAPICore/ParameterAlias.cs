/*
 * Collects short title-case labels as string constants, such as "Reservation ID", "Error Message"
 * or "Command Output", which read as names for inputs and results. Several members share the same
 * text. Resources, MatrixOfResources, ReservationResources and DomainResources, for example, all
 * hold "Resources", so code that matches on a label cannot tell those members apart, and only the
 * member name separates them. As const members, the texts are compiled into callers and reach them
 * only after a rebuild.
 */
using System;

namespace TestShellAPICore
{
    /// <summary>
    /// Declares no state or logic; every value is a compile-time constant read through the type
    /// name.
    /// </summary>
    public class ParameterAlias
    {
        public const string DriverFilePath = "Driver File Path";

        public const string ScriptFilePath = "Script File Path";

        public const string Routes = "Routes";

        /// <summary>
        /// The Get prefix is part of the member name only. The text is an ordinary label, and
        /// together with GetReservationStartTime below it forms a start and end pair.
        /// </summary>
        public const string GetReservationEndTime = "End Date Time";

        public const string GetReservationStartTime = "Start Date Time";

        public const string ResourceNames = "Resource Names";

        public const string ResourceAddress = "Resource Address";

        public const string Resource = "Resource";

        public const string Resources = "Resources";

        public const string ResourceName = "Resource Name";

        public const string UserDetails = "Users Details";

        public const string ConnectedRoutes = "Connected Routes";

        public const string RemovedRoutes = "Removed Routes";

        public const string RemovedConnectors = "Removed Connectors";

        /// <summary>
        /// Carries the same label as ConnectedRoutes above, so the two members produce identical
        /// text wherever they appear.
        /// </summary>
        public const string ActiveRoutes = "Connected Routes";

        public const string ReservationRoutes = "Reservation Routes";

        public const string ServerDateTime = "Server Date and Time";

        public const string ConnectorAlias = "Connector Alias";

        public const string RouteAlias = "Route Alias";

        public const string RouteAliases = "Routes Aliases";

        public const string ErrorMessage = "Error Message";

        public const string DomainName = "Domain Name";

        public const string DomainsNames = "Domains Names";

        public const string TopologyName = "Topology Name";

        public const string Groups = "Groups";

        public const string Users = "Users";

        public const string UtilizationReportType = "Report Type";

        public const string GroupBy = "Group By";

        public const string ShowDetails = "Show Details";

        public const string IncludeChildResources = "Include Child Resources";

        public const string Instructions = "Instructions";

        public const string ResourceFullName = "Resource Full Name";

        public const string ToDate = "To Date";

        public const string FromDate = "From Date";

        public const string GroupsNames = "Groups Names";

        public const string ViewOnlyGroupsInDomain = "View only";

        public const string NewGroupName = "New Group Name";

        /// <summary>
        /// The label writes "Usernames" as one word, and UserName below uses "Username", although
        /// both member names split the word.
        /// </summary>
        public const string UserNames = "Usernames";

        public const string Description = "Description";

        public const string GroupName = "Group Name";

        public const string IsAdmin = "Is Admin";

        public const string IsActive = "Is Active";

        public const string Email = "Email";

        public const string UserName = "Username";

        public const string Token = "Token";

        public const string UserUpdateLimitations = "User Update Limitations";

        public const string Password = "Password";

        /// <summary>
        /// Domain and DomainName both hold "Domain Name", just as Address and ResourceAddress both
        /// hold "Resource Address", so either member of each pair yields the same label.
        /// </summary>
        public const string Domain = "Domain Name";

        public const string SourceDomains = "Source Domains";

        public const string TargetDomain = "Target Domain";

        public const string DomainTopologiesFolder = "Domain Topologies Folder";


        public const string ResourceFullPath = "Resource Full Path";

        public const string AdditionalInfo = "Additional Info";

        public const string LiveStatusName = "Live Status Name";

        public const string ReservationLiveStatus = "Reservations Live Status";

        public const string SourceResourceFullPath = "Source Resource";

        public const string TargetResourceFullPath = "Target Resource";

        public const string SourceResourcesFullPath = "Source Resources";

        /// <summary>
        /// The member is named for a request, but its label names three parts, source, target and
        /// alias.
        /// </summary>
        public const string UpdateRoutesRequest = "Source Target Alias";

        public const string TargetResourcesFullPath = "Target Resources";

        public const string ApplyChangesTo = "Apply Changes To";

        public const string ResourcesFullPath = "Resources Full Path";

        public const string TopologyFullPath = "Topology Full Path";

        public const string TopologiesFullPath = "Topologies Full Path";

        public const string FolderFullPath = "Folder Full Path";

        public const string ShowAllDomains = "Show All Domains";

        public const string MaxResults = "Max Results";

        public const string Attributes = "Attributes";

        public const string AttributeName = "Attribute Name";

        public const string AttributeValue = "Attribute Value";

        public const string AttributeValues = "Attribute Values";

        public const string ResourcesAttributesValues = "Resources, Attributes, and Values";

        public const string MatrixOfResources = "Resources";

        public const string Layout = "Layout";

        public const string ResultXml = "Result XML";

        public const string ResourceFamily = "Resource Family";

        public const string ResourceModel = "Resource Model";

        public const string ResourceUniqueIdentifier = "Resource Unique Identifier";

        public const string ExactName = "Exact Name";

        /// <summary>
        /// Holds the singular "Include Sub Resource" although the member name is plural.
        /// </summary>
        public const string IncludeSubResources = "Include Sub Resource";

        public const string AttributeRequests = "Attribute Requests";

        public const string Topologies = "Topologies";

        public const string MappingType = "Mapping Type";

        public const string Direction = "Direction";

        public const string DestinationPort = "Destination Port";

        public const string SourcePort = "Source Port";

        public const string MaxHops = "Maximum Hops";

        public const string PortA = "Port A";

        public const string PortB = "Port B";

        public const string ActivatedTopology = "Activated Topology";

        public const string AbstractResources = "Abstract Resources";

        public const string AbstractResourcesAttributes = "Abstract Resources Attributes";

        public const string AbstractResourcesRequiredAttributes = "Abstract Resources Required Attributes";

        public const string TopologyRoute = "Route";

        /// <summary>
        /// Holds "Routes", the same text as Routes at the top of the class, while TopologyRoute
        /// above holds the singular "Route".
        /// </summary>
        public const string TopologyRoutes = "Routes";

        public const string Connectors = "Connectors";

        /// <summary>
        /// The value is written without a space between the two words, so any match on it must use
        /// that exact spelling.
        /// </summary>
        public const string ConnectorAttributes = "ConnectorAttributes";

        public const string Segments = "Segments";

        public const string ReservationRouteSegments = "Reservation Route Segments";

        public const string ConnectedSegments = "Connected Routes Segments";

        public const string RouteSegments = "Route Segments";

        public const string Endpoints = "Endpoints";

        public const string UnlockedOnly = "Unlocked Only";

        public const string OverrideActiveRoutes = "Override Active Routes";

        public const string FolderOrResourceFullPath = "Folder/Resource Full Path";

        public const string Content = "Content";

        public const string LockCount = "Lock Count";

        /// <summary>
        /// The label reads as an option to use unlocked resources only, while UnlockedOnly above
        /// carries the shorter "Unlocked Only".
        /// </summary>
        public const string ResourceLockingOptions = "Use Unlocked Resource Only";

        public const string MachineName = "Machine Name";

        public const string Reservations = "Reservations";

        public const string Name = "Name";

        public const string Address = "Resource Address";

        public const string ParentResourceFullPath = "Parent Resource Full Path";

        public const string ResourceAFullPath = "Resource A Full Path";

        public const string ResourceBFullPath = "Resource B Full Path";

        public const string PhysicalConnections = "Physical Connections";

        public const string Mappings = "Mappings";

        public const string ConnectionWeight = "Physical Connection Weight";

        public const string ResourceDescription = "Resource description";

        public const string ReservationOwner = "Reservation Owner";

        public const string TopologyOwner = "Topology Owner";

        public const string ReservationName = "Reservation Name";

        /// <summary>
        /// The minutes named in the member do not appear in the label, which is just "Duration";
        /// ReservationRemainingTimeInMinutes, holding "Remaining Time", works the same way.
        /// </summary>
        public const string ReservationDurationInMinutes = "Duration";

        public const string ReservationNotificationMinutesBeforeEnd = "Notification Minutes Before End";

        public const string ReservationStartNotification = "Notify On Start";

        public const string ReservationEndNotification = "Notify On End";

        public const string ReservationId = "Reservation ID";

        public const string ReservationsId = "Reservation IDs";

        public const string ReservationStartTime = "Start Time";

        public const string ReservationEndTime = "End Time";

        public const string ReservationStatus = "Reservation Status";

        public const string ProvisioningStatus = "Provisioning Status";

        public const string ResourceConflicts = "Resource Conflicts";

        public const string UnmapOptions = "Unmap resources";
 
        /// <summary>
        /// Repeats the "Reservations" text of Reservations above.
        /// </summary>
        public const string ReservationsShortInfo = "Reservations";

        /// <summary>
        /// Like Resources, this member and DomainResources below hold "Resources". Topologies is
        /// reused in the same way by ReservationTopologies and DomainTopologies, and Groups by
        /// DomainGroups.
        /// </summary>
        public const string ReservationResources = "Resources";

        public const string DomainResources = "Resources";

        public const string ReservationTopologies = "Topologies";

        public const string DomainTopologies = "Topologies";

        public const string DomainGroups = "Groups";

        public const string TopologyResources = "Topology Resources";

        public const string TopologyResourcesAttributes = "Topology Resources Attributes";

        /// <summary>
        /// StartTime and EndTime repeat the texts of GetReservationStartTime and
        /// GetReservationEndTime. FromTime and UntilTime below use "From" and "Until" instead, and
        /// FromDate and ToDate leave out the time.
        /// </summary>
        public const string StartTime = "Start Date Time";

        public const string EndTime = "End Date Time";

        public const string FromTime = "From Date Time";

        public const string UntilTime = "Until Date Time";

        public const string CategoryName = "Category Name";

        public const string SubCategory = "Sub Category";

        public const string Categories = "Categories";

        public const string CommandName = "Command Name";

        public const string CommandParameterValues = "Command Parameters";

        public const string CommandInputs = "Command Inputs";

        public const string PrintOutput = "Print Output";

        public const string CommandOutput = "Command Output";

        public const string DriverName = "Driver Name";

        public const string ScriptName = "Script Name";

        public const string ConnectedPortsFullPath = "Connected Ports";

        public const string PowerPortsFullPath = "Power Ports";

        /// <summary>
        /// The label is the bare word "Delay", with no unit in either the text or the member name.
        /// </summary>
        public const string PowerCycleDelay = "Delay";

        public const string Commands = "Commands";

        /// <summary>
        /// Repeats "Command Parameters", the text already held by CommandParameterValues, while
        /// CommandInputs uses a separate label.
        /// </summary>
        public const string CommandParameters = "Command Parameters";

        public const string MinutesToAdd = "Minutes To Add";

        /// <summary>
        /// X and Y hold single letters, while PositionX and PositionY below hold fuller labels for
        /// the same axes, so the member chosen decides how much text appears.
        /// </summary>
        public const string X = "X";

        public const string Y = "Y";

        public const string PositionX = "Position X";

        public const string PositionY = "Position Y";

        public const string ReservationRemainingTimeInMinutes = "Remaining Time";

        /// <summary>
        /// The FullPath part of the member name is left out of the label here, as with
        /// SourceResourceFullPath and TargetResourceFullPath; ConsolePortsFullPath holds the plural
        /// "Console Ports".
        /// </summary>
        public const string ConsolePortFullPath = "Console Port";

        public const string ConsoleBaudRate = "Baud Rate";

        public const string ConsolePortsFullPath = "Console Ports";

        public const string IsShared = "Is Shared";

        public const string IncludeInactiveRoutes = "Include Inactive Routes";

        public const string UsageSummary = "Usage Summary";

        public const string PermittedUsers = "Permitted Users";

        public const string AbstractTemplates = "Abstract Templates";

        public const string GlobalInputs = "Global Inputs";

        public const string AdditionalInfoInputs = "Additional Info Inputs";

        public const string RequirementsInputs = "Requirements Inputs";

        public const string OverrideExistingConnections = "Override existing";

        public const string TopologyType = "Topology Type";

        public const string TopologyState = "Topology State";

        public const string ParentTopology = "Parent Topology";

        public const string GroupRole = "Group Role";

        public const string ServiceName = "Service Name";

        public const string ServiceAlias = "Service Alias";

        public const string AppName = "App Name";

        public const string EditAppsRequests = "Edit apps requests";

        public const string AppNames = "Apps Names";

        public const string Apps = "Apps";

        public const string MatrixOfServices = "Services";

        public const string MatrixOfServiceAttributes = "Service Attributes";

        /// <summary>
        /// Repeats the text of MatrixOfServices just above.
        /// </summary>
        public const string Services = "Services";

        public const string CommandTag = "Command Tag";

        public const string TopologyAlias = "Topology Alias";

        public const string TargetType = "Target Type";

        public const string TargetName = "Target Name";

        public const string ReservationOutputMessage = "Reservation Output Message";

        /// <summary>
        /// TimeZone and TimeZones are written without spaces, unlike most labels here, so a lookup
        /// by text must use that exact spelling.
        /// </summary>
        public const string TimeZone = "TimeZone";

        public const string TimeZones = "TimeZones";

        public const string ResourceTemplateName = "Resource template name";
    }
}
