/*
 * Defines the reservation payloads: lists, short and full descriptions of a reservation, and the
 * resources, conflicts, routes, attributes, inputs, live status, remaining time and diagram layout
 * that belong to it. Types are reused through inheritance and shared element types.
 * ReservationDescriptionInfo extends ReservationShortInfo, TopologyReservedResourceInfo extends
 * ReservedResourceInfo, and ResourceConflictInfo appears in three replies, so a change to a shared
 * type alters every reply that holds it. All times are strings, so serialization neither converts
 * nor validates them.
 */
using System;
using System.Xml.Serialization;

namespace ValraLor.ResourceManagement.Service.APIService
{
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ReservationListInfo : ResponseInfo
    {
        public ReservationInfo[] Reservations { get; set; }
    }

    /// <summary>
    /// A lighter listing entry than ReservationShortInfo: it has no id, times or status, only the
    /// creation text and the locked resources.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ReservationInfo
    {
        public string Name { get; set; }

        public string Owner { get; set; }

        public string Created { get; set; }

        public ReservationLockedResource[] LockedResources { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ReservationLockedResource
    {
        public string Name { get; set; }

        public string Address { get; set; }

        public string FullAddress { get; set; }

        public string RootAddress { get; set; }

        public string ResourceModelName { get; set; }

        public string FolderFullPath { get; set; }

        public bool Excluded { get; set; }
    }

    /// <summary>
    /// Also the base of ReservationDescriptionInfo; XmlSerializer writes base members before
    /// derived ones, so these fields lead a description's XML.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ReservationShortInfo
    {
        /// <summary>
        /// Text, so no Guid format is enforced here.
        /// </summary>
        public string Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Owner { get; set; }

        /// <summary>
        /// Start, end, actual end, creation and modification times are all strings, so comparing
        /// them as text orders them as dates only if the sender used a sortable format.
        /// </summary>
        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public string ActualEndTime { get; set; }

        public string CreateDate { get; set; }

        public string ModificationDate { get; set; }

        public bool Booked { get; set; }

        /// <summary>
        /// Enum values serialize by member name, so renaming a member changes the XML text both
        /// written and accepted.
        /// </summary>
        public ReservationStatus Status { get; set; }

        public ReservationProvisioningStatus ProvisioningStatus { get; set; }

        public RecurrenceType RecurrenceType { get; set; }

        public string DomainName { get; set; }

        public string ReservationLiveStatusName { get; set; }

        public string ReservationLiveStatusDescription { get; set; }

        public string[] Topologies { get; set; }

        public string[] PermittedUsers { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ReservationDescriptionInfo : ReservationShortInfo
    {
        public TopologyInstructionsInfo[] TopologiesInstructionsInfo { get; set; }

        public ResourceConflictInfo[] Conflicts { get; set; }

        public ReservedResourceInfo[] Resources { get; set; }

        public ReservationAppResource[] Apps { get; set; }

        public RouteInfo[] ActiveRoutesInfo { get; set; }

        public RouteInfo[] RequestedRoutesInfo { get; set; }

        public TopologyShortInfo[] TopologiesInfo { get; set; }

        /// <summary>
        /// Typed as the derived TopologyReservedResourceInfo, so each entry here also carries its
        /// topology name and alias.
        /// </summary>
        public TopologyReservedResourceInfo[] TopologiesReservedResources { get; set; }

        public TopologyRoutesInfo[] TopologiesRouteInfo { get; set; }

        public TopologiesResourcesAttributesInfo[] TopologiesResourcesAttributeInfo { get; set; }

        public Connector[] Connectors { get; set; }

        public ServiceInstance[] Services { get; set; }

        /// <summary>
        /// The description carries live status twice: the two strings inherited from
        /// ReservationShortInfo and this object, which also holds the reservation id as text.
        /// </summary>
        public ReservationLiveStatus ReservationLiveStatus { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TopologyInstructionsInfo
    {
        public string TopologyName { get; set; }

        public string Instructions { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ReservedResourceInfo
    {
        public string Name { get; set; }

        public string FolderFullPath { get; set; }

        public string FullAddress { get; set; }

        public string Availability { get; set; }

        public string ResourceFamilyName { get; set; }

        public string ResourceModelName { get; set; }

        /// <summary>
        /// Shared, Locked and Released are separate flags, and the type rules out no combination of
        /// them.
        /// </summary>
        public bool Shared { get; set; }

        public bool Locked { get; set; }

        public bool Released { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TopologyReservedResourceInfo : ReservedResourceInfo
    {
        public string TopologyName { get; set; }

        public string Alias { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TopologyRoutesInfo
    {
        public string TopologyName { get; set; }

        public RouteInfo[] Routes { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TopologiesResourcesAttributesInfo
    {
        public string TopologyName { get; set; }

        public string Name { get; set; }

        public string Alias { get; set; }

        public string AttributeName { get; set; }

        /// <summary>
        /// An array, so one value travels as a single child element and no value as an empty or
        /// absent element.
        /// </summary>
        public string[] AttributeValue { get; set; }

        public AttributeUsage Usage { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ReservationAppResource
    {
        public string Name { get; set; }

        public LogicalResourceInfo LogicalResource { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ResourceConflictInfo
    {
        public string ResourceName { get; set; }

        public string ConflictType { get; set; }

        public string Topology { get; set; }

        public string ConflictWith { get; set; }

        public string ConflictWithUser { get; set; }

        public string ConflictStarted { get; set; }

        public string ConflictPlannedEndTime { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class CreateReservationResponseInfo : ResponseInfo
    {
        /// <summary>
        /// Creating a reservation returns the short form, not the full description.
        /// </summary>
        public ReservationShortInfo Reservation { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ReserveResourcesResponseInfo : ResponseInfo
    {
        /// <summary>
        /// Holds nothing but conflicts; whether the call succeeded is carried by
        /// ApiCommandResult.Success.
        /// </summary>
        public ResourceConflictInfo[] Conflicts { get; set; }
    }

    /// <summary>
    /// Has the same single field as ReserveResourcesResponseInfo but is its own type, so the
    /// xsi:type names which reserve call answered.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ReserveTopologyResponseInfo : ResponseInfo
    {
        public ResourceConflictInfo[] Conflicts { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class GetActiveReservationsResponseInfo : ResponseInfo
    {
        public ReservationShortInfo[] Reservations { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class GetReservationsInRangeResponseInfo : ResponseInfo
    {
        /// <summary>
        /// Same shape as GetActiveReservationsResponseInfo; only the type name, written as
        /// xsi:type, tells the two replies apart.
        /// </summary>
        public ReservationShortInfo[] Reservations { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class GetReservationDescriptionResponseInfo : ResponseInfo
    {
        public ReservationDescriptionInfo ReservationDescription { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class GetReservationRemainingTimeInfo : ResponseInfo
    {
        /// <summary>
        /// Minutes as a double keep fractions: 90 seconds arrive as 1.5, and 45 seconds as 0.75.
        /// </summary>
        public double RemainingTimeInMinutes { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class GetReservationInputsResponseInfo : ResponseInfo
    {
        /// <summary>
        /// Global inputs name no resource, while additional-info and required inputs each name the
        /// resource they belong to.
        /// </summary>
        public ReservedTopologyGlobalInputsInfo[] GlobalInputs { get; set; }

        public ReservedTopologyAdditionalInfoInputsInfo[] AdditionalInfoInputs { get; set; }

        public ReservedTopologyRequiredInputsInfo[] RequiredInputs { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ReservedTopologyGlobalInputsInfo
    {
        public string ParamName { get; set; }

        public string Value { get; set; }

        public string[] PossibleValues { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ReservedTopologyAdditionalInfoInputsInfo
    {
        public string ResourceName { get; set; }

        public string ParamName { get; set; }

        public string Value { get; set; }

        public string LinkedToGlobal { get; set; }

        /// <summary>
        /// Choices arrive as an array here, unlike command parameters, which pack them into one
        /// string.
        /// </summary>
        public string[] PossibleValues { get; set; }
    }

    /// <summary>
    /// Required inputs list no possible values, unlike the other two input kinds.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ReservedTopologyRequiredInputsInfo
    {
        public string ResourceName { get; set; }

        public string ParamName { get; set; }

        public string Value { get; set; }

        public string LinkedToGlobal { get; set; }

        /// <summary>
        /// Only required inputs carry a type; global and additional-info inputs have none.
        /// </summary>
        public InputType Type { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ReservationLiveStatusInfo : ResponseInfo
    {
        /// <summary>
        /// Each entry names its own reservation, so one reply can cover several reservations.
        /// </summary>
        public ReservationLiveStatus[] ReservationLiveStatuses { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ReservationLiveStatus
    {
        public string ReservationId { get; set; }

        public string ReservationLiveStatusName { get; set; }

        public string ReservationLiveStatusDescription { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ReservationDiagramLayoutResponseInfo : ResponseInfo
    {
        public ResourceDiagramLayoutInfo[] ResourceDiagramLayouts { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ResourceDiagramLayoutInfo
    {
        public string ResourceName { get; set; }

        /// <summary>
        /// Plain doubles; the type states no unit or origin for them.
        /// </summary>
        public double X { get; set; }

        public double Y { get; set; }
    }
}
