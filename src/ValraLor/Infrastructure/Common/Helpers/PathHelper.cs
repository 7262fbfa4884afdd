using System;

namespace ValraLor.Infrastructure.Common.Helpers
{
    public static class PathHelper
    {
        /// <summary>
        /// The folder of the running program. The assembly's own location is not used, because it
        /// is empty when the assembly is loaded from bytes.
        /// </summary>
        public static string GetExecutingDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
    }
}
