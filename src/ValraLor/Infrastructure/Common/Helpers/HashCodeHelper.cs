namespace ValraLor.Infrastructure.Common.Helpers
{
    /// <summary>
    /// Combines the hash codes of several values; a null value counts as 0 and the order matters.
    /// </summary>
    public static class HashCodeHelper
    {
        public static int CreateHash(params object[] values)
        {
            unchecked
            {
                var hash = 17;
                foreach (var value in values)
                {
                    hash = hash * 31 + (value == null ? 0 : value.GetHashCode());
                }
                return hash;
            }
        }
    }
}
