/*
 * Carries the data for creating a service resource: a service name, an alias and attribute
 * name-value pairs, marked serializable so the whole object can be serialized.
 */
using System;
using ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Attributes;

namespace BRAVEBEX.TestShell.Server.ResourceManagement.Service.Domain.ServiceAggregate
{
    [Serializable]
    public class CreateServiceResourceRequest
    {
        public CreateServiceResourceRequest(string serviceName, string alias, AttributeNameValue[] attributeNamesValues)
        {
            Alias = alias;
            ServiceName = serviceName;
            // A null attribute array becomes an empty one, so readers need not check for null
            // after this constructor; the parameterless constructor leaves Attributes null.
            Attributes = attributeNamesValues ?? new AttributeNameValue[0];
        }

        public CreateServiceResourceRequest()
        {
        }

        public string ServiceName { get; set; }
        public string Alias { get; set; }
        public AttributeNameValue[] Attributes { get; set; }
    }
}
