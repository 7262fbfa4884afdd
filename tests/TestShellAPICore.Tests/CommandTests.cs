/*
 * Drives the resource-management client through a logged-on session and checks what driver,
 * resource, service, topology and environment commands answer. Lab builds the shared fixture: two
 * uploaded drivers, a router cabled to two power units, and a running reservation whose id is kept
 * in m_Reservation. Sandbox extends Lab with a topology, a service and an app. Every test begins
 * one of the two, because the Command, Connected, PowerOn and Stopping helpers read m_Reservation.
 * Each asynchronous command is checked by pairing a Begin or Enqueue delegate with its End call in
 * Run, which returns the End call's output.
 */
using System;
using System.IO;
using System.Linq;
using static ValraLor.Contracts.ResourceManagement.TestShellAPIErrorCode;
using Xunit;

namespace TestShellAPICore.Tests
{
    public class CommandTests : StandIn
    {
        /// <summary>
        /// Separates the outputs of a run over several resources, as in "Lab/R1/P1: ..." + Gap +
        /// "Lab/R1/P2: ...".
        /// </summary>
        private static readonly string Gap = Environment.NewLine + Environment.NewLine;
        /// <summary>
        /// Both ports of R1, for a power-on passed in a test whose other steps work on the router
        /// rather than on single ports.
        /// </summary>
        private static readonly string[] R1Ports = { "Lab/R1/P1", "Lab/R1/P2" };

        /// <summary>
        /// Matches the out parameters of every Begin, Enqueue and Execute call, so a lambda can
        /// bind the other arguments and Run can call any of them the same way.
        /// </summary>
        private delegate void BeginCall(out Guid executionId, out string resultXml);

        /// <summary>
        /// Matches every End call, which takes the id that its Begin gave out.
        /// </summary>
        private delegate void EndCall(Guid executionId, out string output, out string resultXml);

        /// <summary>
        /// Set by CreateImmediateReservation in Lab. xUnit builds a new instance for each test, so
        /// each test gets its own reservation.
        /// </summary>
        private Guid m_Reservation;

        [Fact]
        public void UpdateDriverGivesTheCommandsOfItsLinesThatGetResourceCommandsLists()
        {
            // The router's commands are listed in column 1 of the commands table and its
            // parameters in the second table. Parameter column 0 gives the row of the owning
            // command, so "1:vlan" means vlan belongs to Configure.
            var api = Lab();
            var commands = Commands(api, "Lab/R1");
            Assert.Equal(new[] { "Configure", "Reboot" }, Column(commands[0], 1));
            // Column 2 of a command row holds its description, here the driver's name.
            Assert.Equal("Command of driver 'Router'", commands[0][1, 2]);
            Assert.Equal(new[] { "1:vlan", "1:mode" }, Column(commands[1], 0).Zip(Column(commands[1], 1), (index, name) => index + ":" + name));

            // Uploading under the same name replaces the driver text. The port P1 of R1 is then
            // expected to list the new single command.
            Upload(api, "Router", "Reboot");
            Assert.Equal(new[] { "Reboot" }, Column(Commands(api, "Lab/R1/P1")[0], 1));
        }

        [Fact]
        public void UpdateResourceDriverGivesAndTakesTheDriver()
        {
            var api = Lab();
            // Pdu1 had driver Pdu; giving it Router makes it list the router's commands.
            api.UpdateResourceDriver("Lab/Pdu1", "Router");
            Assert.Equal(new[] { "Configure", "Reboot" }, Column(Commands(api, "Lab/Pdu1")[0], 1));
            // An empty driver name detaches the driver, so listing commands fails.
            api.UpdateResourceDriver("Lab/Pdu1", "");
            Assert.Equal(ResourceNotAssociatedWithDriver, Thrown(() => Commands(api, "Lab/Pdu1")).ErrorCode);
            Assert.Equal(DriverNotFound, Thrown(() => api.UpdateResourceDriver("Lab/Pdu1", "Nothing")).ErrorCode);
        }

        [Fact]
        public void UpdateScriptKeepsTheScriptApartFromTheDrivers()
        {
            var api = Lab();
            // The file is passed through UpdateScript, so no driver named Setup exists when the
            // next line looks for one.
            Upload(api, "Setup", "Prepare size", true);
            Assert.Equal(DriverNotFound, Thrown(() => api.UpdateResourceDriver("Lab/R1", "Setup")).ErrorCode);
        }

        [Fact]
        public void GetResourceConnectedCommandsListsTheCommandsOfCabledResourcesWithTheirTag()
        {
            var api = Lab();
            string[,] commands, parameters;
            string resultXml;
            api.GetResourceConnectedCommands("Lab/R1", out commands, out parameters, out resultXml);
            // Each connected command's name in column 1 is paired with its tag in column 2. Both
            // PDUs run driver Pdu, and two rows are expected, not four.
            Assert.Equal(new[] { "Status:PDU", "Cycle:PDU" }, Column(commands, 1).Zip(Column(commands, 2), (name, tag) => name + ":" + tag));
            // The indexes 1 and 2 point at the rows of Status and Cycle, and each takes one
            // outlet.
            Assert.Equal(new[] { "1:outlet", "2:outlet" }, Column(parameters, 0).Zip(Column(parameters, 1), (index, name) => index + ":" + name));
        }

        [Fact]
        public void BeginExecuteCommandRunsAtEndExecuteCommandWithItsValues()
        {
            var api = Lab();
            // The values are bound to the driver's parameters by position: "10" to vlan and
            // "trunk" to mode.
            Assert.Equal("Configure on Lab/R1: vlan=10, mode=trunk", Run(Command(api, "Configure", new[] { "10", "trunk" }), api.EndExecuteCommand));
            // Pdu1 is outside the reservation, which holds only R1, so beginning a command there
            // is refused before any End.
            Assert.Equal(ReservationRequired, Thrown(() => Command(api, "Status", new[] { "1" }, "Lab/Pdu1")(out _, out _)).ErrorCode);
        }

        [Fact]
        public void BeginExecuteCommandTakesANullParameterListAsNone()
        {
            var api = Lab();
            // With no parameters the output has no ": name=value" part.
            Assert.Equal("Reboot on Lab/R1", Run(Command(api, "Reboot", null), api.EndExecuteCommand));
        }

        [Fact]
        public void EnqueueResourceCommandWaitsForItsEnd()
        {
            var api = Lab();
            Guid id;
            string resultXml, output;
            // Only one value is given, so mode is empty in the output. Until its End is called,
            // the command counts as stopping.
            api.EnqueueResourceCommand(m_Reservation, "Lab/R1", "Configure", false, new[] { "5" }, out id, out resultXml);
            Assert.Equal(new[] { "Configure" }, Stopping(api, null));
            api.EndExecuteCommand(id, out output, out resultXml);
            Assert.Equal("Configure on Lab/R1: vlan=5, mode=", output);
            // Ending the command removes it from the stopping list.
            Assert.Empty(Stopping(api, null));
        }

        [Fact]
        public void GetStoppingCommandsInReservationNamesTheWaitingCommandsOfTheType()
        {
            var api = Lab();
            Command(api, "Configure", new[] { "1", "2" })(out _, out _);
            Guid id;
            Command(api, "Reboot", null)(out id, out _);
            // A power-on counts under type "Resource", beside the Configure command.
            api.BeginPowerOnResource(m_Reservation, "Lab/R1", R1Ports, out _, out _);
            // Cancelling Reboot removes it from the stopping list, so only Configure and PowerOn
            // remain.
            api.CancelCommand(id);
            Assert.Equal(new[] { "Configure", "PowerOn" }, Stopping(api, "Resource"));
            Assert.Empty(Stopping(api, "Service"));
        }

        [Fact]
        public void CancelCommandMakesTheEndAnswerTheCancellation()
        {
            var api = Lab();
            Guid id;
            string resultXml, output;
            Command(api, "Configure", new[] { "1", "2" })(out id, out resultXml);
            api.CancelCommand(id);
            api.EndExecuteCommand(id, out output, out resultXml);
            Assert.Equal("Command 'Configure' on 'Lab/R1' was cancelled", output);
            // Once ended, the id is no longer known, so a second cancel finds no command.
            Assert.Equal(EntityNotFound, Thrown(() => api.CancelCommand(id)).ErrorCode);
        }

        [Fact]
        public void BeginResetDriverCancelsTheWaitingCommandsOfTheResource()
        {
            var api = Lab();
            Guid waiting;
            Command(api, "Reboot", null)(out waiting, out _);
            // The reset runs through its own Begin and End. Its count of 1 is the Reboot left
            // waiting just above.
            var reset = Run((out Guid id, out string xml) => api.BeginResetDriver(m_Reservation, "Lab/R1", out id, out xml), api.EndExecuteCommand);
            Assert.Equal("Driver 'Router' of Lab/R1 reset, 1 waiting commands cancelled", reset);
            // A begin that only hands over the id kept earlier, so that Run ends the cancelled
            // Reboot.
            Assert.Equal("Command 'Reboot' on 'Lab/R1' was cancelled by a reset of driver 'Router'", Run((out Guid id, out string xml) =>
            {
                id = waiting;
                xml = null;
            }, api.EndExecuteCommand));
        }

        [Fact]
        public void BeginExecuteResourceConnectedCommandRunsOnEachConnectedResourceAsAList()
        {
            var api = Lab();
            // Without ports the command runs on every resource cabled to R1 whose driver has the
            // PDU tag, and Connected always passes the value "3" as outlet. The outputs are joined
            // in the order P1, P2.
            Assert.Equal("Status on Lab/Pdu1/O1: outlet=3" + Gap + "Status on Lab/Pdu2/O1: outlet=3", Run(Connected(api, "Status", "PDU"), api.EndExecuteResourceConnectedCommand));
            // Naming a connected port limits the run to that one resource.
            Assert.Equal("Cycle on Lab/Pdu2/O1: outlet=3", Run(Connected(api, "Cycle", "PDU", "Lab/Pdu2/O1"), api.EndExecuteResourceConnectedCommand));
            // No cable of R1 leads to a resource tagged Virtualization.
            Assert.Equal(ConnectionNotFound, Thrown(() => Connected(api, "Cycle", "Virtualization")(out _, out _)).ErrorCode);
        }

        [Fact]
        public void AFailedRunIsADriverErrorWithTheFormattedMessage()
        {
            var api = Lab();
            // Thrown wraps the Begin and the End together, so the test does not fix which of the
            // two raises the error.
            var error = Thrown(() => Run(Command(api, "Explode", null), api.EndExecuteCommand));
            Assert.Equal(DriverError, error.ErrorCode);
            // The message puts the failure code in quotes, then the driver's text on the next
            // line.
            Assert.Equal("Command execution failed with 'CommandNotFound' error." + Environment.NewLine + "Driver 'Router' has no command 'Explode'", error.Message);
        }

        [Fact]
        public void FailedRunsOfAListAreOneDriverErrorThatListsThem()
        {
            var api = Lab();
            var error = Thrown(() => Run(Connected(api, "Explode", "PDU"), api.EndExecuteResourceConnectedCommand));
            Assert.Equal(DriverError, error.ErrorCode);
            var failure = Environment.NewLine + "CommandNotFound: Driver 'Pdu' has no command 'Explode'";
            // The failure appears twice, once for each PDU that the run reached, each line led by
            // its code and a colon.
            Assert.Equal("Command execution failed with the following errors:" + failure + failure, error.Message);
        }

        [Fact]
        public void EnqueueCommandOnAResourceTakesItsInputsByName()
        {
            var api = Lab();
            // The inputs are given by name and out of order, yet the output keeps the driver's
            // order: vlan, then mode. The resource is named "R1" together with the target type
            // "Resource", not by its full path.
            var inputs = new[,] { { "mode", "access" }, { "vlan", "20" } };
            Assert.Equal("Configure on Lab/R1: vlan=20, mode=access", Run((out Guid id, out string xml) =>
                api.EnqueueCommand(m_Reservation, "R1", "Resource", "Configure", inputs, false, out id, out xml), api.EndExecuteCommandNew));
        }

        [Fact]
        public void BeginExecuteCommandNewRunsAtEndExecuteCommandNew()
        {
            var api = Lab();
            Assert.Equal("Configure on Lab/R1: vlan=7, mode=", Run((out Guid id, out string xml) =>
                api.BeginExecuteCommandNew(m_Reservation, "Lab/R1", "Resource", "Configure", new[,] { { "vlan", "7" } }, true, out id, out xml), api.EndExecuteCommandNew));
        }

        [Fact]
        public void CommandInputsNeedTwoColumns()
        {
            var api = Lab();
            // A one-column matrix has no value column, so it is refused before any run starts.
            var error = Thrown(() => api.BeginExecuteCommandNew(m_Reservation, "Lab/R1", "Resource", "Configure", new[,] { { "vlan" } }, true, out _, out _));
            Assert.Equal("The command inputs matrix must have 2 columns (Input Name, Input Value)", error.Message);
        }

        [Fact]
        public void TargetTypedCommandsRunOnAServiceWithItsModelsDriverAndRefuseAnApp()
        {
            var api = Sandbox();
            // W1 runs the Router driver of its model Web. Only mode is given, so vlan is empty.
            Assert.Equal("Configure on W1: vlan=, mode=access", Run((out Guid id, out string xml) =>
                api.BeginExecuteCommandNew(m_Reservation, "W1", "Service", "Configure", new[,] { { "mode", "access" } }, false, out id, out xml), api.EndExecuteCommandNew));
            // The app "web" has no driver, so a command on it is refused.
            Assert.Equal(ResourceNotAssociatedWithDriver, Thrown(() => api.EnqueueCommand(m_Reservation, "web", "App", "Deploy", null, false, out _, out _)).ErrorCode);
        }

        [Fact]
        public void GetServiceCommandsListsTheCommandsOfTheModelsDriver()
        {
            var api = Sandbox();
            string[,] commands, parameters;
            string xml;
            api.GetServiceCommands("Web", out commands, out parameters, out xml);
            Assert.Equal(new[] { "Configure", "Reboot" }, Column(commands, 1));
            // No model named Db has a driver set, so listing its commands fails.
            Assert.Equal(EntityNotFound, Thrown(() => api.GetServiceCommands("Db", out commands, out parameters, out xml)).ErrorCode);
        }

        [Fact]
        public void ServiceCommandsRunOnTheServiceAtTheirEnd()
        {
            var api = Sandbox();
            Assert.Equal("Configure on W1: vlan=4, mode=", Run((out Guid id, out string xml) =>
                api.BeginExecuteServiceCommand(m_Reservation, "W1", "Configure", false, new[] { "4" }, out id, out xml), api.EndExecuteServiceCommand));
            Assert.Equal("Reboot on W1", Run((out Guid id, out string xml) =>
                api.EnqueueServiceComand(m_Reservation, "W1", "Reboot", false, null, out id, out xml), api.EndExecuteServiceCommand));
        }

        [Fact]
        public void GetTopologyCommandsListsTheCommandsOfTheReservedTopologiesDrivers()
        {
            var api = Sandbox();
            string[,] commands, parameters;
            string xml;
            api.GetTopologyCommands(m_Reservation, out commands, out parameters, out xml);
            // These are the commands of driver Setup, which Sandbox set on topology Lab/Net.
            Assert.Equal(new[] { "Deploy", "Teardown" }, Column(commands, 1));
            Assert.Equal("Command of driver 'Setup'", commands[1, 2]);
            // The first parameter row belongs to command row 1, Deploy, and names its size input.
            Assert.Equal(new[] { "1", "size" }, new[] { parameters[1, 0], parameters[1, 1] });
            // Once the topology's driver is cleared, the reservation has no topology driver left
            // to list from.
            api.UpdateTopologyDriver("Lab/Net", "");
            Assert.Equal(DriverNotFound, Thrown(() => api.GetTopologyCommands(m_Reservation, out commands, out parameters, out xml)).ErrorCode);
        }

        [Fact]
        public void BeginExecuteTopologyCommandRunsOnTheReservedTopologyAtItsEnd()
        {
            var api = Sandbox();
            // The command runs on the reservation's topology, Lab/Net, with "3" bound to size.
            Assert.Equal("Deploy on Lab/Net: size=3", Run((out Guid id, out string xml) =>
                api.BeginExecuteTopologyCommand(m_Reservation, "Deploy", false, new[] { "3" }, out id, out xml), api.EndExecuteTopologyCommand));
        }

        [Fact]
        public void EnqueueTopologyCommandWaitsUntilCancelTopologyCommand()
        {
            var api = Sandbox();
            Guid id;
            string xml, output;
            api.EnqueueTopologyCommand(m_Reservation, "Teardown", false, null, out id, out xml);
            // Until it is cancelled and ended, the Teardown is stopping under type "Topology".
            Assert.Equal(new[] { "Teardown" }, Stopping(api, "Topology"));
            api.CancelTopologyCommand(id);
            api.EndExecuteTopologyCommand(id, out output, out xml);
            Assert.Equal("Command 'Teardown' on 'Lab/Net' was cancelled", output);
        }

        [Fact]
        public void GetEnvironmentCommandsListsTheReservationsOwnCommands()
        {
            var api = Sandbox();
            string[,] commands, parameters;
            string xml;
            api.GetEnvironmentCommands(m_Reservation, out commands, out parameters, out xml);
            // Here the command names are read from column 2, not column 1 as in the resource
            // command tables.
            Assert.Equal(new[] { "Deploy", "Teardown" }, Column(commands, 2));
            Assert.Equal(new[] { "size", "size" }, new[] { parameters[1, 1], parameters[1, 2] });
        }

        [Fact]
        public void EnvironmentCommandsRunOnTheReservationWithTheirInputs()
        {
            var api = Sandbox();
            // "Run" is the reservation name given in Lab, and size is bound by name.
            Assert.Equal("Deploy on Run: size=5", Run((out Guid id, out string xml) =>
                api.BeginExecuteEnvironmentCommand(m_Reservation, "Deploy", new[,] { { "size", "5" } }, false, out id, out xml), api.EndExecuteEnvironmentCommand));
            Assert.Equal("Teardown on Run", Run((out Guid id, out string xml) =>
                api.EnqueueEnvironmentCommand(m_Reservation, "Teardown", null, false, out id, out xml), api.EndExecuteEnvironmentCommand));
        }

        [Fact]
        public void BeginPowerOnResourcePowersItsPortsOn()
        {
            var api = Lab();
            // Both ports start off, and with no ports named the power-on covers every port of R1.
            Assert.Equal("Lab/R1/P1: power off -> on" + Gap + "Lab/R1/P2: power off -> on", PowerOn(api));
            // A literal null as the only argument to a params parameter arrives as a null array,
            // and it is expected to cover every port, like an empty list.
            Assert.Equal("Lab/R1/P1: power stays on" + Gap + "Lab/R1/P2: power stays on", PowerOn(api, null));
            Assert.Equal("Lab/R1/P1: power stays on", PowerOn(api, "Lab/R1/P1"));
            // Lab/Pdu1/O1 is a port of Pdu1, not of R1, so it is refused.
            Assert.Equal(InvalidArgument, Thrown(() => PowerOn(api, "Lab/Pdu1/O1")).ErrorCode);
        }

        [Fact]
        public void BeginPowerOffResourcePowersItsPortsOff()
        {
            var api = Lab();
            // P1 must be on first, so that the power-off reports a change from on to off.
            PowerOn(api, "Lab/R1/P1");
            Assert.Equal("Lab/R1/P1: power on -> off", Run((out Guid id, out string xml) =>
                api.BeginPowerOffResource(m_Reservation, "Lab/R1", new[] { "Lab/R1/P1" }, out id, out xml), api.EndPowerOffResource));
        }

        [Fact]
        public void BeginPowerCycleResourceLeavesItsPortsOnAfterTheDelay()
        {
            var api = Lab();
            // The cycle is reported as off, then off, then on after the delay. P2 ends on, as the
            // next check shows.
            Assert.Equal("Lab/R1/P2: power off -> off -> on after 2.5 s", Run((out Guid id, out string xml) =>
                api.BeginPowerCycleResource(m_Reservation, "Lab/R1", new[] { "Lab/R1/P2" }, 2.5, out id, out xml), api.EndPowerCycleResource));
            Assert.Equal("Lab/R1/P2: power stays on", PowerOn(api, "Lab/R1/P2"));
        }

        [Fact]
        public void BeginLogoutTNSessionResourceLogsTheConsoleOut()
        {
            var api = Lab();
            // The console starts open with no baud rate set. The given rate is then stored.
            Assert.Equal("Lab/R1/C1: session open -> logged out, baud rate unset -> 9600", Run((out Guid id, out string xml) =>
                api.BeginLogoutTNSessionResource(m_Reservation, "Lab/R1", new[] { "Lab/R1/C1" }, 9600, out id, out xml), api.EndLogoutTNSessionResource));
        }

        [Fact]
        public void BeginClearAndResetConsoleResourceResetsTheConsole()
        {
            var api = Lab();
            Assert.Equal("Lab/R1/C1: session open -> reset, baud rate unset -> 115200", Run((out Guid id, out string xml) =>
                api.BeginClearAndResetConsoleResource(m_Reservation, "Lab/R1", new[] { "Lab/R1/C1" }, 115200, out id, out xml), api.EndClearAndResetConsoleResource));
        }

        [Fact]
        public void BeginSetConsoleForXModemResourceSetsTheConsoleForXModem()
        {
            var api = Lab();
            Assert.Equal("Lab/R1/C1: session open -> XModem, baud rate unset -> 38400", Run((out Guid id, out string xml) =>
                api.BeginSetConsoleForXModemResource(m_Reservation, "Lab/R1", new[] { "Lab/R1/C1" }, 38400, out id, out xml), api.EndSetConsoleForXModemResource));
        }

        [Fact]
        public void BeginSetBaudRateResourceChangesOnlyTheRate()
        {
            var api = Lab();
            // The same delegate runs twice, so the second run sees the rate left by the first.
            BeginCall setRate = (out Guid id, out string xml) => api.BeginSetBaudRateResource(m_Reservation, "Lab/R1", new[] { "Lab/R1/C1" }, 19200, out id, out xml);
            Assert.Equal("Lab/R1/C1: session stays open, baud rate unset -> 19200", Run(setRate, api.EndSetBaudRateResource));
            // Neither the session nor the rate changes when the same rate is set again.
            Assert.Equal("Lab/R1/C1: session stays open, baud rate stays 19200", Run(setRate, api.EndSetBaudRateResource));
        }

        [Fact]
        public void SyncResourceToDeviceKeepsTheSettingsForTheDevice()
        {
            var api = Lab();
            api.SetAttributeValue("Lab/R1", "Vendor", "Acme");
            // Syncing to the device saves the resource's attributes, here Vendor=Acme, and gives
            // no message.
            Assert.Null(Sync(api, "Lab/R1", true));
            api.SetAttributeValue("Lab/R1", "Vendor", "Other");
            // Syncing from the device puts back the saved value, overwriting Other.
            Sync(api, "Lab/R1", false);
            Assert.Equal("Acme", Attribute(api, "Lab/R1", "Vendor"));
        }

        [Fact]
        public void SyncResourceFromDeviceSaysWhenTheDeviceHoldsNoSettings()
        {
            var api = Lab();
            // R1 has never been synced to the device, so nothing is there to load.
            Assert.Equal("The device holds no settings of Lab/R1", Sync(api, "Lab/R1", false));
            // R9 does not exist in Lab.
            Assert.Equal(EntityNotFound, Thrown(() => Sync(api, "Lab/R9", false)).ErrorCode);
        }

        [Fact]
        public void AutoLoadLoadsTheSubResourcesToo()
        {
            var api = Lab();
            api.SetAttributeValue("Lab/R1/P1", "Speed", "10G");
            // The port's attributes are saved by their own sync, before the value changes.
            Sync(api, "Lab/R1/P1", true);
            api.SetAttributeValue("Lab/R1/P1", "Speed", "1G");
            string resultXml;
            // AutoLoad is called on the router, yet it also restores the saved Speed of its port
            // P1.
            api.AutoLoad("Lab/R1", out resultXml);
            Assert.Equal("10G", Attribute(api, "Lab/R1/P1", "Speed"));
        }

        [Fact]
        public void CancelSynchronizationNamesTheSyncByTheSavedId()
        {
            var api = Lab();
            var syncId = Guid.NewGuid();
            // A cancel id that was never saved is unknown.
            Assert.Equal(EntityNotFound, Thrown(() => api.CancelSynchronization(syncId)).ErrorCode);
            api.SaveSynchronizationCancelId(syncId);
            Sync(api, "Lab/R1", true);
            // After the id is saved and a sync has run, the cancel must not throw. The test has no
            // other assertion.
            api.CancelSynchronization(syncId);
        }

        /// <summary>
        /// Drivers Router (Configure vlan mode; Reboot) and Pdu (Status outlet; Cycle outlet); router R1 with
        /// ports P1 and P2 cabled to outlets of PDUs Pdu1 and Pdu2, and console port C1; a running
        /// reservation of R1.
        /// </summary>
        private TestShellAPICore Lab()
        {
            // Every later step runs under this session.
            var api = LogOn();
            // Each line of a driver text is a command name followed by its parameters. This test
            // file has a blank line between commands and ends with a newline.
            Upload(api, "Router", "Configure vlan mode\n\nReboot\n");
            // The second text uses a tab and CRLF line endings, and it is expected to read the
            // same as spaces and newlines.
            Upload(api, "Pdu", "Status\toutlet\r\nCycle outlet");
            api.CreateFolder("Lab");
            // A row with a folder is placed in it, as Lab/R1. A row with a parent path in the
            // sixth column becomes a sub-resource, as Lab/R1/P1.
            api.CreateResources(new[,]
            {
                { "Router", "R", "R1", "10.0.0.1", "Lab", "", "" },
                { "Port", "Eth", "P1", "1", "", "Lab/R1", "" },
                { "Port", "Eth", "P2", "2", "", "Lab/R1", "" },
                { "Console", "Serial", "C1", "3", "", "Lab/R1", "" },
                { "PDU", "P8", "Pdu1", "10.0.0.2", "Lab", "", "" },
                { "Outlet", "O", "O1", "1", "", "Lab/Pdu1", "" },
                { "PDU", "P8", "Pdu2", "10.0.0.3", "Lab", "", "" },
                { "Outlet", "O", "O1", "1", "", "Lab/Pdu2", "" }
            });
            // The cables link P1 to Pdu1's outlet and P2 to Pdu2's outlet. Connected commands and
            // the per-port PDU outputs depend on them.
            api.UpdatePhysicalConnection("Lab/R1/P1", "Lab/Pdu1/O1", false);
            api.UpdatePhysicalConnection("Lab/R1/P2", "Lab/Pdu2/O1", false);
            api.UpdateResourceDriver("Lab/R1", "Router");
            api.UpdateResourceDriver("Lab/Pdu1", "Pdu");
            api.UpdateResourceDriver("Lab/Pdu2", "Pdu");
            string resultXml;
            string[,] conflicts;
            // The reservation id comes out into m_Reservation, which every helper reads.
            api.CreateImmediateReservation("Run", "admin", 60, false, false, 0, null, null, null, null, out m_Reservation, out resultXml);
            // Only R1 is reserved, so commands aimed at the PDUs directly are refused.
            api.AddResourcesToReservation(m_Reservation, new[] { "Lab/R1" }, Shareability.NotShared, out conflicts, out resultXml);
            return api;
        }

        /// <summary>
        /// Lab, and: R1's reservation saved as topology Lab/Net with driver Setup (Deploy size; Teardown)
        /// and reserved in it again; service model Web (driver Router) added as W1; app web.
        /// </summary>
        private TestShellAPICore Sandbox()
        {
            var api = Lab();
            Upload(api, "Setup", "Deploy size\nTeardown");
            string xml;
            // The topology is saved from the reservation and then added back to it, so the
            // reservation's topology is Lab/Net.
            api.SaveReservationAsTopology(m_Reservation.ToString(), "Lab", "Net", false, out xml);
            api.UpdateTopologyDriver("Lab/Net", "Setup");
            api.AddTopologyToReservation(m_Reservation, "Lab/Net", null, null, null, out _, out xml);
            // W1 takes its driver from its model Web, which is Router.
            api.SetServiceDriver("Web", "Router");
            api.AddServiceToReservation(m_Reservation, "Web", "W1", null);
            // The app is added without a driver. A test relies on that for the refusal of app
            // commands.
            api.AddAppToReservation(m_Reservation.ToString(), "web", 0, 0, out _, out xml);
            return api;
        }

        /// <summary>
        /// Writes the text to a file and uploads it as a driver, or as a script.
        /// </summary>
        private static void Upload(TestShellAPICore api, string name, string text, bool script = false)
        {
            // A fresh name for each call keeps concurrent uploads from writing the same file.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            File.WriteAllText(path, text);
            try
            {
                if (script)
                {
                    api.UpdateScript(name, path);
                }
                else
                {
                    // The file is deleted when the call returns, so the upload must have read it
                    // by then.
                    api.UpdateDriver(name, path);
                }
            }
            finally
            {
                // Runs even when the upload throws, so a refused upload leaves no file behind.
                File.Delete(path);
            }
        }

        private BeginCall Command(TestShellAPICore api, string command, string[] values, string resource = "Lab/R1")
        {
            // m_Reservation is read when the delegate runs, so the reservation must exist by then.
            return (out Guid id, out string xml) => api.BeginExecuteCommand(m_Reservation, resource, command, false, values, out id, out xml);
        }

        private BeginCall Connected(TestShellAPICore api, string command, string tag, params string[] ports)
        {
            // Every connected run passes the single value "3". An empty ports list means all
            // connected resources.
            return (out Guid id, out string xml) => api.BeginExecuteResourceConnectedCommand(m_Reservation, "Lab/R1", command, false, tag, new[] { "3" }, ports, out id, out xml);
        }

        private string PowerOn(TestShellAPICore api, params string[] ports)
        {
            // Passing the ports array through unchanged keeps a null argument distinct from an
            // empty list.
            return Run((out Guid id, out string xml) => api.BeginPowerOnResource(m_Reservation, "Lab/R1", ports, out id, out xml), api.EndPowerOnResource);
        }

        /// <summary>
        /// Begins a run, ends it and answers its output.
        /// </summary>
        private static string Run(BeginCall begin, EndCall end)
        {
            Guid id;
            string resultXml, output;
            // The Begin's result XML is dropped. Only the End's output is returned.
            begin(out id, out resultXml);
            end(id, out output, out resultXml);
            return output;
        }

        private string[] Stopping(TestShellAPICore api, string commandType)
        {
            string[] names;
            string resultXml;
            // A null type is expected to list waiting commands of every type.
            api.GetStoppingCommandsInReservation(m_Reservation, out names, out resultXml, commandType);
            return names;
        }

        private static string[][,] Commands(TestShellAPICore api, string resource)
        {
            string[,] commands, parameters;
            string resultXml;
            api.GetResourceCommands(resource, out commands, out parameters, out resultXml);
            // Index 0 holds the commands table and index 1 the parameters table.
            return new[] { commands, parameters };
        }

        /// <summary>
        /// Syncs to or from the device and answers the sync's message.
        /// </summary>
        private static string Sync(TestShellAPICore api, string resource, bool toDevice)
        {
            string message, resultXml;
            if (toDevice)
            {
                api.SyncResourceToDevice(resource, out message, out resultXml);
            }
            else
            {
                api.SyncResourceFromDevice(resource, out message, out resultXml);
            }
            return message;
        }

        private static TestShellAPIException Thrown(Action call)
        {
            // xUnit's Throws needs exactly this exception type, and it fails the test when the
            // call throws nothing or throws another type.
            return Assert.Throws<TestShellAPIException>(call);
        }

        private static string[] Column(string[,] table, int column)
        {
            // Row 0 is skipped as the header. A table of three rows yields rows 1 and 2. A table
            // with no rows gives a count of -1, which Enumerable.Range rejects with an exception.
            return Enumerable.Range(1, table.GetLength(0) - 1).Select(row => table[row, column]).ToArray();
        }
    }
}
