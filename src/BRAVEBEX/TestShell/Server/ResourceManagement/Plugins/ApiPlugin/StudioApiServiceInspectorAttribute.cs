using System;

namespace BRAVEBEX.TestShell.Server.ResourceManagement.Plugins.ApiPlugin
{
    /// <summary>
    /// Marks a service contract as the studio API that the server's plug-in inspects.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface, AllowMultiple = false)]
    public sealed class StudioApiServiceInspectorAttribute : Attribute
    {
    }
}
