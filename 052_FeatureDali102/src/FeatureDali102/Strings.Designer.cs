namespace FeatureDali102 {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FeatureDali102.Strings", typeof(Strings).Assembly);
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
        ///   Looks up a localized string similar to Extended fade time base.
        /// </summary>
        internal static string LocalizedText01 {
            get {
                return ResourceManager.GetString("LocalizedText01", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Extended fade time multiplier.
        /// </summary>
        internal static string LocalizedText02 {
            get {
                return ResourceManager.GetString("LocalizedText02", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fade rate.
        /// </summary>
        internal static string LocalizedText03 {
            get {
                return ResourceManager.GetString("LocalizedText03", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fade time.
        /// </summary>
        internal static string LocalizedText04 {
            get {
                return ResourceManager.GetString("LocalizedText04", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Gear groups.
        /// </summary>
        internal static string LocalizedText05 {
            get {
                return ResourceManager.GetString("LocalizedText05", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The operating mode is out of range..
        /// </summary>
        internal static string LocalizedText06 {
            get {
                return ResourceManager.GetString("LocalizedText06", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The short address is out of range..
        /// </summary>
        internal static string LocalizedText07 {
            get {
                return ResourceManager.GetString("LocalizedText07", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Max level.
        /// </summary>
        internal static string LocalizedText08 {
            get {
                return ResourceManager.GetString("LocalizedText08", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The max level is below the min level..
        /// </summary>
        internal static string LocalizedText09 {
            get {
                return ResourceManager.GetString("LocalizedText09", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Min level.
        /// </summary>
        internal static string LocalizedText10 {
            get {
                return ResourceManager.GetString("LocalizedText10", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The min level is above the max level..
        /// </summary>
        internal static string LocalizedText11 {
            get {
                return ResourceManager.GetString("LocalizedText11", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Operating mode.
        /// </summary>
        internal static string LocalizedText12 {
            get {
                return ResourceManager.GetString("LocalizedText12", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Power on level.
        /// </summary>
        internal static string LocalizedText13 {
            get {
                return ResourceManager.GetString("LocalizedText13", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scene 0.
        /// </summary>
        internal static string LocalizedText14 {
            get {
                return ResourceManager.GetString("LocalizedText14", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scene 1.
        /// </summary>
        internal static string LocalizedText15 {
            get {
                return ResourceManager.GetString("LocalizedText15", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scene 10.
        /// </summary>
        internal static string LocalizedText16 {
            get {
                return ResourceManager.GetString("LocalizedText16", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scene 11.
        /// </summary>
        internal static string LocalizedText17 {
            get {
                return ResourceManager.GetString("LocalizedText17", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scene 12.
        /// </summary>
        internal static string LocalizedText18 {
            get {
                return ResourceManager.GetString("LocalizedText18", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scene 13.
        /// </summary>
        internal static string LocalizedText19 {
            get {
                return ResourceManager.GetString("LocalizedText19", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scene 14.
        /// </summary>
        internal static string LocalizedText20 {
            get {
                return ResourceManager.GetString("LocalizedText20", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scene 15.
        /// </summary>
        internal static string LocalizedText21 {
            get {
                return ResourceManager.GetString("LocalizedText21", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scene 2.
        /// </summary>
        internal static string LocalizedText22 {
            get {
                return ResourceManager.GetString("LocalizedText22", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scene 3.
        /// </summary>
        internal static string LocalizedText23 {
            get {
                return ResourceManager.GetString("LocalizedText23", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scene 4.
        /// </summary>
        internal static string LocalizedText24 {
            get {
                return ResourceManager.GetString("LocalizedText24", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scene 5.
        /// </summary>
        internal static string LocalizedText25 {
            get {
                return ResourceManager.GetString("LocalizedText25", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scene 6.
        /// </summary>
        internal static string LocalizedText26 {
            get {
                return ResourceManager.GetString("LocalizedText26", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scene 7.
        /// </summary>
        internal static string LocalizedText27 {
            get {
                return ResourceManager.GetString("LocalizedText27", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scene 8.
        /// </summary>
        internal static string LocalizedText28 {
            get {
                return ResourceManager.GetString("LocalizedText28", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scene 9.
        /// </summary>
        internal static string LocalizedText29 {
            get {
                return ResourceManager.GetString("LocalizedText29", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Short address.
        /// </summary>
        internal static string LocalizedText30 {
            get {
                return ResourceManager.GetString("LocalizedText30", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to System failure level.
        /// </summary>
        internal static string LocalizedText31 {
            get {
                return ResourceManager.GetString("LocalizedText31", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Copying the DALI 102 data failed: the source is not a DALI 102 model..
        /// </summary>
        internal static string CopyingDataFailMessage {
            get {
                return ResourceManager.GetString("CopyingDataFailMessage", resourceCulture);
            }
        }
    }
}
