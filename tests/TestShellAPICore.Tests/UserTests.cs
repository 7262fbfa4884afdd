/*
 * Tests the client's calls for users, groups, domains, domain resources and topologies, and the
 * utilization report, each against a fresh in-process server. Small helpers run a detail call and
 * return just the table a test needs. Every table has its column titles in row 0.
 * LogOnWithBobInLab gives most tests a user bob who belongs to a DomainAdmin group of the domain
 * Lab, and WithLabResources adds a switch, its port and a server to Lab. The tests show that the
 * domain given to Logon decides what GetUserDetails reports as the user's domain and domain-admin
 * flag. Refusals are checked through their TestShellAPIErrorCode.
 */
using System;
using ValraLor.Contracts.ResourceManagement;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Users;
using Xunit;

namespace TestShellAPICore.Tests
{
    public class UserTests : StandIn
    {
        private static string[,] UserDetails(TestShellAPICore api, string name)
        {
            string[,] details;
            string xml;
            api.GetUserDetails(name, out details, out xml);
            return details;
        }

        private static string[,] Groups(TestShellAPICore api)
        {
            string[,] groups;
            string xml;
            api.GetGroupsDetails(out groups, out xml);
            return groups;
        }

        private static string[,] DomainGroups(TestShellAPICore api, string domain)
        {
            string folder, xml;
            string[,] groups, topologies, resources;
            api.GetDomainDetails(domain, out folder, out groups, out topologies, out resources, out xml);
            return groups;
        }

        /// <summary>
        /// A client logged on as the administrator, with bob (a user) and, in the domain Lab, the group
        /// LabAdmins (DomainAdmin) that has bob.
        /// </summary>
        private TestShellAPICore LogOnWithBobInLab()
        {
            var api = LogOn();
            api.AddNewUser("bob", "pw", "bob@lab", true, false);
            api.AddNewDomain("Lab", "the lab");
            // The group is created, then attached to Lab, and only then is bob added, so bob
            // reaches Lab through the group.
            api.AddNewGroup("LabAdmins", "admins of the lab", AddRoleOptions.DomainAdmin);
            api.AddGroupsToDomain("Lab", new[] { "LabAdmins" }, false);
            api.AddUsersToGroup(new[] { "bob" }, "LabAdmins");
            return api;
        }

        [Fact]
        public void AddNewUserLetsTheUserLogOn()
        {
            var api = LogOn();
            api.AddNewUser("bob", "pw", "bob@lab", true, false);
            api.Logon("bob", "pw", "");
            // Logging on as bob works right after creation. Row 1, column 0 is the user's name.
            Assert.Equal("bob", UserDetails(api, "bob")[1, 0]);
        }

        [Fact]
        public void GetUserDetailsWritesItsBooleansInLowercase()
        {
            var api = LogOn();
            api.AddNewUser("bob", "pw", "bob@lab", true, false);
            // The session is admin's, logged on with no domain, so bob is reported under Global
            // and not as a domain admin.
            Assert.Equal(new[,]
            {
                { "Name", "Email", "IsAdmin", "IsActive", "IsDomainAdmin", "DomainName" },
                { "bob", "bob@lab", "false", "true", "false", "Global" }
            }, UserDetails(api, "bob"));
        }

        [Fact]
        public void GetAllUserDetailsListsEveryUser()
        {
            var api = LogOn();
            // The fourth argument sets IsActive and the fifth sets IsAdmin, as the assertions
            // below read them back. The email is null.
            api.AddNewUser("bob", "pw", null, false, true);
            string[,] users;
            string xml;
            api.GetAllUserDetails(out users, out xml);
            // The header plus admin and bob gives three rows.
            Assert.Equal(3, users.GetLength(0));
            Assert.Equal(new[] { "admin", "true", "true" }, new[] { users[1, 0], users[1, 2], users[1, 3] });
            Assert.Equal(new[] { "bob", "true", "false" }, new[] { users[2, 0], users[2, 2], users[2, 3] });
        }

        [Fact]
        public void UpdateUserChangesTheEmailAndAnInactiveUserCannotLogOn()
        {
            var api = LogOn();
            api.AddNewUser("bob", "pw", "bob@lab", true, false);
            // The last argument false makes bob inactive, which is why his logon below is refused.
            api.UpdateUser("bob", "bob@home", false);
            var bob = UserDetails(api, "bob");
            Assert.Equal(new[] { "bob@home", "false" }, new[] { bob[1, 1], bob[1, 3] });
            Assert.Equal(TestShellAPIErrorCode.UserValidation, Refusal(() => api.Logon("bob", "pw", "")));
        }

        [Fact]
        public void LogonAcceptsTheNewPasswordOnly()
        {
            var api = LogOn();
            api.UpdateUserPassword("admin", "secret");
            // The old password no longer works, and the new one is accepted.
            Assert.Equal(TestShellAPIErrorCode.UserValidation, Refusal(() => api.Logon("admin", "admin", "")));
            api.Logon("admin", "secret", "");
        }

        [Fact]
        public void UpdateUsersLimitationsSkipsRowsWithoutAName()
        {
            var api = LogOn();
            api.AddNewUser("bob", "pw", "bob@lab", true, false);
            // A row without a name would reach the server as an unknown user.
            api.UpdateUsersLimitations(new[,] { { "", "1", "1" }, { "bob", "2", "" }, { null, "x", "x" } });
            // A named but unknown user is refused, unlike the rows above that have no name.
            Assert.Equal(TestShellAPIErrorCode.UserDoesNotExist, Refusal(() => api.UpdateUsersLimitations(new[,] { { "eve", "1", "1" } })));
            // A limit that is not a number is refused as InvalidArgument.
            Assert.Equal(TestShellAPIErrorCode.InvalidArgument, Refusal(() => api.UpdateUsersLimitations(new[,] { { "bob", "two", "" } })));
            // A limit left blank is not sent, and such a request still compares.
            Assert.False(new UserUpdateRequest { Username = "bob", MaxReservationDuration = "5" }.Equals(new UserUpdateRequest { Username = "bob" }));
        }

        [Fact]
        public void DeleteUserForgetsTheUser()
        {
            var api = LogOnWithBobInLab();
            api.DeleteUser("bob");
            Assert.Equal(TestShellAPIErrorCode.UserDoesNotExist, Refusal(() => UserDetails(api, "bob")));
            // Logging on as the deleted bob fails validation, even with a domain he once had.
            Assert.Equal(TestShellAPIErrorCode.UserValidation, Refusal(() => api.Logon("bob", "pw", "Lab")));
        }

        [Fact]
        public void AddNewGroupShowsInTheGroupsTable()
        {
            var api = LogOn();
            api.AddNewGroup("Ops", "operators", AddRoleOptions.Regular);
            // A null description stays null in the table, and is not replaced with an empty
            // string.
            api.AddNewGroup("Guests", null, AddRoleOptions.External);
            Assert.Equal(new[,]
            {
                { "Name", "Description", "GroupRole" },
                { "Ops", "operators", "Regular" },
                { "Guests", null, "External" }
            }, Groups(api));
        }

        [Fact]
        public void UpdateGroupRenamesItAndIgnoreKeepsTheRole()
        {
            var api = LogOn();
            api.AddNewGroup("Ops", "operators", AddRoleOptions.Regular);
            api.UpdateGroup("Ops", "Admins", "administrators", UpdateRoleOptions.DomainAdmin);
            // The rename, the new description and the new role all take effect together.
            Assert.Equal(new[] { "Admins", "administrators", "DomainAdmin" }, new[] { Groups(api)[1, 0], Groups(api)[1, 1], Groups(api)[1, 2] });
            // Ignore changes only the description and leaves the DomainAdmin role in place.
            api.UpdateGroup("Admins", "Admins", "the admins", UpdateRoleOptions.Ignore);
            Assert.Equal(new[] { "the admins", "DomainAdmin" }, new[] { Groups(api)[1, 1], Groups(api)[1, 2] });
        }

        [Fact]
        public void DeleteGroupLeavesItsDomains()
        {
            var api = LogOnWithBobInLab();
            api.DeleteGroup("LabAdmins");
            Assert.Equal(1, Groups(api).GetLength(0));
            // Deleting the group also removes it from Lab's group table, which is left with only
            // its header.
            Assert.Equal(1, DomainGroups(api, "Lab").GetLength(0));
        }

        [Fact]
        public void AUserInADomainAdminGroupIsThatDomainsAdmin()
        {
            var api = LogOnWithBobInLab();
            api.Logon("bob", "pw", "Lab");
            // In Lab, bob's details show him as that domain's admin. Logging on with an empty
            // domain switches him back to Global without the flag.
            Assert.Equal(new[] { "true", "Lab" }, new[] { UserDetails(api, "bob")[1, 4], UserDetails(api, "bob")[1, 5] });
            api.Logon("bob", "pw", "");
            Assert.Equal(new[] { "false", "Global" }, new[] { UserDetails(api, "bob")[1, 4], UserDetails(api, "bob")[1, 5] });
        }

        [Fact]
        public void RemoveUsersFromGroupTakesAwayTheDomain()
        {
            var api = LogOnWithBobInLab();
            api.RemoveUsersFromGroup(new[] { "bob" }, "LabAdmins");
            // bob no longer belongs to any group of Lab, so his logon to it is refused for lack of
            // permission.
            Assert.Equal(TestShellAPIErrorCode.InsufficientPermissions, Refusal(() => api.Logon("bob", "pw", "Lab")));
        }

        [Fact]
        public void UpdateUserGroupsReplacesTheUsersGroups()
        {
            var api = LogOnWithBobInLab();
            api.AddNewGroup("LabUsers", "users of the lab", AddRoleOptions.Regular);
            api.AddGroupsToDomain("Lab", new[] { "LabUsers" }, false);
            // bob is now only in LabUsers, a Regular group, so he no longer has LabAdmins'
            // DomainAdmin role in Lab.
            api.UpdateUserGroups("bob", new[] { "LabUsers" });
            api.Logon("bob", "pw", "Lab");
            Assert.Equal("false", UserDetails(api, "bob")[1, 4]);
        }

        [Fact]
        public void GetGroupDomainsListsTheGroupsDomains()
        {
            var api = LogOnWithBobInLab();
            // Adds LabAdmins to Global as view-only, so the group now has two domains.
            api.AddGroupsToDomain("Global", new[] { "LabAdmins" }, true);
            string[,] domains;
            string xml;
            api.GetGroupDomains("LabAdmins", out domains, out xml);
            Assert.Equal(new[] { "Name", "Description", "Global", "The domain every user starts in", "Lab", "the lab" },
                new[] { domains[0, 0], domains[0, 1], domains[1, 0], domains[1, 1], domains[2, 0], domains[2, 1] });
            // The third column of the Lab row must parse as a Guid. Guid.Parse throws otherwise,
            // which fails the test.
            Guid.Parse(domains[2, 2]);
        }

        [Fact]
        public void AddNewDomainHasNothingYetAndLogonAnswersIt()
        {
            var api = LogOn();
            api.AddNewDomain("Lab", "the lab");
            string folder, xml;
            string[,] groups, topologies, resources;
            api.GetDomainDetails("Lab", out folder, out groups, out topologies, out resources, out xml);
            // A new domain has no topologies folder, and its group and topology tables hold only
            // their headers.
            Assert.Null(folder);
            Assert.Equal(new[,] { { "Name", "Description", "Role" } }, groups);
            Assert.Equal(new[,] { { "Name", "Description" } }, topologies);
            api.Logon("admin", "admin", "Lab");
            // admin can log on to the new domain right away, and his details then report it.
            Assert.Equal("Lab", UserDetails(api, "admin")[1, 5]);
        }

        [Fact]
        public void DeleteDomainForgetsTheDomain()
        {
            var api = LogOnWithBobInLab();
            api.DeleteDomain("Lab");
            Assert.Equal(TestShellAPIErrorCode.DomainNotFound, Refusal(() => DomainGroups(api, "Lab")));
            Assert.Equal(TestShellAPIErrorCode.DomainNotFound, Refusal(() => api.Logon("bob", "pw", "Lab")));
        }

        [Fact]
        public void UpdateDomainTopologiesFolderShowsInTheDetails()
        {
            var api = LogOn();
            api.UpdateDomainTopologiesFolder("Global", "Topologies/Global");
            string folder, xml;
            string[,] groups, topologies, resources;
            api.GetDomainDetails("Global", out folder, out groups, out topologies, out resources, out xml);
            Assert.Equal("Topologies/Global", folder);
        }

        private static string[,] DomainResources(TestShellAPICore api, string domain)
        {
            string folder, xml;
            string[,] groups, topologies, resources;
            api.GetDomainDetails(domain, out folder, out groups, out topologies, out resources, out xml);
            return resources;
        }

        /// <summary>
        /// Adds Sw1 with its port P1, and Srv1, to the domain Lab.
        /// </summary>
        private static TestShellAPICore WithLabResources(TestShellAPICore api)
        {
            // All three resources sit at the root with no folder. P1's parent is Sw1, so its path
            // is Sw1/P1.
            api.CreateResources(new[,]
            {
                { "Switch", "L1", "Sw1", "10.0.0.1", "", "", "" },
                { "Port", "L1 Port", "P1", "1", "", "Sw1", "" },
                { "Server", "Rack", "Srv1", "10.0.0.2", "", "", "" }
            });
            api.AddNewDomain("Lab", "the lab");
            // True also brings in descendants, so P1 joins Lab under Sw1.
            api.AddResourcesToDomain("Lab", new[] { "Sw1", "Srv1" }, true);
            return api;
        }

        [Fact]
        public void AddResourcesToDomainWithOrWithoutDescendants()
        {
            var api = WithLabResources(LogOn());
            Assert.Equal(new[,] { { "Name", "Path" }, { "Sw1", "Sw1" }, { "P1", "Sw1/P1" }, { "Srv1", "Srv1" } }, DomainResources(api, "Lab"));
            api.AddNewDomain("Lab2", "");
            // False adds only Sw1 itself, without P1.
            api.AddResourcesToDomain("Lab2", new[] { "Sw1" }, false);
            Assert.Equal(new[,] { { "Name", "Path" }, { "Sw1", "Sw1" } }, DomainResources(api, "Lab2"));
            Assert.Equal(TestShellAPIErrorCode.EntityNotFound, Refusal(() => api.AddResourcesToDomain("Lab2", new[] { "Nothing" }, false)));
        }

        [Fact]
        public void RemoveResourcesFromDomainKeepsTheOthers()
        {
            var api = WithLabResources(LogOn());
            api.RemoveResourcesFromDomain("Lab", new[] { "Sw1/P1", "Srv1" });
            Assert.Equal(new[,] { { "Name", "Path" }, { "Sw1", "Sw1" } }, DomainResources(api, "Lab"));
            // Srv1 was removed from Lab above, so removing it again is refused.
            Assert.Equal(TestShellAPIErrorCode.ResourceNotInDomain, Refusal(() => api.RemoveResourcesFromDomain("Lab", new[] { "Srv1" })));
        }

        [Fact]
        public void CopyDomainsResourcesAddsWhatTheTargetLacks()
        {
            var api = WithLabResources(LogOn());
            api.AddNewDomain("Lab2", "");
            api.AddResourcesToDomain("Lab2", new[] { "Srv1" }, false);
            api.CopyDomainsResources(new[] { "Lab" }, "Lab2");
            // Srv1 was already in Lab2 and stays first, listed once. Sw1 and P1 are appended after
            // it.
            Assert.Equal(new[,] { { "Name", "Path" }, { "Srv1", "Srv1" }, { "Sw1", "Sw1" }, { "P1", "Sw1/P1" } }, DomainResources(api, "Lab2"));
        }

        [Fact]
        public void AddTopologiesToDomainAndRemoveThemShowInTheDetails()
        {
            var api = LogOn();
            Guid id;
            string xml, folder;
            string[,] groups, topologies, resources;
            // An empty reservation, saved twice at the root, gives two topologies that have no
            // description.
            api.CreateImmediateReservation("R", "admin", 10, false, false, 0, null, null, null, null, out id, out xml);
            api.SaveReservationAsTopology(id.ToString(), "", "T1", false, out xml);
            api.SaveReservationAsTopology(id.ToString(), "", "T2", false, out xml);
            api.AddNewDomain("Lab", "the lab");
            api.AddTopologiesToDomain("Lab", new[] { "T1", "T2" });
            api.RemoveTopologiesFromDomain("Lab", new[] { "T1" });
            api.GetDomainDetails("Lab", out folder, out groups, out topologies, out resources, out xml);
            Assert.Equal(new[,] { { "Name", "Description" }, { "T2", "" } }, topologies);
            // T1 is no longer in Lab, and T3 does not exist, so both calls are refused.
            Assert.Equal(TestShellAPIErrorCode.EntityNotFound, Refusal(() => api.RemoveTopologiesFromDomain("Lab", new[] { "T1" })));
            Assert.Equal(TestShellAPIErrorCode.EntityNotFound, Refusal(() => api.AddTopologiesToDomain("Lab", new[] { "T3" })));
        }

        [Fact]
        public void GenerateUtilizationReportSumsLockAndMappingTimes()
        {
            var api = WithLabResources(LogOn());
            // A second port on Sw1, so that MapPorts has two ports to map.
            api.CreateResource("Port", "L1 Port", "P2", "2", "", "Sw1", "", out _, out _, out _);
            Guid id;
            string[,] conflicts;
            string xml;
            api.CreateImmediateReservation("R", "admin", 10, false, false, 0, null, null, null, null, out id, out xml);
            api.AddResourcesToReservation(id, new[] { "Sw1", "Srv1" }, Shareability.NotShared, out conflicts, out xml);
            api.LockResources(id, new[] { "Sw1" });
            api.MapPorts("Sw1/P1", "Sw1/P2", MappingType.Bidirectional);
            // The report window runs from an hour before now to an hour after, so it covers the
            // lock and the mapping made just above.
            var from = DateTime.Now.AddHours(-1);
            // Grouped by user, the lock report names admin, who locked Sw1.
            api.GenerateUtilizationReport("", from, from.AddHours(2), "", "", false, "User", "Lock", out xml);
            Assert.Contains("<Name>admin</Name>", xml);
            // For the Port family, the mapping report names both mapped ports.
            api.GenerateUtilizationReport("Port", from, from.AddHours(2), "Sw1", "", true, "Resource", "Mapping", out xml);
            Assert.Contains("<Name>Sw1/P1</Name>", xml);
            Assert.Contains("<Name>Sw1/P2</Name>", xml);
            // Srv1 was reserved but never locked, so the Server lock report names nothing.
            api.GenerateUtilizationReport("Server", from, from.AddHours(2), "", "", false, "Resource", "Lock", out xml);
            Assert.DoesNotContain("<Name>", xml);
        }

        [Fact]
        public void AddGroupsToDomainWithOrWithoutViewOnly()
        {
            var api = LogOnWithBobInLab();
            api.AddNewGroup("Guests", "visitors", AddRoleOptions.External);
            // True makes the group ViewOnly in Lab, which the table shows in place of its External
            // role.
            api.AddGroupsToDomain("Lab", new[] { "Guests" }, true);
            Assert.Equal(new[,]
            {
                { "Name", "Description", "Role" },
                { "LabAdmins", "admins of the lab", "DomainAdmin" },
                { "Guests", "visitors", "ViewOnly" }
            }, DomainGroups(api, "Lab"));
        }

        [Fact]
        public void SetGroupDomainPermissionSwitchesViewOnly()
        {
            var api = LogOnWithBobInLab();
            api.SetGroupDomainPermission("Lab", "LabAdmins", true);
            Assert.Equal("ViewOnly", DomainGroups(api, "Lab")[1, 2]);
            api.SetGroupDomainPermission("Lab", "LabAdmins", false);
            // Switching view-only off restores the group's own role, DomainAdmin.
            Assert.Equal("DomainAdmin", DomainGroups(api, "Lab")[1, 2]);
        }

        [Fact]
        public void RemoveGroupsFromDomainTakesAwayTheDomain()
        {
            var api = LogOnWithBobInLab();
            api.RemoveGroupsFromDomain("Lab", new[] { "LabAdmins" });
            Assert.Equal(1, DomainGroups(api, "Lab").GetLength(0));
            // With the group gone from Lab, the domain lists no groups and bob's logon to it is
            // refused.
            Assert.Equal(TestShellAPIErrorCode.InsufficientPermissions, Refusal(() => api.Logon("bob", "pw", "Lab")));
        }

        [Fact]
        public void NobodyLogsOnToAnArchivedDomainUntilItIsUnarchived()
        {
            var api = LogOnWithBobInLab();
            api.Logon("bob", "pw", "Lab");
            Guid id;
            string xml;
            string[,] reservations, users;
            // Times are in UTC, matching the UTC server time zone that LogOn sets.
            var now = DateTime.UtcNow;
            api.CreateReservation("Later", "bob", now.AddHours(1), now.AddHours(2), false, false, 0, null, null, null, null, out id, out xml);
            api.CreateImmediateReservation("Now", "bob", 60, false, false, 0, null, null, null, null, out id, out xml);
            api.ArchiveDomain("Lab", out xml);
            api.GetScheduledReservations(now, now.AddHours(3), out reservations, out users, out xml);
            // After archiving, the future reservation Later is no longer listed and the running
            // Now still is.
            Assert.Equal(new[] { "Now" }, Column(reservations, "Name"));
            // An archived domain refuses logons with InvalidArgument until UnarchiveDomain runs.
            Assert.Equal(TestShellAPIErrorCode.InvalidArgument, Refusal(() => api.Logon("bob", "pw", "Lab")));
            api.UnarchiveDomain("Lab", out xml);
            api.Logon("bob", "pw", "Lab");
        }

        [Fact]
        public void RefusalsReachTheCallerWithTheirCodes()
        {
            var api = LogOnWithBobInLab();
            Assert.Equal(TestShellAPIErrorCode.UserNameExists, Refusal(() => api.AddNewUser("bob", "x", null, true, false)));
            Assert.Equal(TestShellAPIErrorCode.GroupNameExists, Refusal(() => api.AddNewGroup("LabAdmins", null, AddRoleOptions.Regular)));
            Assert.Equal(TestShellAPIErrorCode.EntityWithTheSameNameAlreadyExists, Refusal(() => api.AddNewDomain("Lab", null)));
            Assert.Equal(TestShellAPIErrorCode.GroupDoesNotExist, Refusal(() => api.AddUsersToGroup(new[] { "bob" }, "Nobody")));
            // The exception carries both the code and a message that names the unknown user.
            var error = Assert.Throws<TestShellAPIException>(() => api.AddUsersToGroup(new[] { "eve" }, "LabAdmins"));
            Assert.Equal(TestShellAPIErrorCode.UserDoesNotExist, error.ErrorCode);
            Assert.Equal("User 'eve' does not exist", error.Message);
        }
    }
}
