/*
 * Describes a connector to set between a source and a target resource, with a direction and an
 * alias, and gives it value equality: two requests are equal when all four strings match, and the
 * hash is built from the same four.
 */
namespace ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Connections
{
    [System.Serializable]
    public class SetConnectorRequest : System.IEquatable<SetConnectorRequest>
    {
        public string SourceResourceFullName { get; set; }

        public string TargetResourceFullName { get; set; }

        public string Direction { get; set; }

        public string Alias { get; set; }

        public SetConnectorRequest()
        { }

        /// <summary>
        /// The third parameter is named as a path but is stored in TargetResourceFullName.
        /// </summary>
        public SetConnectorRequest(string sourceResourceFullName, string targetResourceFullPath, string direction, string alias)
        {
            SourceResourceFullName = sourceResourceFullName;
            TargetResourceFullName = targetResourceFullPath;
            Direction = direction;
            Alias = alias;
        }

        public bool Equals(SetConnectorRequest other)
        {
            if (other == null)
            {
                return false;
            }

            // String equality here is case-sensitive, and two null fields count as equal.
            return other.SourceResourceFullName == SourceResourceFullName &&
                other.TargetResourceFullName == TargetResourceFullName &&
                other.Direction == Direction && other.Alias == Alias;
        }

        public override int GetHashCode()
        {
            return Infrastructure.Common.Helpers.HashCodeHelper.CreateHash(SourceResourceFullName, TargetResourceFullName, Direction, Alias);
        }

        public override bool Equals(object obj)
        {
            // An object of another type becomes null through as, so this returns false.
            return this.Equals(obj as SetConnectorRequest);
        }
    }
}
