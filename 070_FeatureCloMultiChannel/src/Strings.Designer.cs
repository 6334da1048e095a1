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
                resourceMan = new global::System.Resources.ResourceManager("FeatureCloMultiChannel.Strings", typeof(Strings).Assembly);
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
    ///  Looks up a localized string similar to The schedule holds a step that is not valid..
    /// </summary>
    internal static string CLOIncorrectScene
    {
        get { return ResourceManager.GetString("CLOIncorrectScene", resourceCulture); }
    }

    /// <summary>
    ///  Looks up a localized string similar to Step {0}: the first step must start at 0 working hours..
    /// </summary>
    internal static string CLOIncorrectWorkingHours0
    {
        get { return ResourceManager.GetString("CLOIncorrectWorkingHours0", resourceCulture); }
    }

    /// <summary>
    ///  Looks up a localized string similar to Step {0}: the working hours must be higher than those of the step before. .
    /// </summary>
    internal static string CLOIncorrectWorkingHoursHigher
    {
        get { return ResourceManager.GetString("CLOIncorrectWorkingHoursHigher", resourceCulture); }
    }

    /// <summary>
    ///  Looks up a localized string similar to Step {0}: the working hours must differ from those of the step before. .
    /// </summary>
    internal static string CLOIncorrectWorkingHoursSame
    {
        get { return ResourceManager.GetString("CLOIncorrectWorkingHoursSame", resourceCulture); }
    }
}
