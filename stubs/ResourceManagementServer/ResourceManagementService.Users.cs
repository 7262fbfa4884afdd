// A stand-in for the resource-management server (see README): users, groups and domains. A user may
// work in a domain through the groups the domain holds; the user tables show each user as seen from
// the caller's logon domain.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ValraLor.Contracts.ResourceManagement;
using ValraLor.ResourceManagement.Service.APIService;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Users;

namespace ResourceManagementServer
{
    public partial class ResourceManagementService
    {
        /// <summary>
        /// Users, groups and domains are kept in lists held by this object, and every operation
        /// reads and changes them in place, so each call sees the changes made by earlier ones.
        /// Most public operations run their work inside Serve and report failure by throwing what
        /// Refuse builds from an error code and message; the name lookups throw at the first
        /// unknown name, before anything is changed. A group keeps its member users, and a domain
        /// keeps its groups, its view-only subset of those groups, its resources and its
        /// topologies; deleting a user removes it from every group, and deleting a group removes it
        /// from every domain. Adding users, groups, resources or topologies to a group or domain
        /// skips those already there. The utilization report joins past lock or mapping usages with
        /// current ones, cuts each usage to the requested range, adds up the minutes for each
        /// resource, user or machine, and divides that total by the length of the range to give a
        /// percentage.
        /// </summary>
        private readonly List<StandInGroup> m_Groups = new List<StandInGroup>();
        private readonly List<StandInUsage> m_LockHistory = new List<StandInUsage>();
        private readonly List<StandInUsage> m_MappingHistory = new List<StandInUsage>();

        public ApiCommandResult AddNewUser(string username, string password, string email, bool isActive, bool isAdmin)
        {
            return Serve(() =>
            {
                if (FindUser(username) != null)
                {
                    throw Refuse(TestShellAPIErrorCode.UserNameExists, "User '{0}' already exists", username);
                }
                m_Users.Add(new StandInUser { Name = username, Password = password, Email = email, IsActive = isActive, IsAdmin = isAdmin });
                return Ok();
            });
        }

        public ApiCommandResult AddNewGroup(string groupName, string description, string groupRole)
        {
            return Serve(() =>
            {
                if (FindGroup(groupName) != null)
                {
                    throw Refuse(TestShellAPIErrorCode.GroupNameExists, "Group '{0}' already exists", groupName);
                }
                m_Groups.Add(new StandInGroup { Name = groupName, Description = description, Role = groupRole });
                return Ok();
            });
        }

        public ApiCommandResult AddUsersToGroup(string[] usernames, string groupName)
        {
            return Serve(() =>
            {
                var group = GroupNamed(groupName);
                foreach (var user in UsersNamed(usernames).Where(user => !group.Users.Contains(user)))
                {
                    group.Users.Add(user);
                }
                return Ok();
            });
        }

        public ApiCommandResult RemoveUsersFromGroup(string[] usernames, string groupName)
        {
            return Serve(() =>
            {
                var group = GroupNamed(groupName);
                foreach (var user in UsersNamed(usernames))
                {
                    group.Users.Remove(user);
                }
                return Ok();
            });
        }

        public ApiCommandResult UpdateUser(string name, string email, bool isActive)
        {
            return Serve(() =>
            {
                var user = UserNamed(name);
                user.Email = email;
                user.IsActive = isActive;
                return Ok();
            });
        }

        /// <summary>
        /// An empty new name keeps the name, an empty role (UpdateRoleOptions.Ignore) the role.
        /// </summary>
        public ApiCommandResult UpdateGroup(string name, string newName, string description, string groupRole)
        {
            return Serve(() =>
            {
                var group = GroupNamed(name);
                if (!string.IsNullOrEmpty(newName) && newName != name && FindGroup(newName) != null)
                {
                    throw Refuse(TestShellAPIErrorCode.GroupNameExists, "Group '{0}' already exists", newName);
                }
                group.Name = string.IsNullOrEmpty(newName) ? name : newName;
                group.Description = description;
                group.Role = string.IsNullOrEmpty(groupRole) ? group.Role : groupRole;
                return Ok();
            });
        }

        public ApiCommandResult UpdateUserGroups(string username, string[] groupsNames)
        {
            return Serve(() =>
            {
                var user = UserNamed(username);
                var groups = GroupsNamed(groupsNames);
                foreach (var group in m_Groups)
                {
                    group.Users.Remove(user);
                    if (groups.Contains(group))
                    {
                        group.Users.Add(user);
                    }
                }
                return Ok();
            });
        }

        public ApiCommandResult DeleteUser(string userName)
        {
            return Serve(() =>
            {
                var user = UserNamed(userName);
                m_Users.Remove(user);
                foreach (var group in m_Groups)
                {
                    group.Users.Remove(user);
                }
                return Ok();
            });
        }

        public ApiCommandResult DeleteGroup(string groupName)
        {
            return Serve(() =>
            {
                var group = GroupNamed(groupName);
                m_Groups.Remove(group);
                foreach (var domain in m_Domains)
                {
                    domain.Groups.Remove(group);
                    domain.ViewOnlyGroups.Remove(group);
                }
                return Ok();
            });
        }

        public ApiCommandResult GetUserDetails(string username)
        {
            return Serve(() => Ok(UserDetails(UserNamed(username))));
        }

        public ApiCommandResult GetAllUsersDetails()
        {
            return Ok(new UsersInfo { Users = m_Users.Select(UserDetails).ToArray() });
        }

        public ApiCommandResult GetGroupsDetails()
        {
            return Ok(new GroupsInfo { Groups = m_Groups.Select(GroupDetails).ToArray() });
        }

        /// <summary>
        /// Sums, within the date range, the times the matching resources were locked (Lock) or mapped
        /// (Mapping), by resource full path, user or machine.
        /// </summary>
        public ApiCommandResult GenerateUtilizationReport(string resourceFamilyName, DateTime fromDate, DateTime toDate, string resourceFullName, string resourceModelName, bool includeChildResources, string groupBy, string utilizationReportType)
        {
            fromDate = Utc(fromDate);
            toDate = Utc(toDate);
            return Serve(() =>
            {
                if (toDate <= fromDate)
                {
                    throw Refuse(TestShellAPIErrorCode.InvalidArgument, "The report's end date must come after its start date");
                }
                var named = string.IsNullOrEmpty(resourceFullName) ? null : DomainResourcesNamed(new[] { resourceFullName })[0];
                var usages = UsagesOf(utilizationReportType).Where(usage =>
                    (string.IsNullOrEmpty(resourceFamilyName) || usage.Resource.Model.Family.Name == resourceFamilyName)
                    && (string.IsNullOrEmpty(resourceModelName) || usage.Resource.Model.Name == resourceModelName)
                    && (named == null || usage.Resource == named || (includeChildResources && usage.Resource.Ancestors().Contains(named))));
                var rangeMinutes = (toDate - fromDate).TotalMinutes;
                var rows = usages.GroupBy(usage => GroupKeyOf(usage, groupBy)).Select(group =>
                {
                    var minutes = group.Sum(usage => Math.Max(0, ((usage.Until < toDate ? usage.Until : toDate) - (usage.From > fromDate ? usage.From : fromDate)).TotalMinutes));
                    return new UtilizationReportRowInfo { Name = group.Key, UtilizationMinutes = minutes, UtilizationPercentage = 100 * minutes / rangeMinutes };
                });
                return Ok(new UtilizationReportInfo { GroupBy = groupBy, ReportType = utilizationReportType, Rows = rows.Where(row => row.UtilizationMinutes > 0).ToArray() });
            });
        }

        public ApiCommandResult DeleteDomain(string domainName)
        {
            return Serve(() =>
            {
                m_Domains.Remove(DomainNamed(domainName));
                return Ok();
            });
        }

        public ApiCommandResult AddNewDomain(string domainName, string description)
        {
            return Serve(() =>
            {
                if (FindDomain(domainName) != null)
                {
                    throw Refuse(TestShellAPIErrorCode.EntityWithTheSameNameAlreadyExists, "Domain '{0}' already exists", domainName);
                }
                m_Domains.Add(new StandInDomain { Name = domainName, Description = description });
                return Ok();
            });
        }

        public ApiCommandResult AddResourcesToDomain(string domainName, string[] resourcesNames, bool includeDecendants)
        {
            return Serve(() =>
            {
                var domain = DomainNamed(domainName);
                var resources = DomainResourcesNamed(resourcesNames)
                    .SelectMany(resource => includeDecendants ? resource.SelfAndDescendants() : new[] { resource });
                AddToDomain(domain, resources);
                return Ok();
            });
        }

        /// <summary>
        /// The target domain gets every resource of the source domains that it lacks.
        /// </summary>
        public ApiCommandResult CopyDomainsResources(string[] sourceDomains, string targetDomain)
        {
            return Serve(() =>
            {
                var sources = sourceDomains.Select(DomainNamed).ToArray();
                AddToDomain(DomainNamed(targetDomain), sources.SelectMany(source => source.Resources).ToList());
                return Ok();
            });
        }

        public ApiCommandResult RemoveResourcesFromDomain(string domainName, string[] resourcesNames)
        {
            return Serve(() =>
            {
                var domain = DomainNamed(domainName);
                var resources = DomainResourcesNamed(resourcesNames);
                var outside = resources.FirstOrDefault(resource => !domain.Resources.Contains(resource));
                if (outside != null)
                {
                    throw Refuse(TestShellAPIErrorCode.ResourceNotInDomain, "Resource '{0}' is not in domain '{1}'", outside.FullPath, domain.Name);
                }
                domain.Resources.RemoveAll(resources.Contains);
                return Ok();
            });
        }

        public ApiCommandResult AddTopologiesToDomain(string domainName, string[] topologyNames)
        {
            return Serve(() =>
            {
                var domain = DomainNamed(domainName);
                var topologies = topologyNames.Select(TopologyAt).ToList();
                domain.Topologies.AddRange(topologies.Distinct().Where(topology => !domain.Topologies.Contains(topology)).ToList());
                return Ok();
            });
        }

        public ApiCommandResult UpdateDomainTopologiesFolder(string domainName, string topologiesFolder)
        {
            return Serve(() =>
            {
                DomainNamed(domainName).TopologiesFolder = topologiesFolder;
                return Ok();
            });
        }

        /// <summary>
        /// A group's role in the domain is its own role, or ViewOnly.
        /// </summary>
        public ApiCommandResult GetDomainDetails(string domainName)
        {
            return Serve(() =>
            {
                var domain = DomainNamed(domainName);
                var groups = domain.Groups.Select(group => new DomainInfoGroup
                {
                    Name = group.Name,
                    Description = group.Description,
                    Role = domain.ViewOnlyGroups.Contains(group) ? "ViewOnly" : group.Role
                });
                return Ok(new DomainInfo
                {
                    Name = domain.Name,
                    TopologiesFolder = domain.TopologiesFolder,
                    Groups = groups.ToArray(),
                    Topologies = domain.Topologies.Select(topology => new DomainInfoTopology { Name = topology.FullPath, Description = string.Empty }).ToArray(),
                    Resources = domain.Resources.Select(resource => new DomainInfoResource { Name = resource.Name, Path = resource.FullPath }).ToArray()
                });
            });
        }

        public ApiCommandResult RemoveTopologiesFromDomain(string domainName, string[] topologyNames)
        {
            return Serve(() =>
            {
                var domain = DomainNamed(domainName);
                var topologies = topologyNames.Select(TopologyAt).ToList();
                var outside = topologies.FirstOrDefault(topology => !domain.Topologies.Contains(topology));
                if (outside != null)
                {
                    throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Topology '{0}' is not in domain '{1}'", outside.FullPath, domain.Name);
                }
                domain.Topologies.RemoveAll(topologies.Contains);
                return Ok();
            });
        }

        public ApiCommandResult SetGroupDomainPermissions(string domainName, string groupName, bool viewOnly)
        {
            return Serve(() =>
            {
                var domain = DomainNamed(domainName);
                var group = GroupNamed(groupName);
                if (!domain.Groups.Contains(group))
                {
                    throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Group '{0}' is not in domain '{1}'", groupName, domainName);
                }
                SetViewOnly(domain, group, viewOnly);
                return Ok();
            });
        }

        /// <summary>
        /// A group already in the domain takes the new permission.
        /// </summary>
        public ApiCommandResult AddGroupsToDomain(string domainName, string[] groupNames, bool readOnly)
        {
            return Serve(() =>
            {
                var domain = DomainNamed(domainName);
                foreach (var group in GroupsNamed(groupNames))
                {
                    if (!domain.Groups.Contains(group))
                    {
                        domain.Groups.Add(group);
                    }
                    SetViewOnly(domain, group, readOnly);
                }
                return Ok();
            });
        }

        public ApiCommandResult RemoveGroupsFromDomain(string domainName, string[] groupNames)
        {
            return Serve(() =>
            {
                var domain = DomainNamed(domainName);
                foreach (var group in GroupsNamed(groupNames))
                {
                    domain.Groups.Remove(group);
                    domain.ViewOnlyGroups.Remove(group);
                }
                return Ok();
            });
        }

        public ApiCommandResult GetGroupDomains(string groupName)
        {
            return Serve(() => Ok(GroupDetails(GroupNamed(groupName))));
        }

        public ApiCommandResult UpdateUserPassword(string username, string newPassword)
        {
            return Serve(() =>
            {
                UserNamed(username).Password = newPassword;
                return Ok();
            });
        }

        /// <summary>
        /// Nobody logs on to an archived domain until it is unarchived; its reservations that have
        /// not started are deleted.
        /// </summary>
        public ApiCommandResult ArchiveDomain(string domainName)
        {
            return Serve(() =>
            {
                var domain = DomainNamed(domainName);
                domain.IsArchived = true;
                m_Reservations.RemoveAll(reservation => reservation.Domain == domain && reservation.Status == ReservationStatus.Pending);
                return Ok();
            });
        }

        public ApiCommandResult UnarchiveDomain(string domainName)
        {
            return Serve(() =>
            {
                DomainNamed(domainName).IsArchived = false;
                return Ok();
            });
        }

        /// <summary>
        /// A limit left out keeps the user's current one; a limit that is not a whole number refuses
        /// the whole request.
        /// </summary>
        public ApiCommandResult UpdateUsersLimitations(UserUpdateRequest[] userUpdateRequests)
        {
            return Serve(() =>
            {
                var updates = userUpdateRequests.Select(request => new
                {
                    User = UserNamed(request.Username),
                    MaxConcurrentReservations = Limit(request.MaxConcurrentReservations),
                    MaxReservationDuration = Limit(request.MaxReservationDuration)
                }).ToList();
                foreach (var update in updates)
                {
                    update.User.MaxConcurrentReservations = update.MaxConcurrentReservations ?? update.User.MaxConcurrentReservations;
                    update.User.MaxReservationDuration = update.MaxReservationDuration ?? update.User.MaxReservationDuration;
                }
                return Ok();
            });
        }

        private UserInfo UserDetails(StandInUser user)
        {
            return new UserInfo
            {
                Name = user.Name,
                Email = user.Email,
                IsAdmin = user.IsAdmin,
                IsActive = user.IsActive,
                IsDomainAdmin = m_CallerDomain.IsAdministeredBy(user),
                DomainName = m_CallerDomain.Name
            };
        }

        private GroupInfo GroupDetails(StandInGroup group)
        {
            var domains = m_Domains.Where(domain => domain.Groups.Contains(group))
                .Select(domain => new TestShellDomainInfo { Id = domain.Id.ToString(), Name = domain.Name, Description = domain.Description });
            return new GroupInfo { Name = group.Name, Description = group.Description, GroupRole = group.Role, TestShellDomains = domains.ToArray() };
        }

        private static void SetViewOnly(StandInDomain domain, StandInGroup group, bool viewOnly)
        {
            if (viewOnly)
            {
                domain.ViewOnlyGroups.Add(group);
            }
            else
            {
                domain.ViewOnlyGroups.Remove(group);
            }
        }

        private static int? Limit(string text)
        {
            int limit;
            if (text == null)
            {
                return null;
            }
            if (!int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out limit))
            {
                throw Refuse(TestShellAPIErrorCode.InvalidArgument, "The limit '{0}' is not a whole number", text);
            }
            return limit;
        }

        private StandInUser FindUser(string name)
        {
            return m_Users.FirstOrDefault(user => user.Name == name);
        }

        private StandInGroup FindGroup(string name)
        {
            return m_Groups.FirstOrDefault(group => group.Name == name);
        }

        private StandInUser UserNamed(string name)
        {
            var user = FindUser(name);
            if (user == null)
            {
                throw Refuse(TestShellAPIErrorCode.UserDoesNotExist, "User '{0}' does not exist", name);
            }
            return user;
        }

        private StandInGroup GroupNamed(string name)
        {
            var group = FindGroup(name);
            if (group == null)
            {
                throw Refuse(TestShellAPIErrorCode.GroupDoesNotExist, "Group '{0}' does not exist", name);
            }
            return group;
        }

        private StandInDomain DomainNamed(string name)
        {
            var domain = FindDomain(name);
            if (domain == null)
            {
                throw Refuse(TestShellAPIErrorCode.DomainNotFound, "Domain '{0}' was not found", name);
            }
            return domain;
        }

        /// <summary>
        /// All or none: the first unknown name refuses the call before anything changes.
        /// </summary>
        private StandInUser[] UsersNamed(string[] names)
        {
            return names.Select(UserNamed).ToArray();
        }

        private StandInGroup[] GroupsNamed(string[] names)
        {
            return names.Select(GroupNamed).ToArray();
        }

        /// <summary>
        /// The locks or mappings that ended, and those that still hold until now.
        /// </summary>
        private IEnumerable<StandInUsage> UsagesOf(string utilizationReportType)
        {
            var now = DateTime.UtcNow;
            switch (utilizationReportType)
            {
                case "Lock":
                    return m_LockHistory.Concat(m_Reservations.SelectMany(reservation => reservation.Resources
                        .Where(entry => entry.Locked && entry.LockedAt < reservation.EffectiveEnd)
                        .Select(entry => new StandInUsage { Resource = entry.Resource, User = entry.LockedBy, Machine = entry.LockMachine, From = entry.LockedAt.Value, Until = reservation.EffectiveEnd < now ? reservation.EffectiveEnd : now })));
                case "Mapping":
                    return m_MappingHistory.Concat(m_Mappings.SelectMany(mapping => new[] { mapping.Source, mapping.Target }
                        .Select(end => new StandInUsage { Resource = end, User = mapping.User, Machine = mapping.Machine, From = mapping.Created, Until = now })));
                default:
                    throw Refuse(TestShellAPIErrorCode.InvalidArgument, "The report type must be Lock or Mapping, not '{0}'", utilizationReportType);
            }
        }

        private static string GroupKeyOf(StandInUsage usage, string groupBy)
        {
            switch (groupBy)
            {
                case "Resource":
                    return usage.Resource.FullPath;
                case "User":
                    return usage.User;
                case "Machine":
                    return usage.Machine;
                default:
                    throw Refuse(TestShellAPIErrorCode.InvalidArgument, "A report is grouped by Resource, User or Machine, not '{0}'", groupBy);
            }
        }

        private StandInResource[] DomainResourcesNamed(string[] paths)
        {
            var resources = paths.Select(FindResource).ToArray();
            var missing = Array.IndexOf(resources, null);
            if (missing >= 0)
            {
                throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Resource '{0}' was not found", paths[missing]);
            }
            return resources;
        }

        private static void AddToDomain(StandInDomain domain, IEnumerable<StandInResource> resources)
        {
            domain.Resources.AddRange(resources.Distinct().Where(resource => !domain.Resources.Contains(resource)).ToList());
        }
    }
}
