/*
 * Defines the payloads that list commands and report their runs. The resource, topology and
 * environment lists share one shape, a list of commands that each hold parameters, but they are
 * separate types whose fields differ slightly, so code written for one cannot take another. A
 * run's outcome is polymorphic: its base class holds no data, and only the concrete subtype,
 * written to XML as xsi:type, tells which outcome occurred.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ValraLor.ResourceManagement.Service.APIService
{
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ResourceCommandListInfo : ResponseInfo
    {
        public ResourceCommandInfo[] Commands { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ResourceCommandInfo
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public string Tag { get; set; }

        public ResourceCommandParameter[] Parameters { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class ResourceCommandParameter
    {
        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The parameter type is text, not a CLR type, so nothing here checks DefaultValue against
        /// it.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// A bool absent from incoming XML stays false, so a parameter counts as optional unless
        /// Mandatory is sent as true.
        /// </summary>
        public bool Mandatory { get; set; }

        public string DefaultValue { get; set; }

        /// <summary>
        /// All allowed values come in one string rather than an array, and their separator is left
        /// to the sender.
        /// </summary>
        public string EnumValues { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TopologyCommandListInfo : ResponseInfo
    {
        public TopologyCommandInfo[] Commands { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TopologyCommandInfo
    {
        /// <summary>
        /// Unlike resource and environment commands, a topology command has no DisplayName.
        /// </summary>
        public string Name { get; set; }

        public string Description { get; set; }

        public TopologyCommandParameter[] Parameters { get; set; }
    }

    /// <summary>
    /// Same fields as ResourceCommandParameter but a distinct type, so values move between the two
    /// only by copying.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class TopologyCommandParameter
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Type { get; set; }

        public bool Mandatory { get; set; }

        public string DefaultValue { get; set; }

        public string EnumValues { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class EnvironmentCommandListInfo : ResponseInfo
    {
        public EnvironmentCommandInfo[] Commands { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class EnvironmentCommandInfo
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public EnvironmentCommandParameter[] Parameters { get; set; }
    }

    /// <summary>
    /// The only parameter class here with a DisplayName.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class EnvironmentCommandParameter
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public string Type { get; set; }

        public bool Mandatory { get; set; }

        public string DefaultValue { get; set; }

        public string EnumValues { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class CommandNamesListInfo : ResponseInfo
    {
        public string[] CommandNames { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class CommandExecutionIdResponseInfo : ResponseInfo
    {
        /// <summary>
        /// The execution id is text, so its format is not checked when it is serialized or read.
        /// </summary>
        public string Id { get; set; }
    }

    /// <summary>
    /// CommandExecutionResultInfo also derives from ResponseInfo and appears in its list, so one
    /// outcome can be a whole reply as well as an entry here.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class CommandExecutionResultListInfo : ResponseInfo
    {
        /// <summary>
        /// Each entry is written with its runtime subtype, which the XmlInclude list on
        /// CommandExecutionResultInfo makes known to the serializer.
        /// </summary>
        public CommandExecutionResultInfo[] Results { get; set; }
    }

    /// <summary>
    /// The outcome of one command run: completed with output, cancelled or failed.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    [XmlInclude(typeof(CommandExecutionCompletedResultInfo)), KnownType(typeof(CommandExecutionCompletedResultInfo))]
    [XmlInclude(typeof(CommandExecutionCancelledResultInfo)), KnownType(typeof(CommandExecutionCancelledResultInfo))]
    [XmlInclude(typeof(CommandExecutionFailedResultInfo)), KnownType(typeof(CommandExecutionFailedResultInfo))]
    public class CommandExecutionResultInfo : ResponseInfo
    {
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class CommandExecutionCompletedResultInfo : CommandExecutionResultInfo
    {
        public string Output { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class CommandExecutionCancelledResultInfo : CommandExecutionResultInfo
    {
        public string Message { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class CommandExecutionFailedResultInfo : CommandExecutionResultInfo
    {
        /// <summary>
        /// A failure is described by a name and text rather than an exception object, so it
        /// serializes as plain strings.
        /// </summary>
        public string ErrorName { get; set; }

        public string ErrorDescription { get; set; }
    }
}
