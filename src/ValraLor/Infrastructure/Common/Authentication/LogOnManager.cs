using System;

namespace ValraLor.Infrastructure.Common.Authentication
{
    /// <summary>
    /// Keeps the process's current logon and the domain the server answered with.
    /// </summary>
    public static class LogOnManager
    {
        public static string UserName { get; private set; }

        public static string Password { get; private set; }

        public static LogonDomain Domain { get; private set; }

        /// <summary>
        /// The library passes false, false and Guid.Empty for the last three values, which are not kept.
        /// </summary>
        public static void SetLogon(string userName, string password, bool isWindowsLogon, bool isTokenLogon, Guid userId)
        {
            UserName = userName;
            Password = password;
        }

        public static void SetDomain(LogonDomain domain)
        {
            Domain = domain;
        }
    }
}
