using System.Runtime.Serialization;

namespace ValraLor.Infrastructure.Common.Services
{
    /// <summary>
    /// The detail of the fault a service call raises when the service cannot be reached.
    /// </summary>
    [DataContract]
    public class ServiceConnectionFault
    {
        [DataMember]
        public bool IsConnectionError { get; set; }

        [DataMember]
        public string ErrorDetails { get; set; }
    }
}
