/*
 * Tests the reservation calls of TestShellAPICore: scheduling and immediate reservations, adding
 * and removing resources with shareability and conflicts, releasing, locking, availability, live
 * status, inputs, permitted users and owner limits. Each test starts from Lab, with folders Lab
 * and Other. Reserve, Immediate and Schedule create reservations and return their Guid. Add
 * attaches resources and returns the conflict matrix. Details collects every output of
 * GetReservationDetails into a ReservationDetails. Times are compared as strings in DateFormat,
 * and tables follow the header-row-first convention, so one row means empty.
 */
using System;
using System.Linq;
using ValraLor.Contracts.ResourceManagement;
using static ValraLor.Contracts.ResourceManagement.TestShellAPIErrorCode;
using Xunit;

namespace TestShellAPICore.Tests
{
    public class ReservationTests : StandIn
    {
        /// <summary>
        /// Server time and the reservation Start and End strings use this format, so they are
        /// parsed with ParseExact and compared as text.
        /// </summary>
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        [Fact]
        public void CreateReservationIsPendingUntilItsStart()
        {
            var api = Lab();
            string serverTime, resultXml;
            api.GetServerDateAndTime(out serverTime, out resultXml);
            // The start is 09:00 on the day after the server's date, so it lies in the future
            // whatever the local clock says. For example, a server time of 23:30 still gives the
            // next morning at 09:00.
            var start = DateTime.ParseExact(serverTime, DateFormat, null).Date.AddDays(1).AddHours(9);
            Guid id;
            api.CreateReservation("Later", "admin", start, start.AddHours(2), false, true, 10, null, null, null, null, out id, out resultXml);

            var details = Details(api, id);
            // Before its start time the reservation is Pending, and the domain shown is Global.
            Assert.Equal(new[] { "Later", "Pending", start.ToString(DateFormat), start.AddHours(2).ToString(DateFormat), "Global" },
                new[] { details.Name, details.Status, details.Start, details.End, details.Domain });
            // An end one minute before the start is refused as an invalid end time.
            Assert.Equal(InvalidEndTime, Refusal(() => Schedule(api, "Backwards", "admin", start, start.AddMinutes(-1))));
            // An owner who does not exist is refused before anything is scheduled.
            Assert.Equal(UserDoesNotExist, Refusal(() => Schedule(api, "Nobody's", "nobody", start, start.AddHours(1))));
        }

        [Fact]
        public void CreateImmediateReservationRunsForItsRemainingTime()
        {
            var api = Lab();
            var id = Reserve(api, "Now", 30);
            Assert.Equal("Started", Details(api, id).Status);

            double remaining;
            string resultXml;
            api.GetReservationRemainingTime(id, out remaining, out resultXml);
            // The remaining time is in minutes, and the lower bound of 29.9 allows for the time
            // the test takes to run.
            Assert.InRange(remaining, 29.9, 30);
        }

        [Fact]
        public void AddResourcesToReservationAnswersConflicts()
        {
            var api = Lab();
            // First holds Sw1 and Srv1 unshared. Second starts empty.
            Reserve(api, "First", 60, "Lab/Sw1", "Lab/Srv1");
            var second = Reserve(api, "Second", 60);
            // Sw1 clashes with First, but its child P1 does not, because reserving a resource does
            // not hold its ports.
            var conflicts = Add(api, second, Shareability.Shared, "Lab/Sw1", "Lab/Sw1/P1");

            // Two rows are the header plus the single conflict on Sw1.
            Assert.Equal(2, conflicts.GetLength(0));
            Assert.Equal(new[] { "Lab/Sw1", "Reserved", "", "First", "admin" }, Row(conflicts, 1).Take(5));
            var details = Details(api, second);
            // Despite the column name, the resources of a reservation are listed by full path.
            Assert.Equal(new[] { "Lab/Sw1", "Lab/Sw1/P1" }, Column(details.Resources, "Name"));
            // The conflicting resource is still added, but it is marked Not Available.
            Assert.Equal(new[] { "Not Available", "Available" }, Column(details.Resources, "Availability"));
            Assert.Equal(new[] { "Lab/Sw1" }, Column(details.Conflicts, "ResourceName"));
        }

        [Fact]
        public void ShareabilityDefaultLetsTheServerKeepTheState()
        {
            var api = Lab();
            var id = Reserve(api, "Mine", 60);
            Add(api, id, Shareability.Shared, "Lab/Sw1");
            Add(api, id, Shareability.NotShared, "Lab/Srv1");
            // Default keeps the shared state already set for Sw1 (True) and Srv1 (False), while
            // P1, which is new, becomes not shared.
            Add(api, id, Shareability.Default, "Lab/Sw1", "Lab/Srv1", "Lab/Sw1/P1");
            Assert.Equal(new[] { "True", "False", "False" }, Column(Details(api, id).Resources, "Shared"));
        }

        [Fact]
        public void RemoveResourcesFromReservationTakesThemOut()
        {
            var api = Lab();
            var id = Reserve(api, "Mine", 60, "Lab/Sw1", "Lab/Srv1");
            // This call takes the reservation id as a string.
            api.RemoveResourcesFromReservation(id.ToString(), new[] { "Lab/Sw1" });
            Assert.Equal(new[] { "Lab/Srv1" }, Column(Details(api, id).Resources, "Name"));
        }

        [Fact]
        public void ReleaseResourcesFromReservationFreesThem()
        {
            var api = Lab();
            var first = Reserve(api, "First", 60, "Lab/Sw1");
            api.ReleaseResourcesFromReservation(first, new[] { "Lab/Sw1" });
            // A released resource stays listed in the reservation, with Released set to True.
            Assert.Equal("True", Cell(Details(api, first).Resources, 1, "Released"));
            // Once released, Sw1 can join another reservation unshared without a conflict, and the
            // result is header-only.
            Assert.Equal(1, Add(api, Reserve(api, "Second", 60), Shareability.NotShared, "Lab/Sw1").GetLength(0));
        }

        [Fact]
        public void SetResourceSharedStateAndRecheckConflicts()
        {
            var api = Lab();
            var first = Reserve(api, "First", 60);
            Add(api, first, Shareability.Shared, "Lab/Sw1");
            var second = Reserve(api, "Second", 60);
            // Both reservations hold Sw1 as shared, so there is no conflict.
            Assert.Equal(1, Add(api, second, Shareability.Shared, "Lab/Sw1").GetLength(0));

            api.SetResourceSharedState(first, new[] { "Lab/Sw1" }, false);
            Assert.Equal("False", Cell(Details(api, first).Resources, 1, "Shared"));
            // Making the resource unshared in First does not update the conflicts of Second until
            // RecheckConflicts runs.
            Assert.Equal(1, Details(api, second).Conflicts.GetLength(0));
            api.RecheckConflicts(second);
            Assert.Equal(new[] { "First" }, Column(Details(api, second).Conflicts, "ConflictWith"));
        }

        [Fact]
        public void GetStartedReservationsListsRunningOnes()
        {
            var api = Lab();
            api.AddNewUser("bob", "pw", "bob@lab", true, false);
            Reserve(api, "Mine", 60);
            var bobs = Immediate(api, "Bob's", "bob", 60);
            // This one starts an hour from now, so it is not started and is left out of both
            // queries.
            Schedule(api, "Later", "admin", DateTime.Now.AddHours(1), DateTime.Now.AddHours(2));
            api.AddPermittedUsersToReservation(bobs, new[] { "admin" });

            string[,] reservations, users;
            string resultXml;
            // Filtering by owner bob leaves only Bob's reservation. The users table pairs its id
            // with the permitted user admin.
            api.GetStartedReservations("bob", out reservations, out users, out resultXml);
            Assert.Equal(new[] { bobs.ToString(), "Bob's", "bob", "Started" }, new[] { "Id", "Name", "Owner", "Status" }.Select(column => Cell(reservations, 1, column)));
            Assert.Equal(new[] { bobs.ToString(), "admin" }, Row(users, 1));
            // An empty owner lists every started reservation in creation order.
            api.GetStartedReservations("", out reservations, out users, out resultXml);
            Assert.Equal(new[] { "Mine", "Bob's" }, Column(reservations, "Name"));
        }

        [Fact]
        public void GetScheduledReservationsListsOverlappingOnes()
        {
            var api = Lab();
            var tomorrow = DateTime.Today.AddDays(1);
            Schedule(api, "Morning", "admin", tomorrow.AddHours(8), tomorrow.AddHours(12));
            Schedule(api, "Evening", "admin", tomorrow.AddHours(18), tomorrow.AddHours(20));

            string[,] reservations, users;
            string resultXml;
            // The 11:00 to 19:00 window overlaps Morning (8 to 12) and Evening (18 to 20).
            api.GetScheduledReservations(tomorrow.AddHours(11), tomorrow.AddHours(19), out reservations, out users, out resultXml);
            Assert.Equal(new[] { "Morning", "Evening" }, Column(reservations, "Name"));
            api.GetScheduledReservations(tomorrow.AddHours(12), tomorrow.AddHours(18), out reservations, out users, out resultXml);
            // The 12:00 to 18:00 window only touches Morning's end and Evening's start, so nothing
            // is returned: shared boundaries do not count as overlap.
            Assert.Equal(1, reservations.GetLength(0));
        }

        [Fact]
        public void GetReservationDetailsAndUpdateReservationDescription()
        {
            var api = Lab();
            var id = Reserve(api, "Mine", 60, "Lab/Sw1/P2");
            api.UpdateReservationDescription(id, "for the demo");
            api.SetReservationLiveStatus(id, "Busy", "running tests");

            var details = Details(api, id);
            Assert.Equal("for the demo", details.Description);
            Assert.Equal(new[] { "Lab/Sw1/P2", "Lab", "10.0.0.1/2", "False", "Available", "False", "False", "Port", "L1 Port" }, Row(details.Resources, 1));
            Assert.Equal(1, details.Conflicts.GetLength(0));
            // The live status row pairs the reservation id with the status name and its
            // description.
            Assert.Equal(new[] { id.ToString(), "Busy", "running tests" }, Row(details.LiveStatus, 1));
            // Every remaining details table in Others is header-only for this reservation.
            Assert.All(details.Others, table => Assert.Equal(1, table.GetLength(0)));
        }

        [Fact]
        public void ExtendReservationMovesTheEnd()
        {
            var api = Lab();
            var id = Reserve(api, "Mine", 30);
            var end = DateTime.ParseExact(Details(api, id).End, DateFormat, null);
            // Extending by 15 minutes moves the end by exactly that much.
            api.ExtendReservation(id, 15);
            Assert.Equal(end.AddMinutes(15).ToString(DateFormat), Details(api, id).End);
            // Minus 60 minutes would put the end of this 30-minute reservation before now, which
            // is refused.
            Assert.Equal(InvalidEndTime, Refusal(() => api.ExtendReservation(id, -60)));
        }

        [Fact]
        public void EndReservationReportsTheActualEndAndUnlocks()
        {
            var api = Lab();
            var id = Reserve(api, "Mine", 60, "Lab/Sw1");
            api.LockResource(id, "Lab/Sw1");
            // The flag passed to EndReservation here is true, while other tests pass false.
            api.EndReservation(id, true);

            var details = Details(api, id);
            Assert.Equal("Completed", details.Status);
            // The actual end falls within the last minute, checked against UTC time.
            Assert.InRange(DateTime.ParseExact(details.End, DateFormat, null), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow);
            // Ending the reservation releases the lock it held on Sw1.
            Assert.Equal("False", Cell(ResourceDetails(api, "Lab/Sw1"), 1, "Locked"));
            // Ending a reservation that is already completed is refused.
            Assert.Equal(ReservationComplete, Refusal(() => api.EndReservation(id, false)));
        }

        [Fact]
        public void TerminateReservationEndsIt()
        {
            var api = Lab();
            var id = Reserve(api, "Mine", 60);
            api.TerminateReservation(id);
            Assert.Equal("Completed", Details(api, id).Status);
        }

        [Fact]
        public void DeleteReservationRemovesOneNotRunning()
        {
            var api = Lab();
            var later = Schedule(api, "Later", "admin", DateTime.Now.AddHours(1), DateTime.Now.AddHours(2));
            api.DeleteReservation(later, false);
            Assert.Equal(EntityNotFound, Refusal(() => Details(api, later)));
            // A running immediate reservation cannot be deleted.
            Assert.Equal(ReservationIsRunning, Refusal(() => api.DeleteReservation(Reserve(api, "Now", 60), false)));
        }

        [Fact]
        public void AddAndRemovePermittedUsers()
        {
            var api = Lab();
            api.AddNewUser("bob", "pw", "bob@lab", true, false);
            api.AddNewUser("eve", "pw", "eve@lab", true, false);
            var id = Reserve(api, "Mine", 60);
            // Bob is given twice, and the single removal below still leaves only eve, so the
            // duplicate does not add a second entry.
            api.AddPermittedUsersToReservation(id, new[] { "bob", "eve", "bob" });
            api.RemovePermittedUsersFromReservation(id, new[] { "bob" });
            Assert.Equal(new[] { "eve" }, Column(Details(api, id).PermittedUsers, "Name"));
            Assert.Equal(UserDoesNotExist, Refusal(() => api.AddPermittedUsersToReservation(id, new[] { "nobody" })));
        }

        [Fact]
        public void LockResourceAndUnlockResourceShowInDetails()
        {
            var api = Lab();
            var id = Reserve(api, "Mine", 60, "Lab/Sw1");
            api.LockResource(id, "Lab/Sw1");
            var resource = ResourceDetails(api, "Lab/Sw1");
            // The lock records the reservation's name and its owner, and also a machine name,
            // which is checked to be non-empty.
            Assert.Equal(new[] { "True", "Mine", "admin" }, new[] { "Locked", "LockInfo_ReservationName", "LockInfo_Username" }.Select(column => Cell(resource, 1, column)));
            Assert.NotEmpty(Cell(resource, 1, "LockInfo_MachineName"));
            // Other also holds Sw1 unshared, so it cannot lock Sw1 while Mine has the lock.
            Assert.Equal(ResourceUsedInConflictingReservation, Refusal(() => api.LockResource(Reserve(api, "Other", 60, "Lab/Sw1"), "Lab/Sw1")));
            // Srv1 is not in Mine, so it cannot be locked through it.
            Assert.Equal(EntityNotFound, Refusal(() => api.LockResource(id, "Lab/Srv1")));

            api.UnlockResource(id, "Lab/Sw1");
            Assert.Equal("False", Cell(ResourceDetails(api, "Lab/Sw1"), 1, "Locked"));
            // Unlocking a resource a second time is refused because it is no longer locked.
            Assert.Equal(ResourceNotLocked, Refusal(() => api.UnlockResource(id, "Lab/Sw1")));
        }

        [Fact]
        public void LockResourcesAndUnlockResourcesShowInGetLockedResources()
        {
            var api = Lab();
            // Other/Spare comes from folder Other, so the folder filter below can leave it out.
            var id = Reserve(api, "Mine", 60, "Lab/Sw1", "Lab/Srv1", "Other/Spare");
            api.LockResources(id, new[] { "Lab/Sw1", "Other/Spare" });
            // The machine name recorded by the lock is read back so that it can be used as a
            // filter.
            var machine = Cell(ResourceDetails(api, "Lab/Sw1"), 1, "LockInfo_MachineName");

            // Filtering by folder Lab keeps Sw1 only: two rows, the header plus Sw1.
            Assert.Equal(new[] { "1", "Mine", "Sw1", "10.0.0.1", "10.0.0.1", "10.0.0.1", "L1", "Lab", "False" }, Row(Locked(api, "admin", machine, "Lab"), 1));
            Assert.Equal(2, Locked(api, "admin", machine, "Lab").GetLength(0));
            Assert.Equal(new[] { "Sw1", "Spare" }, Column(Locked(api, null, null, null), "Name"));
            // User bob and an unknown machine each match nothing, which leaves the header alone.
            Assert.Equal(1, Locked(api, "bob", null, null).GetLength(0));
            Assert.Equal(1, Locked(api, null, "elsewhere", null).GetLength(0));
            api.UnlockResources(id, new[] { "Lab/Sw1", "Other/Spare" });
            Assert.Equal(1, Locked(api, null, null, null).GetLength(0));
        }

        [Fact]
        public void GetResourceAvailabilityShowsReservationsFromNowOn()
        {
            var api = Lab();
            var id = Reserve(api, "Now", 60, "Lab/Srv1");
            // Done ends at once, so from now on only Now holds Srv1.
            api.EndReservation(Reserve(api, "Done", 60, "Lab/Srv1"), false);

            string[,] resources, reservations, usageSummary;
            string resultXml;
            api.GetResourceAvailability(new[] { "Lab/Srv1" }, false, out resources, out reservations, out usageSummary, out resultXml);
            Assert.Equal("Reserved", Cell(resources, 1, "ReservedStatus"));
            Assert.Equal(new[] { "1", "Srv1", id.ToString(), "Now", "admin" }, Row(reservations, 1).Take(5));
            // The header plus Now make two rows, so the completed reservation is not listed.
            Assert.Equal(2, reservations.GetLength(0));
        }

        [Fact]
        public void GetResourceAvailabilityInTimeRangeAndFindResources()
        {
            var api = Lab();
            var tomorrow = DateTime.Today.AddDays(1);
            var id = Schedule(api, "Tomorrow", "admin", tomorrow.AddHours(8), tomorrow.AddHours(12));
            // P1 is added shared and P2 unshared, both for tomorrow from 8 to 12.
            Add(api, id, Shareability.Shared, "Lab/Sw1/P1");
            Add(api, id, Shareability.NotShared, "Lab/Sw1/P2");

            // The 11:00 to 13:00 window overlaps the reservation. The row names the resource
            // without its folder, then gives the reservation id and name.
            Assert.Equal(new[] { "1", "Sw1/P2", id.ToString(), "Tomorrow" }, Row(Availability(api, "Lab/Sw1/P2", tomorrow.AddHours(11), tomorrow.AddHours(13))[1], 1).Take(4));
            // A window that starts exactly at the reservation's end finds P2 not in any
            // reservation.
            Assert.Equal(new[] { "Not In Reservation" }, Column(Availability(api, "Lab/Sw1/P2", tomorrow.AddHours(12), tomorrow.AddHours(13))[0], "ReservedStatus"));

            string[,] resources, reservations, usageSummary;
            string resultXml;
            api.FindResources("Switch", null, tomorrow, tomorrow.AddDays(1), null, false, null, false, false, null, null, 0,
                out resources, out reservations, out usageSummary, out resultXml);
            // Only its ports are reserved, so Sw1 itself shows Not In Reservation for tomorrow.
            Assert.Equal(new[] { "Not In Reservation" }, Column(resources, "ReservedStatus"));
            Assert.Equal(new[] { "1", "Sw1", "1", "1", "0" }, Row(usageSummary, 1));
        }

        [Fact]
        public void SetAndGetReservationsLiveStatus()
        {
            var api = Lab();
            var id = Reserve(api, "Mine", 60);
            api.SetReservationLiveStatus(id, "Error", "a port is down");

            string[,] statuses;
            api.GetReservationsLiveStatus(new[] { id.ToString() }, out statuses);
            Assert.Equal(new[] { id.ToString(), "Error", "a port is down" }, Row(statuses, 1));
        }

        [Fact]
        public void WriteMessageToReservationOutput()
        {
            var api = Lab();
            api.WriteMessageToReservationOutput(Reserve(api, "Mine", 60), "hello");
            // A random Guid matches no reservation, so the message is refused.
            Assert.Equal(EntityNotFound, Refusal(() => api.WriteMessageToReservationOutput(Guid.NewGuid(), "hello")));
        }

        [Fact]
        public void GetReservationInputsAndUpdateReservationGlobalInputs()
        {
            var api = Lab();
            // The global inputs are name and value pairs. The requirement row has four cells
            // ending in the type Quantity, and the additional input row has three cells.
            var id = Immediate(api, "Inputs", "admin", 60, new[,] { { "Speed", "10G" }, { "Vlan", "7" } },
                new[,] { { "Sw1", "Ports", "2", "Quantity" } }, new[,] { { "Srv1", "OS", "Linux" } });
            string resultXml;
            // Only Vlan changes, and Speed keeps 10G.
            api.UpdateReservationGlobalInputs(id, new[,] { { "Vlan", "8" } }, out resultXml);

            var inputs = Inputs(api, id);
            Assert.Equal(new[] { "Speed", "10G", "Vlan", "8" }, Row(inputs[0], 1).Take(2).Concat(Row(inputs[0], 2).Take(2)));
            // Requirement rows come back with a fifth, empty cell, and additional input rows are
            // padded to five cells as well.
            Assert.Equal(new[] { "Sw1", "Ports", "2", "Quantity", "" }, Row(inputs[1], 1));
            Assert.Equal(new[] { "Srv1", "OS", "Linux", "", "" }, Row(inputs[2], 1));
            // Updating an input that the reservation does not have is refused.
            Assert.Equal(EntityNotFound, Refusal(() => api.UpdateReservationGlobalInputs(id, new[,] { { "Colour", "red" } }, out resultXml)));
        }

        [Fact]
        public void InputMatricesNullEmptyAndUnknownRequirementType()
        {
            var api = Lab();
            foreach (var id in new[] { Immediate(api, "Nulls", "admin", 60), Immediate(api, "Empties", "admin", 60, new string[0, 2], new string[0, 4], new string[0, 3]) })
            {
                // Null matrices and zero-row matrices both lead to header-only input tables.
                Assert.Equal(new[] { 1, 1, 1 }, Inputs(api, id).Select(table => table.GetLength(0)));
            }
            // An unknown requirement type raises a plain ArgumentException instead of a refusal
            // with an error code.
            Assert.Throws<ArgumentException>(() => Immediate(api, "Bad", "admin", 60, null, new[,] { { "Sw1", "Ports", "2", "Colour" } }));
        }

        [Fact]
        public void CreateReservationEnforcesTheOwnersLimitations()
        {
            var api = Lab();
            api.AddNewUser("bob", "pw", "bob@lab", true, false);
            // As the checks below show, 61 minutes is over bob's limit while 60 is accepted, and
            // bob may run only one reservation at a time.
            api.UpdateUsersLimitations(new[,] { { "bob", "1", "60" } });
            Assert.Equal(InvalidEndTime, Refusal(() => Immediate(api, "Long", "bob", 61)));
            var hour = Immediate(api, "Hour", "bob", 60);
            // Extending by even one minute would pass the 60-minute limit.
            Assert.Equal(InvalidEndTime, Refusal(() => api.ExtendReservation(hour, 1)));
            // Shortening the reservation is allowed.
            api.ExtendReservation(hour, -10);
            // Hour is still running, so bob cannot start a second reservation.
            Assert.Equal(InsufficientPermissions, Refusal(() => Immediate(api, "Second", "bob", 30)));
            var tomorrow = DateTime.Now.AddDays(1);
            // A reservation tomorrow does not overlap Hour and is accepted.
            Schedule(api, "Tomorrow", "bob", tomorrow, tomorrow.AddHours(1));
        }

        /// <summary>
        /// Folder Lab with switch Sw1 (ports P1, P2) and server Srv1; folder Other with Spare.
        /// </summary>
        private TestShellAPICore Lab()
        {
            // Unlike the inventory tests' Lab, there is no Nic port, and Spare sits in a second
            // folder named Other.
            var api = LogOn();
            api.CreateFolder("Lab");
            api.CreateFolder("Other");
            api.CreateResources(new[,]
            {
                { "Switch", "L1", "Sw1", "10.0.0.1", "Lab", "", "" },
                { "Port", "L1 Port", "P1", "1", "", "Lab/Sw1", "" },
                { "Port", "L1 Port", "P2", "2", "", "Lab/Sw1", "" },
                { "Server", "Rack", "Srv1", "10.0.0.2", "Lab", "", "" },
                { "Server", "Rack", "Spare", "10.0.0.3", "Other", "", "" }
            });
            return api;
        }

        /// <summary>
        /// The admin's immediate reservation of the resources, not shared.
        /// </summary>
        private static Guid Reserve(TestShellAPICore api, string name, int minutes, params string[] resources)
        {
            var id = Immediate(api, name, "admin", minutes);
            // Resources are added only when some are named, so Reserve with no resources leaves
            // the reservation empty.
            if (resources.Length > 0)
            {
                Add(api, id, Shareability.NotShared, resources);
            }
            return id;
        }

        /// <summary>
        /// The three input matrices default to null, which the tests treat the same as empty.
        /// </summary>
        private static Guid Immediate(TestShellAPICore api, string name, string owner, int minutes,
            string[,] global = null, string[,] requirements = null, string[,] additional = null)
        {
            Guid id;
            string resultXml;
            api.CreateImmediateReservation(name, owner, minutes, false, false, 0, null, global, requirements, additional, out id, out resultXml);
            return id;
        }

        private static Guid Schedule(TestShellAPICore api, string name, string owner, DateTime start, DateTime end)
        {
            Guid id;
            string resultXml;
            api.CreateReservation(name, owner, start, end, false, false, 0, null, null, null, null, out id, out resultXml);
            return id;
        }

        /// <summary>
        /// The resources and reservations tables of GetResourceAvailabilityInTimeRange.
        /// </summary>
        private static string[][,] Availability(TestShellAPICore api, string resource, DateTime from, DateTime until)
        {
            string[,] resources, reservations, usageSummary;
            string resultXml;
            api.GetResourceAvailabilityInTimeRange(new[] { resource }, from, until, false, out resources, out reservations, out usageSummary, out resultXml);
            return new[] { resources, reservations };
        }

        /// <summary>
        /// Returns the global, requirements and additional inputs in that order.
        /// </summary>
        private static string[][,] Inputs(TestShellAPICore api, Guid id)
        {
            string[,] global, requirements, additional;
            string resultXml;
            api.GetReservationInputs(id, out global, out requirements, out additional, out resultXml);
            return new[] { global, requirements, additional };
        }

        private static string[,] Add(TestShellAPICore api, Guid id, Shareability shareability, params string[] resources)
        {
            string[,] conflicts;
            string resultXml;
            api.AddResourcesToReservation(id, resources, shareability, out conflicts, out resultXml);
            return conflicts;
        }

        /// <summary>
        /// Holds the named outputs of GetReservationDetails. Others keeps the fifteen remaining
        /// matrices, which the tests only check to be header-only.
        /// </summary>
        private sealed class ReservationDetails
        {
            public string Name, Description, Start, End, Status, Domain;
            public string[,] Resources, Conflicts, PermittedUsers, LiveStatus;
            public string[][,] Others;
        }

        private static ReservationDetails Details(TestShellAPICore api, Guid id)
        {
            // The array must exist before the call because its elements are passed as out
            // arguments. The provisioning output is discarded.
            var d = new ReservationDetails { Others = new string[15][,] };
            var o = d.Others;
            string provisioning, resultXml;
            api.GetReservationDetails(id, out d.Name, out d.Description, out d.Start, out d.End, out d.Status, out provisioning, out d.Resources,
                out d.Conflicts, out o[0], out o[1], out o[2], out o[3], out o[4], out o[5], out o[6], out o[7], out o[8], out d.PermittedUsers,
                out d.Domain, out o[9], out o[10], out o[11], out d.LiveStatus, out o[12], out o[13], out o[14], out resultXml);
            return d;
        }

        private static string[,] ResourceDetails(TestShellAPICore api, string path)
        {
            string[,] resource, attributes;
            string resultXml;
            api.GetResourceDetails(path, false, out resource, out attributes, out resultXml);
            return resource;
        }

        /// <summary>
        /// Returns the locked resources matrix and discards the reservations matrix. A null user,
        /// machine or folder leaves that filter off.
        /// </summary>
        private static string[,] Locked(TestShellAPICore api, string user, string machine, string folder)
        {
            string[,] reservations, resources;
            string resultXml;
            api.GetLockedResources(user, machine, folder, out reservations, out resources, out resultXml);
            return resources;
        }
    }
}
