/*
 * Holds the results of resource queries as plain XML-serializable property bags: single resources,
 * resource lists, search hits, mappings, content listings, exported configuration and abstract
 * templates. The types that derive from ResponseInfo are whole results, and the rest appear nested
 * inside them. Every type is tagged with ApiCommandResult.XmlNamespace, so all of them sit in one
 * XML namespace. ResourceInfo forms a tree through ChildResources, while ResourceShortInfo and
 * FindResourceInfo carry flatter views of the same resource data. No type here validates or
 * converts anything, so values keep exactly the text and numbers the serializer reads.
 */
using System;
using System.Xml.Serialization;

namespace ValraLor.ResourceManagement.Service.APIService
{
    /// <summary>
    /// This is a full resource record. No property carries XmlElement or XmlAttribute, so
    /// XmlSerializer writes each public property as a child element named exactly like the
    /// property, and renaming one changes the wire format.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ResourceInfo : ResponseInfo
    {
        public string Name { get; set; }

        public string Address { get; set; }

        public string FullAddress { get; set; }

        public string RootAddress { get; set; }

        public string ResourceFamilyName { get; set; }

        public string ResourceModelName { get; set; }

        public string FolderFullPath { get; set; }

        public string Description { get; set; }

        public string Permission { get; set; }

        public string UniqeIdentifier { get; set; }

        /// <summary>
        /// LockInfo is read separately from Locked and may be null when its element is absent,
        /// whatever Locked says.
        /// </summary>
        public bool Locked { get; set; }

        public ResourceLockInfo LockInfo { get; set; }

        public bool Excluded { get; set; }

        /// <summary>
        /// Null when the element is absent and empty when it is present without entries, so check
        /// for both before iterating.
        /// </summary>
        public ResourceInfoConnection[] Connections { get; set; }

        public ResourceInfoResourceAttribute[] ResourceAttributes { get; set; }

        /// <summary>
        /// Each child is itself a ResourceInfo, so the tree can nest to any depth and code walking
        /// it has to recurse.
        /// </summary>
        public ResourceInfo[] ChildResources { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ResourceLockInfo
    {
        public string ReservationName { get; set; }

        public string Username { get; set; }

        public string MachineName { get; set; }

        /// <summary>
        /// Created stays a string, and no date format is parsed or checked here.
        /// </summary>
        public string Created { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ResourceInfoConnection
    {
        public string FullPath { get; set; }

        /// <summary>
        /// Reads as 0 when its element is missing.
        /// </summary>
        public int Weight { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ResourceInfoResourceAttribute
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public AttributeType Type { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ResourceListInfo : ResponseInfo
    {
        public ResourceShortInfo[] Resources { get; set; }
    }

    /// <summary>
    /// The list form of a resource. It has the same identity, lock and permission fields as
    /// ResourceInfo, but no Description, connections, attributes or children, so nothing here
    /// nests.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ResourceShortInfo
    {
        public string Name { get; set; }

        public string Address { get; set; }

        public string FullAddress { get; set; }

        public string RootAddress { get; set; }

        public string ResourceFamilyName { get; set; }

        public string ResourceModelName { get; set; }

        public string FolderFullPath { get; set; }

        public string Permission { get; set; }

        public bool Locked { get; set; }

        public ResourceLockInfo LockInfo { get; set; }

        public bool Excluded { get; set; }

        public string UniqeIdentifier { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ResourceLiveStatusInfo : ResponseInfo
    {
        /// <summary>
        /// These property names start in lower case, and the XML element names follow them exactly.
        /// </summary>
        public string liveStatusName { get; set; }

        public string liveStatusDescription { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class AttributeValueInfo : ResponseInfo
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ContentListInfo : ResponseInfo
    {
        public ContentInfo[] ContentArray { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ContentInfo
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public string Permission { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ResourceMappingsInfo : ResponseInfo
    {
        public MappingInfo[] Mapping { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class MappingInfo
    {
        public string Source { get; set; }

        public string Target { get; set; }

        public string RouteType { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class FindResourceListInfo : ResponseInfo
    {
        public FindResourceInfo[] Resources { get; set; }
    }

    /// <summary>
    /// A search hit. Unlike ResourceInfo, it has FullName and FullPath instead of FolderFullPath
    /// and RootAddress, gives reservation state as the ReservedStatus string rather than a Locked
    /// flag, and adds reservations and a usage summary.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class FindResourceInfo
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Address { get; set; }

        public string FullName { get; set; }

        public string FullAddress { get; set; }

        public string FullPath { get; set; }

        public string ResourceFamilyName { get; set; }

        public string ResourceModelName { get; set; }

        public string ReservedStatus { get; set; }

        public bool Excluded { get; set; }

        public string Permission { get; set; }

        public string ConnectedTo { get; set; }

        public FindResourceReservationInfo[] Reservations { get; set; }

        public ResourceUsageSummaryInfo UsageSummary { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class FindResourceReservationInfo
    {
        public string ReservationId { get; set; }

        public string ReservationName { get; set; }

        public string Owner { get; set; }

        /// <summary>
        /// Start and end times are kept as strings, so comparing them as times needs parsing by the
        /// caller.
        /// </summary>
        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public bool Shared { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ResourceUsageSummaryInfo
    {
        /// <summary>
        /// These three counts read as 0 when their elements are absent, and nothing here keeps them
        /// consistent with Reservations.
        /// </summary>
        public int NumOfReserved { get; set; }

        public int NumOfShared { get; set; }

        public int NumOfNotInReservation { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ExportConfigurationInfo : ResponseInfo
    {
        /// <summary>
        /// The whole configuration as one string, whose format isn't interpreted here.
        /// </summary>
        public string Configuration { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class AbstractTemplateShortInfoList : ResponseInfo
    {
        public AbstractTemplateShortInfo[] AbstractTemplates { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class AbstractTemplateShortInfo
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string ResourceFamilyName { get; set; }

        public string ResourceModelName { get; set; }

        public string DomainName { get; set; }

        public string Owner { get; set; }

        public string CreateDate { get; set; }

        /// <summary>
        /// Valid reads as false when its element is missing, the same as an explicit false.
        /// </summary>
        public bool Valid { get; set; }
    }
}
