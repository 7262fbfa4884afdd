/*
 * Describes topologies and everything attached to them as XML-serializable result types in
 * ApiCommandResult.XmlNamespace. That covers the topology with its resources, abstract resources,
 * routes, inputs, connectors, services and apps, plus active topologies, category lookups, route
 * queries, service catalogs and reservation app details. TopologyInfo is the hub, and most other
 * types here are nested inside it or inside smaller ResponseInfo results such as
 * EndPointConnectionInfo and VisualConnectorsInfo. RouteInfo and Connector are shared by several
 * results, so changing either alters every response that carries routes or connectors. Nothing
 * here runs logic, and each value stays as the serializer reads it.
 */
using System;
using System.Xml.Serialization;

namespace ValraLor.ResourceManagement.Service.APIService
{
    /// <summary>
    /// Type and State are free strings here, while the parent's TopologyShortInfo holds them as
    /// TopologysType and TopologysState values. Comparing a topology with its parent therefore
    /// needs a conversion, and ParentTopology may be null when its element is absent.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TopologyInfo : ResponseInfo
    {
        public string Name { get; set; }

        public string Alias { get; set; }

        public string Owner { get; set; }

        public string Instructions { get; set; }

        public string Driver { get; set; }

        public string Type { get; set; }

        public string State { get; set; }

        public TopologyShortInfo ParentTopology { get; set; }

        /// <summary>
        /// Resources are concrete entries with addresses, while AbstractResources give only family,
        /// model, alias and a Quantity, with no address.
        /// </summary>
        public TopologyResourceInfo[] Resources { get; set; }

        public TopologyAbstractResourceInfo[] AbstractResources { get; set; }

        public RouteInfo[] Routes { get; set; }

        public TopologyGlobalInputsInfo[] GlobalInputs { get; set; }

        public TopologyAdditionalInfoInputsInfo[] AdditionalInfoInputs { get; set; }

        public TopologyRequirementsInputsInfo[] RequirementsInputs { get; set; }

        public Connector[] Connectors { get; set; }

        public ServiceInstance[] Services { get; set; }

        public TopologyAppResourceInfo[] Apps { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TopologyShortInfo
    {
        public string Name { get; set; }

        public string Alias { get; set; }

        public TopologysType Type { get; set; }

        public TopologysState State { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TopologyResourceInfo
    {
        public string Name { get; set; }

        public string Address { get; set; }

        public string FullAddress { get; set; }

        public string RootAddress { get; set; }

        public string ResourceFamilyName { get; set; }

        public string ResourceModelName { get; set; }

        public string FolderFullPath { get; set; }

        public string Alias { get; set; }

        public bool Locked { get; set; }

        public ResourceLockInfo LockInfo { get; set; }

        public bool Excluded { get; set; }

        /// <summary>
        /// WillBeLocked sits beside Locked and is set independently, so a resource can be recorded
        /// as unlocked now and still carry this flag.
        /// </summary>
        public bool WillBeLocked { get; set; }

        public TopologyResourceInfoResourceAttribute[] ResourceAttributes { get; set; }
    }

    /// <summary>
    /// Same Name, Value and Type shape as ResourceInfoResourceAttribute, but a separate class with
    /// its own XML type name, so values must be copied field by field to move between the two.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TopologyResourceInfoResourceAttribute
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public AttributeType Type { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TopologyAbstractResourceInfo
    {
        public string ResourceFamilyName { get; set; }

        public string ResourceModelName { get; set; }

        public string Alias { get; set; }

        public bool WillBeLocked { get; set; }

        public bool Valid { get; set; }

        /// <summary>
        /// Quantity reads as 0 when its element is missing.
        /// </summary>
        public int Quantity { get; set; }

        public TopologyAbstractResourceInfoAbstractResourceAttribute[] Attributes { get; set; }

        /// <summary>
        /// RequiredAttributes and Attributes share one shape but are separate lists with separate
        /// element types.
        /// </summary>
        public TopologyAbstractResourceInfoAbstractResourceRequiredAttribute[] RequiredAttributes { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TopologyAbstractResourceInfoAbstractResourceAttribute
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public AttributeType Type { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TopologyAbstractResourceInfoAbstractResourceRequiredAttribute
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public AttributeType Type { get; set; }
    }

    /// <summary>
    /// Like TopologyInfo, this carries resources, routes and connectors, but it adds Username and
    /// MachineName, and its resources have no Excluded or WillBeLocked flags.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ActiveTopologyInfo : ResponseInfo
    {
        public string Name { get; set; }

        public string Topology { get; set; }

        public string Username { get; set; }

        public string MachineName { get; set; }

        public ActiveTopologyResourceInfo[] Resources { get; set; }

        public RouteInfo[] Routes { get; set; }

        public Connector[] Connectors { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ActiveTopologyResourceInfo
    {
        public string Name { get; set; }

        public string Address { get; set; }

        public string FullAddress { get; set; }

        public string RootAddress { get; set; }

        public string ResourceFamilyName { get; set; }

        public string ResourceModelName { get; set; }

        public string FolderFullPath { get; set; }

        public string Alias { get; set; }

        public bool Locked { get; set; }

        public ResourceLockInfo LockInfo { get; set; }

        public ActiveTopologyResourceInfoResourceAttribute[] ResourceAttributes { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ActiveTopologyResourceInfoResourceAttribute
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public AttributeType Type { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TopologyListInfo : ResponseInfo
    {
        public string[] Topologies { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class CategoryListInfo : ResponseInfo
    {
        public string[] Categories { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class CategoriesOfTopologyInfo : ResponseInfo
    {
        /// <summary>
        /// Unlike CategoryListInfo, which returns bare names, this returns name and value pairs.
        /// </summary>
        public CategoryInfo[] Categories { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class CategoryInfo
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TopologiesByCategoryInfo : ResponseInfo
    {
        public string[] Topologies { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class EndPointConnectionInfo : ResponseInfo
    {
        public RouteInfo[] Routes { get; set; }
    }

    /// <summary>
    /// Each entry in Segments repeats a Source and Target pair, and nothing here checks that the
    /// segments chain from the route's Source to its Target. Shared reads as false when absent.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class RouteInfo
    {
        public string Source { get; set; }

        public string Target { get; set; }

        public string RouteType { get; set; }

        public string Alias { get; set; }

        public bool Shared { get; set; }

        public RouteSegmentInfo[] Segments { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class RouteSegmentInfo
    {
        public string Source { get; set; }

        public string Target { get; set; }
    }

    /// <summary>
    /// Global inputs have no ResourceName. The additional-info and requirements inputs below add
    /// one, plus a LinkedToGlobal string, and requirements inputs also carry an InputType.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TopologyGlobalInputsInfo
    {
        public string ParamName { get; set; }

        public string DefaultValue { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Null when the element is absent and an empty array when the element has no entries.
        /// </summary>
        public string[] PossibleValues { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TopologyAdditionalInfoInputsInfo
    {
        public string ResourceName { get; set; }

        public string ParamName { get; set; }

        public string DefaultValue { get; set; }

        public string Description { get; set; }

        public string LinkedToGlobal { get; set; }

        public string[] PossibleValues { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TopologyRequirementsInputsInfo
    {
        public string ResourceName { get; set; }

        public string ParamName { get; set; }

        public string DefaultValue { get; set; }

        public string Description { get; set; }

        public string LinkedToGlobal { get; set; }

        public string[] PossibleValues { get; set; }

        public InputType InputType { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class VisualConnectorsInfo : ResponseInfo
    {
        public Connector[] Connectors { get; set; }
    }

    /// <summary>
    /// Attributes holds AttributeValueInfo entries, which derive from ResponseInfo, so each entry
    /// carries whatever ResponseInfo defines besides Name and Value.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class Connector
    {
        public string Source { get; set; }

        public string Target { get; set; }

        public string Direction { get; set; }

        public string Alias { get; set; }

        public string State { get; set; }

        public AttributeValueInfo[] Attributes { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ServiceInstance
    {
        /// <summary>
        /// A placed instance carries an Alias and attribute values, while ServiceInfo below
        /// describes a service's attribute definitions with type, default and required flag.
        /// </summary>
        public string ServiceName { get; set; }

        public string Alias { get; set; }

        public AttributeValueInfo[] Attributes { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TopologyAppResourceInfo
    {
        public string Name { get; set; }

        /// <summary>
        /// May be null when its element is absent.
        /// </summary>
        public LogicalResourceInfo LogicalResource { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class LogicalResourceInfo
    {
        public string Family { get; set; }

        public string Model { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ServicesListInfo : ResponseInfo
    {
        public ServiceInfo[] Services { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ServiceInfo
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public ServiceAttribute[] Attributes { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ServiceAttribute
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public string DefaultValue { get; set; }

        /// <summary>
        /// PossibleValues is one string here, unlike the string arrays on the topology inputs, and
        /// this type doesn't define how its values are separated.
        /// </summary>
        public string PossibleValues { get; set; }

        /// <summary>
        /// Reads as false when its element is missing.
        /// </summary>
        public bool IsRequired { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class AddAppToReservationResponseInfo : ResponseInfo
    {
        public string ReservedAppName { get; set; }
    }

    /// <summary>
    /// The apps of a reservation that GetAppsDetailsInReservation or EditAppsInReservation names,
    /// with the edit requests the reservation was sent.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ReservationAppsDetailsInfo : ResponseInfo
    {
        /// <summary>
        /// Null when no Apps element is present.
        /// </summary>
        public ReservationAppResource[] Apps { get; set; }

        /// <summary>
        /// Plain strings, and nothing here links one to a particular app.
        /// </summary>
        public string[] EditRequests { get; set; }
    }
}
