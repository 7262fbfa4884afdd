/*
 * Defines the envelope every service operation answers with, the ResponseInfo base that its
 * payload is declared as, and the payloads for logon, server time and time zones. Each type is
 * marked Serializable, has public read/write properties and sits in the one XML namespace held by
 * XmlNamespace, which the reply types in the other APIService files use as well. A payload's real
 * type is found only through the list on ResponseInfo, so a new payload class must both derive
 * from ResponseInfo and be added to that list.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ValraLor.ResourceManagement.Service.APIService
{
    /// <summary>
    /// The answer of every service operation: whether it succeeded, the error and its
    /// TestShellAPIErrorCode number when it did not, and the operation's own reply.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = XmlNamespace)]
    public class ApiCommandResult
    {
        /// <summary>
        /// Renaming this namespace changes the XML namespace of every reply type, so XML written
        /// under one name no longer matches types declared under the other.
        /// </summary>
        public const string XmlNamespace = "http://schemas.valralor.com/ResourceManagement/ApiCommandResult.xsd";

        /// <summary>
        /// XmlSerializer reads and writes only public read/write properties, which is why every
        /// member in these types has a public setter.
        /// </summary>
        public bool Success { get; set; }

        public string Error { get; set; }

        public int ErrorCode { get; set; }

        /// <summary>
        /// Declared as the base type, so XmlSerializer writes the runtime type as an xsi:type
        /// attribute; a subtype missing from the list on ResponseInfo fails to serialize with
        /// InvalidOperationException.
        /// </summary>
        public ResponseInfo ResponseInfo { get; set; }
    }

    /// <summary>
    /// The base of every operation's reply. Each reply type is named here twice: for the
    /// XmlSerializer that turns replies into XML, and for the DataContractSerializer of WCF.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    [XmlInclude(typeof(LogonResponseInfo)), KnownType(typeof(LogonResponseInfo))]
    [XmlInclude(typeof(ResourceLiveStatusInfo)), KnownType(typeof(ResourceLiveStatusInfo))]
    [XmlInclude(typeof(GetServerTimeZonesResponse)), KnownType(typeof(GetServerTimeZonesResponse))]
    [XmlInclude(typeof(ReservationLiveStatusInfo)), KnownType(typeof(ReservationLiveStatusInfo))]
    [XmlInclude(typeof(ResourceInfo)), KnownType(typeof(ResourceInfo))]
    [XmlInclude(typeof(AttributeValueInfo)), KnownType(typeof(AttributeValueInfo))]
    [XmlInclude(typeof(CategoryListInfo)), KnownType(typeof(CategoryListInfo))]
    [XmlInclude(typeof(CategoriesOfTopologyInfo)), KnownType(typeof(CategoriesOfTopologyInfo))]
    [XmlInclude(typeof(TopologiesByCategoryInfo)), KnownType(typeof(TopologiesByCategoryInfo))]
    [XmlInclude(typeof(TopologyListInfo)), KnownType(typeof(TopologyListInfo))]
    [XmlInclude(typeof(ResourceListInfo)), KnownType(typeof(ResourceListInfo))]
    [XmlInclude(typeof(ActiveTopologyInfo)), KnownType(typeof(ActiveTopologyInfo))]
    [XmlInclude(typeof(TopologyInfo)), KnownType(typeof(TopologyInfo))]
    [XmlInclude(typeof(EndPointConnectionInfo)), KnownType(typeof(EndPointConnectionInfo))]
    [XmlInclude(typeof(ResourceMappingsInfo)), KnownType(typeof(ResourceMappingsInfo))]
    [XmlInclude(typeof(ContentListInfo)), KnownType(typeof(ContentListInfo))]
    [XmlInclude(typeof(ReservationListInfo)), KnownType(typeof(ReservationListInfo))]
    [XmlInclude(typeof(CreateReservationResponseInfo)), KnownType(typeof(CreateReservationResponseInfo))]
    [XmlInclude(typeof(ReserveResourcesResponseInfo)), KnownType(typeof(ReserveResourcesResponseInfo))]
    [XmlInclude(typeof(ReserveTopologyResponseInfo)), KnownType(typeof(ReserveTopologyResponseInfo))]
    [XmlInclude(typeof(GetActiveReservationsResponseInfo)), KnownType(typeof(GetActiveReservationsResponseInfo))]
    [XmlInclude(typeof(GetReservationDescriptionResponseInfo)), KnownType(typeof(GetReservationDescriptionResponseInfo))]
    [XmlInclude(typeof(GetReservationInputsResponseInfo)), KnownType(typeof(GetReservationInputsResponseInfo))]
    [XmlInclude(typeof(GetReservationsInRangeResponseInfo)), KnownType(typeof(GetReservationsInRangeResponseInfo))]
    [XmlInclude(typeof(VisualConnectorsInfo)), KnownType(typeof(VisualConnectorsInfo))]
    [XmlInclude(typeof(ServerTimeInfo)), KnownType(typeof(ServerTimeInfo))]
    [XmlInclude(typeof(ResourceCommandListInfo)), KnownType(typeof(ResourceCommandListInfo))]
    [XmlInclude(typeof(FindResourceListInfo)), KnownType(typeof(FindResourceListInfo))]
    [XmlInclude(typeof(ReservationDiagramLayoutResponseInfo)), KnownType(typeof(ReservationDiagramLayoutResponseInfo))]
    [XmlInclude(typeof(GetReservationRemainingTimeInfo)), KnownType(typeof(GetReservationRemainingTimeInfo))]
    [XmlInclude(typeof(CommandExecutionIdResponseInfo)), KnownType(typeof(CommandExecutionIdResponseInfo))]
    [XmlInclude(typeof(UserInfo)), KnownType(typeof(UserInfo))]
    [XmlInclude(typeof(UsersInfo)), KnownType(typeof(UsersInfo))]
    [XmlInclude(typeof(GroupsInfo)), KnownType(typeof(GroupsInfo))]
    [XmlInclude(typeof(ExportConfigurationInfo)), KnownType(typeof(ExportConfigurationInfo))]
    [XmlInclude(typeof(DomainInfo)), KnownType(typeof(DomainInfo))]
    [XmlInclude(typeof(GroupInfo)), KnownType(typeof(GroupInfo))]
    [XmlInclude(typeof(CommandExecutionResultListInfo)), KnownType(typeof(CommandExecutionResultListInfo))]
    [XmlInclude(typeof(CommandExecutionResultInfo)), KnownType(typeof(CommandExecutionResultInfo))]
    [XmlInclude(typeof(TopologyCommandListInfo)), KnownType(typeof(TopologyCommandListInfo))]
    [XmlInclude(typeof(EnvironmentCommandListInfo)), KnownType(typeof(EnvironmentCommandListInfo))]
    [XmlInclude(typeof(AbstractTemplateShortInfoList)), KnownType(typeof(AbstractTemplateShortInfoList))]
    [XmlInclude(typeof(CommandNamesListInfo)), KnownType(typeof(CommandNamesListInfo))]
    [XmlInclude(typeof(ServicesListInfo)), KnownType(typeof(ServicesListInfo))]
    [XmlInclude(typeof(AddAppToReservationResponseInfo)), KnownType(typeof(AddAppToReservationResponseInfo))]
    [XmlInclude(typeof(UtilizationReportInfo)), KnownType(typeof(UtilizationReportInfo))]
    [XmlInclude(typeof(ReservationAppsDetailsInfo)), KnownType(typeof(ReservationAppsDetailsInfo))]
    public class ResponseInfo
    {
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class LogonResponseInfo : ResponseInfo
    {
        /// <summary>
        /// The domain and the user are classes, so each becomes a child element with its own
        /// fields.
        /// </summary>
        public LogonResponseInfoDomain Domain { get; set; }

        public LogonResponseInfoUser User { get; set; }
    }

    /// <summary>
    /// Only the fields listed here survive a round trip; when incoming XML has other child
    /// elements, XmlSerializer skips them.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class LogonResponseInfoDomain
    {
        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Text here, while LogonDomain takes a Guid, so moving an id between them needs
        /// Guid.Parse, which throws FormatException on a malformed value.
        /// </summary>
        public string DomainId { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class LogonResponseInfoUser
    {
        public string Name { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ServerTimeInfo : ResponseInfo
    {
        /// <summary>
        /// Kept as text, so serialization neither checks nor converts the time; its format is
        /// whatever the sender wrote.
        /// </summary>
        public string ServerDateTime { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class GetServerTimeZonesResponse : ResponseInfo
    {
        /// <summary>
        /// Written as a wrapper element with one child per zone; null omits the element, and an
        /// empty array writes an empty wrapper.
        /// </summary>
        public TimeZoneDefinition[] TimeZones { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TimeZoneDefinition
    {
        /// <summary>
        /// Both fields are free text; nothing here ties Id to a time zone the runtime knows.
        /// </summary>
        public string Id { get; set; }

        public string DisplayName { get; set; }
    }
}
