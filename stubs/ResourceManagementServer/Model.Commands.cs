// A stand-in for the resource-management server (see README): what the command jobs keep in memory.
// A driver (or script) is a text file whose lines each hold a command name and its parameter names.
// Every run of a command, power or console job waits as an execution until its End call runs it;
// a cancel before then makes the End answer the cancellation. Resources keep the driver they were
// given, their power and console state and the settings their device holds after a sync.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValraLor.ResourceManagement.Service.APIService;

namespace ResourceManagementServer
{
    public partial class StandInDriver
    {
        public string Name;
        public string FileName;

        /// <summary>
        /// In the order of the file's lines.
        /// </summary>
        public readonly List<StandInCommand> Commands = new List<StandInCommand>();

        /// <summary>
        /// Reads the file: each line that is not blank holds a command name and then its parameter
        /// names, separated by spaces or tabs.
        /// </summary>
        public static StandInDriver Read(string name, string fileName, byte[] file)
        {
            var driver = new StandInDriver { Name = name, FileName = fileName };
            var lines = Encoding.UTF8.GetString(file ?? new byte[0]).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var line in lines)
            {
                var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length > 0)
                {
                    driver.Commands.Add(new StandInCommand { Name = words[0], Parameters = words.Skip(1).ToArray() });
                }
            }
            return driver;
        }
    }

    public partial class StandInCommand
    {
        public string Name;
        public string[] Parameters;
    }

    /// <summary>
    /// A run kept from its Begin (or Enqueue) until its End, which runs it and forgets it.
    /// </summary>
    public partial class StandInExecution
    {
        public readonly Guid Id = Guid.NewGuid();
        public StandInReservation Reservation;

        /// <summary>
        /// Resource (power and console jobs and driver resets too), Service, Topology or Environment.
        /// </summary>
        public string TargetType;

        /// <summary>
        /// The full path of a resource target, a service's alias, the reserved topologies' full
        /// paths or the reservation's name.
        /// </summary>
        public string Target;

        public string Command;
        public bool PrintOutput;

        /// <summary>
        /// Runs it: one result per target.
        /// </summary>
        public Func<CommandExecutionResultInfo[]> Run;

        /// <summary>
        /// Set once it is cancelled: what its End answers.
        /// </summary>
        public string CancelMessage;
    }

    public partial class StandInResource
    {
        /// <summary>
        /// The name of the driver UpdateResourceDriver gave it, null while it has none.
        /// </summary>
        public string Driver;

        public bool PoweredOn;

        /// <summary>
        /// The rate a console job last set, null before.
        /// </summary>
        public double? BaudRate;

        public string ConsoleSession = "open";

        /// <summary>
        /// The attribute values its device holds since a sync to the device, null before.
        /// </summary>
        public Dictionary<string, string> DeviceAttributes;

        /// <summary>
        /// Its own driver or, for a sub-resource without one, that of its nearest ancestor; null when none has one.
        /// </summary>
        public string EffectiveDriver
        {
            get { return Driver ?? (Parent == null ? null : Parent.EffectiveDriver); }
        }
    }
}
