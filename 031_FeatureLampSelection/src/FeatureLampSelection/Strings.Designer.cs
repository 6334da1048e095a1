namespace FeatureLampSelection {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal partial class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager Resources {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FeatureLampSelection.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo ResourceCulture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string HeaderText {
            get {
                return Resources.GetString("EndParam", resourceCulture);
            }
        }
        
        internal static string TitleText {
            get {
                return Resources.GetString("EqualsSign", resourceCulture);
            }
        }
        
        internal static string LabelText {
            get {
                return Resources.GetString("LabelText", resourceCulture);
            }
        }
        
        internal static string HelpText {
            get {
                return Resources.GetString("HelpText", resourceCulture);
            }
        }
        
        internal static string TooltipText {
            get {
                return Resources.GetString("TooltipText", resourceCulture);
            }
        }
        
        internal static string SelectionName {
            get {
                return Resources.GetString("LampSelection", resourceCulture);
            }
        }
        
        internal static string WarningText {
            get {
                return Resources.GetString("SelectedTemplateId", resourceCulture);
            }
        }
        
        internal static string PromptText {
            get {
                return Resources.GetString("Version", resourceCulture);
            }
        }
    }
}
