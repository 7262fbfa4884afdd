/*
 * Pairs a resource's full name with its AttributeNameValue entries, and nothing here checks the
 * names or values.
 */
namespace ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Attributes
{
    /// <summary>
    /// The attribute values to set on one resource.
    /// </summary>
    [System.Serializable]
    public class ResourceAttributesUpdateRequest
    {
        public string ResourceFullName { get; set; }

        public AttributeNameValue[] Attributes { get; set; }

        public ResourceAttributesUpdateRequest()
        { }

        /// <summary>
        /// Keeps the passed array itself, not a copy, so later changes to that array show up here.
        /// </summary>
        public ResourceAttributesUpdateRequest(string resourceFullName, AttributeNameValue[] attributes)
        {
            ResourceFullName = resourceFullName;
            Attributes = attributes;
        }
    }
}
