namespace ValraLor.ResourceManagement.Service.Domain.ResourceAggragate.Connections
{
    /// <summary>
    /// Connects resource A to resource B; an empty B removes A's connection. The speed may be null.
    /// </summary>
    [System.Serializable]
    public class PhysicalConnectionUpdateRequest
    {
        public string ResourceAFullName { get; set; }

        public string ResourceBFullName { get; set; }

        public string ConnectionSpeed { get; set; }

        public PhysicalConnectionUpdateRequest()
        { }

        public PhysicalConnectionUpdateRequest(string resourceAFullName, string resourceBFullName, string connectionSpeed)
        {
            ResourceAFullName = resourceAFullName;
            ResourceBFullName = resourceBFullName;
            ConnectionSpeed = connectionSpeed;
        }
    }
}
