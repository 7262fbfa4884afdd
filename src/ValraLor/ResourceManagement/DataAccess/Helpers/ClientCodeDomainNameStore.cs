using System;

namespace ValraLor.ResourceManagement.DataAccess.Helpers
{
    public enum ClientCodeDomain
    {
        TestShellAPI,
    }

    /// <summary>
    /// Keeps which client code the current thread's calls come from.
    /// </summary>
    public static class ClientCodeDomainNameStore
    {
        [ThreadStatic]
        private static ClientCodeDomain? s_Current;

        public static ClientCodeDomain? Current
        {
            get { return s_Current; }
        }

        public static void Set(ClientCodeDomain clientCodeDomain)
        {
            s_Current = clientCodeDomain;
        }
    }
}
