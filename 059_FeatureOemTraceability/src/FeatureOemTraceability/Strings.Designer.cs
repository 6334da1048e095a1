namespace FeatureOemTraceability {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FeatureOemTraceability.Strings", typeof(Strings).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The view model cannot be copied from a model of another type: .
        /// </summary>
        internal static string Cast {
            get {
                return ResourceManager.GetString("Cast", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to At most 5 characters are allowed..
        /// </summary>
        internal static string GCDD_MaxLength5 {
            get {
                return ResourceManager.GetString("GCDD_MaxLength5", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enter the date as day, month and year..
        /// </summary>
        internal static string GCDD_XYYDayMonthYearTooltip {
            get {
                return ResourceManager.GetString("GCDD_XYYDayMonthYearTooltip", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enter the date as week and year..
        /// </summary>
        internal static string GCDD_XYYWeekMonthYearTooltip {
            get {
                return ResourceManager.GetString("GCDD_XYYWeekMonthYearTooltip", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The identification number must be a whole number of at most 20 digits, up to 18446744073709551615..
        /// </summary>
        internal static string IdentificationSizeExceeded {
            get {
                return ResourceManager.GetString("IdentificationSizeExceeded", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The GTIN may hold digits only..
        /// </summary>
        internal static string MsgGtinErrorDigitsOnly {
            get {
                return ResourceManager.GetString("MsgGtinErrorDigitsOnly", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The number has the wrong length or is not a whole number..
        /// </summary>
        internal static string MsgIorlcDocIdentificationNumberErrorAccept {
            get {
                return ResourceManager.GetString("MsgIorlcDocIdentificationNumberErrorAccept", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ASCII.
        /// </summary>
        internal static string ViewModel_AsciiType {
            get {
                return ResourceManager.GetString("ViewModel_AsciiType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Decimal.
        /// </summary>
        internal static string ViewModel_DecimalType {
            get {
                return ResourceManager.GetString("ViewModel_DecimalType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Hex.
        /// </summary>
        internal static string ViewModel_HexType {
            get {
                return ResourceManager.GetString("ViewModel_HexType", resourceCulture);
            }
        }
    }
}
