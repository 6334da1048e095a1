/// <summary>
///  A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
internal class Strings
{
    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    internal Strings()
    {
    }

    /// <summary>
    ///  Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if (object.ReferenceEquals(resourceMan, null))
            {
                resourceMan = new global::System.Resources.ResourceManager("FeatureActiveCooling.Strings", typeof(Strings).Assembly);
            }
            return resourceMan;
        }
    }

    /// <summary>
    ///  Overrides the current thread's CurrentUICulture property for all
    ///  resource lookups using this strongly typed resource class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
    {
        get { return resourceCulture; }
        set { resourceCulture = value; }
    }

    /// <summary>
    ///  Looks up a localized string similar to The fan minimum level must not be above the fan starting level..
    /// </summary>
    internal static string Message06
    {
        get { return ResourceManager.GetString("Message06", resourceCulture); }
    }

    /// <summary>
    ///  Looks up a localized string similar to The fan start temperature must not be above the fan max temperature..
    /// </summary>
    internal static string Message07
    {
        get { return ResourceManager.GetString("Message07", resourceCulture); }
    }

    /// <summary>
    ///  Looks up a localized string similar to The fan starting level must not be above the fan max level..
    /// </summary>
    internal static string Message08
    {
        get { return ResourceManager.GetString("Message08", resourceCulture); }
    }
}
