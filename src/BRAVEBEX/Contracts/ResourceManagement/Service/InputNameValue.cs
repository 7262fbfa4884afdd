namespace BRAVEBEX.Contracts.ResourceManagement.Service
{
    /// <summary>
    /// One named input of a command.
    /// </summary>
    [System.Serializable]
    public class InputNameValue
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
