// A stand-in for the resource-management server (see README): drivers, commands, power, console and
// device sync. Drivers are text files of command lines (Model.Commands.cs). Every run is kept as one
// StandInExecution by KeepExecution and waits for its End, which EndExecution serves for every kind;
// RunCommand is the one place a command of a driver runs on a target. A service runs its model's
// driver; topology commands are those of the drivers of the reservation's reserved topologies, run on
// each; environment commands are the reservation's own: its first topology driver's, run on it; an
// app has no driver.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using BRAVEBEX.Contracts.ResourceManagement.Service;
using ValraLor.Contracts.ResourceManagement;
using ValraLor.ResourceManagement.Service.APIService;

namespace ResourceManagementServer
{
    public partial class ResourceManagementService
    {
        private const string ResourceTarget = "Resource";
        private const string ServiceTarget = "Service";
        private const string AppTarget = "App";
        private const string TopologyTarget = "Topology";
        private const string EnvironmentTarget = "Environment";

        /// <summary>
        /// The header that carries the id SaveSynchronizationCancelId gave a sync, as the library's
        /// infrastructure (OperationContextScopeInfo) sends it.
        /// </summary>
        private const string SyncIdHeaderName = "MessageId";
        private const string SyncIdHeaderNamespace = "http://schemas.valralor.com/ResourceManagement/Services";

        private readonly Dictionary<string, StandInDriver> m_Drivers = new Dictionary<string, StandInDriver>();
        private readonly Dictionary<string, StandInDriver> m_Scripts = new Dictionary<string, StandInDriver>();
        private readonly List<StandInExecution> m_Executions = new List<StandInExecution>();

        /// <summary>
        /// The ids the syncs came with, until CancelSync names them.
        /// </summary>
        private readonly HashSet<Guid> m_SyncIds = new HashSet<Guid>();

        /// <summary>
        /// Adds the driver, or replaces the one of that name.
        /// </summary>
        public ApiCommandResult UpdateDriver(string driverName, byte[] driverFile, string driverFileName)
        {
            m_Drivers[driverName] = StandInDriver.Read(driverName, driverFileName, driverFile);
            return Ok();
        }

        /// <summary>
        /// Scripts are kept apart from drivers: no resource runs them.
        /// </summary>
        public ApiCommandResult UpdateScript(string scriptName, byte[] driver, string fileName)
        {
            m_Scripts[scriptName] = StandInDriver.Read(scriptName, fileName, driver);
            return Ok();
        }

        /// <summary>
        /// An empty driver name takes the resource's driver away.
        /// </summary>
        public ApiCommandResult UpdateResourceDriver(string resourceFullName, string driverName)
        {
            return Serve(() =>
            {
                var resource = ResourcesAt(new[] { resourceFullName })[0];
                resource.Driver = string.IsNullOrEmpty(driverName) ? null : DriverNamed(driverName).Name;
                return Ok();
            });
        }

        public ApiCommandResult GetResourceCommands(string resourceFullPath)
        {
            return Serve(() =>
            {
                var resource = ResourcesAt(new[] { resourceFullPath })[0];
                return Ok(new ResourceCommandListInfo { Commands = CommandInfos(DriverOf(resource), null).ToArray() });
            });
        }

        /// <summary>
        /// The commands of the drivers of the resources cabled to the resource or its sub-resources,
        /// tagged with the family of the connected resource's root (e.g. a PDU's family for its outlets).
        /// </summary>
        public ApiCommandResult GetResourceConnectedCommands(string resourceFullPath)
        {
            return Serve(() =>
            {
                var ends = ConnectedEnds(ResourcesAt(new[] { resourceFullPath })[0]);
                var commands = ends.GroupBy(end => new { Driver = end.EffectiveDriver, Tag = TagOf(end) })
                    .SelectMany(group => CommandInfos(DriverNamed(group.Key.Driver), group.Key.Tag));
                return Ok(new ResourceCommandListInfo { Commands = commands.ToArray() });
            });
        }

        /// <summary>
        /// The names of the commands of the reservation that wait for their End (begun or enqueued,
        /// not cancelled), of the target type asked (Resource, Service, Topology or Environment) or of any.
        /// </summary>
        public ApiCommandResult GetStoppingCommandsInReservation(Guid reservationId, string commandType = null)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var waiting = m_Executions.Where(execution => execution.Reservation == reservation && execution.CancelMessage == null
                    && (string.IsNullOrEmpty(commandType) || execution.TargetType == commandType));
                return Ok(new CommandNamesListInfo { CommandNames = waiting.Select(execution => execution.Command).ToArray() });
            });
        }

        public ApiCommandResult BeginExecuteCommand(Guid reservationId, string resourceFullName, string commandName, object[] parameterValues, bool? printOutput)
        {
            var values = (parameterValues ?? new object[0]).Select(value => Convert.ToString(value, CultureInfo.InvariantCulture)).ToArray();
            return Serve(() => BeginResourceCommand(reservationId, resourceFullName, commandName, values, null, printOutput));
        }

        public ApiCommandResult EndExecuteCommand(Guid executionId)
        {
            return EndExecution(executionId);
        }

        public ApiCommandResult CancelCommand(Guid executionId)
        {
            return CancelExecution(executionId);
        }

        /// <summary>
        /// An enqueued command waits like a begun one: its End or a cancel names it by the id.
        /// </summary>
        public ApiCommandResult EnqueueResourceCommand(Guid reservationId, string resourceFullName, string commandName, string[] parameterValues, bool? printOutput)
        {
            return Serve(() => BeginResourceCommand(reservationId, resourceFullName, commandName, parameterValues ?? new string[0], null, printOutput));
        }

        public ApiCommandResult EnqueueCommand(Guid reservationId, string targetName, string targetType, string commandName, InputNameValue[] commandInputs, bool printOutput)
        {
            return BeginExecuteCommandNew(reservationId, targetName, targetType, commandName, commandInputs, printOutput);
        }

        /// <summary>
        /// Inputs are matched to the command's parameters by name. Each target type has its case: a
        /// service runs its model's driver; an app is refused, as the stand-in's apps have no driver
        /// (nothing gives one a driver).
        /// </summary>
        public ApiCommandResult BeginExecuteCommandNew(Guid reservationId, string targetName, string targetType, string commandName, InputNameValue[] commandInputs, bool printOutput)
        {
            return Serve(() =>
            {
                var inputs = commandInputs ?? new InputNameValue[0];
                switch (targetType)
                {
                    case ResourceTarget:
                        return BeginResourceCommand(reservationId, targetName, commandName, new string[0], inputs, printOutput);
                    case ServiceTarget:
                        return BeginServiceCommand(reservationId, targetName, commandName, new string[0], inputs, printOutput);
                    case AppTarget:
                        throw Refuse(TestShellAPIErrorCode.ResourceNotAssociatedWithDriver, "App '{0}' has no driver: the stand-in gives apps none",
                            AppNamed(ReservationWithId(reservationId), targetName).Name);
                    default:
                        throw Refuse(TestShellAPIErrorCode.InvalidArgument, "Target type '{0}' is none of Resource, Service and App", targetType);
                }
            });
        }

        public ApiCommandResult EndExecuteCommandNew(Guid executionId)
        {
            return EndExecution(executionId);
        }

        /// <summary>
        /// Cancels the commands of the resource that wait in the reservation, at once; the reset's own
        /// End tells how many.
        /// </summary>
        public ApiCommandResult BeginResetDriver(Guid reservationId, string resourceFullName)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var resource = HeldResource(reservation, resourceFullName);
                var driver = DriverOf(resource).Name;
                var waiting = m_Executions.Where(execution => execution.Reservation == reservation && execution.Target == resource.FullPath && execution.CancelMessage == null).ToList();
                waiting.ForEach(execution => execution.CancelMessage = string.Format("Command '{0}' on '{1}' was cancelled by a reset of driver '{2}'",
                    execution.Command, execution.Target, driver));
                return KeepExecution(reservation, ResourceTarget, resource.FullPath, "ResetDriver", false,
                    () => new[] { CompletedRun("Driver '{0}' of {1} reset, {2} waiting commands cancelled", driver, resource.FullPath, waiting.Count) });
            });
        }

        /// <summary>
        /// Runs the command on the resources cabled to the resource whose root's family is the tag
        /// (any without one), or on the connected ports named, with the drivers of those resources.
        /// </summary>
        public ApiCommandResult BeginExecuteResourceConnectedCommand(Guid reservationId, string resourceFullPath, string commandName, string commandTag, string[] parametersValues, string[] connectedPortsFullPath, bool? printOutput)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var resource = HeldResource(reservation, resourceFullPath);
                var ends = ConnectedEnds(resource).Where(end => string.IsNullOrEmpty(commandTag) || TagOf(end) == commandTag).ToList();
                if (connectedPortsFullPath != null && connectedPortsFullPath.Length > 0)
                {
                    var named = ResourcesAt(connectedPortsFullPath);
                    var stranger = named.FirstOrDefault(port => !ends.Contains(port));
                    ends = stranger == null ? named : throw Refuse(TestShellAPIErrorCode.ConnectionNotFound,
                        "'{0}' is not connected to '{1}' with a driver tagged '{2}'", stranger.FullPath, resource.FullPath, commandTag);
                }
                if (ends.Count == 0)
                {
                    throw Refuse(TestShellAPIErrorCode.ConnectionNotFound, "'{0}' is connected to no resource with a driver tagged '{1}'", resource.FullPath, commandTag);
                }
                var values = parametersValues ?? new string[0];
                return KeepExecution(reservation, ResourceTarget, resource.FullPath, commandName, printOutput == true,
                    () => ends.Select(end => RunCommand(end.EffectiveDriver, end.FullPath, commandName, values)).ToArray());
            });
        }

        public ApiCommandResult EndExecuteResourceConnectedCommand(Guid executionId)
        {
            return EndExecution(executionId);
        }

        public ApiCommandResult BeginPowerOnResource(Guid reservationId, string resourceFullPath, string[] powerPortsFullPath)
        {
            return BeginPortJob(reservationId, resourceFullPath, powerPortsFullPath, "PowerOn", port => Power(port, true), true);
        }

        public ApiCommandResult EndPowerOnResource(Guid executionId)
        {
            return EndExecution(executionId);
        }

        public ApiCommandResult BeginPowerOffResource(Guid reservationId, string resourceFullPath, string[] powerPortsFullPath)
        {
            return BeginPortJob(reservationId, resourceFullPath, powerPortsFullPath, "PowerOff", port => Power(port, false), true);
        }

        public ApiCommandResult EndPowerOffResource(Guid executionId)
        {
            return EndExecution(executionId);
        }

        /// <summary>
        /// Off, then on after the delay (in seconds), which the stand-in only reports.
        /// </summary>
        public ApiCommandResult BeginPowerCycleResource(Guid reservationId, string resourceFullPath, string[] powerPortsFullPath, double delay)
        {
            return BeginPortJob(reservationId, resourceFullPath, powerPortsFullPath, "PowerCycle", port =>
            {
                var was = OnOff(port.PoweredOn);
                port.PoweredOn = true;
                return string.Format(CultureInfo.InvariantCulture, "power {0} -> off -> on after {1} s", was, delay);
            }, true);
        }

        public ApiCommandResult EndPowerCycleResource(Guid executionId)
        {
            return EndExecution(executionId);
        }

        public ApiCommandResult BeginLogoutTNSession(Guid reservationId, string resourceFullName, string[] consolePortsFullName, double baudRate)
        {
            return BeginPortJob(reservationId, resourceFullName, consolePortsFullName, "LogoutTNSession", port => ConsoleChange(port, baudRate, "logged out"));
        }

        public ApiCommandResult EndLogoutTNSession(Guid executionId)
        {
            return EndExecution(executionId);
        }

        public ApiCommandResult BeginClearAndResetConsole(Guid reservationId, string resourceFullName, string[] consolePortsFullName, double baudRate)
        {
            return BeginPortJob(reservationId, resourceFullName, consolePortsFullName, "ClearAndResetConsole", port => ConsoleChange(port, baudRate, "reset"));
        }

        public ApiCommandResult EndClearAndResetConsole(Guid executionId)
        {
            return EndExecution(executionId);
        }

        public ApiCommandResult BeginSetConsoleForXModem(Guid reservationId, string resourceFullName, string[] consolePortsFullName, double baudRate)
        {
            return BeginPortJob(reservationId, resourceFullName, consolePortsFullName, "SetConsoleForXModem", port => ConsoleChange(port, baudRate, "XModem"));
        }

        public ApiCommandResult EndSetConsoleForXModem(Guid executionId)
        {
            return EndExecution(executionId);
        }

        public ApiCommandResult BeginSetBaudRate(Guid reservationId, string resourceFullName, string[] consolePortsFullName, double baudRate)
        {
            return BeginPortJob(reservationId, resourceFullName, consolePortsFullName, "SetBaudRate", port => ConsoleChange(port, baudRate, port.ConsoleSession));
        }

        public ApiCommandResult EndSetBaudRate(Guid executionId)
        {
            return EndExecution(executionId);
        }

        public ApiCommandResult SyncResourceFromDevice(string resourceFullPath)
        {
            return Sync(resourceFullPath, false, false);
        }

        public ApiCommandResult SyncResourceToDevice(string resourceFullPath)
        {
            return Sync(resourceFullPath, true, false);
        }

        /// <summary>
        /// Loads the resource and its sub-resources from the device.
        /// </summary>
        public ApiCommandResult AutoLoad(string resourceFullPath)
        {
            return Sync(resourceFullPath, false, true);
        }

        /// <summary>
        /// A sync is done by the time its cancel comes: the cancel only finds its id and forgets it.
        /// </summary>
        public ApiCommandResult CancelSync(Guid syncCommnadId)
        {
            return m_SyncIds.Remove(syncCommnadId) ? Ok() : Fail(TestShellAPIErrorCode.EntityNotFound, "No synchronization came with id '{0}'", syncCommnadId);
        }

        /// <summary>
        /// The one place a command of a driver runs on a target (a resource's full path here): its
        /// output names the command, the target and each parameter with its value. Values are given
        /// in the parameters' order (missing ones are empty) or, with inputs, by parameter name. An
        /// unknown command or parameter, or more values than parameters, fail the run.
        /// </summary>
        private CommandExecutionResultInfo RunCommand(string driverName, string target, string commandName, string[] values, InputNameValue[] inputs = null)
        {
            var driver = DriverNamed(driverName);
            var command = driver.Commands.FirstOrDefault(candidate => candidate.Name == commandName);
            if (command == null)
            {
                return FailedRun("CommandNotFound", "Driver '{0}' has no command '{1}'", driver.Name, commandName);
            }
            var unknown = (inputs ?? new InputNameValue[0]).FirstOrDefault(input => !command.Parameters.Contains(input.Name));
            if (unknown != null)
            {
                return FailedRun("ParameterNotFound", "Command '{0}' of driver '{1}' has no parameter '{2}'", commandName, driver.Name, unknown.Name);
            }
            values = inputs == null ? values : command.Parameters.Select(parameter => inputs.Where(input => input.Name == parameter).Select(input => input.Value).FirstOrDefault()).ToArray();
            if (values.Length > command.Parameters.Length)
            {
                return FailedRun("TooManyParameters", "Command '{0}' of driver '{1}' takes {2} parameters, not {3}", commandName, driver.Name, command.Parameters.Length, values.Length);
            }
            var pairs = command.Parameters.Select((parameter, index) => parameter + "=" + (index < values.Length ? values[index] : string.Empty));
            return CompletedRun("{0} on {1}{2}", commandName, target, command.Parameters.Length == 0 ? string.Empty : ": " + string.Join(", ", pairs));
        }

        private static CommandExecutionResultInfo CompletedRun(string format, params object[] args)
        {
            return new CommandExecutionCompletedResultInfo { Output = string.Format(format, args) };
        }

        private static CommandExecutionResultInfo FailedRun(string errorName, string format, params object[] args)
        {
            return new CommandExecutionFailedResultInfo { ErrorName = errorName, ErrorDescription = string.Format(format, args) };
        }

        /// <summary>
        /// Keeps a run until its End and answers its id.
        /// </summary>
        private ApiCommandResult KeepExecution(StandInReservation reservation, string targetType, string target, string command, bool printOutput, Func<CommandExecutionResultInfo[]> run)
        {
            var execution = new StandInExecution { Reservation = reservation, TargetType = targetType, Target = target, Command = command, PrintOutput = printOutput, Run = run };
            m_Executions.Add(execution);
            return Ok(new CommandExecutionIdResponseInfo { Id = execution.Id.ToString() });
        }

        /// <summary>
        /// Runs the execution (or answers its cancellation) and forgets it: one result alone, several
        /// as a list. Any failed result fails the answer, as DriverError. Printed output goes to the
        /// reservation's output.
        /// </summary>
        private ApiCommandResult EndExecution(Guid executionId)
        {
            return Serve(() =>
            {
                var execution = ExecutionWithId(executionId);
                m_Executions.Remove(execution);
                var results = execution.CancelMessage != null
                    ? new CommandExecutionResultInfo[] { new CommandExecutionCancelledResultInfo { Message = execution.CancelMessage } }
                    : execution.Run();
                if (execution.PrintOutput)
                {
                    execution.Reservation.Output.AddRange(results.OfType<CommandExecutionCompletedResultInfo>().Select(result => result.Output));
                }
                var failures = results.OfType<CommandExecutionFailedResultInfo>().Select(failure => failure.ErrorName + ": " + failure.ErrorDescription).ToList();
                return new ApiCommandResult
                {
                    Success = failures.Count == 0,
                    ErrorCode = failures.Count == 0 ? 0 : (int)TestShellAPIErrorCode.DriverError,
                    Error = failures.Count == 0 ? null : string.Join(Environment.NewLine, failures),
                    ResponseInfo = results.Length == 1 ? (ResponseInfo)results[0] : new CommandExecutionResultListInfo { Results = results }
                };
            });
        }

        private ApiCommandResult CancelExecution(Guid executionId)
        {
            return Serve(() =>
            {
                var execution = ExecutionWithId(executionId);
                execution.CancelMessage = execution.CancelMessage ?? string.Format("Command '{0}' on '{1}' was cancelled", execution.Command, execution.Target);
                return Ok();
            });
        }

        private StandInExecution ExecutionWithId(Guid executionId)
        {
            return m_Executions.FirstOrDefault(execution => execution.Id == executionId)
                ?? throw Refuse(TestShellAPIErrorCode.EntityNotFound, "No command execution has id '{0}'", executionId);
        }

        /// <summary>
        /// Keeps a run of a command of the resource's driver on the resource.
        /// </summary>
        private ApiCommandResult BeginResourceCommand(Guid reservationId, string resourceFullName, string commandName, string[] values, InputNameValue[] inputs, bool? printOutput)
        {
            var reservation = ReservationWithId(reservationId);
            var resource = HeldResource(reservation, resourceFullName);
            var driver = DriverOf(resource).Name;
            return KeepExecution(reservation, ResourceTarget, resource.FullPath, commandName, printOutput == true,
                () => new[] { RunCommand(driver, resource.FullPath, commandName, values, inputs) });
        }

        /// <summary>
        /// Keeps a power or console job on ports of a reserved resource (each one below it); its End
        /// changes each port and answers a result per port that says what changed. A blank list of
        /// power ports takes the resource's power ports: those below it that are cabled.
        /// </summary>
        private ApiCommandResult BeginPortJob(Guid reservationId, string resourceFullPath, string[] portsFullPath, string job, Func<StandInResource, string> change, bool powerPorts = false)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                var resource = HeldResource(reservation, resourceFullPath);
                var ports = ResourcesAt(portsFullPath ?? new string[0]);
                if (ports.Count == 0 && powerPorts)
                {
                    ports = resource.SelfAndDescendants().Skip(1).Where(port => port.Connections.Count > 0).ToList();
                }
                var stranger = ports.FirstOrDefault(port => !port.Ancestors().Contains(resource));
                if (stranger != null)
                {
                    throw Refuse(TestShellAPIErrorCode.InvalidArgument, "'{0}' is not a port of '{1}'", stranger.FullPath, resource.FullPath);
                }
                return KeepExecution(reservation, ResourceTarget, resource.FullPath, job, false,
                    () => ports.Select(port => CompletedRun("{0}: {1}", port.FullPath, change(port))).ToArray());
            });
        }

        private static string Power(StandInResource port, bool on)
        {
            var change = Change("power", OnOff(port.PoweredOn), OnOff(on));
            port.PoweredOn = on;
            return change;
        }

        private static string ConsoleChange(StandInResource port, double baudRate, string session)
        {
            var rate = baudRate.ToString(CultureInfo.InvariantCulture);
            var change = Change("session", port.ConsoleSession, session) + ", "
                + Change("baud rate", port.BaudRate == null ? "unset" : port.BaudRate.Value.ToString(CultureInfo.InvariantCulture), rate);
            port.ConsoleSession = session;
            port.BaudRate = baudRate;
            return change;
        }

        private static string Change(string what, string from, string to)
        {
            return from == to ? what + " stays " + to : what + " " + from + " -> " + to;
        }

        private static string OnOff(bool on)
        {
            return on ? "on" : "off";
        }

        /// <summary>
        /// To the device, the settings (attribute values) of the resource are kept as its device's;
        /// from the device, the resource takes its device's settings, and the resources whose device
        /// holds none are named in the answer's Error, which the library hands on as the sync's message.
        /// The id the call came with is kept for CancelSync.
        /// </summary>
        private ApiCommandResult Sync(string resourceFullPath, bool toDevice, bool withSubResources)
        {
            return Serve(() =>
            {
                var resource = ResourcesAt(new[] { resourceFullPath })[0];
                DriverOf(resource); // a resource without a driver cannot reach its device
                var headers = OperationContext.Current.IncomingMessageHeaders;
                var header = headers.FindHeader(SyncIdHeaderName, SyncIdHeaderNamespace);
                if (header >= 0)
                {
                    m_SyncIds.Add(headers.GetHeader<Guid>(header));
                }
                var resources = withSubResources ? resource.SelfAndDescendants().ToList() : new List<StandInResource> { resource };
                foreach (var synced in resources)
                {
                    if (toDevice)
                    {
                        synced.DeviceAttributes = new Dictionary<string, string>(synced.Attributes);
                    }
                    else if (synced.DeviceAttributes != null)
                    {
                        synced.Attributes.Clear();
                        synced.DeviceAttributes.ToList().ForEach(attribute => synced.Attributes.Add(attribute.Key, attribute.Value));
                    }
                }
                var blank = resources.Where(synced => synced.DeviceAttributes == null).Select(synced => synced.FullPath).ToList();
                return new ApiCommandResult
                {
                    Success = true,
                    Error = blank.Count == 0 ? null : "The device holds no settings of " + string.Join(", ", blank),
                    ResponseInfo = Details(resource)
                };
            });
        }

        /// <summary>
        /// The resource, which the reservation must hold (and not be completed).
        /// </summary>
        private StandInResource HeldResource(StandInReservation reservation, string resourceFullPath)
        {
            CheckNotCompleted(reservation);
            var resource = ResourcesAt(new[] { resourceFullPath })[0];
            return reservation.Holding(resource) != null ? resource
                : throw Refuse(TestShellAPIErrorCode.ReservationRequired, "Resource '{0}' is not in reservation '{1}'", resource.FullPath, reservation.Name);
        }

        private StandInDriver DriverNamed(string name)
        {
            StandInDriver driver;
            return m_Drivers.TryGetValue(name, out driver) ? driver : throw Refuse(TestShellAPIErrorCode.DriverNotFound, "Driver '{0}' was not found", name);
        }

        private StandInDriver DriverOf(StandInResource resource)
        {
            return resource.EffectiveDriver != null ? DriverNamed(resource.EffectiveDriver)
                : throw Refuse(TestShellAPIErrorCode.ResourceNotAssociatedWithDriver, "Resource '{0}' has no driver", resource.FullPath);
        }

        /// <summary>
        /// The resources with a driver cabled to the resource or to one of its sub-resources.
        /// </summary>
        private static List<StandInResource> ConnectedEnds(StandInResource resource)
        {
            return resource.SelfAndDescendants().SelectMany(cabled => cabled.Connections.Select(connection => connection.Other(cabled)))
                .Where(end => end.EffectiveDriver != null).Distinct().ToList();
        }

        private static string TagOf(StandInResource connectedEnd)
        {
            return connectedEnd.Root.Model.Family.Name;
        }

        /// <summary>
        /// The driver's commands as the command lists show them, with the tag given.
        /// </summary>
        private static IEnumerable<ResourceCommandInfo> CommandInfos(StandInDriver driver, string tag)
        {
            return driver.Commands.Select(command => new ResourceCommandInfo
            {
                Name = command.Name,
                DisplayName = command.Name,
                Description = string.Format("Command of driver '{0}'", driver.Name),
                Tag = tag,
                Parameters = command.Parameters.Select(parameter => new ResourceCommandParameter
                    { Name = parameter, Description = string.Empty, Type = "String", DefaultValue = string.Empty, EnumValues = string.Empty }).ToArray()
            });
        }

        /// <summary>
        /// The commands of the driver of the service model of that name.
        /// </summary>
        public ApiCommandResult GetServiceCommands(string serviceName)
        {
            return Serve(() => Ok(new ResourceCommandListInfo { Commands = CommandInfos(DriverOf(ServiceModelNamed(serviceName)), null).ToArray() }));
        }

        /// <summary>
        /// The commands of the drivers of the reservation's reserved topologies (each driver once).
        /// </summary>
        public ApiCommandResult GetTopologyCommands(Guid reservationId)
        {
            return Serve(() =>
            {
                var drivers = TopologiesWithDriver(ReservationWithId(reservationId)).Select(topology => topology.Driver).Distinct();
                return Ok(new TopologyCommandListInfo
                {
                    Commands = drivers.SelectMany(driver => CommandInfos(DriverNamed(driver), null)).Select(command => new TopologyCommandInfo
                    {
                        Name = command.Name,
                        Description = command.Description,
                        Parameters = command.Parameters.Select(parameter => new TopologyCommandParameter
                            { Name = parameter.Name, Description = parameter.Description, Type = parameter.Type, DefaultValue = parameter.DefaultValue, EnumValues = parameter.EnumValues }).ToArray()
                    }).ToArray()
                });
            });
        }

        /// <summary>
        /// The reservation's own commands: those of the driver of its first reserved topology with a
        /// driver, which environment runs use (EnvironmentDriver).
        /// </summary>
        public ApiCommandResult GetEnvironmentCommands(Guid reservationId)
        {
            return Serve(() =>
            {
                var driver = DriverNamed(EnvironmentDriver(ReservationWithId(reservationId)));
                return Ok(new EnvironmentCommandListInfo
                {
                    Commands = CommandInfos(driver, null).Select(command => new EnvironmentCommandInfo
                    {
                        Name = command.Name,
                        DisplayName = command.DisplayName,
                        Description = command.Description,
                        Parameters = command.Parameters.Select(parameter => new EnvironmentCommandParameter
                        {
                            Name = parameter.Name, DisplayName = parameter.Name, Description = parameter.Description,
                            Type = parameter.Type, DefaultValue = parameter.DefaultValue, EnumValues = parameter.EnumValues
                        }).ToArray()
                    }).ToArray()
                });
            });
        }

        public ApiCommandResult BeginExecuteTopologyCommand(Guid reservationId, string commandName, string[] parameterValues, bool? printOutput)
        {
            return BeginTopologyCommand(reservationId, commandName, parameterValues, printOutput);
        }

        public ApiCommandResult EndExecuteTopologyCommand(Guid executionId)
        {
            return EndExecution(executionId);
        }

        public ApiCommandResult CancelTopologyCommand(Guid executionId)
        {
            return CancelExecution(executionId);
        }

        public ApiCommandResult EnqueueTopologyCommand(Guid reservationId, string commandName, string[] parameterValues, bool? printOutput)
        {
            return BeginTopologyCommand(reservationId, commandName, parameterValues, printOutput);
        }

        public ApiCommandResult BeginExecuteServiceCommand(Guid reservationId, string serviceAlias, string commandName, string[] parameterValues, bool? printOutput)
        {
            return Serve(() => BeginServiceCommand(reservationId, serviceAlias, commandName, parameterValues ?? new string[0], null, printOutput == true));
        }

        public ApiCommandResult EndExecuteServiceCommand(Guid executionId)
        {
            return EndExecution(executionId);
        }

        public ApiCommandResult EnqueueServiceCommand(Guid reservationId, string serviceAlias, string commandName, string[] parameterValues, bool? printOutput)
        {
            return Serve(() => BeginServiceCommand(reservationId, serviceAlias, commandName, parameterValues ?? new string[0], null, printOutput == true));
        }

        public ApiCommandResult EnqueueEnvironmentCommand(Guid reservationId, string commandName, InputNameValue[] commandInputs, bool printOutput)
        {
            return BeginEnvironmentCommand(reservationId, commandName, commandInputs, printOutput);
        }

        public ApiCommandResult BeginExecuteEnvironmentCommand(Guid reservationId, string commandName, InputNameValue[] commandInputs, bool printOutput)
        {
            return BeginEnvironmentCommand(reservationId, commandName, commandInputs, printOutput);
        }

        public ApiCommandResult EndExecuteEnvironmentCommand(Guid executionId)
        {
            return EndExecution(executionId);
        }

        /// <summary>
        /// Keeps a run of the command on each reserved topology with a driver, with its driver: one
        /// result per topology (a topology whose driver lacks the command fails, as any unknown command).
        /// </summary>
        private ApiCommandResult BeginTopologyCommand(Guid reservationId, string commandName, string[] values, bool? printOutput)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                CheckNotCompleted(reservation);
                var topologies = TopologiesWithDriver(reservation).Select(topology => new { topology.Driver, topology.FullPath }).ToList();
                return KeepExecution(reservation, TopologyTarget, string.Join(", ", topologies.Select(topology => topology.FullPath)), commandName, printOutput == true,
                    () => topologies.Select(topology => RunCommand(topology.Driver, topology.FullPath, commandName, values ?? new string[0])).ToArray());
            });
        }

        /// <summary>
        /// Keeps a run of the command on the reservation itself (its name is the target), with the
        /// reservation's driver (EnvironmentDriver) and the inputs by name.
        /// </summary>
        private ApiCommandResult BeginEnvironmentCommand(Guid reservationId, string commandName, InputNameValue[] inputs, bool printOutput)
        {
            return Serve(() =>
            {
                var reservation = ReservationWithId(reservationId);
                CheckNotCompleted(reservation);
                var driver = EnvironmentDriver(reservation);
                return KeepExecution(reservation, EnvironmentTarget, reservation.Name, commandName, printOutput,
                    () => new[] { RunCommand(driver, reservation.Name, commandName, new string[0], inputs ?? new InputNameValue[0]) });
            });
        }

        /// <summary>
        /// Keeps a run of a command of the driver of the service's model on the service (its alias is the target).
        /// </summary>
        private ApiCommandResult BeginServiceCommand(Guid reservationId, string serviceAlias, string commandName, string[] values, InputNameValue[] inputs, bool printOutput)
        {
            var reservation = ReservationWithId(reservationId);
            CheckNotCompleted(reservation);
            var service = ServiceAliased(reservation, serviceAlias);
            var driver = DriverOf(service.Model).Name;
            return KeepExecution(reservation, ServiceTarget, service.Alias, commandName, printOutput,
                () => new[] { RunCommand(driver, service.Alias, commandName, values, inputs) });
        }

        /// <summary>
        /// The reservation's reserved topologies that have a driver, in the order reserved; a
        /// reservation without one is refused.
        /// </summary>
        private List<StandInTopology> TopologiesWithDriver(StandInReservation reservation)
        {
            var topologies = reservation.Topologies.Where(topology => topology.Driver != null).ToList();
            topologies.ForEach(topology => DriverNamed(topology.Driver));
            return topologies.Count > 0 ? topologies
                : throw Refuse(TestShellAPIErrorCode.DriverNotFound, "Reservation '{0}' has no reserved topology with a driver", reservation.Name);
        }

        /// <summary>
        /// The reservation's own driver, for its environment commands: that of its first reserved
        /// topology with a driver (a reservation has no driver of its own in the stand-in).
        /// </summary>
        private string EnvironmentDriver(StandInReservation reservation)
        {
            return TopologiesWithDriver(reservation)[0].Driver;
        }

        private StandInServiceModel ServiceModelNamed(string name)
        {
            return m_ServiceModels.FirstOrDefault(model => model.Name == name)
                ?? throw Refuse(TestShellAPIErrorCode.EntityNotFound, "Service '{0}' was not found", name);
        }

        private StandInDriver DriverOf(StandInServiceModel model)
        {
            return model.Driver != null ? DriverNamed(model.Driver)
                : throw Refuse(TestShellAPIErrorCode.DriverNotFound, "Service '{0}' has no driver", model.Name);
        }
    }
}
