using System;

namespace ValraLor.Infrastructure.Common.Services
{
    /// <summary>
    /// What a service key's channel adds to each request: a MessageId other than Guid.Empty travels
    /// as the message header of that name.
    /// </summary>
    public class OperationContextScopeInfo
    {
        public const string MessageIdHeaderName = "MessageId";

        public const string MessageIdHeaderNamespace = "http://schemas.valralor.com/ResourceManagement/Services";

        public Guid MessageId { get; set; }
    }
}
