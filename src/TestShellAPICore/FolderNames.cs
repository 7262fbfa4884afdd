/*
 * Provides a fixed set of category paths as string constants. Most have two levels, a first level
 * such as "Inventory operations", "Reservation operations", "Inventory management" or "User
 * management", then a second level after a backslash; a few are single words. The class holds no
 * state and no methods, and other code reads the values by member name. Because the members are
 * const, their text is compiled into every assembly that uses them, so a changed value reaches
 * those callers only after they are rebuilt.
 */
using System;

namespace TestShellAPICore
{
    /// <summary>
    /// Only public const string members are declared, so an instance carries no data. Being
    /// compile-time constants, the values can also serve as attribute arguments or switch labels.
    /// </summary>
    public class FolderNames
    {
        /// <summary>
        /// The doubled backslash is a C# escape, so the runtime text holds one backslash; split on
        /// it, this value gives "Reservation operations" and "Topologies".
        /// </summary>
        public const string ReservationTopologies = "Reservation operations\\Topologies";

        public const string ResourceLockingUnlocking = "Inventory operations\\Locking & unlocking";

        public const string ResourceIncludeExclude = "Inventory operations\\Including & excluding";

        public const string ResourceCommands = "Inventory operations\\Commands";

        public const string ResourceAttributes = "Inventory operations\\Attributes";

        public const string ReservationResources = "Reservation operations\\Resources";

        public const string Connections = "Inventory management\\Connections";

        public const string Domains = "User management\\Domains";

        public const string Administration = "Administration";

        public const string Groups = "User management\\Groups";

        public const string Topologies = "Inventory management\\Topologies";

        public const string Attributes = "Attributes";

        /// <summary>
        /// Holds a single segment with no backslash, unlike the two-part inventory and reservation
        /// paths around it.
        /// </summary>
        public const string LockResource = "Lock Resource";

        public const string Mapping = "Inventory management\\Mapping";

        public const string Reporting = "Reporting";

        /// <summary>
        /// Nests under Reporting: splitting this path on the backslash yields "Reporting" first,
        /// the same text the Reporting constant holds on its own.
        /// </summary>
        public const string ReportingLabManagement = "Reporting\\Lab management";

        public const string Configuration = "Configuration";

        public const string Resources = "Inventory management\\Resources";

        public const string Advanced = "Advanced";

        public const string Login = "User management\\Login";

        public const string Reservation = "Reservation";

        public const string Drivers = "Drivers";

        public const string PowerManagement = "Inventory operations\\Power management";

        public const string ConsoleManagement = "Inventory operations\\Console management";

        public const string Users = "User management\\Users";

        public const string Folders = "Inventory management\\Folders";

        public const string ReservationScheduling = "Reservation operations\\Scheduling";

        public const string ReservationRouting = "Reservation operations\\Routing";

        public const string ReservationLiveStatus = "Reservation operations\\Live Status";

        public const string ReservationCommands = "Reservation operations\\Commands";

        public const string ReservationCommandsDeprecated = "Reservation operations\\Commands (Deprecated)";

        public const string ReservationServices = "Reservation operations\\Services";
        public const string ReservationLayout = "Reservation operations\\Layout";

        public const string Services = "Services";

        public const string InventoryServices = "Inventory management\\Services";
        /// <summary>
        /// Holds the same text as ResourceCommands, so code that compares or groups by the string
        /// sees the two members as one category.
        /// </summary>
        public const string InventoryCommands = "Inventory operations\\Commands";

        public const string ReservedApps = "Reservation operations\\Apps";

    }
}
