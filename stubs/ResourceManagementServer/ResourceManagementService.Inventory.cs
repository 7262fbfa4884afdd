// A stand-in for the resource-management server (see README): inventory operations, not served yet.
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
        public ApiCommandResult GetResourceLiveStatus(string resourceFullPath)
        {
            return NotServed("GetResourceLiveStatus");
        }

        public ApiCommandResult SetResourceLiveStatus(string resourceFullName, string liveStatusName, string additionalInfo)
        {
            return NotServed("SetResourceLiveStatus");
        }

        public ApiCommandResult GetResourceMappings(String[] resources)
        {
            return NotServed("GetResourceMappings");
        }

        public ApiCommandResult GetResourceDetails(string resourceFullName, bool showAllDomains)
        {
            return NotServed("GetResourceDetails");
        }

        public ApiCommandResult GetAttributeValue(string resourceFullName, string attributeName)
        {
            return NotServed("GetAttributeValue");
        }

        public ApiCommandResult SetAttributeValue(string resourceFullName, string attributeName, string attributeValue)
        {
            return NotServed("SetAttributeValue");
        }

        public ApiCommandResult SetAttributesValues(ResourceAttributesUpdateRequest[] resourcesAttributesUpdateRequest)
        {
            return NotServed("SetAttributesValues");
        }

        public ApiCommandResult GetResourceList(string folderFullName)
        {
            return NotServed("GetResourceList");
        }

        public ApiCommandResult MapPorts(string sourcePort, string destinationPort, string mappingType)
        {
            return NotServed("MapPorts");
        }

        public ApiCommandResult UnMapPorts(string portA, string portB)
        {
            return NotServed("UnMapPorts");
        }

        public ApiCommandResult IncludeResource(string resourceFullName)
        {
            return NotServed("IncludeResource");
        }

        public ApiCommandResult IncludeResources(string[] resourcesFullName)
        {
            return NotServed("IncludeResources");
        }

        public ApiCommandResult ExcludeResources(string[] resourcesFullName)
        {
            return NotServed("ExcludeResources");
        }

        public ApiCommandResult ExcludeResource(string resourceFullName)
        {
            return NotServed("ExcludeResource");
        }

        public ApiCommandResult GetFolderContent(string fullPath, bool showAllDomains)
        {
            return NotServed("GetFolderContent");
        }

        public ApiCommandResult CreateResource(string resourceFamily, string resourceModel, string resourceName, string resourceAddress, string folderFullName, string parentResourceFullName, string resourceDescription)
        {
            return NotServed("CreateResource");
        }

        public ApiCommandResult CreateResources(ResourceInfoDto[] resourceInfoDtos)
        {
            return NotServed("CreateResources");
        }

        public ApiCommandResult UpdatePhysicalConnection(string resourceAFullName, string resourceBFullName, bool? overrideExistingConnections = null)
        {
            return NotServed("UpdatePhysicalConnection");
        }

        public ApiCommandResult UpdatePhysicalConnections(PhysicalConnectionUpdateRequest[] physicalConnectionUpdateRequests, bool? overrideExistingConnections = null)
        {
            return NotServed("UpdatePhysicalConnections");
        }

        public ApiCommandResult DeleteResource(string resourceFullPath)
        {
            return NotServed("DeleteResource");
        }

        public ApiCommandResult DeleteResources(string[] resourcesFullPath)
        {
            return NotServed("DeleteResources");
        }

        public ApiCommandResult CreateFolder(string folderFullPath)
        {
            return NotServed("CreateFolder");
        }

        public ApiCommandResult UpdateConnectionWeight(string resourceAFullName, string resourceBFullName, int weight)
        {
            return NotServed("UpdateConnectionWeight");
        }

        public ApiCommandResult UpdateResourceAddress(string resourceFullName, string resourceAddress)
        {
            return NotServed("UpdateResourceAddress");
        }

        public ApiCommandResult RenameResource(string resourceFullName, string resourceName)
        {
            return NotServed("RenameResource");
        }

        public ApiCommandResult UpdateResourceDescription(string resourceFullName, string resourceDescription)
        {
            return NotServed("UpdateResourceDescription");
        }

        public ApiCommandResult DeleteFolder(string resourceFullPath)
        {
            return NotServed("DeleteFolder");
        }

        public ApiCommandResult FindResources(string resourceFamily, string resourceModel, DateTime? fromTime, DateTime? untilTime, AttributeNameValue[] attributeValues, bool showAllDomains, string resourceFullName = null, bool? exactName = null, bool? includeSubResources = null, string resourceAddress = null, string resourceUniqueIdentifier = null, int? maxResults = null)
        {
            return NotServed("FindResources");
        }

        public ApiCommandResult ExportFamiliesAndModels()
        {
            return NotServed("ExportFamiliesAndModels");
        }

        public ApiCommandResult GetAbstractTemplateList()
        {
            return NotServed("GetAbstractTemplateList");
        }

        public ApiCommandResult DeleteResourceTemplate(string resourceTemplateName)
        {
            return NotServed("DeleteResourceTemplate");
        }
    }
}
