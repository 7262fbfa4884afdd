/*
 * Exposes a remote resource-management service as synchronous methods that take and return plain
 * strings, Guids and string matrices. The static constructor loads two assemblies from embedded
 * bytes and hooks an assembly resolver so they can be found later. Logon or SecureLogon builds the
 * service locator from an embedded catalog and records the user; most other public methods depend
 * on that, because they run through ServiceCallWrapper, which rejects calls while no user is
 * recorded. Each call reaches the service through the Service property, which makes or reuses a
 * channel keyed by the current thread. A failed call becomes a TestShellAPIException. On success
 * the typed response is cast, flattened into matrices by the helper classes and, in the overloads
 * that return it, serialized to XML with namespaces removed.
 */
using BRAVEBEX.TestShell.Server.ResourceManagement.Plugins.ApiPlugin;
using BRAVEBEX.TestShell.Server.ResourceManagement.Service;
using BRAVEBEX.TestShell.Server.ResourceManagement.Service.Domain.TopologyAggregate;
using ValraLor.Contracts.ResourceManagement;
using ValraLor.Infrastructure.Common.Authentication;
using ValraLor.Infrastructure.Common.Helpers;
using ValraLor.Infrastructure.Common.Services;
using ValraLor.ResourceManagement.DataAccess.Helpers;
using ValraLor.ResourceManagement.Service.APIService;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Attributes;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Connections;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Routes;
using BRAVEBEX.Contracts.ResourceManagement.Service;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace TestShellAPICore
{
	/// <summary>
	/// Deriving from MarshalByRefObject lets code in another AppDomain use an instance through a
	/// proxy, so calls and out parameters cross that boundary to this object instead of working on
	/// a copy of it.
	/// </summary>
	public class TestShellAPICore : MarshalByRefObject
	{
		/// <summary>
		/// Manifest resource in this assembly that holds the service catalog text.
		/// InitializeServiceLocator replaces the server address and port placeholders in it before
		/// passing it to the locator.
		/// </summary>
		private const string ServiceCatalogResourcePath = "TestShellAPICore.ResourceManagerLibrary.ServiceCatalog.xml";

		/// <summary>
		/// Manifest resource in this assembly that holds the raw bytes of the infrastructure
		/// assembly, which the static constructor loads first.
		/// </summary>
		private const string InfrastructureCommonResourcePath =
			"TestShellAPICore.ValraLor.Infrastructure.Common.dll";

		/// <summary>
		/// Unlike the other two resources, this one is read from the manifest of the infrastructure
		/// assembly itself, so that assembly has to be loaded before these bytes can be fetched.
		/// </summary>
		private const string Log4NetResourcePath =
			"ValraLor.Infrastructure.Common.Logging.Log4Net.log4net.dll";

		/// <summary>
		/// The constructor stores these and only a logon reads them, to fill the catalog
		/// placeholders. The constructor rejects a null or empty address, but any int is accepted
		/// for the port and written into the catalog as it is.
		/// </summary>
		private readonly string m_ServerAddress;
		private readonly int m_ServerPort;
		/// <summary>
		/// Per-instance lock held around proxy creation in CreateProxyIfNeeded and around the
		/// operation-context edit in SaveSynchronizationCancelId.
		/// </summary>
		private readonly object m_Locker = new object();
		/// <summary>
		/// Set only after a logon call succeeds and cleared by Logoff. A null or empty value means
		/// logged off; ServiceCallWrapper refuses any call that verifies logon while the field is
		/// in that state.
		/// </summary>
		private string m_LoggedInUserName;
		/// <summary>
		/// Static list that the static constructor fills with the assemblies it loads from embedded
		/// bytes. CurrentDomainAssemblyResolve searches only this list, so it is the only place the
		/// resolver can return an assembly from.
		/// </summary>
		private static readonly List<Assembly> LoadedAssembly = new List<Assembly>();

		/// <summary>
		/// Default constructor, only for serialization purposes
		/// </summary>
		internal TestShellAPICore()
		{
		}

		/// <summary>
		/// Only validates and stores the endpoint. No catalog is loaded and no channel is opened
		/// until Logon or SecureLogon calls InitializeServiceLocator.
		/// </summary>
		public TestShellAPICore(string serverAddress, int serverPort)
		{
			// A null or empty address throws ArgumentException here, before either field is
			// assigned.
			ValidateNotNullOrEmpty(serverAddress, "serverAddress");

			m_ServerAddress = serverAddress;
			m_ServerPort = serverPort;
		}

		/// <summary>
		/// Empty on purpose. Calling any static member runs the static constructor first, so a
		/// caller can use this method to register the resolver and load the embedded assemblies
		/// before creating an instance.
		/// </summary>
		public static void Init()
		{
		}

		static TestShellAPICore()
		{
			// The handler is attached before any load, so any assembly request that the runtime
			// cannot satisfy on its own from then on is matched against LoadedAssembly.
			AppDomain.CurrentDomain.AssemblyResolve += CurrentDomainAssemblyResolve;
			// Loading from a byte array gives an assembly with no file location. It is added to
			// the list so that the resolver can hand it back when other code asks for it by name.
			var infrastructureAssemblyBytes = GetEmbeddedResourceAssemblyBytes(Assembly.GetExecutingAssembly(), InfrastructureCommonResourcePath);
			var infrastructureAssembly = AppDomain.CurrentDomain.Load(infrastructureAssemblyBytes);
			LoadedAssembly.Add(infrastructureAssembly);
			// This step depends on the two lines above: the log4net bytes live inside the
			// infrastructure assembly's manifest, so that assembly must already be loaded.
			var log4netAssemblyBytes = GetEmbeddedResourceAssemblyBytes(infrastructureAssembly, Log4NetResourcePath);
			var log4netAssembly = AppDomain.CurrentDomain.Load(log4netAssemblyBytes);
			LoadedAssembly.Add(log4netAssembly);
		}

		/// <summary>
		/// Uses the same empty-name test as ServiceCallWrapper, so it reports exactly the state in
		/// which wrapped calls with logon verification are rejected.
		/// </summary>
		internal bool IsLoggedOn
		{
			get { return !String.IsNullOrEmpty(m_LoggedInUserName); }
		}

		/// <summary>
		/// Password logon. It rebuilds the locator, calls the service without the logon check, then
		/// stores the credentials and domain in LogOnManager before marking this instance as logged
		/// on.
		/// </summary>
		public void Logon(string username, string password, string domainName)
		{
			ValidateNotNullOrEmpty(username, "username");
			ValidateNotNullOrEmpty(password, "password");

			// Each logon reinitializes the locator and reloads the catalog with this instance's
			// address and port, before the Service property first asks for a proxy.
			InitializeServiceLocator(m_ServerAddress, m_ServerPort);

			// verifyLogon is false because m_LoggedInUserName is not set yet; with the default,
			// the wrapper would reject the logon call itself.
			var result = ServiceCallWrapper(() => Service.Logon(username, password, domainName), false);
			var logonResult = (LogonResponseInfo)result.ResponseInfo;
			// The username and password given by the caller, not values taken from the response,
			// are what LogOnManager keeps.
			LogOnManager.SetLogon(username, password, false, false, Guid.Empty);
			// The domain id comes back as a string and is parsed by the Guid constructor. That
			// runs outside the wrapper, so text that is not a Guid throws FormatException
			// directly.
			var logonDomain = new LogonDomain(logonResult.Domain.Name, logonResult.Domain.Description,
				new Guid(logonResult.Domain.DomainId));
			LogOnManager.SetDomain(logonDomain);
			// Assigned last, so if any earlier step throws, the field keeps whatever it held
			// before this call.
			m_LoggedInUserName = username;
		}

		/// <summary>
		/// Token logon. It follows the same order as Logon, but the user name comes from the
		/// response and LogOnManager is given an empty password.
		/// </summary>
		public void SecureLogon(string token, string domainName)
		{
			ValidateNotNullOrEmpty(token, "token");

			InitializeServiceLocator(m_ServerAddress, m_ServerPort);

			// verifyLogon is false for the same reason as in Logon: the instance is not yet marked
			// as logged on.
			var result = ServiceCallWrapper(() => Service.SecureLogon(token, domainName), false);
			var logonResult = (LogonResponseInfo)result.ResponseInfo;
			LogOnManager.SetLogon(logonResult.User.Name, string.Empty, false, false, Guid.Empty);
			var logonDomain = new LogonDomain(logonResult.Domain.Name, logonResult.Domain.Description,
				new Guid(logonResult.Domain.DomainId));
			LogOnManager.SetDomain(logonDomain);
			// The stored name is the one the server returned, so IsLoggedOn and the wrapper's
			// check depend on the response carrying a non-empty user name.
			m_LoggedInUserName = logonResult.User.Name;
		}

		/// <summary>
		/// Static and local: it delegates to PathHelper and needs neither logon nor the service.
		/// </summary>
		public static string GetExecutingDirectory()
		{
			return PathHelper.GetExecutingDirectory();
		}

		public void Logoff()
		{
			// The service is told to log off only when this instance has a user recorded;
			// otherwise the method just clears the field.
			if (!string.IsNullOrEmpty(m_LoggedInUserName))
			{
				ServiceCallWrapper(() => Service.Logoff(null), true);
			}
			// Not reached if the wrapped call throws, so a logoff that fails leaves the instance
			// marked as logged on.
			m_LoggedInUserName = null;
		}

		/// <summary>
		/// The out-resultXml overload of ServiceCallWrapper returns the serialized response
		/// together with the typed result; the cast then reads the two live-status fields from it.
		/// </summary>
		public void GetResourceLiveStatus(string resourceFullPath, out string liveStatusName, out string additionalInfo,
			out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetResourceLiveStatus(resourceFullPath), out resultXml);
			// The cast runs outside ServiceCallWrapper, so a response of another type would
			// surface as InvalidCastException rather than TestShellAPIException. The same holds
			// for the casts in the other methods.
			var liveStatusInfo = (ResourceLiveStatusInfo)result.ResponseInfo;
			liveStatusName = liveStatusInfo.liveStatusName;
			additionalInfo = liveStatusInfo.liveStatusDescription;
		}

		public void SetResourceLiveStatus(string resourceFullName, string liveStatusName, string additionalInfo,
			out string resultXml)
		{
			ServiceCallWrapper(() => Service.SetResourceLiveStatus(resourceFullName, liveStatusName, additionalInfo),
				out resultXml);
		}

		/// <summary>
		/// Uses the overload without resultXml, so no XML is built. The helper turns the returned
		/// zones into a two-dimensional array.
		/// </summary>
		public void GetServerTimeZones(out string[,] timeZones)
		{
			var result = ServiceCallWrapper(() => Service.GetServerTimeZones());
			var timeZonesResponse = (GetServerTimeZonesResponse)result.ResponseInfo;
			timeZones = ApiCommandResultHelper.ConvertTimeZoneToArray(timeZonesResponse.TimeZones);
		}

		/// <summary>
		/// Local only: it sets the client time zone id in TimeZoneHelper without calling the server
		/// or checking logon. On Mono, setting an id here is what gets past the "Local" check in
		/// ServiceCallWrapper.
		/// </summary>
		public void SetServerTimeZoneId(string timeZone)
		{
			TimeZoneHelper.SetTimeZoneId(timeZone);
		}

		public void SetReservationLiveStatus(Guid reservationId, string liveStatusName, string additionalInfo)
		{
			ServiceCallWrapper(() => Service.SetReservationLiveStatus(reservationId, liveStatusName, additionalInfo));
		}

		/// <summary>
		/// Reservation ids are passed as strings without parsing. The returned statuses are
		/// flattened into a matrix by the same helper GetReservationDetails uses for its single
		/// status.
		/// </summary>
		public void GetReservationsLiveStatus(string[] reservationIds, out string[,] statusesArray)
		{
			var result = ServiceCallWrapper(() => Service.GetReservationsLiveStatus(reservationIds));
			var reservationLiveStatusInfo = (ReservationLiveStatusInfo)result.ResponseInfo;
			statusesArray =
				ApiCommandResultHelper.ConvertLiveStatusListToMatrixRepresentation(
					reservationLiveStatusInfo.ReservationLiveStatuses);
		}

		/// <summary>
		/// One service call returns the resource and its children; the helper splits them into a
		/// resource matrix and an attributes matrix.
		/// </summary>
		public void GetResourceDetails(string resourceFullPath, bool showAllDomains, out string[,] resource,
			out string[,] attributes, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetResourceDetails(resourceFullPath, showAllDomains),
				out resultXml);
			var resourceInfo = (ResourceInfo)result.ResponseInfo;
			ApiCommandResultHelper.ConvertResourceWithChildrenToMatrixRepresentation(resourceInfo, out resource, out attributes);
		}

		public void GetAttributeValue(string resourceFullPath, string attributeName, out string attributeValue,
			out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetAttributeValue(resourceFullPath, attributeName), out resultXml);
			var attValueInfo = (AttributeValueInfo)result.ResponseInfo;
			attributeValue = attValueInfo.Value;
		}

		/// <summary>
		/// The categories array from the response is returned as it is, with no conversion.
		/// </summary>
		public void GetTopologyCategories(out string[] categories, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetTopologyCategories(), out resultXml);

			var categoryListInfo = (CategoryListInfo)result.ResponseInfo;
			categories = categoryListInfo.Categories;
		}

		public void GetCategoriesOfTopology(string topologyPath, out string[,] categories, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetCategoriesOfTopology(topologyPath), out resultXml);

			var categoryListInfo = (CategoriesOfTopologyInfo)result.ResponseInfo;
			// The category names become the title row and a single row of values is passed under
			// them. For categories (A, 1) and (B, 2), the titles are A and B and the row is 1 and
			// 2.
			categories = ApiCommandResultHelper.ConvertToTitledMaxtrix(categoryListInfo.Categories.Select(topoCategoryInfo => topoCategoryInfo.Name).ToArray(), new [] {categoryListInfo.Categories.Select(topoCategoryInfo => topoCategoryInfo.Value).ToArray()});
		}

		public void GetTopologiesByCategory(string categoryName, string categoryValue,
			out string[] topologiesFullPath, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetTopologiesByCategory(categoryName, categoryValue),
				out resultXml);
			var topologiesByCategoryInfo = (TopologiesByCategoryInfo)result.ResponseInfo;
			topologiesFullPath = topologiesByCategoryInfo.Topologies;
		}

		public void SetTopologyCategory(string topologyFullPath, string categoryName, string categoryValue)
		{
			ServiceCallWrapper(() => Service.SetTopologyCategory(topologyFullPath, categoryName, categoryValue));
		}

		public void RemoveTopologyCategory(string topologyFullPath, string categoryName)
		{
			ServiceCallWrapper(() => Service.RemoveTopologyCategory(topologyFullPath, categoryName));
		}

		/// <summary>
		/// The returned names are the response's Topologies array, unchanged.
		/// </summary>
		public void GetActiveTopologyNames(out string[] reservedTopologyNames, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetActiveTopologyNames(), out resultXml);
			var topologyListInfo = (TopologyListInfo)result.ResponseInfo;
			reservedTopologyNames = topologyListInfo.Topologies;
		}

		public void ReleaseResourcesFromReservation(Guid reservationId, string[] resourcesFullPath)
		{
			ServiceCallWrapper(() => Service.ReleaseResourcesFromReservation(reservationId, resourcesFullPath));
		}

		public void ReleaseTopologyResources(Guid reservationId, string topologyFullPath)
		{
			ServiceCallWrapper(() => Service.ReleaseTopologyResources(reservationId, topologyFullPath));
		}

		public void SetAttributeValue(string resourceFullPath, string attributeName, string attributeValue)
		{
			ServiceCallWrapper(() => Service.SetAttributeValue(resourceFullPath, attributeName, attributeValue));
		}

		/// <summary>
		/// Bulk attribute update. The shape is checked and the matrix is parsed before the wrapped
		/// call, and the channel timeout is raised for the duration of the call.
		/// </summary>
		public void SetAttributesValues(string[,] resourcesAttributesUpdateRequests)
		{
			// Dimension 1 is the column count, and only exactly three columns pass. This check and
			// the row limit run before ServiceCallWrapper, so they throw TestShellAPIException
			// even when no user is logged on.
			if (resourcesAttributesUpdateRequests.GetLength(1) != 3)
			{
				ThrowGeneralException(
					"The resources, attributes and values matrix must have 3 columns (Resource, Attribute Name, Attribute Value).");
			}

			// Rows are dimension 0. Exactly 10000 rows are accepted; 10001 throws.
			if (resourcesAttributesUpdateRequests.GetLength(0) > 10000)
			{
				ThrowGeneralException("The maximum length of the matrix must be lower than 10000.");
			}

			// Parsing happens outside the wrapper, so any exception the parser throws reaches the
			// caller without being converted.
			var attributeValueInfoArray =
				ApiCommandRequestHelper.ParseResourcesAttributesUpdateRequest(resourcesAttributesUpdateRequests);
			ServiceCallWrapper(() =>
			{
				// This runs inside the wrapper, after the logon check. It creates the current
				// thread's proxy if it is missing and returns its key, which is needed to read and
				// set the timeout.
				var serviceKey = CreateProxyIfNeeded();
				var previousTimeout = ServiceLocator.GetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey);

				// Raises the operation timeout to two hours for the bulk update. The finally block
				// puts back the previous value even if the call throws, so later calls on this
				// thread's proxy keep their usual timeout.
				ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, TimeSpan.FromHours(2));
				try
				{
					return Service.SetAttributesValues(attributeValueInfoArray);
				}
				finally
				{
					ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, previousTimeout);
				}
			});
		}

		/// <summary>
		/// Lists resources under a folder and flattens them into a matrix.
		/// </summary>
		public void GetResourceList(string folderFullPath, out string[,] resources, out string resultXml)
		{
			// A null folder is sent as an empty string.
			folderFullPath = folderFullPath ?? string.Empty;
			var result = ServiceCallWrapper(() => Service.GetResourceList(folderFullPath), out resultXml);
			var resourceListInfo = (ResourceListInfo)result.ResponseInfo;
			resources = ApiCommandResultHelper.ConvertResourceListToMatrixRepresentation(resourceListInfo);
		}

		public void MapPorts(string sourcePort, string destinationPort, MappingType mappingType)
		{
			// The conversion runs before the wrapper, so an undefined MappingType throws
			// InvalidEnumArgumentException without the logon check and without being converted.
			var mappingTypeStr = MappingTypeToString(mappingType);
			ServiceCallWrapper(() => Service.MapPorts(sourcePort, destinationPort, mappingTypeStr));
		}

		/// <summary>
		/// Maps each element with the single-value overload and keeps the array order.
		/// </summary>
		private static string[] MappingTypeToString(MappingType[] mappingType)
		{
			return mappingType.Select(MappingTypeToString).ToArray();
		}

		/// <summary>
		/// Converts the enum to the strings sent to the service: Bidirectional gives "bi" and
		/// Unidirectional gives "uni". Any other value, such as an out-of-range cast, goes to the
		/// default branch.
		/// </summary>
		private static string MappingTypeToString(MappingType mappingType)
		{
			switch (mappingType)
			{
				case MappingType.Bidirectional:
					return "bi";

				case MappingType.Unidirectional:
					return "uni";

				default:
					throw new InvalidEnumArgumentException("mapping type is invalid"); // should not happen
			}
		}

		public void UnMapPorts(string portA, string portB)
		{
			ServiceCallWrapper(() => Service.UnMapPorts(portA, portB));
		}

		/// <summary>
		/// Single-resource lock. It uses the same save, raise and restore timeout pattern as the
		/// bulk methods, with 30 minutes instead of two hours.
		/// </summary>
		public void LockResource(Guid reservationId, string resourceFullPath)
		{
			ServiceCallWrapper(() =>
			{
				var serviceKey = CreateProxyIfNeeded();
				var previousTimeout = ServiceLocator.GetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey);

				ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, TimeSpan.FromMinutes(30));
				try
				{
					return Service.LockResource(reservationId, resourceFullPath);
				}
				finally
				{
					ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, previousTimeout);
				}
			});
		}

		public void UnlockResource(Guid reservationId, string resourceFullPath)
		{
			ServiceCallWrapper(() => Service.UnlockResource(reservationId, resourceFullPath));
		}

		/// <summary>
		/// Activates a topology and returns it, its resources and attributes, its routes with their
		/// segments, and its connectors, all taken from one ActiveTopologyInfo.
		/// </summary>
		public void ActivateTopology(Guid reservationId, string topologyFullPath, out string[,] activatedTopology,
			out string[,] resources, out string[,] attributes, out string[,] routes, out string[,] connectors, out string[,] segments,
			out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.ActivateTopology(reservationId, topologyFullPath),
				out resultXml);
			var activateTopologyInfo = (ActiveTopologyInfo)result.ResponseInfo;

			// The single topology is wrapped in a one-element array so that the converter written
			// for lists of active topologies can be reused.
			ApiCommandResultHelper.ConvertActiveTopologiesToMatrixRepresentation(new[]{ activateTopologyInfo }, out activatedTopology, out resources, out attributes, true);
			ApiCommandResultHelper.ConvertRoutesToMatrixRepresentation(activateTopologyInfo.Routes, out routes, out segments);
			connectors = ApiCommandResultHelper.ConvertConnectorsToMatrixRepresentation(activateTopologyInfo.Connectors);
		}

		/// <summary>
		/// The reservation id is a string here, not a Guid, and is passed on without parsing. Only
		/// the serialized response is returned.
		/// </summary>
		public void SaveReservationAsTopology(string reservationId, string folderFullPath, string topologyName,
			bool includeInactiveRoutes, out string resultXml)
		{
			ServiceCallWrapper(
				() => Service.SaveReservationAsTopology(reservationId, folderFullPath, topologyName, includeInactiveRoutes),
				out resultXml);
		}

		/// <summary>
		/// Fills every out parameter from one TopologyInfo. Scalar fields are copied directly and
		/// each collection is flattened by its own ApiCommandResultHelper converter.
		/// </summary>
		public void GetTopologyDetails(string topologyFullPath, out string owner, out string instructions,
			out string[,] resources, out string[,] attributes, out string[,] abstractResources,
			out string[,] abstractResourcesAttributes, out string[,] abstractResourcesRequiredAttributes,
			out string[,] routes, out string[,] segments, out string driver, out string[,] globalInputs,
			out string[,] requirementsInputs, out string[,] additionalInfoInputs, out string[,] connectors, out string[,] connectorAttributes,
			out string alias, out string type, out string state, out string[,] parentTopology,
			out string[,] services, out string[,] serviceAttributes, out string[,] apps, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetTopologyDetails(topologyFullPath), out resultXml);
			var myTemplateInfo = (TopologyInfo)result.ResponseInfo;
			owner = myTemplateInfo.Owner;
			instructions = myTemplateInfo.Instructions;
			driver = myTemplateInfo.Driver;
			type = myTemplateInfo.Type;
			state = myTemplateInfo.State;
			alias = myTemplateInfo.Alias;
			
			// A missing parent topology becomes an empty array instead of null, so the converter
			// always receives an array.
			var parentTopoInfos = myTemplateInfo.ParentTopology != null
				? myTemplateInfo.ParentTopology.AsArray() : new TopologyShortInfo[0];
			ApiCommandResultHelper.ConvertTopologyShrotInfoToMatrix(parentTopoInfos, out parentTopology);

			ApiCommandResultHelper.ConvertTopologyResourcesToMatrixRepresentation(myTemplateInfo.Resources, out resources, out attributes);
			ApiCommandResultHelper.ConvertTopologyAbstractResourcesToMatrixRepresentation(myTemplateInfo.AbstractResources,
				out abstractResources, out abstractResourcesAttributes, out abstractResourcesRequiredAttributes);
			ApiCommandResultHelper.ConvertRoutesToMatrixRepresentation(myTemplateInfo.Routes, out routes, out segments);
			globalInputs = ApiCommandResultHelper.ConvertGlobalTopologyInputsToMatrixRepresentation(myTemplateInfo.GlobalInputs);
			additionalInfoInputs = ApiCommandResultHelper.ConvertAdditionalInfoTopologyInputsToMatrixRepresentation(myTemplateInfo.AdditionalInfoInputs);
			requirementsInputs = ApiCommandResultHelper.ConvertRequirementsTopologyInputsToMatrixRepresentation(myTemplateInfo.RequirementsInputs);

			ApiCommandResultHelper.ConvertConnectorsAndAttributesToMatrixRepresentation(myTemplateInfo.Connectors,
				out connectors,
				out connectorAttributes);

			ApiCommandResultHelper.ConvertServicesAndAttributesToMatrixRepresentation(myTemplateInfo.Services, out services, out serviceAttributes);
			ApiCommandResultHelper.ConvertAppsToMatrixRepresentation(myTemplateInfo.Apps, out apps);
		}

		public void DisconnectRoutesInReservation(Guid reservationId, string[,] endpoints, out string[,] routes,
			out string[,] segments, out string resultXml)
		{
			// GetEndpointsFlattened builds a List, not a lazy sequence, so the two-column check
			// runs here, before the logon check in the wrapper.
			var endPointsFlattened = GetEndpointsFlattened(endpoints);

			var result = ServiceCallWrapper(() => Service.DisconnectRoutesInReservation(reservationId, endPointsFlattened.ToArray()),
				out resultXml);
			var endPointConnectionInfo = (EndPointConnectionInfo)result.ResponseInfo;
			var routesInfo = endPointConnectionInfo.Routes;
			ApiCommandResultHelper.ConvertRoutesToMatrixRepresentation(routesInfo, out routes, out segments);
		}

		/// <summary>
		/// Builds the mapping matrix in this method rather than through a helper: a header row
		/// followed by one row per mapping.
		/// </summary>
		public void GetResourceMappings(string[] resources, out string[,] mappings, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetResourceMappings(resources), out resultXml);
			var resourceMappingsInfo = (ResourceMappingsInfo)result.ResponseInfo;

			// One extra row holds the header, so n mappings give an (n+1) by 3 matrix. With two
			// mappings, row 0 is Source, Target, RouteType and rows 1 and 2 hold the data.
			mappings = new string[resourceMappingsInfo.Mapping.Length + 1, 3];
			mappings[0, 0] = "Source";
			mappings[0, 1] = "Target";
			mappings[0, 2] = "RouteType";
			// Mapping i goes to row i + 1, leaving row 0 for the header. With no mappings the loop
			// does nothing and only the header row is returned.
			for (int i = 0; i < resourceMappingsInfo.Mapping.Length; i++)
			{
				mappings[i + 1, 0] = resourceMappingsInfo.Mapping[i].Source;
				mappings[i + 1, 1] = resourceMappingsInfo.Mapping[i].Target;
				mappings[i + 1, 2] = resourceMappingsInfo.Mapping[i].RouteType;
			}
		}

		public void GetRouteSegments(string resource, out string[,] routes, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetRouteSegments(resource), out resultXml);

			// A safe `as` cast is used here, so a response of another type reaches
			// ConvertRoutesToMatrix as null instead of throwing at this point.
			var endPointInfo = result.ResponseInfo as EndPointConnectionInfo;
			ApiCommandResultHelper.ConvertRoutesToMatrix(endPointInfo, out routes);
		}

		public void GetFolderContent(string fullPath, bool showAllDomains, out string[,] content, out string resultXml)
		{
			// A null path is sent as an empty string.
			fullPath = fullPath ?? string.Empty;
			var result = ServiceCallWrapper(() => Service.GetFolderContent(fullPath, showAllDomains), out resultXml);
			var contentListInfo = (ContentListInfo)result.ResponseInfo;
			content = ApiCommandResultHelper.ConvertContentListInfoObjectToMatrix(contentListInfo);
		}

		public void GetLockedResources(
			string user,
			string machine,
			string folderFullPath,
			out string[,] reservations, out string[,] resources, out string resultXml)
		{

			// All three filters are changed from null to an empty string before the call.
			user = user ?? string.Empty;
			machine = machine ?? string.Empty;
			folderFullPath = folderFullPath ?? string.Empty;

			var result = ServiceCallWrapper(() => Service.GetLockedResources(user, machine, folderFullPath), out resultXml);
			var lockedResourcesInfo = (ReservationListInfo)result.ResponseInfo;

			ApiCommandResultHelper.ConvertReservationsToMatrix(lockedResourcesInfo.Reservations, out reservations, out resources);
		}

		public void CreateResource(string resourceFamily, string resourceModel, string resourceName, string resourceAddress,
			string folderFullPath, string parentResourceFullPath, string resourceDescription, out string[,] resource,
			out string[,] attributes, out string resultXml)
		{
			// Only the folder is changed from null to an empty string; the parent path and the
			// other values are passed exactly as given.
			folderFullPath = folderFullPath ?? string.Empty;
			var result = ServiceCallWrapper(() => Service.CreateResource(resourceFamily, resourceModel, resourceName, resourceAddress, folderFullPath, parentResourceFullPath, resourceDescription), out resultXml);
			var resourceInfo = (ResourceInfo)result.ResponseInfo;
			ApiCommandResultHelper.ConvertResourceWithChildrenToMatrixRepresentation(resourceInfo, out resource, out attributes);
		}

		/// <summary>
		/// Bulk resource creation, with a fixed seven-column shape and a two-hour timeout while the
		/// call runs.
		/// </summary>
		public void CreateResources(string[,] resourceCreationRequests)
		{
			// Exactly seven columns are required. Unlike SetAttributesValues, no row limit is
			// checked here.
			if (resourceCreationRequests.GetLength(1) != 7)
			{
				ThrowGeneralException(
					"The resources matrix must have 7 columns (Resource Family, Model, Name, Address, Folder, Parent, Description).");
			}

			var resourcesCreationInfoArray =
				ApiCommandRequestHelper.ParseResourceCreationRequests(resourceCreationRequests);
			ServiceCallWrapper(() =>
			{
				var serviceKey = CreateProxyIfNeeded();
				var previousTimeout = ServiceLocator.GetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey);

				ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, TimeSpan.FromHours(2));
				try
				{
					return Service.CreateResources(resourcesCreationInfoArray);
				}
				finally
				{
					ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, previousTimeout);
				}
			});
		}

		public void UpdatePhysicalConnection(string resourceAFullPath, string resourceBFullPath,
			bool overrideExisitngConnections)
		{
			ServiceCallWrapper(() => Service.UpdatePhysicalConnection(resourceAFullPath, resourceBFullPath, overrideExisitngConnections));
		}

		/// <summary>
		/// Bulk connection update, using the same validate, parse and two-hour-timeout pattern as
		/// the other bulk methods.
		/// </summary>
		public void UpdatePhysicalConnections(string[,] physicalConnectionUpdateMatrix, bool overrideExistingConnections)
		{
			// Both two and three columns pass this check; any other width throws before parsing.
			if (physicalConnectionUpdateMatrix.GetLength(1) != 2 && physicalConnectionUpdateMatrix.GetLength(1) != 3)
			{
				ThrowGeneralException(
					"The physical connections matrix must have 2 columns (ResourceA, ResourceB).");
			}

			var physicalConnectionUpdateRequests =
				ApiCommandRequestHelper.ParsePhysicalConnectioUpdateRequests(physicalConnectionUpdateMatrix);

			ServiceCallWrapper(() =>
			{
				var serviceKey = CreateProxyIfNeeded();
				var previousTimeout = ServiceLocator.GetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey);

				ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, TimeSpan.FromHours(2));
				try
				{
					return Service.UpdatePhysicalConnections(physicalConnectionUpdateRequests, overrideExistingConnections);
				}
				finally
				{
					ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, previousTimeout);
				}
			});
		}


		public void DeleteTopology(string topologyFullPath)
		{
			ServiceCallWrapper(() => Service.DeleteTopology(topologyFullPath));
		}

		/// <summary>
		/// Single delete, with a 30-minute timeout set and then restored around the call.
		/// </summary>
		public void DeleteResource(string resourceFullPath)
		{
			ServiceCallWrapper(() =>
			{
				var serviceKey = CreateProxyIfNeeded();
				var previousTimeout = ServiceLocator.GetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey);

				ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, TimeSpan.FromMinutes(30));
				try
				{
					return Service.DeleteResource(resourceFullPath);
				}
				finally
				{
					ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, previousTimeout);
				}
			});
		}

		/// <summary>
		/// Bulk delete, with a two-hour timeout set and then restored around the call.
		/// </summary>
		public void DeleteResources(string[] resourcesFullPath)
		{
			ServiceCallWrapper(() =>
			{
				var serviceKey = CreateProxyIfNeeded();
				var previousTimeout = ServiceLocator.GetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey);

				ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, TimeSpan.FromHours(2));
				try
				{
					return Service.DeleteResources(resourcesFullPath);
				}
				finally
				{
					ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, previousTimeout);
				}
			});
		}

		public void LockResources(Guid reservationId, string[] resourcesFullPath)
		{
			ServiceCallWrapper(() => Service.LockResources(reservationId, resourcesFullPath));
		}

		public void CreateFolder(string folderFullPath)
		{
			ServiceCallWrapper(() => Service.CreateFolder(folderFullPath));
		}

		public void UnlockResources(Guid reservationId, string[] resourcesFullPath)
		{
			ServiceCallWrapper(() => Service.UnlockResources(reservationId, resourcesFullPath));
		}

		public void IncludeResource(string resourcesFullPath)
		{
			ServiceCallWrapper(() => Service.IncludeResource(resourcesFullPath));
		}

		/// <summary>
		/// Bulk include, with a two-hour timeout.
		/// </summary>
		public void IncludeResources(string[] resourcesFullPath)
		{
			ServiceCallWrapper(() =>
			{
				var serviceKey = CreateProxyIfNeeded();
				var previousTimeout = ServiceLocator.GetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey);

				ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, TimeSpan.FromHours(2));
				try
				{
					return Service.IncludeResources(resourcesFullPath);
				}
				finally
				{
					ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, previousTimeout);
				}
			});
		}

		/// <summary>
		/// Bulk exclude, with a two-hour timeout. The single-resource ExcludeResource below keeps
		/// the default timeout.
		/// </summary>
		public void ExcludeResources(string[] resourcesFullPath)
		{
			ServiceCallWrapper(() =>
			 {
				 var serviceKey = CreateProxyIfNeeded();
				 var previousTimeout = ServiceLocator.GetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey);

				 ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, TimeSpan.FromHours(2));
				 try
				 {
					 return Service.ExcludeResources(resourcesFullPath);
				 }
				 finally
				 {
					 ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, previousTimeout);
				 }
			 });
		}

		public void ExcludeResource(string resourceFullPath)
		{
			ServiceCallWrapper(() =>Service.ExcludeResource(resourceFullPath));
		}

		public void UpdateConnectionWeight(string resourceAFullPath, string resourceBFullPath, int weight)
		{
			ServiceCallWrapper(() => Service.UpdateConnectionWeight(resourceAFullPath, resourceBFullPath, weight));
		}


		/// <summary>
		/// The three input matrices are converted before the wrapped call, so a bad matrix fails
		/// before the logon check. The new reservation's id is then read from the response.
		/// </summary>
		public void CreateReservation(string reservationName, string owner, DateTime startTime, DateTime endTime,
			bool notifyOnStart, bool notifyOnEnd, int notificationMinutesBeforeEnd, string topology, string[,] globalInputs, string[,] requirementsInputs, string[,] additionalInfoInputs,
			out Guid reservationId, out string resultXml)
		{
			var globalInputsInfos = ApiCommandRequestHelper.ConvertMatrixRepresentationToUpdateTopologyGlobalInputsRequests(globalInputs);
			var additionalInfoInputsInfos = ApiCommandRequestHelper.ConvertMatrixRepresentationToUpdateTopologyAdditionalInfoInputsRequests(additionalInfoInputs);
			var requirementsInputsInfos = ApiCommandRequestHelper.ConvertMatrixRepresentationToUpdateTopologyRequirementsInputsRequests(requirementsInputs);

			var result = ServiceCallWrapper(
				() =>
					Service.CreateReservation(reservationName, owner, startTime, endTime, notifyOnStart, notifyOnEnd,
						notificationMinutesBeforeEnd, topology, globalInputsInfos, requirementsInputsInfos, additionalInfoInputsInfos),
				out resultXml);
			var reservationInfo = (CreateReservationResponseInfo)result.ResponseInfo;
			var reservationShortInfo = reservationInfo.Reservation;
			// The id arrives as a string and is parsed into a Guid here, outside the wrapper.
			reservationId = new Guid(reservationShortInfo.Id);
		}

		/// <summary>
		/// Same flow as CreateReservation, except that the reservation has a duration in minutes
		/// instead of a start and end time.
		/// </summary>
		public void CreateImmediateReservation(string reservationName, string owner,int durationInMinutes, bool notifyOnStart, bool notifyOnEnd,
			int notificationMinutesBeforeEnd, string topology, string[,] globalInputs, string[,] requirementsInputs, string[,] additionalInfoInputs,
			out Guid reservationId, out string resultXml)
		{
			var globalInputsInfos = ApiCommandRequestHelper.ConvertMatrixRepresentationToUpdateTopologyGlobalInputsRequests(globalInputs);
			var additionalInfoInputsInfos = ApiCommandRequestHelper.ConvertMatrixRepresentationToUpdateTopologyAdditionalInfoInputsRequests(additionalInfoInputs);
			var requirementsInputsInfos = ApiCommandRequestHelper.ConvertMatrixRepresentationToUpdateTopologyRequirementsInputsRequests(requirementsInputs);

			var result = ServiceCallWrapper(() => 
				Service.CreateImmediateReservation(reservationName, owner, durationInMinutes, notifyOnStart, notifyOnEnd,
						notificationMinutesBeforeEnd, topology, globalInputsInfos, requirementsInputsInfos, additionalInfoInputsInfos),
				out resultXml);
			var reservationInfo = (CreateReservationResponseInfo)result.ResponseInfo;
			var reservationShortInfo = reservationInfo.Reservation;
			reservationId = new Guid(reservationShortInfo.Id);
		}

		public void AddResourcesToReservation(Guid reservationId, string[] resourcesFullName,
			Shareability shareability, out string[,] conflicts, out string resultXml)
		{
			// Maps the tri-state option to a nullable flag: Shared gives true, NotShared gives
			// false, and any other value leaves null, so no explicit shared flag is sent.
			bool? shared = null;
			switch (shareability)
			{
				case Shareability.Shared:
					shared = true;
					break;

				case Shareability.NotShared:
					shared = false;
					break;
			}
			var result = ServiceCallWrapper(() => Service.AddResourcesToReservation(reservationId, resourcesFullName, shared), out resultXml);
			var responseInfo = (ReserveResourcesResponseInfo)result.ResponseInfo;
			// Conflicts found while reserving do not fail the call; they come back as a matrix.
			conflicts = ApiCommandResultHelper.ConvertResourceConflictListToMatrixRepresentation(responseInfo.Conflicts);
		}

		public void RemoveResourcesFromReservation(string reservationID, string[] resourcesFullPath)
		{
			ServiceCallWrapper(() => Service.RemoveResourcesFromReservation(reservationID, resourcesFullPath));
		}

		/// <summary>
		/// Converts the three input matrices like CreateReservation, then returns any reservation
		/// conflicts as a matrix.
		/// </summary>
		public void AddTopologyToReservation(Guid reservationId, string topologyFullName, string[,] globalInputs, string[,] requirementsInputs, string[,] additionalInfoInputs, out string[,] conflicts,
			out string resultXml)
		{
			var globalInputsInfos = ApiCommandRequestHelper.ConvertMatrixRepresentationToUpdateTopologyGlobalInputsRequests(globalInputs);
			var additionalInfoInputsInfos = ApiCommandRequestHelper.ConvertMatrixRepresentationToUpdateTopologyAdditionalInfoInputsRequests(additionalInfoInputs);
			var requirementsInputsInfos = ApiCommandRequestHelper.ConvertMatrixRepresentationToUpdateTopologyRequirementsInputsRequests(requirementsInputs);

			var result = ServiceCallWrapper(() => Service.AddTopologyToReservation(reservationId, topologyFullName, globalInputsInfos, requirementsInputsInfos, additionalInfoInputsInfos), out resultXml);
			var responseInfo = (ReserveTopologyResponseInfo)result.ResponseInfo;
			conflicts = ApiCommandResultHelper.ConvertResourceConflictListToMatrixRepresentation(responseInfo.Conflicts);
		}

		/// <summary>
		/// Reloads a topology in an existing reservation and reports conflicts the same way as
		/// AddTopologyToReservation.
		/// </summary>
		public void ReloadTopology(Guid reservationId, string topologyFullName, out string[,] conflicts,
			out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.ReloadTopology(reservationId, topologyFullName), out resultXml);
			var responseInfo = (ReserveTopologyResponseInfo)result.ResponseInfo;
			conflicts = ApiCommandResultHelper.ConvertResourceConflictListToMatrixRepresentation(responseInfo.Conflicts);
		}

		public void EndReservation(Guid reservationId, bool unmap)
		{
			ServiceCallWrapper(() => Service.EndReservation(reservationId, unmap));
		}

		public void TerminateReservation(Guid reservationId)
		{
			ServiceCallWrapper(() => Service.TerminateReservation(reservationId));
		}

		public void DeleteReservation(Guid reservationId, bool unmap)
		{
			ServiceCallWrapper(() => Service.DeleteReservation(reservationId, unmap));
		}

		public void GetStartedReservations(string reservationOwner, out string[,] reservations, out string[,] users, out string resultXml)
		{
			// The service operation called is GetCurrentReservations. The result is split into a
			// reservations matrix and a users matrix.
			var result = ServiceCallWrapper(() => Service.GetCurrentReservations(reservationOwner), out resultXml);
			var reservationsResponseInfo = (GetActiveReservationsResponseInfo)result.ResponseInfo;
			ApiCommandResultHelper.ConvertsReservationShortInfoListToMatrixRepresentation(reservationsResponseInfo.Reservations, out reservations, out users);
		}

		public void UpdateReservationDescription(Guid reservationId, string description)
		{
			ServiceCallWrapper(() => Service.UpdateReservationDescription(reservationId, description));
		}

		/// <summary>
		/// Takes one GetReservationDetails response and fills every out parameter from it, through
		/// scalar copies and helper converters.
		/// </summary>
		public void GetReservationDetails(Guid reservationId, out string name, out string description,
			out string start, out string end, out string reservationStatus,
			out string provisioningStatus, out string[,] resources, out string[,] conflicts,
			out string[,] topologies, out string[,] topologyResources, out string[,] topologyRoutes,
			out string[,] topologyRouteSegments, out string[,] topologyInstructions, out string[,] connectedRoutes,
			out string[,] connectedRouteSegments, out string[,] reservationRoutes,
			out string[,] reservationRouteSegments,out string[,] permittedUsers,
			out string domainName, out string[,] topologyResourcesAttributes, out string[,] connectors, out string[,] connectorAttributes,
			out string[,] liveStatus, out string[,] services, out string[,] serviceAttributes, out string[,] apps, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetReservationDetails(reservationId), out resultXml);
			var reservationDescriptionResponseInfo = (GetReservationDescriptionResponseInfo)result.ResponseInfo;
			var reservationInfo = reservationDescriptionResponseInfo.ReservationDescription;

			name = reservationInfo.Name;
			description = reservationInfo.Description;
			start = reservationInfo.StartTime;
			// For a reservation whose status is Complete, the actual end time is returned; for any
			// other status, the scheduled end time is returned.
			end = reservationInfo.Status == ReservationStatus.Complete ? reservationInfo.ActualEndTime : reservationInfo.EndTime;
			topologyInstructions = ApiCommandResultHelper.ConvertToplogiesInstructionsToMatrixRepresentation(reservationInfo.TopologiesInstructionsInfo);
			reservationStatus = ApiCommandResultHelper.GetReservationStatusXmlEnumValue(reservationInfo.Status);
			provisioningStatus = ApiCommandResultHelper.GetReservationProvisioningStatusXmlEnumValue(reservationInfo.ProvisioningStatus);
			permittedUsers = ApiCommandResultHelper.ConvertUserListToMatrix(reservationInfo.PermittedUsers);
			conflicts = ApiCommandResultHelper.ConvertResourceConflictListToMatrixRepresentation(reservationInfo.Conflicts);
			resources = ApiCommandResultHelper.ConvertReservedResourceInfoListToMatrixRepresentation(reservationInfo.Resources);
			domainName = reservationInfo.DomainName;
			apps = ApiCommandResultHelper.ConvertAppsToMatrixRepresentation(reservationInfo.Apps);

			ApiCommandResultHelper.ConvertRoutesToMatrixRepresentation(reservationInfo.ActiveRoutesInfo, out connectedRoutes,
				out connectedRouteSegments);
			ApiCommandResultHelper.ConvertRoutesToMatrixRepresentation(reservationInfo.RequestedRoutesInfo, out reservationRoutes,
				out reservationRouteSegments);

			ApiCommandResultHelper.ConvertReservedTopologyDetailsToMatrixRepresentation(reservationInfo, out topologies, out topologyResources,
				out topologyRoutes, out topologyRouteSegments);

			// Takes the topologies matrix built in the step just above as input, so
			// ConvertReservedTopologyDetailsToMatrixRepresentation must keep running before this
			// step.
			topologyResourcesAttributes =
				ApiCommandResultHelper.ConvertTopologiesResourcesAttributeInfoListToMatrixRepresentation(
					reservationInfo.TopologiesResourcesAttributeInfo, topologies);
			ApiCommandResultHelper.ConvertConnectorsAndAttributesToMatrixRepresentation(reservationDescriptionResponseInfo.ReservationDescription.Connectors, out connectors, out connectorAttributes);

			// The reservation has a single live status, which is wrapped in a one-element array so
			// that the list converter used by GetReservationsLiveStatus can be reused.
			liveStatus =
				ApiCommandResultHelper.ConvertLiveStatusListToMatrixRepresentation(new[]
				{
					reservationDescriptionResponseInfo.ReservationDescription.ReservationLiveStatus
				});

			ApiCommandResultHelper.ConvertServicesAndAttributesToMatrixRepresentation(reservationDescriptionResponseInfo.ReservationDescription.Services, out services, out serviceAttributes);
		}

		/// <summary>
		/// Each of the three input groups has its own converter; the global, additional-info and
		/// required inputs are not combined.
		/// </summary>
		public void GetReservationInputs(Guid reservationId, out string[,] globalInputs, out string[,] requirementsInputs, out string[,] additionalInfoInputs, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetReservationInputs(reservationId), out resultXml);
			var getReservationInputsInfo = (GetReservationInputsResponseInfo)result.ResponseInfo;

			globalInputs = ApiCommandResultHelper.ConvertReservedTopologyGlobalInputsToMatrixRepresentation(getReservationInputsInfo.GlobalInputs);
			additionalInfoInputs = ApiCommandResultHelper.ConvertReservedTopologyAdditionalInfoInputsToMatrixRepresentation(getReservationInputsInfo.AdditionalInfoInputs);
			requirementsInputs = ApiCommandResultHelper.ConvertReservedTopologyRequiredInputsToMatrixRepresentation(getReservationInputsInfo.RequiredInputs);
		}

		public void UpdateReservationGlobalInputs(Guid reservationId, string[,] globalInputs, out string resultXml)
		{
			// The global inputs matrix is converted outside the wrapper, so a conversion error is
			// not turned into a TestShellAPIException.
			var globalInputsInfos = ApiCommandRequestHelper.ConvertMatrixRepresentationToUpdateTopologyGlobalInputsRequests(globalInputs);

			ServiceCallWrapper(() => Service.UpdateReservationGlobalInputs(reservationId, globalInputsInfos), out resultXml);
		}

		public void GetScheduledReservations(DateTime fromTime, DateTime untilTime,
			out string[,] reservations, out string[,] users, out string resultXml)
		{
			// Both bounds are passed to the service unchanged; the response is split into a
			// reservations matrix and a users matrix.
			var result = ServiceCallWrapper(() => Service.GetScheduledReservations(fromTime, untilTime), out resultXml);
			var getReservationsInTimeSlotResult = (GetReservationsInRangeResponseInfo)result.ResponseInfo;
			ApiCommandResultHelper.ConvertsReservationShortInfoListToMatrixRepresentation(
				getReservationsInTimeSlotResult.Reservations, out reservations, out users);
		}

		public void RecheckConflicts(Guid reservationId)
		{
			ServiceCallWrapper(() => Service.RecheckConflicts(reservationId));
		}

		public void UpdateResourceAddress(string resourceFullPath, string resourceAddress)
		{
			ServiceCallWrapper(() => Service.UpdateResourceAddress(resourceFullPath, resourceAddress));
		}

		public void UpdateResourceDescription(string resourceFullPath, string resourceDescription)
		{
			ServiceCallWrapper(() => Service.UpdateResourceDescription(resourceFullPath, resourceDescription));

		}

		public void RenameResource(string resourceFullPath, string resourceName)
		{
			ServiceCallWrapper(() => Service.RenameResource(resourceFullPath, resourceName));

		}

		public void DeleteFolder(string folderFullPath)
		{
			ServiceCallWrapper(() => Service.DeleteFolder(folderFullPath));
		}

		public void CreateRouteInReservation(string reservationId, string sourceResourceFullName,
			string targetResourceFullName, bool overrideActiveRoutes, MappingType mappingType, int maxHops,
			string routeAlias, bool isShared, out string[,] routes, out string resultXml)
		{
			// The mapping is converted before the wrapper, so an undefined MappingType fails
			// before the logon check.
			var mappingTypeStr = MappingTypeToString(mappingType);

			var result = ServiceCallWrapper(
				() =>
					Service.CreateRouteInReservation(reservationId, sourceResourceFullName, targetResourceFullName,
						overrideActiveRoutes, mappingTypeStr, maxHops, routeAlias, isShared), out resultXml);
			var endPointConnectionInfo = (EndPointConnectionInfo)result.ResponseInfo;
			ApiCommandResultHelper.ConvertRoutesToMatrix(endPointConnectionInfo, out routes);
		}

		public void CreateRoutesInReservation(string reservationId, string[] sourceResourceFullName,
			string[] targetResourceFullName, bool overrideActiveRoutes, MappingType mappingType, int maxHops,
			string routeAlias, bool isShared, out string[,] routes, out string resultXml)
		{
			// Same as CreateRouteInReservation, but with arrays of sources and targets passed as
			// they are.
			var mappingTypeStr = MappingTypeToString(mappingType);

			var result = ServiceCallWrapper(
				() =>
					Service.CreateRoutesInReservation(reservationId, sourceResourceFullName, targetResourceFullName,
						overrideActiveRoutes, mappingTypeStr, maxHops, routeAlias, isShared), out resultXml);
			var endPointConnectionInfo = (EndPointConnectionInfo)result.ResponseInfo;
			ApiCommandResultHelper.ConvertRoutesToMatrix(endPointConnectionInfo, out routes);
		}

		public void UpdateRouteAliasesInReservation(string reservationId, string[,] routeAliases, out string resultXml)
		{
			// Only exactly three columns pass; the helper then turns the rows into alias update
			// requests.
			if (routeAliases.GetLength(1) != 3)
			{
				ThrowGeneralException(
					"The routes matrix must have 3 columns (Source, Target, Alias).");
			}
			var updateRouteAliases = ApiCommandRequestHelper.UpdateRouteAliases(routeAliases);
			ServiceCallWrapper(() => Service.UpdateRouteAliasesInReservation(reservationId, updateRouteAliases),
				out resultXml);
		}

		public void AddRoutesToReservation(Guid reservationId, 
		string[] sourceResourcesFullName, string[] targetResourcesFullName, 
		MappingType mappingType, int maxHops, string routeAlias, bool isShared,
			out string[,] routes, out string resultXml)
		{
			// All routes in the call share one mapping type, converted once before the wrapped
			// call.
			var mappingTypeStr = MappingTypeToString(mappingType);
			var result = ServiceCallWrapper(() => Service.AddRoutesToReservation(reservationId, sourceResourcesFullName, targetResourcesFullName, mappingTypeStr, maxHops, routeAlias, isShared), out resultXml);
			var endPointConnectionInfo = (EndPointConnectionInfo)result.ResponseInfo;
			ApiCommandResultHelper.ConvertRoutesToMatrix(endPointConnectionInfo, out routes);

		}

		/// <summary>
		/// Uses the same arguments as AddRoutesToReservation, minus the alias, and returns the
		/// routes matrix built from the service's response.
		/// </summary>
		public void GetRoutesSolution(Guid reservationId, string[] sourceResourcesFullName,
			string[] targetResourcesFullName, MappingType mappingType, int maxHops, bool isShared, out string[,] routes, out string resultXml)
		{
			var mappingTypeStr = MappingTypeToString(mappingType);
			var result = ServiceCallWrapper(() => Service.GetRoutesSolution(reservationId, sourceResourcesFullName, targetResourcesFullName, mappingTypeStr, maxHops, isShared), out resultXml);
			var endPointConnectionInfo = (EndPointConnectionInfo)result.ResponseInfo;
			ApiCommandResultHelper.ConvertRoutesToMatrix(endPointConnectionInfo, out routes);
		}

		public void SetConnectorsInReservation(Guid reservationId, string[,] connectors, out string[,] setConnectors)
		{
			// Exactly four columns are required. The count is formatted into the message rather
			// than written in it.
			if (connectors.GetLength(1) != 4)
			{
				ThrowGeneralException(
					string.Format("The connectors matrix must have {0} columns (SourceResourceFullPath, TargetResourceFullPath, Direction, Alias).", 4));
			}

			// Same limit as SetAttributesValues: up to 10000 rows pass and 10001 throw.
			if (connectors.GetLength(0) > 10000)
			{
				ThrowGeneralException("The maximum length of the matrix must be lower than 10000.");
			}

			var setConnectorRequests = ApiCommandRequestHelper.ParseSetConnectorRequests(connectors);
			// Uses the overload without resultXml; the connectors the service reports back are
			// returned as a matrix.
			var result = ServiceCallWrapper(() => Service.SetConnectorsInReservation(reservationId, setConnectorRequests));
			var visualConnectorsInfo = (VisualConnectorsInfo)result.ResponseInfo;
			setConnectors = ApiCommandResultHelper.ConvertConnectorsToMatrixRepresentation(visualConnectorsInfo.Connectors);
		}

		public void UpdateConnectorAliasInReservation(Guid reservationId, string sourceResourceFullName, string targetResourceFullName, MappingType direction, string alias)
		{
			// A null alias is sent as an empty string. The direction goes through the same mapping
			// conversion as routes.
			alias = alias ?? string.Empty;
			var mappingTypeStr = MappingTypeToString(direction);
			ServiceCallWrapper(() => Service.UpdateConnectorAliasInReservation(reservationId, sourceResourceFullName, targetResourceFullName, mappingTypeStr, alias));
		}

		public void SetRouteAttributes(Guid reservationId, string sourceResourceFullName,
			string targetResourceFullName, RouteAttributesChangeTarget routeAttributesChangeTarget,
			string[] attributeRequests)
		{
			// The change target enum is sent by its member name through ToString; the attribute
			// requests are passed as a flat string array without parsing.
			ServiceCallWrapper(
				() =>
					Service.SetRouteAttributes(reservationId, sourceResourceFullName, targetResourceFullName,
						routeAttributesChangeTarget.ToString(), attributeRequests));
		}

		public void SetConnectorAttributes(Guid reservationId, string sourceResourceFullName, string targetResourceFullName, string[,] attributeRequests)
		{
			// Unlike SetRouteAttributes, connector attributes arrive as a matrix and are converted
			// to name and value pairs before the call.
			var attributeValueInfoArray = ApiCommandRequestHelper.ConvertAttributesValuesArrayToAttributeNameValueArray(attributeRequests);
			ServiceCallWrapper(() => Service.SetConnectorAttributes(reservationId, sourceResourceFullName, targetResourceFullName, attributeValueInfoArray));
		}

		public void SetRouteAttributesViaAlias(Guid reservationId, string routeAlias, RouteAttributesChangeTarget routeAttributesChangeTarget, string[] attributeRequests)
		{
			ServiceCallWrapper(
				() =>
					Service.SetRouteAttributesViaAlias(reservationId, routeAlias,
						routeAttributesChangeTarget.ToString(), attributeRequests));
		}

		public void SetConnectorAttributesViaAlias(Guid reservationId, string connectorAlias, string[,] attributeRequests)
		{
			var attributeValueInfoArray = ApiCommandRequestHelper.ConvertAttributesValuesArrayToAttributeNameValueArray(attributeRequests);
			ServiceCallWrapper(() => Service.SetConnectorAttributesViaAlias(reservationId, connectorAlias, attributeValueInfoArray));
		}

		public void UpdateResourceDriver(string resourceFullPath, string driverName)
		{
			ServiceCallWrapper(() => Service.UpdateResourceDriver(resourceFullPath, driverName));
		}

		public void SetServiceDriver(string serviceName, string driverName)
		{
			ServiceCallWrapper(() => Service.SetServiceDriver(serviceName, driverName));
		}

		/// <summary>
		/// The server time comes back as the response's string field, without parsing.
		/// </summary>
		public void GetServerDateAndTime(out string datetime, out string resultXml)
		{

			var result = ServiceCallWrapper(() => Service.GetServerDateAndTime(), out resultXml);
			var serverTimeInfo = (ServerTimeInfo)result.ResponseInfo;
			datetime = serverTimeInfo.ServerDateTime;

		}

		/// <summary>
		/// GetResourceCommands and GetServiceCommands share a response type and a converter; only
		/// the service operation differs.
		/// </summary>
		public void GetResourceCommands(string resourceFullPath, out string[,] commands, out string[,] parameters, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetResourceCommands(resourceFullPath), out resultXml);
			var commandListInfo = (ResourceCommandListInfo)result.ResponseInfo;
			
			ApiCommandResultHelper.ConvertResourceCommandInfoListToMatrixRepresentation(commandListInfo, out commands, out parameters);
		}

		public void GetServiceCommands(string resourceFullPath, out string[,] commands, out string[,] parameters, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetServiceCommands(resourceFullPath), out resultXml);
			var commandListInfo = (ResourceCommandListInfo)result.ResponseInfo;

			ApiCommandResultHelper.ConvertResourceCommandInfoListToMatrixRepresentation(commandListInfo, out commands, out parameters);
		}

		/// <summary>
		/// Connected commands use their own converter, although the response type is the same as
		/// for GetResourceCommands.
		/// </summary>
		public void GetResourceConnectedCommands(string resourceFullPath, out string[,] commands, out string[,] parameters, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetResourceConnectedCommands(resourceFullPath), out resultXml);
			var commandListInfo = (ResourceCommandListInfo)result.ResponseInfo;

			ApiCommandResultHelper.ConvertResourceConnectedCommandInfoListToMatrixRepresentation(commandListInfo, out commands, out parameters);
		}

		/// <summary>
		/// Resource search. The attribute matrix is converted up front, the optional time bounds
		/// and other filters are passed through, and the result is split into resources,
		/// reservations and usage summary.
		/// </summary>
		public void FindResources(string resourceFamily, string resourceModel, DateTime? fromTime,
			DateTime? untilTime, string[,] attributeValues, bool showAllDomains, string resourceFullName, bool exactName,
			bool includeSubResources, string resourceAddress, string resourceUniqueIdentifier, int maxResults, out string[,] resources,
			out string[,] reservations, out string[,] usageSummary, out string resultXml)
		{
			var attributeValueInfoArray =
				ApiCommandRequestHelper.ConvertAttributesValuesArrayToAttributeNameValueArray(attributeValues);

			var result =
				ServiceCallWrapper(
					() =>
						Service.FindResources(resourceFamily, resourceModel, fromTime, untilTime, attributeValueInfoArray, showAllDomains, resourceFullName, exactName, includeSubResources, resourceAddress, resourceUniqueIdentifier, maxResults),
					out resultXml);

			var findResources = (FindResourceListInfo)result.ResponseInfo;
			ApiCommandResultHelper.ConvertFindResourceInfoListToMatrixRepresentation(findResources, out resources,
				out reservations, out usageSummary);
		}
		
		public void SetReservationResourcePosition(string reservationId, string resourceFullName, double x, double y)
		{
			ServiceCallWrapper(() => Service.SetReservationResourcePosition(reservationId, resourceFullName, x, y));
		}

		/// <summary>
		/// Services and resources share a layout response type, and both are flattened by
		/// ConvertDiagramLayoutToMatrix.
		/// </summary>
		public void GetReservationServicesPositions(Guid reservationId, out string[,] layout, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetReservationServicesPositions(reservationId), out resultXml);
			var positionsInfo = (ReservationDiagramLayoutResponseInfo)result.ResponseInfo;
			layout = ApiCommandResultHelper.ConvertDiagramLayoutToMatrix(positionsInfo.ResourceDiagramLayouts);
		}

		public void GetReservationResourcesPositions(string reservationId, out string[,] layout, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetReservationResourcesPositions(reservationId), out resultXml);
			var positionsInfo = (ReservationDiagramLayoutResponseInfo)result.ResponseInfo;
			layout = ApiCommandResultHelper.ConvertDiagramLayoutToMatrix(positionsInfo.ResourceDiagramLayouts);
		}

		public void ExtendReservation(Guid reservationId, int minutesToAdd)
		{
			ServiceCallWrapper(() => Service.ExtendReservation(reservationId, minutesToAdd));
		}

		/// <summary>
		/// The remaining time is returned as a double number of minutes, read directly from the
		/// response.
		/// </summary>
		public void GetReservationRemainingTime(Guid reservationId, out double reservationRemainingTimeInMinutes, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetReservationRemainingTime(reservationId), out resultXml);
			var remainingReservationInfo = (GetReservationRemainingTimeInfo)result.ResponseInfo;
			reservationRemainingTimeInMinutes = remainingReservationInfo.RemainingTimeInMinutes;
		}

		public void SetResourceSharedState(Guid reservationId, string[] resourcesFullName, bool isShared)
		{
			ServiceCallWrapper(() => Service.SetResourceSharedState(reservationId, resourcesFullName, isShared));
		}

		public void UpdateUserPassword(string userName, string newPassword)
		{
			ServiceCallWrapper(() => Service.UpdateUserPassword(userName, newPassword));

		}

		/// <summary>
		/// Interleaves the endpoint pairs into one list, sends them with the mapping type, and
		/// splits the routes in the response into routes and segments.
		/// </summary>
		public void RemoveRoutesFromReservation(Guid reservationId, string[,] endpoints, MappingType mappingType, out string[,] routes, out string[,] segments, out string resultXml)
		{
			var endPointsFlattened = GetEndpointsFlattened(endpoints);
			var mappingTypeStr = MappingTypeToString(mappingType);
			var result = ServiceCallWrapper(() => Service.RemoveRoutesFromReservation(reservationId, endPointsFlattened.ToArray(), mappingTypeStr), out resultXml);
			var endPointConnectionInfo = (EndPointConnectionInfo)result.ResponseInfo;
			var routesInfo = endPointConnectionInfo.Routes;
			ApiCommandResultHelper.ConvertRoutesToMatrixRepresentation(routesInfo, out routes, out segments);
		}

		/// <summary>
		/// Same flattening as the route methods, but no mapping type is sent and the response is
		/// read as connectors.
		/// </summary>
		public void RemoveConnectorsFromReservation(Guid reservationId, string[,] endpoints, out string[,] connectors, out string resultXml)
		{
			var endPointsFlattened = GetEndpointsFlattened(endpoints);
			var result = ServiceCallWrapper(() => Service.RemoveConnectorsFromReservation(reservationId, endPointsFlattened.ToArray()), out resultXml);
			var visualConnectorInfo = (VisualConnectorsInfo)result.ResponseInfo;
			connectors = ApiCommandResultHelper.ConvertConnectorsToMatrixRepresentation(visualConnectorInfo.Connectors);
		}

		/// <summary>
		/// Same shape as RemoveRoutesFromReservation, with the opposite service operation.
		/// </summary>
		public void ConnectRoutesInReservation(Guid reservationId, string[,] endpoints, MappingType mappingType, out string[,] routes, out string[,] segments, out string resultXml)
		{
			var endPointsFlattened = GetEndpointsFlattened(endpoints);

			var mappingTypeStr = MappingTypeToString(mappingType);

			var result = ServiceCallWrapper(() => Service.ConnectRoutesInReservation(reservationId, endPointsFlattened.ToArray(), mappingTypeStr), out resultXml);
			var endPointConnectionInfo = (EndPointConnectionInfo)result.ResponseInfo;
			var routesInfo = endPointConnectionInfo.Routes;
			ApiCommandResultHelper.ConvertRoutesToMatrixRepresentation(routesInfo, out routes, out segments);
		}

		public void AddPermittedUsersToReservation(Guid reservationId, string[] usernames)
		{
			ServiceCallWrapper(() => Service.AddPermittedUsersToReservation(reservationId, usernames));
		}

		public void RemovePermittedUsersFromReservation(Guid reservationId, string[] usernames)
		{
			ServiceCallWrapper(() => Service.RemovePermittedUsersFromReservation(reservationId, usernames));
		}

		/// <summary>
		/// Start of a Begin and End pair. Begin returns the id of a command running on the server,
		/// parsed into a Guid; the matching End call with that id returns the command's output
		/// through HandleExecutionResult.
		/// </summary>
		public void BeginLogoutTNSessionResource(Guid reservationId, string resourceFullPath, string[] consolePortsFullPath, double baudRate, out Guid executionId, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.BeginLogoutTNSession(reservationId, resourceFullPath, consolePortsFullPath, baudRate), out resultXml);

			var executionIdResponseInfo = (CommandExecutionIdResponseInfo)result.ResponseInfo;
			var strExecutionId = executionIdResponseInfo.Id;
			executionId = new Guid(strExecutionId);
		}

		/// <summary>
		/// Ends the logout session command started by BeginLogoutTNSessionResource; the output text
		/// comes from HandleExecutionResult.
		/// </summary>
		public void EndLogoutTNSessionResource(Guid executionId, out string output, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.EndLogoutTNSession(executionId), out resultXml);
			HandleExecutionResult(result, out output);
		}

		/// <summary>
		/// Console-clear counterpart of BeginLogoutTNSessionResource, with the same arguments and
		/// the same id handling.
		/// </summary>
		public void BeginClearAndResetConsoleResource(Guid reservationId, string resourceFullPath, string[] consolePortsFullPath, double baudRate, out Guid executionId, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.BeginClearAndResetConsole(reservationId, resourceFullPath, consolePortsFullPath, baudRate), out resultXml);

			var executionIdResponseInfo = (CommandExecutionIdResponseInfo)result.ResponseInfo;
			var strExecutionId = executionIdResponseInfo.Id;
			executionId = new Guid(strExecutionId);
		}

		public void EndClearAndResetConsoleResource(Guid executionId, out string output, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.EndClearAndResetConsole(executionId), out resultXml);
			HandleExecutionResult(result, out output);
		}

		/// <summary>
		/// XModem counterpart of the console Begin methods; the execution id is parsed the same
		/// way.
		/// </summary>
		public void BeginSetConsoleForXModemResource(Guid reservationId, string resourceFullPath, string[] consolePortsFullPath,
			double baudRate, out Guid executionId, out string resultXml)
		{
			var result = ServiceCallWrapper(
				() => Service.BeginSetConsoleForXModem(reservationId, resourceFullPath, consolePortsFullPath, baudRate),
				out resultXml);

			var executionIdResponseInfo = (CommandExecutionIdResponseInfo)result.ResponseInfo;
			var strExecutionId = executionIdResponseInfo.Id;
			executionId = new Guid(strExecutionId);
		}

		public void EndSetConsoleForXModemResource(Guid executionId, out string output, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.EndSetConsoleForXModem(executionId), out resultXml);
			HandleExecutionResult(result, out output);
		}

		/// <summary>
		/// Baud-rate counterpart of the console Begin methods; the execution id is parsed the same
		/// way.
		/// </summary>
		public void BeginSetBaudRateResource(Guid reservationId, string resourceFullPath, string[] consolePortsFullPath, double baudRate, out Guid executionId, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.BeginSetBaudRate(reservationId, resourceFullPath, consolePortsFullPath, baudRate), out resultXml);

			var executionIdResponseInfo = (CommandExecutionIdResponseInfo)result.ResponseInfo;
			var strExecutionId = executionIdResponseInfo.Id;
			executionId = new Guid(strExecutionId);
		}

		public void EndSetBaudRateResource(Guid executionId, out string output, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.EndSetBaudRate(executionId), out resultXml);
			HandleExecutionResult(result, out output);
		}

		public void AddNewUser(string username, string password, string email, bool isActive, bool isAdmin)
		{
			ServiceCallWrapper(() => Service.AddNewUser(username, password, email, isActive, isAdmin));
		}

		/// <summary>
		/// The role enum is sent by its member name.
		/// </summary>
		public void AddNewGroup(string groupName, string description, AddRoleOptions groupRole)
		{
			ServiceCallWrapper(() => Service.AddNewGroup(groupName, description, groupRole.ToString()));
		}

		public void AddUsersToGroup(string[] userNames, string groupName)
		{
			ServiceCallWrapper(() => Service.AddUsersToGroup(userNames, groupName));
		}

		public void RemoveUsersFromGroup(string[] userNames, string groupName)
		{
			ServiceCallWrapper(() => Service.RemoveUsersFromGroup(userNames, groupName));

		}

		public void UpdateUser(string name, string email, bool isActive)
		{
			ServiceCallWrapper(() => Service.UpdateUser(name, email, isActive));
		}

		/// <summary>
		/// The matrix is converted inside the lambda, so a conversion failure is caught by the
		/// wrapper and rethrown as a TestShellAPIException with the same message.
		/// </summary>
		public void UpdateUsersLimitations(string[,] userUpdateRequests)
		{
			ServiceCallWrapper(() => Service.UpdateUsersLimitations(ApiCommandRequestHelper.ConvertUserMaxValuesToUserUpdateRequest(userUpdateRequests)));
		}

		public void UpdateGroup(string name, string newName, string description, UpdateRoleOptions groupRole)
		{
			string role = string.Empty;
			// Ignore sends an empty role string; any other option is sent by its member name.
			if (groupRole != UpdateRoleOptions.Ignore)
			{
				role = groupRole.ToString();
			}
			ServiceCallWrapper(() => Service.UpdateGroup(name, newName, description, role));
		}

		public void UpdateUserGroups(string username, string[] groupsNames)
		{
			ServiceCallWrapper(() => Service.UpdateUserGroups(username, groupsNames));
		}

		public void DeleteUser(string userName)
		{
			ServiceCallWrapper(() => Service.DeleteUser(userName));
		}

		public void DeleteGroup(string groupName)
		{
			ServiceCallWrapper(() => Service.DeleteGroup(groupName));
		}

		public void GetUserDetails(string username, out string[,] userDetails, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetUserDetails(username), out resultXml);
			var userInfo = (UserInfo)result.ResponseInfo;
			// A single user is wrapped in an array so it gets the same header and six columns as
			// GetAllUserDetails.
			var usersInfo = new[] { userInfo };
			userDetails = GetUserInfoMatrix(usersInfo);
		}

		public void GetAllUserDetails(out string[,] usersDetails, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetAllUsersDetails(), out resultXml);
			var usersInfo = (UsersInfo)result.ResponseInfo;
			usersDetails = GetUserInfoMatrix(usersInfo.Users);
		}

		public void GetGroupsDetails(out string[,] groups, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetGroupsDetails(), out resultXml);
			var groupsInfo = (GroupsInfo)result.ResponseInfo;
			groups = GetGroupInfoMatrix(groupsInfo.Groups);
		}


		public void DeleteDomain(string domainName)
		{
			ServiceCallWrapper(() => Service.DeleteDomain(domainName));
		}

		/// <summary>
		/// Uses the overload without resultXml. The out value is the Configuration text from the
		/// response after namespace stripping, not the serialized response.
		/// </summary>
		public void ExportFamiliesAndModels(out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.ExportFamiliesAndModels());
			resultXml = ((ExportConfigurationInfo)result.ResponseInfo).Configuration;
			// we need to remove the xsd and xsi namespaces (appear since we need to use anyType both in request and response)
			resultXml = RemoveAllNamespaces(resultXml);
		}

		public void AddNewDomain(string domainName, string description)
		{
			ServiceCallWrapper(() => Service.AddNewDomain(domainName, description));
		}

		public void AddResourcesToDomain(string domainName, string[] resourcesNames, bool includeDecendants)
		{
			ServiceCallWrapper(() => Service.AddResourcesToDomain(domainName, resourcesNames, includeDecendants));
		}

		public void CopyDomainsResources(string[] sourceDomains, string targetDomain)
		{
			ServiceCallWrapper(() => Service.CopyDomainsResources(sourceDomains, targetDomain));
		}

		public void RemoveResourcesFromDomain(string domainName, string[] resourcesNames)
		{
			ServiceCallWrapper(() => Service.RemoveResourcesFromDomain(domainName, resourcesNames));
		}

		public void AddTopologiesToDomain(string domainName, string[] topologyNames)
		{
			ServiceCallWrapper(() => Service.AddTopologiesToDomain(domainName, topologyNames));

		}

		public void UpdateDomainTopologiesFolder(string domainName, string topologiesFolder)
		{
			ServiceCallWrapper(() => Service.UpdateDomainTopologiesFolder(domainName, topologiesFolder));
		}

		public void UpdateTopologyOwner(string topologyName, string ownerName)
		{
			ServiceCallWrapper(() => Service.UpdateTopologyOwner(topologyName, ownerName));
		}

		/// <summary>
		/// One domain response feeds the folder string and three matrices for groups, topologies
		/// and resources.
		/// </summary>
		public void GetDomainDetails(string domainName, out string domainTopologiesFolder, out string[,] domainGroups, out string[,] domainTopologies,
			out string[,] domainResources, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetDomainDetails(domainName), out resultXml);
			var domainInfo = (DomainInfo)result.ResponseInfo;
			domainTopologiesFolder = domainInfo.TopologiesFolder;
			domainGroups = ApiCommandResultHelper.ConvertDomainGroupListToMatrixRepresentation(domainInfo.Groups);
			domainTopologies = ApiCommandResultHelper.ConvertDomainTopologyListToMatrixRepresentation(domainInfo.Topologies);
			domainResources = ApiCommandResultHelper.ConvertDomainResourceListToMatrixRepresentation(domainInfo.Resources);
		}

		public void RemoveTopologiesFromDomain(string domainName, string[] topologyNames)
		{
			ServiceCallWrapper(() => Service.RemoveTopologiesFromDomain(domainName, topologyNames));
		}

		public void AddGroupsToDomain(string domainName, string[] groupNames, bool readOnly)
		{
			ServiceCallWrapper(() => Service.AddGroupsToDomain(domainName, groupNames, readOnly));
		}

		public void SetGroupDomainPermission(string domainName, string groupName, bool readOnly)
		{
			ServiceCallWrapper(() => Service.SetGroupDomainPermissions(domainName, groupName, readOnly));
		}

		public void RemoveGroupsFromDomain(string domainName, string[] groupNames)
		{
			ServiceCallWrapper(() => Service.RemoveGroupsFromDomain(domainName, groupNames));
		}

		/// <summary>
		/// Returns the domains of a group as a matrix, through the helper wrapped below.
		/// </summary>
		public void GetGroupDomains(string groupName, out string[,] groupDomainsNames, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetGroupDomains(groupName), out resultXml);
			var groupInfo = (GroupInfo)result.ResponseInfo;
			groupDomainsNames = GetTestShellDomainsMatrix(groupInfo.TestShellDomains);
		}

		private string[,] GetTestShellDomainsMatrix(TestShellDomainInfo[] testShellDomains)
		{
			return ApiCommandResultHelper.ConvertTestShellDomainToMatrix(testShellDomains);
		}

		/// <summary>
		/// Only the serialized response is returned. The grouping and report type are passed as
		/// free strings.
		/// </summary>
		public void GenerateUtilizationReport(string resourceFamilyName, DateTime fromDate, DateTime toDate, string resourceFullName, string resourceModelName, bool includeChildResources, string groupBy, string utilizationReportType, out string resultXml)
		{
			ServiceCallWrapper(() => Service.GenerateUtilizationReport(resourceFamilyName, fromDate, toDate, resourceFullName, resourceModelName, includeChildResources, groupBy, utilizationReportType), out resultXml);
		}

		/// <summary>
		/// Sync from a device with a two-hour timeout. The error text is returned from a result
		/// that has already passed the wrapper.
		/// </summary>
		public void SyncResourceFromDevice(string resourceFullPath, out string errorMessage, out string resultXml)
		{
			var result = ServiceCallWrapper(() =>
			{
				var serviceKey = CreateProxyIfNeeded();
				var previousTimeout = ServiceLocator.GetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey);

				ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, TimeSpan.FromHours(2));
				try
				{
					return Service.SyncResourceFromDevice(resourceFullPath);
				}
				finally
				{
					ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, previousTimeout);
				}
			}, out resultXml);

			// The wrapper throws on an unsuccessful result, so this reads Error from a result
			// whose Success was true, and returns whatever text it carries.
			errorMessage = result.Error;
		}

		/// <summary>
		/// Mirror of SyncResourceFromDevice in the opposite direction, with the same timeout
		/// handling.
		/// </summary>
		public void SyncResourceToDevice(string resourceFullPath, out string errorMessage, out string resultXml)
		{
			var result = ServiceCallWrapper(() =>
			{
				var serviceKey = CreateProxyIfNeeded();
				var previousTimeout = ServiceLocator.GetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey);

				ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, TimeSpan.FromHours(2));
				try
				{
					return Service.SyncResourceToDevice(resourceFullPath);
				}
				finally
				{
					ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, previousTimeout);
				}
			}, out resultXml);

			errorMessage = result.Error;
		}

		/// <summary>
		/// Two-hour timeout as in the sync methods; only the serialized response is returned.
		/// </summary>
		public void AutoLoad(string resourceFullPath, out string resultXml)
		{
			ServiceCallWrapper(() =>
			{
				var serviceKey = CreateProxyIfNeeded();
				var previousTimeout = ServiceLocator.GetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey);

				ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, TimeSpan.FromHours(2));
				try
				{
					return Service.AutoLoad(resourceFullPath);
				}
				finally
				{
					ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, previousTimeout);
				}
			}, out resultXml);
		}

		/// <summary>
		/// Runs outside ServiceCallWrapper, so there is no logon check and failures are not
		/// converted. It writes the id as MessageId on the operation context scope that belongs to
		/// the current thread's proxy key.
		/// </summary>
		public void SaveSynchronizationCancelId(Guid cancelSynchronizationId)
		{
			var serviceKey = CreateProxyIfNeeded();
			lock (m_Locker)
			{
				var ctxService = ServiceLocator.GetOperationContextScope<IResourceManagementStudioApiService>(serviceKey);
				ctxService.MessageId = cancelSynchronizationId;
			}
		}

		public void BeginPowerOnResource(Guid reservationId, string resourceFullPath, string[] powerPortsFullPath,
			out Guid executionId, out string resultXml)
		{

			// Power commands follow the Begin and End pattern: this call returns an execution id,
			// and EndPowerOnResource returns the output.
			var result = ServiceCallWrapper(() => Service.BeginPowerOnResource(reservationId, resourceFullPath, powerPortsFullPath), out resultXml);

			var executionIdResponseInfo = (CommandExecutionIdResponseInfo)result.ResponseInfo;
			var strExecutionId = executionIdResponseInfo.Id;
			executionId = new Guid(strExecutionId);
		}

		public void EndExecuteResourceConnectedCommand(Guid executionId, out string output, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.EndExecuteResourceConnectedCommand(executionId), out resultXml);
			HandleExecutionResult(result, out output);
		}

		public void BeginExecuteResourceConnectedCommand(Guid reservationId, string resourceFullPath, string commandName,
			bool printOutput, string remoteTag, string[] parametersValues,
			string[] connectedPortsFullPath, out Guid executionId, out string resultXml)
		{

			// printOutput is passed last to the service, after the ports, unlike the order of this
			// method's own parameters.
			var result = ServiceCallWrapper(() => Service.BeginExecuteResourceConnectedCommand(reservationId, resourceFullPath, commandName, remoteTag,
				parametersValues, connectedPortsFullPath, printOutput), out resultXml);
			var executionIdResponseInfo = (CommandExecutionIdResponseInfo)result.ResponseInfo;
			var strExecutionId = executionIdResponseInfo.Id;
			executionId = new Guid(strExecutionId);
		}

		public void EndPowerOnResource(Guid executionId, out string output, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.EndPowerOnResource(executionId), out resultXml);
			HandleExecutionResult(result, out output);
		}

		public void BeginPowerOffResource(Guid reservationId, string resourceFullPath, string[] powerPortsFullPath,
			out Guid executionId, out string resultXml)
		{

			var result = ServiceCallWrapper(() => Service.BeginPowerOffResource(reservationId, resourceFullPath, powerPortsFullPath), out resultXml);

			var executionIdResponseInfo = (CommandExecutionIdResponseInfo)result.ResponseInfo;
			var strExecutionId = executionIdResponseInfo.Id;
			executionId = new Guid(strExecutionId);
		}

		public void EndPowerOffResource(Guid executionId, out string output, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.EndPowerOffResource(executionId), out resultXml);
			HandleExecutionResult(result, out output);
		}

		/// <summary>
		/// Power cycle takes a delay in addition to the power-on arguments; the id is handled the
		/// same way.
		/// </summary>
		public void BeginPowerCycleResource(Guid reservationId, string resourceFullPath, string[] powerPortsFullPath,
			double delay, out Guid executionId, out string resultXml)
		{
			var result = ServiceCallWrapper(()=>Service.BeginPowerCycleResource(reservationId, resourceFullPath, powerPortsFullPath, delay),
				out resultXml);
			var executionIdResponseInfo = (CommandExecutionIdResponseInfo)result.ResponseInfo;
			var strExecutionId = executionIdResponseInfo.Id;
			executionId = new Guid(strExecutionId);
		}

		public void EndPowerCycleResource(Guid executionId, out string output, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.EndPowerCycleResource(executionId), out resultXml);
			HandleExecutionResult(result, out output);
		}

		/// <summary>
		/// Starts a driver reset and returns its execution id. No End method for it appears here.
		/// </summary>
		public void BeginResetDriver(Guid reservationId, string resourceFullName, out Guid executionId,
			out string resultXml)
		{

			var result = ServiceCallWrapper(() => Service.BeginResetDriver(reservationId, resourceFullName),
				out resultXml);
			var executionIdResponseInfo = (CommandExecutionIdResponseInfo)result.ResponseInfo;
			var strExecutionId = executionIdResponseInfo.Id;
			executionId = new Guid(strExecutionId);
		}

		public void BeginExecuteCommand(Guid reservationId, string resourceFullName,
			string commandName,
			bool printOutput,
			string[] parameterValues,
			out Guid executionId,
			out string resultXml)
		{
			// A null parameter array becomes an empty object array; otherwise each string is boxed
			// as an object for the service signature.
			var values = new object[0];
			if (parameterValues != null)
			{
				values = parameterValues.Cast<object>().ToArray();
			}
			var result = ServiceCallWrapper(() => Service.BeginExecuteCommand(reservationId, resourceFullName, commandName, values, printOutput), out resultXml);
			var executionIdResponseInfo = (CommandExecutionIdResponseInfo)result.ResponseInfo;
			var strExecutionId = executionIdResponseInfo.Id;
			executionId = new Guid(strExecutionId);
		}

		/// <summary>
		/// The End call keeps the channel open for up to 20 days while the command finishes, then
		/// restores the thread's previous timeout.
		/// </summary>
		public void EndExecuteCommand(Guid executionId, out string output, out string resultXml)
		{
			var result = ServiceCallWrapper(() =>
			{
				var serviceKey = CreateProxyIfNeeded();
				var previousTimeout = ServiceLocator.GetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey);

				ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, TimeSpan.FromDays(20));
				try
				{
					return Service.EndExecuteCommand(executionId);
				}
				finally
				{
					ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, previousTimeout);
				}
			}, out resultXml);
			HandleExecutionResult(result, out output);
		}

		/// <summary>
		/// Queues the command and returns only its execution id; the string parameters are passed
		/// without conversion.
		/// </summary>
		public void EnqueueResourceCommand(Guid reservationId, string resourceFullName, string commandName, bool printOutput,
			string[] parameterValues, out Guid executionId, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.EnqueueResourceCommand(reservationId, resourceFullName, commandName, parameterValues, printOutput), out resultXml);

			var executionIdResponseInfo = (CommandExecutionIdResponseInfo)result.ResponseInfo;
			var strExecutionId = executionIdResponseInfo.Id;
			executionId = new Guid(strExecutionId);
		}

		public void EnqueueServiceComand(Guid reservationId, string serviceAlias, string commandName, bool printOutput, string[] parameterValues,
			out Guid executionId, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.EnqueueServiceCommand(reservationId, serviceAlias, commandName, parameterValues, printOutput), out resultXml);

			var executionIdResponseInfo = (CommandExecutionIdResponseInfo)result.ResponseInfo;
			var strExecutionId = executionIdResponseInfo.Id;
			executionId = new Guid(strExecutionId);
		}

		/// <summary>
		/// Header row plus one row per user, six columns. Two users give a 3 by 6 matrix and an
		/// empty array gives the header row only.
		/// </summary>
		private static string[,] GetUserInfoMatrix(UserInfo[] userInfos)
		{
			var userInfoMatrix = new string[userInfos.Length + 1, 6];
			// Header cells come from ObjectHelper.GetMemberName applied to each property
			// expression, so they follow the UserInfo property names.
			userInfoMatrix[0, 0] = ObjectHelper.GetMemberName<UserInfo>(x => x.Name);
			userInfoMatrix[0, 1] = ObjectHelper.GetMemberName<UserInfo>(x => x.Email);
			userInfoMatrix[0, 2] = ObjectHelper.GetMemberName<UserInfo>(x => x.IsAdmin);
			userInfoMatrix[0, 3] = ObjectHelper.GetMemberName<UserInfo>(x => x.IsActive);
			userInfoMatrix[0, 4] = ObjectHelper.GetMemberName<UserInfo>(x => x.IsDomainAdmin);
			userInfoMatrix[0, 5] = ObjectHelper.GetMemberName<UserInfo>(x => x.DomainName);

			for (var i = 0; i < userInfos.Length; i++)
			{
				userInfoMatrix[i + 1, 0] = userInfos[i].Name;
				userInfoMatrix[i + 1, 1] = userInfos[i].Email;
				// Invariant ToString gives "True" or "False", and ToLower turns these into "true"
				// and "false".
				userInfoMatrix[i + 1, 2] = userInfos[i].IsAdmin.ToString(CultureInfo.InvariantCulture).ToLower();
				userInfoMatrix[i + 1, 3] = userInfos[i].IsActive.ToString(CultureInfo.InvariantCulture).ToLower();
				userInfoMatrix[i + 1, 4] = userInfos[i].IsDomainAdmin.ToString(CultureInfo.InvariantCulture).ToLower();
				userInfoMatrix[i + 1, 5] = userInfos[i].DomainName;
			}

			return userInfoMatrix;
		}

		/// <summary>
		/// Same layout as GetUserInfoMatrix with three columns; GroupRole is copied as it arrives.
		/// </summary>
		private static string[,] GetGroupInfoMatrix(GroupInfo[] groupInfos)
		{
			var groupInfoMatrix = new string[groupInfos.Length + 1, 3];
			groupInfoMatrix[0, 0] = ObjectHelper.GetMemberName<GroupInfo>(x => x.Name);
			groupInfoMatrix[0, 1] = ObjectHelper.GetMemberName<GroupInfo>(x => x.Description);
			groupInfoMatrix[0, 2] = ObjectHelper.GetMemberName<GroupInfo>(x => x.GroupRole);

			for (var i = 0; i < groupInfos.Length; i++)
			{
				groupInfoMatrix[i + 1, 0] = groupInfos[i].Name;
				groupInfoMatrix[i + 1, 1] = groupInfos[i].Description;
				groupInfoMatrix[i + 1, 2] = groupInfos[i].GroupRole;
			}

			return groupInfoMatrix;
		}

		/// <summary>
		/// Turns an execution result into one output string: a result list is joined in order, and
		/// a single result gives its own text.
		/// </summary>
		private static void HandleExecutionResult(ApiCommandResult commandResult, out string output)
		{
			if (commandResult.ResponseInfo is CommandExecutionResultListInfo)
			{
				var commandExecutionResultList =
					(CommandExecutionResultListInfo)commandResult.ResponseInfo;
				var sb = new StringBuilder();

				var bIsTheFirstElement = true;
				foreach (var executionResultInfo in commandExecutionResultList.Results)
				{
					if (bIsTheFirstElement)
					{
						bIsTheFirstElement = false;
					}
					else
					{
						// AppendLine(Environment.NewLine) writes two line breaks, so outputs "A"
						// and "B" become "A", a blank line, then "B". Nothing is written before
						// the first item.
						sb.AppendLine(Environment.NewLine);
					}
					sb.Append(GetOutputFromExecutionResult(executionResultInfo));
				}

				output = sb.ToString();
			}
			else
			{
				// Any response that is not a list is cast to CommandExecutionResultInfo; a
				// response of an unrelated type throws InvalidCastException.
				var executionResultInfo = (CommandExecutionResultInfo)commandResult.ResponseInfo;
				output = GetOutputFromExecutionResult(executionResultInfo);
			}
		}

		/// <summary>
		/// A completed result yields its Output. Any other result is cast to the cancelled type and
		/// yields its Message.
		/// </summary>
		private static string GetOutputFromExecutionResult(CommandExecutionResultInfo resultResponseInfo)
		{
			string res;
			if (resultResponseInfo is CommandExecutionCompletedResultInfo)
			{
				var executionCompletedResult = (CommandExecutionCompletedResultInfo)resultResponseInfo;
				res = executionCompletedResult.Output;
			}
			else
			{
				var executionCancelledResult = (CommandExecutionCancelledResultInfo)resultResponseInfo;
				res = executionCancelledResult.Message;
			}
			return res;
		}

		public void CancelCommand(Guid executionId)
		{
			ServiceCallWrapper(() => Service.CancelCommand(executionId));
		}

		public void CancelTopologyCommand(Guid executionId)
		{
			ServiceCallWrapper(() => Service.CancelTopologyCommand(executionId));
		}

		/// <summary>
		/// The sync id goes to the service's CancelSync operation.
		/// </summary>
		public void CancelSynchronization(Guid syncCommnadId)
		{
			ServiceCallWrapper(() => Service.CancelSync(syncCommnadId));
		}

		/// <summary>
		/// Service counterpart of BeginExecuteCommand. The string parameters are passed as they
		/// are, without boxing them as objects.
		/// </summary>
		public void BeginExecuteServiceCommand(Guid reservationId, string serviceAlias, string commandName, bool printOutput, string[] parameterValues, out Guid executionId, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.BeginExecuteServiceCommand(reservationId, serviceAlias, commandName, parameterValues, printOutput), out resultXml);
			var executionIdResponseInfo = (CommandExecutionIdResponseInfo)result.ResponseInfo;
			var strExecutionId = executionIdResponseInfo.Id;
			executionId = new Guid(strExecutionId);
		}

		public void EndExecuteServiceCommand(Guid executionId, out string output, out string resultXml)
		{
			var result = ServiceCallWrapper(() =>
			{
				var serviceKey = CreateProxyIfNeeded();
				var previousTimeout = ServiceLocator.GetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey);

				ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, TimeSpan.FromDays(20));
				try
				{
					return Service.EndExecuteServiceCommand(executionId);
				}
				finally
				{
					ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, previousTimeout);
				}
			}, out resultXml);
			HandleExecutionResult(result, out output);
		}

		/// <summary>
		/// Checks for two columns, then interleaves each row. For rows (a, b) and (c, d) the list
		/// is a, b, c, d, so pairs stay adjacent.
		/// </summary>
		private static IEnumerable<string> GetEndpointsFlattened(string[,] endpoints)
		{
			// ThrowGeneralException throws a TestShellAPIException, so a wrong width ends the
			// caller before any service call.
			if (endpoints.GetLength(1) != 2)
			{
				ThrowGeneralException(
					"The endpoints matrix must have 2 columns (one for sources and one for targets).");
			}
			var numRows = endpoints.GetLength(0);
			var endPointsFlattened = new List<string>();

			for (int i = 0; i < numRows; i++)
			{
				var sourceFullPath = endpoints[i, 0];
				var targetFullPath = endpoints[i, 1];
				endPointsFlattened.Add(sourceFullPath);
				endPointsFlattened.Add(targetFullPath);
			}
			return endPointsFlattened;
		}

		/// <summary>
		/// Assembly.ToString gives the full display name. The match succeeds when that text
		/// contains the requested name; otherwise Find returns null and the runtime continues its
		/// normal failure handling.
		/// </summary>
		private static Assembly CurrentDomainAssemblyResolve(object sender, ResolveEventArgs args)
		{
			return LoadedAssembly.Find(loaded => loaded.ToString().Contains(args.Name));
		}

		/// <summary>
		/// Reads the whole resource into memory, with the stream length cast to int.
		/// GetManifestResourceStream returns null for an unknown name, and BinaryReader then throws
		/// ArgumentNullException.
		/// </summary>
		private static byte[] GetEmbeddedResourceAssemblyBytes(Assembly containingAssembly, string resourcePath)
		{
			using (var resourceStream =
				containingAssembly.GetManifestResourceStream(resourcePath))
			using (var assemblyBinaryReader =
				new BinaryReader(resourceStream))
			{
				return assemblyBinaryReader.ReadBytes((int)resourceStream.Length);
			}
		}

		private static void InitializeServiceLocator(string serverAddress, int serverPort)
		{
			// Reinitializes the locator before the catalog is added.
			ServiceLocator.REInitialize();

			string serviceCatalog;

			using (Stream configStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ServiceCatalogResourcePath))
			{
				using (TextReader textReader = new StreamReader(configStream))
				{
					serviceCatalog = textReader.ReadToEnd();
					// Plain text substitution of %name% markers. With port 1234, every
					// "%TeamServerPort%" becomes "1234", and every "%TeamServerMachine%" becomes
					// the stored address.
					serviceCatalog = serviceCatalog.Replace(String.Format("%{0}%", "TeamServerMachine"), serverAddress);
					serviceCatalog = serviceCatalog.Replace(String.Format("%{0}%", "TeamServerPort"),
						serverPort.ToString());
				}
			}

			// The edited text is encoded back to bytes with Encoding.Default because
			// AddServiceCatalog takes a stream.
			using (var serviceCatalogStream = new MemoryStream(Encoding.Default.GetBytes(serviceCatalog)))
			{
				ServiceLocator.AddServiceCatalog(serviceCatalogStream);
			}
		}

		private IResourceManagementStudioApiService Service
		{
			get
			{
				// Sets the client code domain marker on every access, before the proxy is fetched.
				ClientCodeDomainNameStore.Set(ClientCodeDomain.TestShellAPI);
				string serviceKey = CreateProxyIfNeeded();
				// The proxy is looked up by the per-thread key, so calls made on different threads
				// use different channels.
				return ServiceLocator.GetService<IResourceManagementStudioApiService>(serviceKey);
			}
		}

		/// <summary>
		/// Returns the current thread's key and makes sure a proxy exists for it. The check and the
		/// creation happen together under this instance's lock.
		/// </summary>
		private string CreateProxyIfNeeded()
		{
			string serviceKey = ServiceKey;

			//To prevent multiple duplicate service proxies, in a case multiple RMApi objects instantiated in multiple threads at the same time.
			lock (m_Locker)
			{
				if (!ServiceLocator.IsServiceLoaded<IResourceManagementStudioApiService>(serviceKey))
				{
					ServiceLocator.DuplicateChannel<IResourceManagementStudioApiService>(serviceKey: serviceKey);
				}
			}

			return serviceKey;
		}

		private static string ServiceKey
		{
			get
			{
				// The key is "RMLib" followed by the managed thread id in invariant format; thread
				// 12 gets "RMLib12".
				return string.Format("RMLib{0}",
					Thread.CurrentThread.ManagedThreadId.ToString(CultureInfo.InvariantCulture));
			}
		}

		private static void ValidateNotNullOrEmpty(string parameterValue, string parameterName)
		{
			if (String.IsNullOrEmpty(parameterValue))
			{
				throw new ArgumentException(String.Format("{0} parameter should not be empty", parameterName));
			}
		}

		private static void ThrowGeneralException(string message)
		{
			throw new TestShellAPIException(message);
		}

		private static void ThrowCommunicationException(string message)
		{
			throw new TestShellAPIException(message, TestShellAPIErrorCode.CommunicationError);
		}

		/// <summary>
		/// Turns an unsuccessful result into a TestShellAPIException. Failed driver results are
		/// checked first, then result lists, then the generic error code.
		/// </summary>
		private static void ThrowException(ApiCommandResult result)
		{
			if (result.Success)
			{
				return;
			}

			// A failed execution result is reported with the DriverError code and a message
			// formatted from the result.
			if (result.ResponseInfo is CommandExecutionFailedResultInfo)
			{
				var errorMessage = ApiCommandResultHelper.FormatExecutionFailedResult((CommandExecutionFailedResultInfo)result.ResponseInfo);
				throw new TestShellAPIException(errorMessage, TestShellAPIErrorCode.DriverError);
			}
			
			// A result list is also reported as DriverError, with the list formatted into one
			// message.
			if (result.ResponseInfo is CommandExecutionResultListInfo)
			{
				var errorMessage = ApiCommandResultHelper.FormaExecutionResultsListAsError((CommandExecutionResultListInfo)result.ResponseInfo);
				throw new TestShellAPIException(errorMessage, TestShellAPIErrorCode.DriverError);
			}

			var errorDescription = result.Error;
			var errorCodeNumber = result.ErrorCode;
			var errorCode = TestShellAPIErrorCode.General;
			// The service's numeric code is used only when the enum defines it; any other number
			// keeps General.
			if (Enum.IsDefined(typeof(TestShellAPIErrorCode), errorCodeNumber))
			{
				errorCode = (TestShellAPIErrorCode)errorCodeNumber;
			}
			throw new TestShellAPIException(errorDescription, errorCode);
		}

		/// <summary>
		/// Central path for service calls. It checks logon and the Mono time zone, runs the call,
		/// converts a false Success into an exception, and maps every failure to
		/// TestShellAPIException.
		/// </summary>
		private ApiCommandResult ServiceCallWrapper(Func<ApiCommandResult> serviceCall, bool verifyLogon = true)
		{
			ApiCommandResult result = null;
			try
			{
				// A call that verifies logon is rejected here before it reaches the service.
				if (verifyLogon && String.IsNullOrEmpty(m_LoggedInUserName))
				{
					ThrowGeneralException("You are not currently logged into server");
				}

				// On Mono with the time zone id still "Local", calls are refused until
				// SetServerTimeZoneId or configuration sets an explicit zone.
				if (PlatformHelper.IsMono && TimeZoneHelper.GetTimeZoneId() == "Local")
				{
					ThrowGeneralException("Time zone cannot be automatically detected when running on Mono. Call TestShellAPI.SetServerTimeZoneId() to explicitly set it at runtime or set your time zone using the 'ClientTimeZoneId' config key.");
				}

				// The call runs the Service getter inside this try block, so proxy creation
				// failures are converted as well.
				result = serviceCall();

				// A null result throws NullReferenceException at this point, which the general
				// catch turns into a TestShellAPIException carrying that message.
				if (!result.Success)
				{
					ThrowException(result);
				}
			}
			catch (FaultException<ServiceConnectionFault> se)
			{
				// A connection error reports the fault's details; any other fault of this type
				// reports the exception message. Both use the CommunicationError code.
				if (se.Detail.IsConnectionError)
				{
					ThrowCommunicationException(String.Format("resource manager service is not available({0})",
						se.Detail.ErrorDetails));
				}
				// Reached only when the detail says there was no connection error, because the
				// call above always throws.
				ThrowCommunicationException(String.Format("resource manager service is not available({0})", se.Message));
			}
			catch (TestShellAPIException)
			{
				//Just re-publish strongly typed API exceptions
				throw;
			}
			catch (Exception e)
			{
				// Any other exception keeps only its message; its type and stack trace do not
				// reach the caller.
				ThrowGeneralException(e.Message);
			}

			return result;
		}

		/// <summary>
		/// Adds resultXml to the base wrapper. Serialization runs only after a successful call,
		/// because the inner wrapper throws otherwise, and a failure while serializing is not
		/// converted.
		/// </summary>
		private ApiCommandResult ServiceCallWrapper(Func<ApiCommandResult> serviceCall, out string resultXml, bool verifyLogon = true)
		{
			var result = ServiceCallWrapper(serviceCall, verifyLogon);
			resultXml = SerializeResponse(result.ResponseInfo);
			return result;
		}

		private static string SerializeResponse(ResponseInfo response)
		{
			var xmlResponse = new StringBuilder();
			// The serializer is built for the ResponseInfo base type, so each response is written
			// under that root whatever its concrete type.
			var xmlSerializer = new XmlSerializer(typeof(ResponseInfo));
			using (TextWriter writer = new StringWriter(xmlResponse))
			{
				xmlSerializer.Serialize(writer, response);
			}
			return RemoveAllNamespaces(xmlResponse.ToString());
		}

		/// <summary>
		/// Public entry point that parses the text, rebuilds it without namespaces and prints it.
		/// Malformed XML throws from XElement.Parse.
		/// </summary>
		public static string RemoveAllNamespaces(string xmlDocument)
		{
			var xml = XElement.Parse(xmlDocument);
			var xmlToString = RemoveAllNamespaces(xml);
			return xmlToString.ToString();
		}

		/// <summary>
		/// Rebuilds the tree with local names only. It drops namespace declarations, every
		/// attribute whose local name is "type" in any namespace, and every attribute in the XML
		/// Schema instance namespace.
		/// </summary>
		private static XElement RemoveAllNamespaces(XElement xmlDocument)
		{
			var attributes = xmlDocument.Attributes().Where(xAttribute => !xAttribute.IsNamespaceDeclaration 
																	   && xAttribute.Name.LocalName != "type" 
																	   && xAttribute.Name.NamespaceName != "http://www.w3.org/2001/XMLSchema-instance").ToArray();

			var name = xmlDocument.Name.LocalName;
			// Children are rebuilt recursively first. The original element's own text is copied
			// only when it has no child elements, so text mixed with child elements is not carried
			// over.
			var elements = xmlDocument.Elements().Select(RemoveAllNamespaces).ToArray();

			var output = new XElement(name, attributes, elements);

			if (!elements.Any())
			{
				// For a leaf, Value is all of its text. For example, an element carrying an xsi
				// type attribute with text 5 becomes the same element name with text 5 and no
				// attributes.
				output.Value = xmlDocument.Value;
			}

			return output;
		}

		private static InputNameValue[] ConvertCommandInputsMatrix(string[,] commandInputs)
		{
			// Width is checked only for a non-null matrix with at least one row. Fewer than two
			// columns throw; a null or empty matrix goes straight to the parser.
			if (commandInputs != null && commandInputs.GetLength(0) > 0 && commandInputs.GetLength(1) < 2)
			{
				ThrowGeneralException("The command inputs matrix must have 2 columns (Input Name, Input Value)");
			}

			return ApiCommandRequestHelper.ParseCommandInputs(commandInputs);
		}

		public void ArchiveDomain(string domainName, out string resultXml)
		{
			ServiceCallWrapper(() => Service.ArchiveDomain(domainName), out resultXml);
		}

		public void UnarchiveDomain(string domainName, out string resultXml)
		{
			ServiceCallWrapper(() => Service.UnarchiveDomain(domainName), out resultXml);
		}

		/// <summary>
		/// Availability lookup that reuses FindResources' response type and converter, with no time
		/// range given.
		/// </summary>
		public void GetResourceAvailability(string[] resourcesNames, bool showAllDomainsOption, out string[,] resources,
			out string[,] reservations, out string[,] usageSummary, out string resultXml)
		{
			var result =
				ServiceCallWrapper(
					() =>
						Service.GetResourceAvailability(resourcesNames, showAllDomainsOption),
					out resultXml);

			var findResources = (FindResourceListInfo)result.ResponseInfo;
			ApiCommandResultHelper.ConvertFindResourceInfoListToMatrixRepresentation(findResources, out resources,
				out reservations, out usageSummary);
		}

		/// <summary>
		/// Adds start and end times to GetResourceAvailability; the three output matrices are built
		/// the same way.
		/// </summary>
		public void GetResourceAvailabilityInTimeRange(string[] resourcesNames, DateTime startTime, DateTime endTime, bool showAllDomainsOption, out string[,] resources,
			out string[,] reservations, out string[,] usageSummary, out string resultXml)
		{
			var result =
				ServiceCallWrapper(
					() =>
						Service.GetResourceAvailabilityInTimeRange(resourcesNames, startTime, endTime, showAllDomainsOption),
					out resultXml);

			var findResources = (FindResourceListInfo)result.ResponseInfo;
			ApiCommandResultHelper.ConvertFindResourceInfoListToMatrixRepresentation(findResources, out resources,
				out reservations, out usageSummary);
		}

		public void UpdateTopologyDriver(string topologyFullPath, string driverName)
		{
			ServiceCallWrapper(() => Service.UpdateTopologyDriver(topologyFullPath, driverName));
		}

		public void GetTopologyCommands(Guid reservationId, out string[,] commands, out string[,] parameters, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetTopologyCommands(reservationId), out resultXml);
			var commandListInfo = (TopologyCommandListInfo)result.ResponseInfo;

			ApiCommandResultHelper.ConvertTopologyCommandInfoListToMatrixRepresentation(commandListInfo, out commands, out parameters);
		}

		/// <summary>
		/// Environment commands come back in their own response type but are flattened by the
		/// topology command converter.
		/// </summary>
		public void GetEnvironmentCommands(Guid reservationId, out string[,] commands, out string[,] parameters,
			out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetEnvironmentCommands(reservationId), out resultXml);
			var commandListInfo = (EnvironmentCommandListInfo)result.ResponseInfo;

			ApiCommandResultHelper.ConvertTopologyCommandInfoListToMatrixRepresentation(commandListInfo, out commands, out parameters);
		}

		public void GetAbstractTemplateList(out string[,] abstractTemplates, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.GetAbstractTemplateList(), out resultXml);
			var abstractTemplateShortInfoList = (AbstractTemplateShortInfoList)result.ResponseInfo;

			abstractTemplates = ApiCommandResultHelper.ConvertAbstractTemplateShortInfoListToMatrixRepresentation(abstractTemplateShortInfoList.AbstractTemplates);
		}

		/// <summary>
		/// Topology commands follow the Begin and End pattern; EndExecuteTopologyCommand waits with
		/// the 20-day timeout.
		/// </summary>
		public void BeginExecuteTopologyCommand(Guid reservationId, string commandName, bool printOutput, string[] parameterValues, out Guid executionId, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.BeginExecuteTopologyCommand(reservationId, commandName, parameterValues, printOutput), out resultXml);
			var executionIdResponseInfo = (CommandExecutionIdResponseInfo)result.ResponseInfo;
			var strExecutionId = executionIdResponseInfo.Id;
			executionId = new Guid(strExecutionId);
		}

		public void EndExecuteTopologyCommand(Guid executionId, out string output, out string resultXml)
		{
			var result = ServiceCallWrapper(() =>
			{
				var serviceKey = CreateProxyIfNeeded();
				var previousTimeout = ServiceLocator.GetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey);

				ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, TimeSpan.FromDays(20));
				try
				{
					return Service.EndExecuteTopologyCommand(executionId);
				}
				finally
				{
					ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, previousTimeout);
				}
			}, out resultXml);
			HandleExecutionResult(result, out output);
		}

		public void EnqueueTopologyCommand(Guid reservationId, string commandName, bool printOutput, string[] parameterValues, out Guid executionId, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.EnqueueTopologyCommand(reservationId, commandName, parameterValues, printOutput), out resultXml);

			var executionIdResponseInfo = (CommandExecutionIdResponseInfo)result.ResponseInfo;
			var strExecutionId = executionIdResponseInfo.Id;
			executionId = new Guid(strExecutionId);
		}

		/// <summary>
		/// Input matrices are checked and parsed before the wrapper, so a wrongly shaped matrix
		/// fails without a service call.
		/// </summary>
		public void EnqueueEnvironmentCommand(Guid reservationId, string commandName, string[,] commandInputs, bool printOutput, out Guid executionId, out string resultXml)
		{
			var inputs = ConvertCommandInputsMatrix(commandInputs);
			var result = ServiceCallWrapper(() => Service.EnqueueEnvironmentCommand(reservationId, commandName, inputs, printOutput), out resultXml);

			var executionIdResponseInfo = (CommandExecutionIdResponseInfo)result.ResponseInfo;
			var strExecutionId = executionIdResponseInfo.Id;
			executionId = new Guid(strExecutionId);
		}

		public void BeginExecuteEnvironmentCommand(Guid reservationId, string commandName, string[,] commandInputs, bool printOutput, out Guid executionId, out string resultXml)
		{
			var inputs = ConvertCommandInputsMatrix(commandInputs);
			var result = ServiceCallWrapper(() => Service.BeginExecuteEnvironmentCommand(reservationId, commandName, inputs, printOutput), out resultXml);
			var executionIdResponseInfo = (CommandExecutionIdResponseInfo)result.ResponseInfo;
			var strExecutionId = executionIdResponseInfo.Id;
			executionId = new Guid(strExecutionId);
		}

		public void EndExecuteEnvironmentCommand(Guid executionId, out string output, out string resultXml)
		{
			// Uses WaitForCommandExecutionEnd, which applies the 20-day timeout around the End
			// call.
			var result = WaitForCommandExecutionEnd(() => Service.EndExecuteEnvironmentCommand(executionId), out resultXml);
			HandleExecutionResult(result, out output);
		}

		/// <summary>
		/// commandType is optional and placed after the out parameters; when it is null, null is
		/// passed to the service.
		/// </summary>
		public void GetStoppingCommandsInReservation(Guid reservationId, out string[] commandNames, out string resultXml, string commandType = null)
		{
			var result = ServiceCallWrapper(() => Service.GetStoppingCommandsInReservation(reservationId, commandType), out resultXml);
			var commandNamesListInfo = (CommandNamesListInfo)result.ResponseInfo;

			commandNames = commandNamesListInfo.CommandNames;
		}

		/// <summary>
		/// Generic enqueue, where the target is named by a name and a type string; the inputs are
		/// parsed the same way as for environment commands.
		/// </summary>
		public void EnqueueCommand(Guid reservationId, string targetName, string targetType, string commandName, string[,] commandInputs, bool printOutput, out Guid executionId, out string resultXml)
		{
			var inputs = ConvertCommandInputsMatrix(commandInputs);
			var result = ServiceCallWrapper(() => Service.EnqueueCommand(reservationId, targetName, targetType, commandName, inputs, printOutput), out resultXml);

			var executionIdResponseInfo = (CommandExecutionIdResponseInfo)result.ResponseInfo;
			var strExecutionId = executionIdResponseInfo.Id;
			executionId = new Guid(strExecutionId);
		}

		public void BeginExecuteCommandNew(Guid reservationId, string targetName, string targetType, string commandName, string[,] commandInputs, bool printOutput, out Guid executionId, out string resultXml)
		{
			var inputs = ConvertCommandInputsMatrix(commandInputs);
			var result = ServiceCallWrapper(() => Service.BeginExecuteCommandNew(reservationId, targetName, targetType, commandName, inputs, printOutput), out resultXml);
			var executionIdResponseInfo = (CommandExecutionIdResponseInfo)result.ResponseInfo;
			var strExecutionId = executionIdResponseInfo.Id;
			executionId = new Guid(strExecutionId);
		}

		public void EndExecuteCommandNew(Guid executionId, out string output, out string resultXml)
		{
			// Uses the same 20-day wait helper as EndExecuteEnvironmentCommand.
			var result = WaitForCommandExecutionEnd(() => Service.EndExecuteCommandNew(executionId), out resultXml);
			HandleExecutionResult(result, out output);
		}

		/// <summary>
		/// Shared form of the long-wait pattern: it raises this thread's channel timeout to 20
		/// days, runs the given End call inside the wrapper, and restores the previous timeout in
		/// finally.
		/// </summary>
		private ApiCommandResult WaitForCommandExecutionEnd(Func<ApiCommandResult> endExecuteCommndFunc, out string resultXml)
		{
			return ServiceCallWrapper(() =>
			{
				var serviceKey = CreateProxyIfNeeded();
				var previousTimeout = ServiceLocator.GetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey);

				ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, TimeSpan.FromDays(20));
				try
				{
					return endExecuteCommndFunc.Invoke();
				}
				finally
				{
					ServiceLocator.SetChannelOperationTimeout<IResourceManagementStudioApiService>(serviceKey, previousTimeout);
				}
			}, out resultXml);
		}

		public void GetServices(string categoryName, string serviceName, out string[,] services, out string[,] serviceAttributes, out string resultXml)
		{
			// A service search by category and name, split into a services matrix and an
			// attributes matrix.
			var result = ServiceCallWrapper(() => Service.GetServices(categoryName, serviceName), out resultXml);
			var servicesListInfo = (ServicesListInfo)result.ResponseInfo;

			ApiCommandResultHelper.ConvertServicesListToMatrixRepresentation(servicesListInfo, out services, out serviceAttributes);
		}

		public void AddServiceToReservation(Guid reservationId, string serviceName, string alias, string[,] attributes)
		{
			// The attributes matrix is converted to name and value pairs before the wrapped call.
			var attributeNameValueArray = ApiCommandRequestHelper.ConvertAttributesValuesArrayToAttributeNameValueArray(attributes);
			ServiceCallWrapper(() => Service.AddServiceToReservation(reservationId, serviceName, alias, attributeNameValueArray));
		}

		public void RemoveServicesFromReservation(Guid reservationGuid, string[] services)
		{
			 ServiceCallWrapper(() => Service.RemoveServicesFromReservation(reservationGuid, services));
		}

		public void SetServiceLiveStatus(Guid reservationId, string serviceAlias, string liveStatusName, string additionalInfo)
		{
			ServiceCallWrapper(() => Service.SetServiceLiveStatus(reservationId, serviceAlias, liveStatusName, additionalInfo));
		}

		public void SetReservationServicePosition(string reservationId, string serviceAlias, double x, double y)
		{
			 ServiceCallWrapper(() => Service.SetReservationServicePosition(reservationId, serviceAlias, x, y));
		}

		public void SetServiceAttributesValues(string reservationId, string serviceAlias, string[,] attributeRequests)
		{
			var attributeValueInfoArray = ApiCommandRequestHelper.ConvertAttributesValuesArrayToAttributeNameValueArray(attributeRequests);
			 ServiceCallWrapper(() => Service.SetServiceAttributesValues(reservationId, serviceAlias, attributeValueInfoArray));

		}

		public void WriteMessageToReservationOutput(Guid reservationId, string message)
		{
			 ServiceCallWrapper(() => Service.WriteMessageToReservationOutput(reservationId, message));
		}

		public void DeleteResourceTemplate(string resourceTemplateName)
		{
			ServiceCallWrapper(() => Service.DeleteResourceTemplate(resourceTemplateName));
		}

		public void AddAppToReservation(string reservationId, string appName, double x, double y, out string createdAppName, out string resultXml)
		{
			var result = ServiceCallWrapper(() => Service.AddAppToReservation(reservationId, appName, x, y), out resultXml);
			// The returned name is the ReservedAppName from the response.
			var addAppToReservationResponseInfo = (AddAppToReservationResponseInfo)result.ResponseInfo;
			createdAppName = addAppToReservationResponseInfo.ReservedAppName;
		}

		/// <summary>
		/// The edit requests are passed as a single string without parsing.
		/// </summary>
		public void EditAppsInReservation(string reservationId, string editAppsRequests, out string resultXml)
		{
			ServiceCallWrapper(() => Service.EditAppsInReservation(reservationId, editAppsRequests), out resultXml);
		}

		public void RemoveAppFromReservation(string reservationId, string appName)
		{
			 ServiceCallWrapper(() => Service.RemoveAppFromReservation(reservationId, appName));
		}

		/// <summary>
		/// Only the serialized response is returned; no typed result is read.
		/// </summary>
		public void GetAppsDetailsInReservation(string reservationId, string[] appNames, out string resultXml)
		{
			ServiceCallWrapper(() => Service.GetAppsDetailsInReservation(reservationId, appNames), out resultXml);
		}

		public void UpdateDriver(string driverName, string pathToDriver)
		{
			// The file is read inside the lambda, after the logon check. A missing file or read
			// error is caught by the wrapper and rethrown as a TestShellAPIException; the name
			// sent is the file name with its extension.
			ServiceCallWrapper(() => Service.UpdateDriver(driverName, File.ReadAllBytes(pathToDriver), new FileInfo(pathToDriver).Name));
		}

		public void UpdateScript(string scriptName, string pathToScript)
		{
			// Same as UpdateDriver, for scripts: the bytes and file name are read inside the
			// wrapped call.
			ServiceCallWrapper(() => Service.UpdateScript(scriptName, File.ReadAllBytes(pathToScript), new FileInfo(pathToScript).Name));
		}

		/// <summary>
		/// Only the serialized response is returned; CleanupSandboxConnectivity below works the
		/// same way.
		/// </summary>
		public void PrepareSandboxConnectivity(Guid reservationId, out string resultXml)
		{
			ServiceCallWrapper(() => Service.PrepareSandboxConnectivity(reservationId), out resultXml);
		}

		public void CleanupSandboxConnectivity(Guid reservationId, out string resultXml)
		{
			ServiceCallWrapper(() => Service.CleanupSandboxConnectivity(reservationId), out resultXml);
		}
	}
}
