using System;

namespace WpfSampleApp.Annotations
{
    /// <summary>
    /// Indicates that the marked parameter, property or method refers to a path.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Method)]
    public class PathReferenceAttribute : Attribute
    {
    }
}
