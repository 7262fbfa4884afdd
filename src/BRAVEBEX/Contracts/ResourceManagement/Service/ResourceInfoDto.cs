/*
 * Carries the seven string values that describe one resource, as a serializable holder with no
 * behavior.
 */
namespace BRAVEBEX.Contracts.ResourceManagement.Service
{
    /// <summary>
    /// One resource to create, with the values CreateResource takes, in the same order.
    /// </summary>
    [System.Serializable]
    public class ResourceInfoDto
    {
        public string ResourceFamily { get; set; }

        public string ResourceModel { get; set; }

        public string ResourceName { get; set; }

        public string ResourceAddress { get; set; }

        public string FolderFullPath { get; set; }

        public string ParentResourceFullPath { get; set; }

        public string ResourceDescription { get; set; }

        /// <summary>
        /// Leaves every property null, so an instance can be made empty and then filled through the
        /// setters.
        /// </summary>
        public ResourceInfoDto()
        { }

        /// <summary>
        /// Copies each argument to its property without checks, so null or empty values are kept as
        /// given.
        /// </summary>
        public ResourceInfoDto(string resourceFamily, string resourceModel, string resourceName, string resourceAddress,
            string folderFullPath, string parentResourceFullPath, string resourceDescription)
        {
            ResourceFamily = resourceFamily;
            ResourceModel = resourceModel;
            ResourceName = resourceName;
            ResourceAddress = resourceAddress;
            FolderFullPath = folderFullPath;
            ParentResourceFullPath = parentResourceFullPath;
            ResourceDescription = resourceDescription;
        }
    }
}
