/*
 * Holds a request to change the alias of the route between two named resources, with value
 * equality over source name, target name and alias, and a hash built from those same three fields.
 */
namespace ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Routes
{
    [System.Serializable]
    public class UpdateRouteAliasRequest : System.IEquatable<UpdateRouteAliasRequest>
    {
        public string SourceResourceName { get; set; }
        public string TargetResourceName { get; set; }
        public string Alias { get; set; }

        public bool Equals(UpdateRouteAliasRequest other)
        {
            if (other == null)
            {
                return false;
            }

            // The comparison is case-sensitive, so names that differ only in letter case make the
            // requests unequal.
            return other.SourceResourceName == this.SourceResourceName &&
                   other.TargetResourceName == this.TargetResourceName &&
                   other.Alias == this.Alias;
        }

        public override int GetHashCode()
        {
            return Infrastructure.Common.Helpers.HashCodeHelper.CreateHash(SourceResourceName, TargetResourceName, Alias);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as UpdateRouteAliasRequest);
        }
    }
}
