/*
 * Enumerations of option values, where most members carry a DescriptionAttribute text that can be
 * read through reflection. FromToDevice, Shareability and YesNoOptions have no such attributes.
 */
using System.ComponentModel;

namespace TestShellAPICore
{
    public enum AddRoleOptions
    {
        [Description("External")]
        External,
        [Description("Regular")]
        Regular,
        [Description("DomainAdmin")]
        DomainAdmin,
    }
    public enum CommandTargetType
    {
        [Description("Resource")]
        Resource,
        [Description("Service")]
        Service,
        [Description("App")]
        App,
    }
    public enum FromToDevice
    {
        From,
        To
    }
    public enum MappingType
    {
        /// <summary>
        /// The Description texts here are lowercase, so they differ from the member names and from
        /// ToString() output in letter case.
        /// </summary>
        [Description("bidirectional")]
        Bidirectional,
        [Description("unidirectional")]
        Unidirectional
    }
    public enum RouteAttributesChangeTarget
    {
        /// <summary>
        /// These Description texts are phrases rather than the member names.
        /// </summary>
        [Description("All resources")]
        All,
        [Description("Resource connected to source")]
        Source,
        [Description("Resource connected to target")]
        Target
    }
    public enum Shareability
    {
        /// <summary>
        /// Default is declared first, so it has value 0 and is what an unassigned Shareability
        /// holds.
        /// </summary>
        Default,
        Shared,
        NotShared
    }
    public enum UpdateRoleOptions
    {
        [Description("External")]
        External,
        [Description("Regular")]
        Regular,
        [Description("DomainAdmin")]
        DomainAdmin,
        /// <summary>
        /// Only UpdateRoleOptions has Ignore. Its first three members match AddRoleOptions by name
        /// and value (0 to 2).
        /// </summary>
        [Description("Ignore update options")]
        Ignore
    }
    public enum UtilizationReportGroupByOption
    {
        [Description("Resource")]
        Resource,
        [Description("User")]
        User,
        [Description("Machine")]
        Machine
    }
    public enum UtilizationReportTypeOption
    {
        [Description("Lock")]
        Lock,
        [Description("Mapping")]
        Mapping
    }
    public enum YesNoOptions
    {
        /// <summary>
        /// No is declared first and gets value 0, so an unassigned YesNoOptions reads as No. Yes is
        /// 1.
        /// </summary>
        No,
        Yes,
    }
}
