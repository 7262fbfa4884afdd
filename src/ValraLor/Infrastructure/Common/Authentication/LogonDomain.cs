/*
 * Holds a logon domain's name, description and id; the constructor sets them once, and private
 * setters keep them read-only outside the class.
 */
using System;

namespace ValraLor.Infrastructure.Common.Authentication
{
    public class LogonDomain
    {
        public LogonDomain(string name, string description, Guid domainId)
        {
            Name = name;
            Description = description;
            DomainId = domainId;
        }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public Guid DomainId { get; private set; }
    }
}
