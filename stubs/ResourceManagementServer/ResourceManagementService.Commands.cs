// A stand-in for the resource-management server (see README): commands operations, not served yet.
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
        public ApiCommandResult BeginExecuteCommand(Guid reservationId, string resourceFullName, string commandName, object[] parameterValues, bool? printOutput)
        {
            return NotServed("BeginExecuteCommand");
        }

        public ApiCommandResult EndExecuteCommand(Guid executionId)
        {
            return NotServed("EndExecuteCommand");
        }

        public ApiCommandResult CancelCommand(Guid executionId)
        {
            return NotServed("CancelCommand");
        }

        public ApiCommandResult EnqueueResourceCommand(Guid reservationId, string resourceFullName, string commandName, string[] parameterValues, bool? printOutput)
        {
            return NotServed("EnqueueResourceCommand");
        }

        public ApiCommandResult BeginResetDriver(Guid reservationId, string resourceFullName)
        {
            return NotServed("BeginResetDriver");
        }

        public ApiCommandResult UpdateResourceDriver(string resourceFullName, string driverName)
        {
            return NotServed("UpdateResourceDriver");
        }

        public ApiCommandResult BeginPowerOnResource(Guid reservationId, string resourceFullPath, string[] powerPortsFullPath)
        {
            return NotServed("BeginPowerOnResource");
        }

        public ApiCommandResult EndPowerOnResource(Guid executionId)
        {
            return NotServed("EndPowerOnResource");
        }

        public ApiCommandResult BeginExecuteResourceConnectedCommand(Guid reservationId, string resourceFullPath, string commandName, string commandTag, string[] parametersValues, string[] connectedPortsFullPath, bool? printOutput)
        {
            return NotServed("BeginExecuteResourceConnectedCommand");
        }

        public ApiCommandResult EndExecuteResourceConnectedCommand(Guid executionId)
        {
            return NotServed("EndExecuteResourceConnectedCommand");
        }

        public ApiCommandResult BeginPowerOffResource(Guid reservationId, string resourceFullPath, string[] powerPortsFullPath)
        {
            return NotServed("BeginPowerOffResource");
        }

        public ApiCommandResult EndPowerOffResource(Guid executionId)
        {
            return NotServed("EndPowerOffResource");
        }

        public ApiCommandResult BeginPowerCycleResource(Guid reservationId, string resourceFullPath, string[] powerPortsFullPath, double delay)
        {
            return NotServed("BeginPowerCycleResource");
        }

        public ApiCommandResult EndPowerCycleResource(Guid executionId)
        {
            return NotServed("EndPowerCycleResource");
        }

        public ApiCommandResult GetResourceCommands(string resourceFullPath)
        {
            return NotServed("GetResourceCommands");
        }

        public ApiCommandResult GetServiceCommands(string serviceName)
        {
            return NotServed("GetServiceCommands");
        }

        public ApiCommandResult BeginLogoutTNSession(Guid reservationId, string resourceFullName, string[] consolePortsFullName, double baudRate)
        {
            return NotServed("BeginLogoutTNSession");
        }

        public ApiCommandResult EndLogoutTNSession(Guid executionId)
        {
            return NotServed("EndLogoutTNSession");
        }

        public ApiCommandResult BeginClearAndResetConsole(Guid reservationId, string resourceFullName, string[] consolePortsFullName, double baudRate)
        {
            return NotServed("BeginClearAndResetConsole");
        }

        public ApiCommandResult EndClearAndResetConsole(Guid executionId)
        {
            return NotServed("EndClearAndResetConsole");
        }

        public ApiCommandResult BeginSetConsoleForXModem(Guid reservationId, string resourceFullName, string[] consolePortsFullName, double baudRate)
        {
            return NotServed("BeginSetConsoleForXModem");
        }

        public ApiCommandResult EndSetConsoleForXModem(Guid executionId)
        {
            return NotServed("EndSetConsoleForXModem");
        }

        public ApiCommandResult BeginSetBaudRate(Guid reservationId, string resourceFullName, string[] consolePortsFullName, double baudRate)
        {
            return NotServed("BeginSetBaudRate");
        }

        public ApiCommandResult EndSetBaudRate(Guid executionId)
        {
            return NotServed("EndSetBaudRate");
        }

        public ApiCommandResult SyncResourceFromDevice(string resourceFullPath)
        {
            return NotServed("SyncResourceFromDevice");
        }

        public ApiCommandResult SyncResourceToDevice(string resourceFullPath)
        {
            return NotServed("SyncResourceToDevice");
        }

        public ApiCommandResult AutoLoad(string resourceFullPath)
        {
            return NotServed("AutoLoad");
        }

        public ApiCommandResult CancelSync(Guid syncCommnadId)
        {
            return NotServed("CancelSync");
        }

        public ApiCommandResult GetTopologyCommands(Guid reservationId)
        {
            return NotServed("GetTopologyCommands");
        }

        public ApiCommandResult GetEnvironmentCommands(Guid reservationId)
        {
            return NotServed("GetEnvironmentCommands");
        }

        public ApiCommandResult BeginExecuteTopologyCommand(Guid reservationId, string commandName, string[] parameterValues, bool? printOutput)
        {
            return NotServed("BeginExecuteTopologyCommand");
        }

        public ApiCommandResult EndExecuteTopologyCommand(Guid executionId)
        {
            return NotServed("EndExecuteTopologyCommand");
        }

        public ApiCommandResult CancelTopologyCommand(Guid executionId)
        {
            return NotServed("CancelTopologyCommand");
        }

        public ApiCommandResult EnqueueTopologyCommand(Guid reservationId, string commandName, string[] parameterValues, bool? printOutput)
        {
            return NotServed("EnqueueTopologyCommand");
        }

        public ApiCommandResult BeginExecuteServiceCommand(Guid reservationId, string serviceAlias, string commandName, string[] parameterValues, bool? printOutput)
        {
            return NotServed("BeginExecuteServiceCommand");
        }

        public ApiCommandResult EndExecuteServiceCommand(Guid executionId)
        {
            return NotServed("EndExecuteServiceCommand");
        }

        public ApiCommandResult GetResourceConnectedCommands(string resourceFullPath)
        {
            return NotServed("GetResourceConnectedCommands");
        }

        public ApiCommandResult EnqueueServiceCommand(Guid reservationId, string serviceAlias, string commandName, string[] parameterValues, bool? printOutput)
        {
            return NotServed("EnqueueServiceCommand");
        }

        public ApiCommandResult EnqueueEnvironmentCommand(Guid reservationId, string commandName, InputNameValue[] commandInputs, bool printOutput)
        {
            return NotServed("EnqueueEnvironmentCommand");
        }

        public ApiCommandResult BeginExecuteEnvironmentCommand(Guid reservationId, string commandName, InputNameValue[] commandInputs, bool printOutput)
        {
            return NotServed("BeginExecuteEnvironmentCommand");
        }

        public ApiCommandResult EndExecuteEnvironmentCommand(Guid executionId)
        {
            return NotServed("EndExecuteEnvironmentCommand");
        }

        public ApiCommandResult GetStoppingCommandsInReservation(Guid reservationId, string commandType = null)
        {
            return NotServed("GetStoppingCommandsInReservation");
        }

        public ApiCommandResult EnqueueCommand(Guid reservationId, string targetName, string targetType, string commandName, InputNameValue[] commandInputs, bool printOutput)
        {
            return NotServed("EnqueueCommand");
        }

        public ApiCommandResult BeginExecuteCommandNew(Guid reservationId, string targetName, string targetType, string commandName, InputNameValue[] commandInputs, bool printOutput)
        {
            return NotServed("BeginExecuteCommandNew");
        }

        public ApiCommandResult EndExecuteCommandNew(Guid executionId)
        {
            return NotServed("EndExecuteCommandNew");
        }

        public ApiCommandResult UpdateDriver(string driverName, byte[] driverFile, string driverFileName)
        {
            return NotServed("UpdateDriver");
        }

        public ApiCommandResult UpdateScript(string scriptName, byte[] driver, string fileName)
        {
            return NotServed("UpdateScript");
        }
    }
}
