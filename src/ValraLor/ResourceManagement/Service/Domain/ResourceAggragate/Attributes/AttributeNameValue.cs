/*
 * Holds one attribute value as a pair of strings. The empty constructor leaves both null, and the
 * other sets them as given.
 */
namespace ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Attributes
{
    [System.Serializable]
    public class AttributeNameValue
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public AttributeNameValue()
        { }

        public AttributeNameValue(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
