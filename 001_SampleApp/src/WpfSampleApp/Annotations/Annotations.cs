namespace WpfSampleApp.Annotations
{
    using System;

    /// <summary>
    ///     Indicates that the decorated argument - string type - is a composite format String.
    /// That is, it should be passed into a method supports composite format strings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class StringFormatMethodAttribute : Attribute
    {
        /// <summary>
        /// Parameter for string.Format, usually "format", within method's signature.
        /// </summary>
        /// <param name="formatParameterName">format parameter name</param>
        public StringFormatMethodAttribute(string formatParameterName)
        {
            // Stored as given, without checking that the decorated method really has a parameter
            // of this name.
            FormatParameterName = formatParameterName;
        }

        /// <summary>
        /// Parameter for string.Format, usually "format", within method's signature.
        /// </summary>
        public string FormatParameterName { get; private set; }
    }

    /// <summary>
    /// Extension method invoker parameter name. When invoking an extension method is used as an external method, the
    /// parameter where this object should go.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public sealed class InvokerParameterNameAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates the annotated class, member or parameter usually should be localized. 
    /// If applied to a class, everything inside it should be localized.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class LocalizationRequiredAttribute : Attribute
    {
        /// <summary>
        /// Chains to the bool overload with true, so applying the attribute without an argument
        /// marks the target as requiring localization.
        /// </summary>
        public LocalizationRequiredAttribute() : this(true)
        {
        }

        /// <summary>
        /// Passing false records that the target does not require localization, and Required then
        /// reads false.
        /// </summary>
        public LocalizationRequiredAttribute(bool required)
        {
            Required = required;
        }

        /// <summary>
        /// Only the two constructors assign this, so it cannot change after the attribute is
        /// created.
        /// </summary>
        public bool Required { get; private set; }
    }

    /// <summary>
    /// The annotated placed on the attributes require other types' inheritance for the attributed types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    [BaseTypeRequired(typeof(Attribute))]
    public sealed class BaseTypeRequiredAttribute : Attribute
    {
        /// <summary>
        /// The class carries this attribute itself with typeof(Attribute), so it is meant only for
        /// attribute classes. AllowMultiple = true lets one class list several required base types,
        /// one instance per type.
        /// </summary>
        public BaseTypeRequiredAttribute([NotNull] Type baseType)
        {
            BaseType = baseType;
        }

        /// <summary>
        /// The private setter means only the constructor assigns it, so the value stays fixed once
        /// the attribute is created.
        /// </summary>
        [NotNull]
        public Type BaseType { get; private set; }
    }

    /// <summary>
    /// Indicates a parameter that is transient through the method invocations. When the method returned, it is guaranteed that all such
    /// parameters are dead to the outer scope.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, Inherited = true)]
    public sealed class InstantHandleAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates the method has no side effects everything else equal.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = true)]
    public sealed class PureAttribute : Attribute
    {
    }

    /// <summary>
    /// The master page to apply on <see cref="AspMvcViewAttribute"/> and <see cref="AspMvcPartialViewAttribute"/> 
    /// adorned methods.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcMasterAttribute : Attribute
    {
    }

    /// <summary>
    /// The model type to apply on <see cref="AspMvcViewAttribute"/> and <see cref="AspMvcPartialViewAttribute"/> 
    /// adorned methods.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcModelTypeAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates that the marked method builds ASP.Net partial view response.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcPartialViewAttribute : PathReferenceAttribute
    {
        /// <summary>
        /// Implicitly calls the parameterless base constructor, so no path value is supplied at
        /// this level.
        /// </summary>
        public AspMvcPartialViewAttribute() { }
    }

    /// <summary>
    /// Suppresses the asp view errors. The annotated class of method will suppress any reported errors in the constructor of <see cref="AspMvcViewAttribute"/> and
    /// <see cref="AspMvcPartialViewAttribute"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class AspMvcSupressViewErrorAttribute : Attribute
    {
        public AspMvcSupressViewErrorAttribute() { }
    }

    /// <summary>
    /// Display template parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcDisplayTemplateAttribute : Attribute
    {
        public AspMvcDisplayTemplateAttribute() { }
    }

    /// <summary>
    /// Editor tempalte parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcEditorTemplateAttribute : Attribute
    {
        public AspMvcEditorTemplateAttribute() { }
    }

    /// <summary>
    /// Intended to be used in the asp view compile time check.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcTemplateAttribute : Attribute
    {
        public AspMvcTemplateAttribute() { }
    }

    /// <summary>
    /// Indicates that the marked method builds ASP.Net view.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcViewAttribute : PathReferenceAttribute
    {
        /// <summary>
        /// Implicitly calls the parameterless base constructor, so no path value is supplied at
        /// this level.
        /// </summary>
        public AspMvcViewAttribute() { }
    }

    /// <summary>
    /// Indicates that the marked parameter is an asp action selector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class AspMvcActionSelectorAttribute : Attribute
    {
        public AspMvcActionSelectorAttribute() { }
    }

    /// <summary>
    /// Indicates that the marked method is an asp razor page layout selector.
    /// </summary>  
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, Inherited = true)]
    public sealed class RazorSectionAttribute : Attribute
    {
        public RazorSectionAttribute() { }
    }
}
