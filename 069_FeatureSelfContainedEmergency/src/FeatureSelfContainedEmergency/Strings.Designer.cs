namespace FeatureSelfContainedEmergency
{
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
                    resourceMan = new global::System.Resources.ResourceManager("FeatureSelfContainedEmergency.Strings", typeof(Strings).Assembly);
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
        ///  Looks up a localized string similar to The duration test acceptance time is fixed for this region..
        /// </summary>
        internal static string EmDurationTestAcceptTimeReadOnlyMessage
        {
            get { return ResourceManager.GetString("EmDurationTestAcceptTimeReadOnlyMessage", resourceCulture); }
        }

        /// <summary>
        ///  Looks up a localized string similar to The battery capacity is not available for this battery type..
        /// </summary>
        internal static string EmBatteryCapacityMessage
        {
            get { return ResourceManager.GetString("EmBatteryCapacityMessage", resourceCulture); }
        }

        /// <summary>
        ///  Looks up a localized string similar to The function test interval is fixed in this self-test mode..
        /// </summary>
        internal static string EmFunctionTestIntervalMessage
        {
            get { return ResourceManager.GetString("EmFunctionTestIntervalMessage", resourceCulture); }
        }

        /// <summary>
        ///  Looks up a localized string similar to The duration test interval is fixed in this self-test mode..
        /// </summary>
        internal static string EmDurationTestIntervalMessage
        {
            get { return ResourceManager.GetString("EmDurationTestIntervalMessage", resourceCulture); }
        }
    }
}
