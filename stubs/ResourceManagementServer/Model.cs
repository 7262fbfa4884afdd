// A stand-in for the resource-management server (see README): what it keeps in memory. The
// classes are partial so that each group of operations adds what it keeps beside its own code.
using System;

namespace ResourceManagementServer
{
    public partial class StandInUser
    {
        public string Name;
        public string Password;
        public string Email;
        public bool IsAdmin;
        public bool IsActive;
    }

    public partial class StandInDomain
    {
        public readonly Guid Id = Guid.NewGuid();
        public string Name;
        public string Description;
    }
}
