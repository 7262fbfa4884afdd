// A stand-in for the resource-management server (see README): inventory operations. Folders,
// resources and their sub-resources, attributes, connections, mappings, families and models live in
// memory (Model.Inventory.cs), abstract templates come from the file `--templates` names, and every
// answer is computed from them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using BRAVEBEX.Contracts.ResourceManagement.Service;
using ValraLor.Contracts.ResourceManagement;
using ValraLor.ResourceManagement.Service.APIService;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Attributes;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Connections;

namespace ResourceManagementServer
{
    public partial class ResourceManagementService
    {
        /// <summary>
        /// The Permission column: every user may edit every resource until domains say otherwise.
        /// </summary>
        private const string EditPermission = "Edit";

        private static readonly XNamespace ConfigurationNamespace = "http://schemas.valralor.com/ResourceManagement/Configuration.xsd";

        private readonly StandInFolder m_RootFolder = new StandInFolder { Name = string.Empty };
        private readonly List<StandInFamily> m_Families = new List<StandInFamily>();
        private readonly List<StandInMapping> m_Mappings = new List<StandInMapping>();
        private readonly List<AbstractTemplateShortInfo> m_Templates = new List<AbstractTemplateShortInfo>();

        /// <summary>
        /// Reads the abstract templates from an XML file of serialized AbstractTemplateShortInfo items
        /// (an AbstractTemplateShortInfo[] written by XmlSerializer); they replace those read before.
        /// </summary>
        public void LoadTemplates(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            {
                var templates = (AbstractTemplateShortInfo[])new XmlSerializer(typeof(AbstractTemplateShortInfo[])).Deserialize(stream);
                m_Templates.Clear();
                m_Templates.AddRange(templates);
            }
        }

        /// <summary>
        /// Where the reservations fill a resource's lock: a resource locked by a reservation sets
        /// lockInfo. Until they do, no resource is locked.
        /// </summary>
        partial void FindLock(StandInResource resource, ref ResourceLockInfo lockInfo);

        /// <summary>
        /// Where the reservations fill FindResources' ReservedStatus, Reservations (already an empty
        /// array) and UsageSummary (null) for the time range asked. Until they do, they stay empty.
        /// </summary>
        partial void FillReservationColumns(FindResourceInfo info, StandInResource resource, DateTime? fromTime, DateTime? untilTime);

        public ApiCommandResult GetResourceLiveStatus(string resourceFullPath)
        {
            return WithResource(resourceFullPath, resource => Ok(LiveStatus(resource)));
        }

        public ApiCommandResult SetResourceLiveStatus(string resourceFullName, string liveStatusName, string additionalInfo)
        {
            return WithResource(resourceFullName, resource =>
            {
                resource.LiveStatusName = liveStatusName;
                resource.LiveStatusDescription = additionalInfo;
                return Ok(LiveStatus(resource));
            });
        }

        public ApiCommandResult GetResourceMappings(String[] resources)
        {
            return WithResources(resources, found =>
            {
                var ports = found.SelectMany(resource => resource.SelfAndDescendants()).ToList();
                var mappings = m_Mappings.Where(mapping => ports.Contains(mapping.Source) || ports.Contains(mapping.Target))
                    .Select(mapping => new MappingInfo { Source = mapping.Source.FullPath, Target = mapping.Target.FullPath, RouteType = mapping.Type });
                return Ok(new ResourceMappingsInfo { Mapping = mappings.ToArray() });
            });
        }

        public ApiCommandResult GetResourceDetails(string resourceFullName, bool showAllDomains)
        {
            return WithResource(resourceFullName, resource => Ok(Details(resource)));
        }

        public ApiCommandResult GetAttributeValue(string resourceFullName, string attributeName)
        {
            return WithResource(resourceFullName, resource =>
            {
                string value;
                if (attributeName == null || !resource.Attributes.TryGetValue(attributeName, out value))
                {
                    return Fail(TestShellAPIErrorCode.AttributeNotFound, "Resource '{0}' has no attribute '{1}'", resourceFullName, attributeName);
                }
                return Ok(new AttributeValueInfo { Name = attributeName, Value = value });
            });
        }

        public ApiCommandResult SetAttributeValue(string resourceFullName, string attributeName, string attributeValue)
        {
            return WithResource(resourceFullName, resource => SetAttributes(resource, new[] { new AttributeNameValue(attributeName, attributeValue) }));
        }

        public ApiCommandResult SetAttributesValues(ResourceAttributesUpdateRequest[] resourcesAttributesUpdateRequest)
        {
            return WithResources(resourcesAttributesUpdateRequest.Select(request => request.ResourceFullName).ToArray(), resources =>
            {
                for (var i = 0; i < resources.Count; i++)
                {
                    var failure = SetAttributes(resources[i], resourcesAttributesUpdateRequest[i].Attributes);
                    if (!failure.Success)
                    {
                        return failure;
                    }
                }
                return Ok();
            });
        }

        public ApiCommandResult GetResourceList(string folderFullName)
        {
            var folder = FindFolder(folderFullName);
            if (folder == null)
            {
                return NotFound("Folder", folderFullName);
            }
            return Ok(new ResourceListInfo { Resources = AllResources(folder).Select(ShortInfo).ToArray() });
        }

        public ApiCommandResult MapPorts(string sourcePort, string destinationPort, string mappingType)
        {
            if (mappingType != "bi" && mappingType != "uni")
            {
                return Fail(TestShellAPIErrorCode.InvalidArgument, "The mapping type must be 'bi' or 'uni', not '{0}'", mappingType);
            }
            return WithResources(new[] { sourcePort, destinationPort }, ports =>
            {
                if (ports[0] == ports[1] || ports[0].Root != ports[1].Root)
                {
                    return Fail(TestShellAPIErrorCode.MappingError, "'{0}' and '{1}' are not two ports of one switch", sourcePort, destinationPort);
                }
                if (m_Mappings.Any(mapping => mapping.Joins(ports[0], ports[1])))
                {
                    return Fail(TestShellAPIErrorCode.MappingError, "'{0}' and '{1}' are already mapped", sourcePort, destinationPort);
                }
                m_Mappings.Add(new StandInMapping { Source = ports[0], Target = ports[1], Type = mappingType, User = m_Caller.Name, Machine = CallerMachine() });
                return Ok();
            });
        }

        public ApiCommandResult UnMapPorts(string portA, string portB)
        {
            return WithResources(new[] { portA, portB }, ports =>
            {
                if (RemoveMappings(mapping => mapping.Joins(ports[0], ports[1])) == 0)
                {
                    return Fail(TestShellAPIErrorCode.MappingError, "'{0}' and '{1}' are not mapped", portA, portB);
                }
                return Ok();
            });
        }

        public ApiCommandResult IncludeResource(string resourceFullName)
        {
            return IncludeResources(new[] { resourceFullName });
        }

        public ApiCommandResult IncludeResources(string[] resourcesFullName)
        {
            return WithResources(resourcesFullName, resources => SetExcluded(resources, false));
        }

        public ApiCommandResult ExcludeResources(string[] resourcesFullName)
        {
            return WithResources(resourcesFullName, resources => SetExcluded(resources, true));
        }

        public ApiCommandResult ExcludeResource(string resourceFullName)
        {
            return ExcludeResources(new[] { resourceFullName });
        }

        /// <summary>
        /// The folders and resources directly in a folder (empty path = root), or the sub-resources of
        /// a resource.
        /// </summary>
        public ApiCommandResult GetFolderContent(string fullPath, bool showAllDomains)
        {
            var folder = FindFolder(fullPath);
            var resource = folder == null ? FindResource(fullPath) : null;
            if (folder == null && resource == null)
            {
                return NotFound("Folder or resource", fullPath);
            }

            var folders = folder == null ? new StandInFolder[0] : folder.Folders.ToArray();
            var resources = folder == null ? resource.Children : folder.Resources;
            var content = folders.Select(sub => new ContentInfo { Name = sub.Name, Type = "Folder", Permission = EditPermission })
                .Concat(resources.Select(child => new ContentInfo { Name = child.Name, Type = "Resource", Permission = EditPermission }));
            return Ok(new ContentListInfo { ContentArray = content.ToArray() });
        }

        public ApiCommandResult CreateResource(string resourceFamily, string resourceModel, string resourceName, string resourceAddress, string folderFullName, string parentResourceFullName, string resourceDescription)
        {
            StandInResource resource;
            var failure = AddResource(new ResourceInfoDto(resourceFamily, resourceModel, resourceName, resourceAddress, folderFullName, parentResourceFullName, resourceDescription), out resource);
            return failure ?? Ok(Details(resource));
        }

        /// <summary>
        /// Creates the resources in order, so a row may name an earlier row as its parent; the first
        /// refused row stops the rest.
        /// </summary>
        public ApiCommandResult CreateResources(ResourceInfoDto[] resourceInfoDtos)
        {
            for (var i = 0; i < resourceInfoDtos.Length; i++)
            {
                StandInResource resource;
                var failure = AddResource(resourceInfoDtos[i], out resource);
                if (failure != null)
                {
                    failure.Error = string.Format("Row {0}: {1}", i + 1, failure.Error);
                    return failure;
                }
            }
            return Ok();
        }

        public ApiCommandResult UpdatePhysicalConnection(string resourceAFullName, string resourceBFullName, bool? overrideExistingConnections = null)
        {
            return UpdatePhysicalConnections(new[] { new PhysicalConnectionUpdateRequest(resourceAFullName, resourceBFullName, null) }, overrideExistingConnections);
        }

        public ApiCommandResult UpdatePhysicalConnections(PhysicalConnectionUpdateRequest[] physicalConnectionUpdateRequests, bool? overrideExistingConnections = null)
        {
            foreach (var request in physicalConnectionUpdateRequests)
            {
                var failure = Connect(request, overrideExistingConnections == true);
                if (failure != null)
                {
                    return failure;
                }
            }
            return Ok();
        }

        public ApiCommandResult DeleteResource(string resourceFullPath)
        {
            return DeleteResources(new[] { resourceFullPath });
        }

        public ApiCommandResult DeleteResources(string[] resourcesFullPath)
        {
            return WithResources(resourcesFullPath, resources =>
            {
                resources.ForEach(RemoveResource);
                return Ok();
            });
        }

        /// <summary>
        /// Creates the folder and any missing folder above it.
        /// </summary>
        public ApiCommandResult CreateFolder(string folderFullPath)
        {
            var names = SplitPath(folderFullPath);
            if (names.Length == 0)
            {
                return Fail(TestShellAPIErrorCode.InvalidArgument, "A folder needs a name");
            }
            var folder = m_RootFolder;
            var i = 0;
            for (; i < names.Length && folder.Folders.Any(sub => sub.Name == names[i]); i++)
            {
                folder = folder.Folders.First(sub => sub.Name == names[i]);
            }
            if (i == names.Length)
            {
                return AlreadyExists(folder.FullPath);
            }
            if (folder.Resources.Any(resource => resource.Name == names[i]))
            {
                return AlreadyExists(folder.PathOf(names[i]));
            }

            for (; i < names.Length; i++)
            {
                var sub = new StandInFolder { Name = names[i], Parent = folder };
                folder.Folders.Add(sub);
                folder = sub;
            }
            return Ok();
        }

        public ApiCommandResult UpdateConnectionWeight(string resourceAFullName, string resourceBFullName, int weight)
        {
            return WithResources(new[] { resourceAFullName, resourceBFullName }, ends =>
            {
                var connection = ends[0].Connections.FirstOrDefault(candidate => candidate.Other(ends[0]) == ends[1]);
                if (connection == null)
                {
                    return Fail(TestShellAPIErrorCode.ConnectionNotFound, "'{0}' is not connected to '{1}'", resourceAFullName, resourceBFullName);
                }
                connection.Weight = weight;
                return Ok();
            });
        }

        public ApiCommandResult UpdateResourceAddress(string resourceFullName, string resourceAddress)
        {
            return WithResource(resourceFullName, resource =>
            {
                resource.Address = resourceAddress ?? string.Empty;
                return Ok();
            });
        }

        public ApiCommandResult RenameResource(string resourceFullName, string resourceName)
        {
            return WithResource(resourceFullName, resource =>
            {
                var failure = CheckNewResource(resource.Folder, resource.Parent, resourceName);
                if (failure != null)
                {
                    return failure;
                }
                resource.Name = resourceName;
                return Ok();
            });
        }

        public ApiCommandResult UpdateResourceDescription(string resourceFullName, string resourceDescription)
        {
            return WithResource(resourceFullName, resource =>
            {
                resource.Description = resourceDescription;
                return Ok();
            });
        }

        /// <summary>
        /// Deletes an empty folder.
        /// </summary>
        public ApiCommandResult DeleteFolder(string resourceFullPath)
        {
            var folder = FindFolder(resourceFullPath);
            if (folder == null || folder == m_RootFolder)
            {
                return NotFound("Folder", resourceFullPath);
            }
            if (folder.Folders.Count > 0 || folder.Resources.Count > 0)
            {
                return Fail(TestShellAPIErrorCode.InvalidArgument, "Folder '{0}' is not empty", resourceFullPath);
            }
            folder.Parent.Folders.Remove(folder);
            return Ok();
        }

        /// <summary>
        /// Every resource, sub-resources included, that passes all the filters given. The name is
        /// matched exactly (name, full name or full path) or as a part of the name; with
        /// includeSubResources the sub-resources of a matching resource match too.
        /// </summary>
        public ApiCommandResult FindResources(string resourceFamily, string resourceModel, DateTime? fromTime, DateTime? untilTime, AttributeNameValue[] attributeValues, bool showAllDomains, string resourceFullName = null, bool? exactName = null, bool? includeSubResources = null, string resourceAddress = null, string resourceUniqueIdentifier = null, int? maxResults = null)
        {
            Func<StandInResource, bool> named = resource => string.IsNullOrEmpty(resourceFullName) || (exactName == true
                ? resource.Name == resourceFullName || resource.FullName == resourceFullName || resource.FullPath == resourceFullName
                : resource.Name.IndexOf(resourceFullName, StringComparison.OrdinalIgnoreCase) >= 0);
            var found = AllResources(m_RootFolder).Where(resource =>
                (string.IsNullOrEmpty(resourceFamily) || resource.Model.Family.Name == resourceFamily)
                && (string.IsNullOrEmpty(resourceModel) || resource.Model.Name == resourceModel)
                && (attributeValues ?? new AttributeNameValue[0]).All(attribute => HasValue(resource, attribute))
                && (string.IsNullOrEmpty(resourceAddress) || resource.FullAddress.Contains(resourceAddress))
                && (string.IsNullOrEmpty(resourceUniqueIdentifier) || resource.UniqueIdentifier == resourceUniqueIdentifier)
                && (named(resource) || (includeSubResources == true && resource.Ancestors().Any(named))));
            if (maxResults > 0)
            {
                found = found.Take(maxResults.Value);
            }
            return Ok(new FindResourceListInfo { Resources = found.Select(resource => FindInfo(resource, fromTime, untilTime)).ToArray() });
        }

        /// <summary>
        /// The families, models and attribute names in use by the resources, as configuration XML.
        /// </summary>
        public ApiCommandResult ExportFamiliesAndModels()
        {
            var ns = ConfigurationNamespace;
            XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
            var families = AllResources(m_RootFolder).GroupBy(resource => resource.Model.Family).Select(family =>
                new XElement(ns + "Family", new XAttribute("Name", family.Key.Name), family.GroupBy(resource => resource.Model).Select(model =>
                    new XElement(ns + "Model", new XAttribute("Name", model.Key.Name), model.SelectMany(resource => resource.Attributes.Keys).Distinct()
                        .Select(attribute => new XElement(ns + "Attribute", new XAttribute("Name", attribute)))))));
            var configuration = new XElement(ns + "Configuration",
                new XAttribute(XNamespace.Xmlns + "xsi", xsi), new XAttribute(XNamespace.Xmlns + "xsd", "http://www.w3.org/2001/XMLSchema"),
                new XElement(ns + "Families", families));
            return Ok(new ExportConfigurationInfo { Configuration = configuration.ToString() });
        }

        public ApiCommandResult GetAbstractTemplateList()
        {
            return Ok(new AbstractTemplateShortInfoList { AbstractTemplates = m_Templates.ToArray() });
        }

        public ApiCommandResult DeleteResourceTemplate(string resourceTemplateName)
        {
            if (m_Templates.RemoveAll(template => template.Name == resourceTemplateName) == 0)
            {
                return NotFound("Abstract template", resourceTemplateName);
            }
            return Ok();
        }

        /// <summary>
        /// The folder at a '/'-separated path (empty = root), or null.
        /// </summary>
        private StandInFolder FindFolder(string path)
        {
            var folder = m_RootFolder;
            foreach (var name in SplitPath(path))
            {
                folder = folder.Folders.FirstOrDefault(sub => sub.Name == name);
                if (folder == null)
                {
                    return null;
                }
            }
            return folder;
        }

        /// <summary>
        /// The resource at a full path (Folder/Sub/Resource/Port) or, when just one matches, at a
        /// path from its root resource (Resource/Port); else null.
        /// </summary>
        private StandInResource FindResource(string path)
        {
            path = string.Join("/", SplitPath(path));
            var resources = AllResources(m_RootFolder).ToList();
            var byFullName = resources.Where(resource => resource.FullName == path).ToList();
            return resources.FirstOrDefault(resource => resource.FullPath == path) ?? (byFullName.Count == 1 ? byFullName[0] : null);
        }

        /// <summary>
        /// Every resource in a folder and its sub-folders, each followed by its sub-resources.
        /// </summary>
        private IEnumerable<StandInResource> AllResources(StandInFolder folder)
        {
            return folder.Resources.SelectMany(resource => resource.SelfAndDescendants()).Concat(folder.Folders.SelectMany(AllResources));
        }

        /// <summary>
        /// The family's model of that name, made with the family when they are new.
        /// </summary>
        private StandInModel FindOrAddModel(string familyName, string modelName)
        {
            var family = m_Families.FirstOrDefault(candidate => candidate.Name == familyName);
            if (family == null)
            {
                family = new StandInFamily { Name = familyName };
                m_Families.Add(family);
            }
            var model = family.Models.FirstOrDefault(candidate => candidate.Name == modelName);
            if (model == null)
            {
                model = new StandInModel { Name = modelName, Family = family };
                family.Models.Add(model);
            }
            return model;
        }

        private ApiCommandResult WithResource(string path, Func<StandInResource, ApiCommandResult> action)
        {
            var resource = FindResource(path);
            return resource == null ? NotFound("Resource", path) : action(resource);
        }

        /// <summary>
        /// Runs the action on the resources at the paths, in their order, once all are found.
        /// </summary>
        private ApiCommandResult WithResources(string[] paths, Func<List<StandInResource>, ApiCommandResult> action)
        {
            var resources = paths.Select(FindResource).ToList();
            var missing = resources.IndexOf(null);
            return missing >= 0 ? NotFound("Resource", paths[missing]) : action(resources);
        }

        /// <summary>
        /// Removes the mappings that match, keeping the time each end was mapped for the utilization report.
        /// </summary>
        private int RemoveMappings(Predicate<StandInMapping> match)
        {
            foreach (var mapping in m_Mappings.FindAll(match))
            {
                foreach (var end in new[] { mapping.Source, mapping.Target })
                {
                    m_MappingHistory.Add(new StandInUsage { Resource = end, User = mapping.User, Machine = mapping.Machine, From = mapping.Created, Until = DateTime.UtcNow });
                }
            }
            return m_Mappings.RemoveAll(match);
        }

        private static ApiCommandResult NotFound(string what, string path)
        {
            return Fail(TestShellAPIErrorCode.EntityNotFound, "{0} '{1}' was not found", what, path);
        }

        private static ApiCommandResult AlreadyExists(string fullPath)
        {
            return Fail(TestShellAPIErrorCode.EntityWithTheSameNameAlreadyExists, "'{0}' already exists", fullPath);
        }

        private static string[] SplitPath(string path)
        {
            return (path ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Null when a resource of that name may be in the folder or under the parent.
        /// </summary>
        private ApiCommandResult CheckNewResource(StandInFolder folder, StandInResource parent, string name)
        {
            if (string.IsNullOrEmpty(name) || name.Contains("/"))
            {
                return Fail(TestShellAPIErrorCode.InvalidArgument, "A resource name must not be empty or hold '/': '{0}'", name);
            }
            var fullPath = parent == null ? folder.PathOf(name) : parent.FullPath + "/" + name;
            if (FindFolder(fullPath) != null || AllResources(m_RootFolder).Any(resource => resource.FullPath == fullPath))
            {
                return AlreadyExists(fullPath);
            }
            return null;
        }

        private ApiCommandResult AddResource(ResourceInfoDto request, out StandInResource resource)
        {
            resource = null;
            if (string.IsNullOrEmpty(request.ResourceFamily) || string.IsNullOrEmpty(request.ResourceModel))
            {
                return Fail(TestShellAPIErrorCode.InvalidArgument, "Resource '{0}' needs a family and a model", request.ResourceName);
            }

            StandInResource parent = null;
            StandInFolder folder;
            if (!string.IsNullOrEmpty(request.ParentResourceFullPath))
            {
                parent = FindResource(request.ParentResourceFullPath);
                if (parent == null)
                {
                    return NotFound("Resource", request.ParentResourceFullPath);
                }
                folder = parent.Folder;
            }
            else
            {
                folder = FindFolder(request.FolderFullPath);
                if (folder == null)
                {
                    return NotFound("Folder", request.FolderFullPath);
                }
            }

            var failure = CheckNewResource(folder, parent, request.ResourceName);
            if (failure != null)
            {
                return failure;
            }
            resource = new StandInResource
            {
                Name = request.ResourceName,
                Address = request.ResourceAddress ?? string.Empty,
                Description = request.ResourceDescription,
                Model = FindOrAddModel(request.ResourceFamily, request.ResourceModel),
                Folder = folder,
                Parent = parent
            };
            (parent == null ? folder.Resources : parent.Children).Add(resource);
            return null;
        }

        /// <summary>
        /// Removes the resource and its sub-resources with their connections, mappings and domain places.
        /// </summary>
        private void RemoveResource(StandInResource resource)
        {
            foreach (var gone in resource.SelfAndDescendants().ToList())
            {
                gone.Connections.ToList().ForEach(Disconnect);
                RemoveMappings(mapping => mapping.Source == gone || mapping.Target == gone);
                m_Domains.ForEach(domain => domain.Resources.Remove(gone));
            }
            (resource.Parent == null ? resource.Folder.Resources : resource.Parent.Children).Remove(resource);
        }

        /// <summary>
        /// Connects A to B (both ways), or with an empty B removes A's connection. A resource has one
        /// connection: another one of A or B is replaced with overrideExisting, else refused.
        /// </summary>
        private ApiCommandResult Connect(PhysicalConnectionUpdateRequest request, bool overrideExisting)
        {
            var a = FindResource(request.ResourceAFullName);
            if (a == null)
            {
                return NotFound("Resource", request.ResourceAFullName);
            }
            if (string.IsNullOrEmpty(request.ResourceBFullName))
            {
                a.Connections.ToList().ForEach(Disconnect);
                return null;
            }
            var b = FindResource(request.ResourceBFullName);
            if (b == null)
            {
                return NotFound("Resource", request.ResourceBFullName);
            }
            if (a == b)
            {
                return Fail(TestShellAPIErrorCode.InvalidArgument, "'{0}' cannot be connected to itself", request.ResourceAFullName);
            }

            var others = a.Connections.Concat(b.Connections).Where(connection => connection.Other(a) != b).ToList();
            if (others.Count > 0 && !overrideExisting)
            {
                return Fail(TestShellAPIErrorCode.ConnectionAlreadyExists, "'{0}' is already connected to '{1}'", others[0].A.FullPath, others[0].B.FullPath);
            }
            others.ForEach(Disconnect);
            var cable = a.Connections.FirstOrDefault(connection => connection.Other(a) == b);
            if (cable == null)
            {
                cable = new StandInConnection { A = a, B = b };
                a.Connections.Add(cable);
                b.Connections.Add(cable);
            }
            cable.Speed = request.ConnectionSpeed ?? cable.Speed;
            return null;
        }

        private static void Disconnect(StandInConnection connection)
        {
            connection.A.Connections.Remove(connection);
            connection.B.Connections.Remove(connection);
        }

        private ApiCommandResult SetAttributes(StandInResource resource, AttributeNameValue[] attributes)
        {
            if (attributes.Any(attribute => string.IsNullOrEmpty(attribute.Name)))
            {
                return Fail(TestShellAPIErrorCode.InvalidArgument, "An attribute of '{0}' has no name", resource.FullPath);
            }
            foreach (var attribute in attributes)
            {
                resource.Attributes[attribute.Name] = attribute.Value ?? string.Empty;
            }
            return Ok();
        }

        private static bool HasValue(StandInResource resource, AttributeNameValue attribute)
        {
            string value;
            return resource.Attributes.TryGetValue(attribute.Name, out value) && value == attribute.Value;
        }

        private static ApiCommandResult SetExcluded(List<StandInResource> resources, bool excluded)
        {
            resources.ForEach(resource => resource.Excluded = excluded);
            return Ok();
        }

        private static ResourceLiveStatusInfo LiveStatus(StandInResource resource)
        {
            return new ResourceLiveStatusInfo { liveStatusName = resource.LiveStatusName, liveStatusDescription = resource.LiveStatusDescription };
        }

        private ResourceLockInfo LockOf(StandInResource resource)
        {
            ResourceLockInfo lockInfo = null;
            FindLock(resource, ref lockInfo);
            return lockInfo;
        }

        private ResourceInfo Details(StandInResource resource)
        {
            var lockInfo = LockOf(resource);
            return new ResourceInfo
            {
                Name = resource.Name,
                Address = resource.Address,
                FullAddress = resource.FullAddress,
                RootAddress = resource.Root.Address,
                ResourceFamilyName = resource.Model.Family.Name,
                ResourceModelName = resource.Model.Name,
                FolderFullPath = resource.Folder.FullPath,
                Description = resource.Description,
                Permission = EditPermission,
                UniqeIdentifier = resource.UniqueIdentifier,
                Locked = lockInfo != null,
                LockInfo = lockInfo,
                Excluded = resource.Excluded,
                Connections = resource.Connections
                    .Select(connection => new ResourceInfoConnection { FullPath = connection.Other(resource).FullPath, Weight = connection.Weight }).ToArray(),
                ResourceAttributes = resource.Attributes
                    .Select(attribute => new ResourceInfoResourceAttribute { Name = attribute.Key, Value = attribute.Value, Type = AttributeType.String }).ToArray(),
                ChildResources = resource.Children.Select(Details).ToArray()
            };
        }

        private ResourceShortInfo ShortInfo(StandInResource resource)
        {
            var lockInfo = LockOf(resource);
            return new ResourceShortInfo
            {
                Name = resource.Name,
                Address = resource.Address,
                FullAddress = resource.FullAddress,
                RootAddress = resource.Root.Address,
                ResourceFamilyName = resource.Model.Family.Name,
                ResourceModelName = resource.Model.Name,
                FolderFullPath = resource.Folder.FullPath,
                Permission = EditPermission,
                Locked = lockInfo != null,
                LockInfo = lockInfo,
                Excluded = resource.Excluded,
                UniqeIdentifier = resource.UniqueIdentifier
            };
        }

        private FindResourceInfo FindInfo(StandInResource resource, DateTime? fromTime, DateTime? untilTime)
        {
            var info = new FindResourceInfo
            {
                Name = resource.Name,
                Description = resource.Description,
                Address = resource.Address,
                FullName = resource.FullName,
                FullAddress = resource.FullAddress,
                FullPath = resource.FullPath,
                ResourceFamilyName = resource.Model.Family.Name,
                ResourceModelName = resource.Model.Name,
                ReservedStatus = string.Empty,
                Excluded = resource.Excluded,
                Permission = EditPermission,
                ConnectedTo = string.Join(",", resource.Connections.Select(connection => connection.Other(resource).FullPath)),
                Reservations = new FindResourceReservationInfo[0]
            };
            FillReservationColumns(info, resource, fromTime, untilTime);
            return info;
        }
    }
}
