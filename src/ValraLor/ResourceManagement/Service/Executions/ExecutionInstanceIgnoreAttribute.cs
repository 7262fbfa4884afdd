/*
 * A memberless marker attribute, usable once per method and inherited by overrides.
 */
using System;

namespace ValraLor.ResourceManagement.Service.Executions
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class ExecutionInstanceIgnoreAttribute : Attribute
    {
    }
}
