using System;
using System.Xml.Serialization;

namespace ValraLor.ResourceManagement.Service.APIService
{
    /// <summary>
    /// How long the matching resources were locked or mapped in the report's date range, one row per
    /// resource, user or machine.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class UtilizationReportInfo : ResponseInfo
    {
        public string GroupBy { get; set; }

        public string ReportType { get; set; }

        public UtilizationReportRowInfo[] Rows { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = ApiCommandResult.XmlNamespace)]
    public class UtilizationReportRowInfo
    {
        public string Name { get; set; }

        public double UtilizationMinutes { get; set; }

        /// <summary>
        /// The share of the date range, in percent.
        /// </summary>
        public double UtilizationPercentage { get; set; }
    }
}
