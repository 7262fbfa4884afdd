/*
 * Carries users, groups and domains as XML-serializable results in ApiCommandResult.XmlNamespace.
 * UsersInfo and GroupsInfo wrap arrays of UserInfo and GroupInfo, which are results themselves, so
 * each listed entry also carries ResponseInfo's members. DomainInfo instead uses its own smaller
 * DomainInfoGroup, DomainInfoTopology and DomainInfoResource types.
 */
using System;
using System.Xml.Serialization;

namespace ValraLor.ResourceManagement.Service.APIService
{
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class UserInfo : ResponseInfo
    {
        public string Name { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// IsAdmin, IsActive and IsDomainAdmin are independent flags, and each reads as false when
        /// its element is missing.
        /// </summary>
        public bool IsAdmin { get; set; }

        public bool IsActive { get; set; }

        public bool IsDomainAdmin { get; set; }

        public string DomainName { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class UsersInfo : ResponseInfo
    {
        public UserInfo[] Users { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class GroupInfo : ResponseInfo
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string GroupRole { get; set; }

        /// <summary>
        /// A group lists its domains by Id, Name and Description, while DomainInfo lists a domain's
        /// groups by name, description and role, and nothing here keeps the two views in step.
        /// </summary>
        public TestShellDomainInfo[] TestShellDomains { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class GroupsInfo : ResponseInfo
    {
        public GroupInfo[] Groups { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TestShellDomainInfo
    {
        /// <summary>
        /// Id is kept as a string, not a number.
        /// </summary>
        public string Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class DomainInfo : ResponseInfo
    {
        public string Name { get; set; }

        public string TopologiesFolder { get; set; }

        public DomainInfoGroup[] Groups { get; set; }

        public DomainInfoTopology[] Topologies { get; set; }

        public DomainInfoResource[] Resources { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class DomainInfoGroup
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Role { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class DomainInfoTopology
    {
        public string Name { get; set; }

        public string Description { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class DomainInfoResource
    {
        public string Name { get; set; }

        public string Path { get; set; }
    }
}
