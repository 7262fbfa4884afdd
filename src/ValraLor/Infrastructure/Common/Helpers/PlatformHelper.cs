/*
 * Reports Mono by whether Type.GetType finds Mono.Runtime; on other runtimes the lookup returns
 * null.
 */
using System;

namespace ValraLor.Infrastructure.Common.Helpers
{
    public static class PlatformHelper
    {
        public static bool IsMono
        {
            get { return Type.GetType("Mono.Runtime") != null; }
        }
    }
}
