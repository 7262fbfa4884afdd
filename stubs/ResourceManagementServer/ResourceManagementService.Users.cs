// A stand-in for the resource-management server (see README): users operations, not served yet.
using System;
using BRAVEBEX.Contracts.ResourceManagement.Service;
using BRAVEBEX.TestShell.Server.ResourceManagement.Service.Domain.TopologyAggregate;
using ValraLor.ResourceManagement.Service.APIService;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Attributes;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Connections;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Routes;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Users;

namespace ResourceManagementServer
{
    public partial class ResourceManagementService
    {
        public ApiCommandResult AddNewUser(string username, string password, string email, bool isActive, bool isAdmin)
        {
            return NotServed("AddNewUser");
        }

        public ApiCommandResult AddNewGroup(string groupName, string description, string groupRole)
        {
            return NotServed("AddNewGroup");
        }

        public ApiCommandResult AddUsersToGroup(string[] usernames, string groupName)
        {
            return NotServed("AddUsersToGroup");
        }

        public ApiCommandResult RemoveUsersFromGroup(string[] usernames, string groupName)
        {
            return NotServed("RemoveUsersFromGroup");
        }

        public ApiCommandResult UpdateUser(string name, string email, bool isActive)
        {
            return NotServed("UpdateUser");
        }

        public ApiCommandResult UpdateGroup(string name, string newName, string description, string groupRole)
        {
            return NotServed("UpdateGroup");
        }

        public ApiCommandResult UpdateUserGroups(string username, string[] groupsNames)
        {
            return NotServed("UpdateUserGroups");
        }

        public ApiCommandResult DeleteUser(string userName)
        {
            return NotServed("DeleteUser");
        }

        public ApiCommandResult DeleteGroup(string groupName)
        {
            return NotServed("DeleteGroup");
        }

        public ApiCommandResult GetUserDetails(string username)
        {
            return NotServed("GetUserDetails");
        }

        public ApiCommandResult GetAllUsersDetails()
        {
            return NotServed("GetAllUsersDetails");
        }

        public ApiCommandResult GetGroupsDetails()
        {
            return NotServed("GetGroupsDetails");
        }

        public ApiCommandResult GenerateUtilizationReport(string resourceFamilyName, DateTime fromDate, DateTime toDate, string resourceFullName, string resourceModelName, bool includeChildResources, string groupBy, string utilizationReportType)
        {
            return NotServed("GenerateUtilizationReport");
        }

        public ApiCommandResult DeleteDomain(string domainName)
        {
            return NotServed("DeleteDomain");
        }

        public ApiCommandResult AddNewDomain(string domainName, string description)
        {
            return NotServed("AddNewDomain");
        }

        public ApiCommandResult AddResourcesToDomain(string domainName, string[] resourcesNames, bool includeDecendants)
        {
            return NotServed("AddResourcesToDomain");
        }

        public ApiCommandResult CopyDomainsResources(string[] sourceDomains, string targetDomain)
        {
            return NotServed("CopyDomainsResources");
        }

        public ApiCommandResult RemoveResourcesFromDomain(string domainName, string[] resourcesNames)
        {
            return NotServed("RemoveResourcesFromDomain");
        }

        public ApiCommandResult AddTopologiesToDomain(string domainName, string[] topologyNames)
        {
            return NotServed("AddTopologiesToDomain");
        }

        public ApiCommandResult UpdateDomainTopologiesFolder(string domainName, string topologiesFolder)
        {
            return NotServed("UpdateDomainTopologiesFolder");
        }

        public ApiCommandResult GetDomainDetails(string domainName)
        {
            return NotServed("GetDomainDetails");
        }

        public ApiCommandResult RemoveTopologiesFromDomain(string domainName, string[] topologyNames)
        {
            return NotServed("RemoveTopologiesFromDomain");
        }

        public ApiCommandResult SetGroupDomainPermissions(string domainName, string groupName, bool viewOnly)
        {
            return NotServed("SetGroupDomainPermissions");
        }

        public ApiCommandResult AddGroupsToDomain(string domainName, string[] groupNames, bool readOnly)
        {
            return NotServed("AddGroupsToDomain");
        }

        public ApiCommandResult RemoveGroupsFromDomain(string domainName, string[] groupNames)
        {
            return NotServed("RemoveGroupsFromDomain");
        }

        public ApiCommandResult GetGroupDomains(string groupName)
        {
            return NotServed("GetGroupDomains");
        }

        public ApiCommandResult UpdateUserPassword(string username, string newPassword)
        {
            return NotServed("UpdateUserPassword");
        }

        public ApiCommandResult ArchiveDomain(string domainName)
        {
            return NotServed("ArchiveDomain");
        }

        public ApiCommandResult UnarchiveDomain(string domainName)
        {
            return NotServed("UnarchiveDomain");
        }

        public ApiCommandResult UpdateUsersLimitations(UserUpdateRequest[] userUpdateRequests)
        {
            return NotServed("UpdateUsersLimitations");
        }
    }
}
