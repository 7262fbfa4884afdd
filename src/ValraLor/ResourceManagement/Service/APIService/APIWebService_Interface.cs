using System;
using System.ServiceModel;
using BRAVEBEX.Contracts.ResourceManagement.Service;
using BRAVEBEX.TestShell.Server.ResourceManagement.Plugins.ApiPlugin;
using BRAVEBEX.TestShell.Server.ResourceManagement.Service.Domain.TopologyAggregate;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Attributes;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Connections;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Routes;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Users;
using ValraLor.ResourceManagement.Service.Executions;

namespace ValraLor.ResourceManagement.Service.APIService
{
    [ServiceContract]
    [StudioApiServiceInspector]
    public interface IResourceManagementStudioApiService
    {
        [OperationContract]
        ApiCommandResult SetReservationLiveStatus(Guid reservationId, string liveStatusName, string additionalInfo);

        [OperationContract]
        ApiCommandResult GetReservationsLiveStatus(String[] reservationsId);

        [OperationContract]
        ApiCommandResult PrepareSandboxConnectivity(Guid reservationId);

        [OperationContract]
        ApiCommandResult CleanupSandboxConnectivity(Guid reservationId);

        [OperationContract]
        ApiCommandResult EditAppsInReservation(string reservationId, string editAppsRequests);

        [OperationContract]
        ApiCommandResult GetResourceLiveStatus(string resourceFullPath);

        [OperationContract]
        ApiCommandResult SetResourceLiveStatus(string resourceFullName, string liveStatusName, string additionalInfo);

        [OperationContract]
        ApiCommandResult DisconnectRoutesInReservation(Guid reservationId, string[] endpoints);

        [OperationContract]
        ApiCommandResult GetResourceMappings(String[] resources);

        [OperationContract]
        ApiCommandResult GetRouteSegments(String resource);

        [ExecutionInstanceIgnore]
        [OperationContract]
        ApiCommandResult Logon(string username, string password, string domainName);

        [ExecutionInstanceIgnore]
        [OperationContract]
        ApiCommandResult SecureLogon(string token, string domainName);

        [OperationContract]
        ApiCommandResult Logoff(string token = null);

        [OperationContract]
        ApiCommandResult GetResourceDetails(string resourceFullName, bool showAllDomains);

        [OperationContract]
        ApiCommandResult GetAttributeValue(string resourceFullName, string attributeName);

        [OperationContract]
        ApiCommandResult SetAttributeValue(string resourceFullName, string attributeName, string attributeValue);

        [OperationContract]
        ApiCommandResult SetAttributesValues(ResourceAttributesUpdateRequest[] resourcesAttributesUpdateRequest);

        [OperationContract]
        ApiCommandResult GetResourceList(string folderFullName);

        [OperationContract]
        ApiCommandResult MapPorts(string sourcePort, string destinationPort, string mappingType);

        [OperationContract]
        ApiCommandResult UnMapPorts(string portA, string portB);

        [OperationContract]
        ApiCommandResult IncludeResource(string resourceFullName);

        [OperationContract]
        ApiCommandResult IncludeResources(string[] resourcesFullName);

        [OperationContract]
        ApiCommandResult ExcludeResources(string[] resourcesFullName);

        [OperationContract]
        ApiCommandResult ExcludeResource(string resourceFullName);

        [OperationContract]
        ApiCommandResult LockResource(Guid reservationId, string resourceFullPath);

        [OperationContract]
        ApiCommandResult UnlockResource(Guid reservationId, string resourceFullPath);

        [OperationContract]
        ApiCommandResult ActivateTopology(Guid reservationId, string topologyFullName);

        [OperationContract]
        ApiCommandResult SaveReservationAsTopology(string reservationId, string folderFullPath, string topologyName, bool includeInactiveRoutes);

        [OperationContract]
        ApiCommandResult GetTopologyDetails(string topologyFullName);

        [OperationContract]
        ApiCommandResult GetFolderContent(string fullPath, bool showAllDomains);

        [OperationContract]
        ApiCommandResult GetLockedResources(string user, string machine, string folderFullName);

        [OperationContract]
        ApiCommandResult CreateResource(string resourceFamily, string resourceModel, string resourceName,
            string resourceAddress, string folderFullName, string parentResourceFullName, string resourceDescription);

        [OperationContract]
        ApiCommandResult CreateResources(ResourceInfoDto[] resourceInfoDtos);

        [OperationContract]
        ApiCommandResult UpdatePhysicalConnection(string resourceAFullName, string resourceBFullName,
            bool? overrideExistingConnections = null);

        [OperationContract]
        ApiCommandResult UpdatePhysicalConnections(PhysicalConnectionUpdateRequest[] physicalConnectionUpdateRequests,
            bool? overrideExistingConnections = null);

        [OperationContract]
        ApiCommandResult DeleteTopology(string topologyFullName);

        [OperationContract]
        ApiCommandResult DeleteResource(string resourceFullPath);

        [OperationContract]
        ApiCommandResult DeleteResources(string[] resourcesFullPath);

        [OperationContract]
        ApiCommandResult LockResources(Guid reservationId, string[] resourcesFullPath);

        [OperationContract]
        ApiCommandResult CreateFolder(string folderFullPath);

        [OperationContract]
        ApiCommandResult UnlockResources(Guid reservationId, string[] resourcesFullPath);

        [OperationContract]
        ApiCommandResult ReleaseResourcesFromReservation(Guid reservationId, string[] resourcesFullName);

        [OperationContract]
        ApiCommandResult ReleaseTopologyResources(Guid reservationId, string topologyFullName);

        [OperationContract]
        ApiCommandResult GetActiveTopologyNames();

        [OperationContract]
        ApiCommandResult UpdateConnectionWeight(string resourceAFullName, string resourceBFullName, int weight);

        [OperationContract]
        ApiCommandResult CreateReservation(string reservationName, string owner, DateTime startTime, DateTime endTime,
                                            bool notifyOnStart, bool notifyOnEnd, int notificationMinutesBeforeEnd,
                                            string topologyFullPath = null,
                                            UpdateTopologyGlobalInputsRequest[] globalInputs = null,
                                            UpdateTopologyRequirementsInputsRequest[] requirementsInputs = null,
                                            UpdateTopologyAdditionalInfoInputsRequest[] additionalInfoInputs = null);

        [OperationContract]
        ApiCommandResult CreateImmediateReservation(string reservationName, string owner, int durationInMinutes,
                                                     bool notifyOnStart, bool notifyOnEnd,
                                                     int notificationMinutesBeforeEnd,
                                                     string topologyFullPath = null,
                                                     UpdateTopologyGlobalInputsRequest[] globalInputs = null,
                                                     UpdateTopologyRequirementsInputsRequest[] requirementsInputs =
                                                         null,
                                                     UpdateTopologyAdditionalInfoInputsRequest[] additionalInfoInputs
                                                         = null);

        [OperationContract]
        ApiCommandResult AddResourcesToReservation(Guid reservationId, string[] resourcesFullPath, bool? shared);

        [OperationContract]
        ApiCommandResult RemoveResourcesFromReservation(string reservationId, string[] resourcesFullPath);

        [OperationContract]
        ApiCommandResult AddTopologyToReservation(Guid reservationId, string topologyFullName,
            UpdateTopologyGlobalInputsRequest[] globalInputs = null,
            UpdateTopologyRequirementsInputsRequest[] requirementsInputs = null,
            UpdateTopologyAdditionalInfoInputsRequest[] additionalInfoInputs = null);

        [OperationContract]
        ApiCommandResult ReloadTopology(Guid reservationId, string topologyFullName);

        [OperationContract]
        ApiCommandResult EndReservation(Guid reservationId, bool unmap);

        [OperationContract]
        ApiCommandResult TerminateReservation(Guid reservationId);

        [OperationContract]
        ApiCommandResult DeleteReservation(Guid reservationId, bool unmap);

        [OperationContract]
        ApiCommandResult GetCurrentReservations(string reservationOwner);

        [OperationContract]
        ApiCommandResult GetReservationDetails(Guid reservationId);

        [OperationContract]
        ApiCommandResult GetReservationInputs(Guid reservationId);

        [OperationContract]
        ApiCommandResult UpdateReservationGlobalInputs(Guid reservationId, UpdateTopologyGlobalInputsRequest[] globalInputs);

        [OperationContract]
        ApiCommandResult UpdateReservationDescription(Guid reservationId, string description);

        [OperationContract]
        ApiCommandResult GetScheduledReservations(DateTime fromTime, DateTime untilTime);

        [OperationContract]
        ApiCommandResult RecheckConflicts(Guid reservationId);

        [OperationContract]
        ApiCommandResult UpdateResourceAddress(string resourceFullName, string resourceAddress);

        [OperationContract]
        ApiCommandResult RenameResource(string resourceFullName, string resourceName);

        [OperationContract]
        ApiCommandResult UpdateResourceDescription(string resourceFullName, string resourceDescription);

        [OperationContract]
        ApiCommandResult BeginExecuteCommand(Guid reservationId, string resourceFullName, string commandName,
                                             object[] parameterValues, bool? printOutput);

        [OperationContract]
        ApiCommandResult EndExecuteCommand(Guid executionId);

        [OperationContract]
        ApiCommandResult CancelCommand(Guid executionId);

        [OperationContract]
        ApiCommandResult EnqueueResourceCommand(Guid reservationId, string resourceFullName, string commandName,
                                                string[] parameterValues, bool? printOutput);

        [OperationContract]
        ApiCommandResult BeginResetDriver(Guid reservationId, string resourceFullName);

        [OperationContract]
        ApiCommandResult DeleteFolder(string resourceFullPath);

        [OperationContract]
        ApiCommandResult CreateRouteInReservation(string reservationId, string sourceResourceFullName,
                                                  string targetResourceFullName, bool overrideActiveRoutes,
                                                  string mappingType, int maxHops, string routeAlias, bool isShared);

        [OperationContract]
        ApiCommandResult CreateRoutesInReservation(string reservationId, string[] sourceResourcesFullName,
                                                   string[] targetResourcesFullName, bool overrideActiveRoutes,
                                                   string mappingType, int maxHops, string routeAlias, bool isShared);

        [OperationContract]
        ApiCommandResult UpdateConnectorAliasInReservation(Guid reservationId, string sourceResourceFullName,
                                                           string targetResourceFullName, string direction,
                                                           string alias);

        [OperationContract]
        ApiCommandResult UpdateRouteAliasesInReservation(string reservationId,
                                                         UpdateRouteAliasRequest[] routeAliases);

        [OperationContract]
        ApiCommandResult SetRouteAttributes(Guid reservationId, string sourceResourceFullName,
                                            string targetResourceFullName, string routeAttributesChangeTarget,
                                            string[] attributeRequests);

        [OperationContract]
        ApiCommandResult SetConnectorAttributes(Guid reservationId, string sourceResourceFullName,
                                                string targetResourceFullName, AttributeNameValue[] attributeRequests);

        [OperationContract]
        ApiCommandResult SetRouteAttributesViaAlias(Guid reservationId, string routeAlias,
                                                    string routeAttributesChangeTarget, string[] attributeRequests);

        [OperationContract]
        ApiCommandResult SetConnectorAttributesViaAlias(Guid reservationId, string connectorAlias,
                                                        AttributeNameValue[] attributeRequests);

        [OperationContract]
        ApiCommandResult UpdateResourceDriver(string resourceFullName, string driverName);

        [OperationContract]
        ApiCommandResult SetServiceDriver(string serviceName, string driverName);

        [OperationContract]
        ApiCommandResult BeginPowerOnResource(Guid reservationId, string resourceFullPath, string[] powerPortsFullPath);

        [OperationContract]
        ApiCommandResult EndPowerOnResource(Guid executionId);


        [OperationContract]
        ApiCommandResult BeginExecuteResourceConnectedCommand(Guid reservationId, string resourceFullPath,
                                                              string commandName, string commandTag,
                                                              string[] parametersValues, string[] connectedPortsFullPath,
                                                              bool? printOutput);

        [OperationContract]
        ApiCommandResult EndExecuteResourceConnectedCommand(Guid executionId);

        [OperationContract]
        ApiCommandResult BeginPowerOffResource(Guid reservationId, string resourceFullPath,
                                               string[] powerPortsFullPath);

        [OperationContract]
        ApiCommandResult EndPowerOffResource(Guid executionId);

        [OperationContract]
        ApiCommandResult BeginPowerCycleResource(Guid reservationId, string resourceFullPath, string[] powerPortsFullPath,
                                                 double delay);

        [OperationContract]
        ApiCommandResult EndPowerCycleResource(Guid executionId);

        [OperationContract]
        ApiCommandResult GetResourceCommands(string resourceFullPath);

        [OperationContract]
        ApiCommandResult GetServiceCommands(string serviceName);

        [OperationContract]
        ApiCommandResult FindResources(string resourceFamily, string resourceModel, DateTime? fromTime,
                                       DateTime? untilTime, AttributeNameValue[] attributeValues, bool showAllDomains,
                                       string resourceFullName = null, bool? exactName = null,
                                       bool? includeSubResources = null, string resourceAddress = null,
                                       string resourceUniqueIdentifier = null, int? maxResults = null);

        [OperationContract]
        ApiCommandResult GetReservationServicesPositions(Guid reservationId);

        [OperationContract]
        ApiCommandResult GetReservationResourcesPositions(string reservationId);

        [OperationContract]
        ApiCommandResult SetReservationResourcePosition(string reservationId, string resourceFullName, double x, double y);

        [OperationContract]
        ApiCommandResult ExtendReservation(Guid reservationId, int minutesToAdd);

        [OperationContract]
        ApiCommandResult GetReservationRemainingTime(Guid reservationId);

        [OperationContract]
        ApiCommandResult BeginLogoutTNSession(Guid reservationId, string resourceFullName,
                                              string[] consolePortsFullName, double baudRate);

        [OperationContract]
        ApiCommandResult EndLogoutTNSession(Guid executionId);

        [OperationContract]
        ApiCommandResult BeginClearAndResetConsole(Guid reservationId, string resourceFullName,
                                                   string[] consolePortsFullName,
                                                   double baudRate);

        [OperationContract]
        ApiCommandResult EndClearAndResetConsole(Guid executionId);

        [OperationContract]
        ApiCommandResult BeginSetConsoleForXModem(Guid reservationId, string resourceFullName,
                                                   string[] consolePortsFullName,
                                                   double baudRate);

        [OperationContract]
        ApiCommandResult EndSetConsoleForXModem(Guid executionId);

        [OperationContract]
        ApiCommandResult BeginSetBaudRate(Guid reservationId, string resourceFullName, string[] consolePortsFullName, double baudRate);

        [OperationContract]
        ApiCommandResult EndSetBaudRate(Guid executionId);

        [OperationContract]
        ApiCommandResult AddNewUser(string username, string password, string email, bool isActive, bool isAdmin);

        [OperationContract]
        ApiCommandResult AddNewGroup(string groupName, string description, string groupRole);

        [OperationContract]
        ApiCommandResult AddUsersToGroup(string[] usernames, string groupName);

        [OperationContract]
        ApiCommandResult RemoveUsersFromGroup(string[] usernames, string groupName);

        [OperationContract]
        ApiCommandResult UpdateUser(string name, string email, bool isActive);

        [OperationContract]
        ApiCommandResult UpdateGroup(string name, string newName, string description, string groupRole);

        [OperationContract]
        ApiCommandResult UpdateUserGroups(string username, string[] groupsNames);

        [OperationContract]
        ApiCommandResult DeleteUser(string userName);

        [OperationContract]
        ApiCommandResult DeleteGroup(string groupName);

        [OperationContract]
        ApiCommandResult GetUserDetails(string username);

        [OperationContract]
        ApiCommandResult GetAllUsersDetails();

        [OperationContract]
        ApiCommandResult GetGroupsDetails();

        [OperationContract]
        ApiCommandResult GenerateUtilizationReport(string resourceFamilyName, DateTime fromDate,
                                                   DateTime toDate, string resourceFullName, string resourceModelName,
                                                   bool includeChildResources, string groupBy, string utilizationReportType);

        [OperationContract]
        ApiCommandResult DeleteDomain(string domainName);

        [OperationContract]
        ApiCommandResult ExportFamiliesAndModels();

        [OperationContract]
        ApiCommandResult AddNewDomain(string domainName, string description);

        [OperationContract]
        ApiCommandResult AddResourcesToDomain(string domainName, string[] resourcesNames, bool includeDecendants);

        [OperationContract]
        ApiCommandResult CopyDomainsResources(string[] sourceDomains, string targetDomain);

        [OperationContract]
        ApiCommandResult RemoveResourcesFromDomain(string domainName, string[] resourcesNames);

        [OperationContract]
        ApiCommandResult AddTopologiesToDomain(string domainName, string[] topologyNames);

        [OperationContract]
        ApiCommandResult UpdateDomainTopologiesFolder(string domainName, string topologiesFolder);

        [OperationContract]
        ApiCommandResult UpdateTopologyOwner(string topologyName, string ownerName);

        [OperationContract]
        ApiCommandResult GetDomainDetails(string domainName);

        [OperationContract]
        ApiCommandResult RemoveTopologiesFromDomain(string domainName, string[] topologyNames);

        [OperationContract]
        ApiCommandResult SetGroupDomainPermissions(string domainName, string groupName, bool viewOnly);

        [OperationContract]
        ApiCommandResult AddGroupsToDomain(string domainName, string[] groupNames, bool readOnly);

        [OperationContract]
        ApiCommandResult RemoveGroupsFromDomain(string domainName, string[] groupNames);

        [OperationContract]
        ApiCommandResult GetGroupDomains(string groupName);

        [OperationContract]
        ApiCommandResult SyncResourceFromDevice(string resourceFullPath);

        [OperationContract]
        ApiCommandResult SyncResourceToDevice(string resourceFullPath);

        [OperationContract]
        ApiCommandResult AutoLoad(string resourceFullPath);

        [OperationContract]
        ApiCommandResult CancelSync(Guid syncCommnadId);

        [OperationContract]
        ApiCommandResult GetServerDateAndTime();

        [OperationContract]
        ApiCommandResult SetResourceSharedState(Guid reservationId, string[] resourcesFullName, bool isShared);

        [OperationContract]
        ApiCommandResult UpdateUserPassword(string username, string newPassword);

        [OperationContract]
        ApiCommandResult AddRoutesToReservation(Guid reservationId, string[] sourceResourcesFullName, string[] targetResourcesFullName, string mappingType, int maxHops, string routeAlias, bool isShared);

        [OperationContract]
        ApiCommandResult GetRoutesSolution(Guid reservationId, string[] sourceResourcesFullName, string[] targetResourcesFullName, string mappingType, int maxHops, bool isShared);

        [OperationContract]
        ApiCommandResult RemoveRoutesFromReservation(Guid reservationId, string[] endpoints, string mappingType);

        [OperationContract]
        ApiCommandResult RemoveConnectorsFromReservation(Guid reservationId, string[] endpoints);

        [OperationContract]
        ApiCommandResult ConnectRoutesInReservation(Guid reservationId, string[] endpoints, string mappingType);

        [OperationContract]
        ApiCommandResult SetConnectorsInReservation(Guid reservationId, SetConnectorRequest[] connectors);

        [OperationContract]
        ApiCommandResult GetServerTimeZones();

        [OperationContract]
        ApiCommandResult ArchiveDomain(string domainName);

        [OperationContract]
        ApiCommandResult UnarchiveDomain(string domainName);

        [OperationContract]
        ApiCommandResult GetResourceAvailability(string[] resourcesNames, bool showAllDomains);

        [OperationContract]
        ApiCommandResult GetResourceAvailabilityInTimeRange(string[] resourcesNames, DateTime startTime, DateTime endTime, bool showAllDomains);

        [OperationContract]
        ApiCommandResult AddPermittedUsersToReservation(Guid reservationId, string[] usernames);

        [OperationContract]
        ApiCommandResult RemovePermittedUsersFromReservation(Guid reservationId, string[] usernames);

        [OperationContract]
        ApiCommandResult UpdateTopologyDriver(string topologyFullPath, string driverName);

        [OperationContract]
        ApiCommandResult GetTopologyCommands(Guid reservationId);

        [OperationContract]
        ApiCommandResult GetEnvironmentCommands(Guid reservationId);

        [OperationContract]
        ApiCommandResult BeginExecuteTopologyCommand(Guid reservationId, string commandName, string[] parameterValues, bool? printOutput);

        [OperationContract]
        ApiCommandResult EndExecuteTopologyCommand(Guid executionId);

        [OperationContract]
        ApiCommandResult CancelTopologyCommand(Guid executionId);

        [OperationContract]
        ApiCommandResult EnqueueTopologyCommand(Guid reservationId, string commandName, string[] parameterValues, bool? printOutput);

        [OperationContract]
        ApiCommandResult GetTopologyCategories();

        [OperationContract]
        ApiCommandResult GetCategoriesOfTopology(string topologyPath);

        [OperationContract]
        ApiCommandResult GetTopologiesByCategory(string categoryName, string categoryValue);

        [OperationContract]
        ApiCommandResult SetTopologyCategory(string topologyFullPath, string categoryName, string categoryValue);

        [OperationContract]
        ApiCommandResult RemoveTopologyCategory(string topologyFullPath, string categoryName);

        [OperationContract]
        ApiCommandResult GetAbstractTemplateList();

        [OperationContract]
        ApiCommandResult GetServices(string categoryName = null, string serviceName = null);

        [OperationContract]
        ApiCommandResult AddServiceToReservation(Guid reservationId, string serviceName, string alias, AttributeNameValue[] attributes);

        [OperationContract]
        ApiCommandResult RemoveServicesFromReservation(Guid reservationId, string[] services);

        [OperationContract]
        ApiCommandResult SetServiceLiveStatus(Guid reservationId, string serviceAlias, string liveStatusName, string additionalInfo);

        [OperationContract]
        ApiCommandResult SetReservationServicePosition(string reservationId, string serviceAlias, double x, double y);

        [OperationContract]
        ApiCommandResult SetServiceAttributesValues(string reservationId, string serviceAlias, AttributeNameValue[] attributeRequests);

        [OperationContract]
        ApiCommandResult BeginExecuteServiceCommand(Guid reservationId, string serviceAlias, string commandName, string[] parameterValues, bool? printOutput);

        [OperationContract]
        ApiCommandResult EndExecuteServiceCommand(Guid executionId);

        [OperationContract]
        ApiCommandResult GetResourceConnectedCommands(string resourceFullPath);

        [OperationContract]
        ApiCommandResult EnqueueServiceCommand(Guid reservationId, string serviceAlias, string commandName, string[] parameterValues, bool? printOutput);

        [OperationContract]
        ApiCommandResult WriteMessageToReservationOutput(Guid reservationId, string message);

        [OperationContract]
        ApiCommandResult UpdateUsersLimitations(UserUpdateRequest[] userUpdateRequests);

        [OperationContract]
        ApiCommandResult EnqueueEnvironmentCommand(Guid reservationId, string commandName, InputNameValue[] commandInputs, bool printOutput);

        [OperationContract]
        ApiCommandResult BeginExecuteEnvironmentCommand(Guid reservationId, string commandName, InputNameValue[] commandInputs, bool printOutput);

        [OperationContract]
        ApiCommandResult EndExecuteEnvironmentCommand(Guid executionId);

        [OperationContract]
        ApiCommandResult GetStoppingCommandsInReservation(Guid reservationId, string commandType = null);

        [OperationContract]
        ApiCommandResult EnqueueCommand(Guid reservationId, string targetName, string targetType, string commandName, InputNameValue[] commandInputs, bool printOutput);

        [OperationContract]
        ApiCommandResult BeginExecuteCommandNew(Guid reservationId, string targetName, string targetType, string commandName, InputNameValue[] commandInputs, bool printOutput);

        [OperationContract]
        ApiCommandResult EndExecuteCommandNew(Guid executionId);

        [OperationContract]
        ApiCommandResult DeleteResourceTemplate(string resourceTemplateName);

        [OperationContract]
        ApiCommandResult AddAppToReservation(string reservationId, string appName, double? positionX, double? positionY);

        [OperationContract]
        ApiCommandResult RemoveAppFromReservation(string reservationId, string appName);

        [OperationContract]
        ApiCommandResult UpdateDriver(string driverName, byte[] driverFile, string driverFileName);

        [OperationContract]
        ApiCommandResult UpdateScript(string scriptName, byte[] driver, string fileName);

        [OperationContract]
        ApiCommandResult GetAppsDetailsInReservation(string reservationId, string[] appNames);
    }


    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.18020")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.valralor.com/ResourceManagement/ApiComman" +
        "dResult.xsd")]
    public enum InputType
    {
        Quantity,

        Models,

        Attributes,
    }


    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.18020")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.valralor.com/ResourceManagement/ApiComman" +
        "dResult.xsd")]
    public enum RecurrenceType
    {
        None,

        Occurrence,

        ChangedOccurrence,
    }


    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.18020")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.valralor.com/ResourceManagement/ApiComman" +
        "dResult.xsd")]
    public enum ReservationProvisioningStatus
    {
        [System.Xml.Serialization.XmlEnum("Not Run")]
        NotRun,

        [System.Xml.Serialization.XmlEnum("Setup")]
        Setup,

        [System.Xml.Serialization.XmlEnum("Ready")]
        Ready,

        [System.Xml.Serialization.XmlEnum("Teardown")]
        Teardown,

        [System.Xml.Serialization.XmlEnum("Error")]
        Error,
    }
}
