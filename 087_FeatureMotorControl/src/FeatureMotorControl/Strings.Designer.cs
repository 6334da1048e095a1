namespace FeatureMotorControl {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FeatureMotorControl.Strings", typeof(Strings).Assembly);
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
        
        internal static string NCS_MESSAGE_PAN_ANGLE_MIN_LIMIT_FAIL {
            get {
                return ResourceManager.GetString("NCS_MESSAGE_PAN_ANGLE_MIN_LIMIT_FAIL", resourceCulture);
            }
        }
        
        internal static string NCS_MESSAGE_PAN_SPEED_MIN_LIMIT_FAIL {
            get {
                return ResourceManager.GetString("NCS_MESSAGE_PAN_SPEED_MIN_LIMIT_FAIL", resourceCulture);
            }
        }
        
        internal static string NCS_MESSAGE_TILT_ANGLE_MIN_LIMIT_FAIL {
            get {
                return ResourceManager.GetString("NCS_MESSAGE_TILT_ANGLE_MIN_LIMIT_FAIL", resourceCulture);
            }
        }
        
        internal static string NCS_MESSAGE_TILT_SPEED_MIN_LIMIT_FAIL {
            get {
                return ResourceManager.GetString("NCS_MESSAGE_TILT_SPEED_MIN_LIMIT_FAIL", resourceCulture);
            }
        }
        
        internal static string NCS_MESSAGE_ZOOM_ANGLE_MIN_LIMIT_FAIL {
            get {
                return ResourceManager.GetString("NCS_MESSAGE_ZOOM_ANGLE_MIN_LIMIT_FAIL", resourceCulture);
            }
        }
        
        internal static string NCS_MESSAGE_ZOOM_SPEED_MIN_LIMIT_FAIL {
            get {
                return ResourceManager.GetString("NCS_MESSAGE_ZOOM_SPEED_MIN_LIMIT_FAIL", resourceCulture);
            }
        }
        
        internal static string RM_MESSAGE_CURRENT_PAN_SPEED_LIMIT_FAIL {
            get {
                return ResourceManager.GetString("RM_MESSAGE_CURRENT_PAN_SPEED_LIMIT_FAIL", resourceCulture);
            }
        }
        
        internal static string RM_MESSAGE_CURRENT_TILT_SPEED_LIMIT_FAIL {
            get {
                return ResourceManager.GetString("RM_MESSAGE_CURRENT_TILT_SPEED_LIMIT_FAIL", resourceCulture);
            }
        }
        
        internal static string RM_MESSAGE_CURRENT_ZOOM_SPEED_LIMIT_FAIL {
            get {
                return ResourceManager.GetString("RM_MESSAGE_CURRENT_ZOOM_SPEED_LIMIT_FAIL", resourceCulture);
            }
        }
        
        internal static string RM_MESSAGE_PAN_ANGLE_MAX_LIMIT_FAIL {
            get {
                return ResourceManager.GetString("RM_MESSAGE_PAN_ANGLE_MAX_LIMIT_FAIL", resourceCulture);
            }
        }
        
        internal static string RM_MESSAGE_PAN_SPEED_MAX_LIMIT_FAIL {
            get {
                return ResourceManager.GetString("RM_MESSAGE_PAN_SPEED_MAX_LIMIT_FAIL", resourceCulture);
            }
        }
        
        internal static string RM_MESSAGE_TILT_ANGLE_MAX_LIMIT_FAIL {
            get {
                return ResourceManager.GetString("RM_MESSAGE_TILT_ANGLE_MAX_LIMIT_FAIL", resourceCulture);
            }
        }
        
        internal static string RM_MESSAGE_TILT_SPEED_MAX_LIMIT_FAIL {
            get {
                return ResourceManager.GetString("RM_MESSAGE_TILT_SPEED_MAX_LIMIT_FAIL", resourceCulture);
            }
        }
        
        internal static string RM_MESSAGE_ZOOM_ANGLE_MAX_LIMIT_FAIL {
            get {
                return ResourceManager.GetString("RM_MESSAGE_ZOOM_ANGLE_MAX_LIMIT_FAIL", resourceCulture);
            }
        }
        
        internal static string RM_MESSAGE_ZOOM_SPEED_MAX_LIMIT_FAIL {
            get {
                return ResourceManager.GetString("RM_MESSAGE_ZOOM_SPEED_MAX_LIMIT_FAIL", resourceCulture);
            }
        }
        
        internal static string rn {
            get {
                return ResourceManager.GetString("rn", resourceCulture);
            }
        }
        
        internal static string ro {
            get {
                return ResourceManager.GetString("ro", resourceCulture);
            }
        }
        
        internal static string rp {
            get {
                return ResourceManager.GetString("rp", resourceCulture);
            }
        }
        
        internal static string sj {
            get {
                return ResourceManager.GetString("sj", resourceCulture);
            }
        }
        
        internal static string sk {
            get {
                return ResourceManager.GetString("sk", resourceCulture);
            }
        }
        
        internal static string sl {
            get {
                return ResourceManager.GetString("sl", resourceCulture);
            }
        }
        
        internal static string sm {
            get {
                return ResourceManager.GetString("sm", resourceCulture);
            }
        }
        
        internal static string sn {
            get {
                return ResourceManager.GetString("sn", resourceCulture);
            }
        }
        
        internal static string so {
            get {
                return ResourceManager.GetString("so", resourceCulture);
            }
        }
        
        internal static string sp {
            get {
                return ResourceManager.GetString("sp", resourceCulture);
            }
        }
        
        internal static string sq {
            get {
                return ResourceManager.GetString("sq", resourceCulture);
            }
        }
        
        internal static string sr {
            get {
                return ResourceManager.GetString("sr", resourceCulture);
            }
        }
        
        internal static string ss {
            get {
                return ResourceManager.GetString("ss", resourceCulture);
            }
        }
        
        internal static string st {
            get {
                return ResourceManager.GetString("st", resourceCulture);
            }
        }
        
        internal static string su {
            get {
                return ResourceManager.GetString("su", resourceCulture);
            }
        }
        
        internal static string sv {
            get {
                return ResourceManager.GetString("sv", resourceCulture);
            }
        }
        
        internal static string sw {
            get {
                return ResourceManager.GetString("sw", resourceCulture);
            }
        }
        
        internal static string sx {
            get {
                return ResourceManager.GetString("sx", resourceCulture);
            }
        }
        
        internal static string sy {
            get {
                return ResourceManager.GetString("sy", resourceCulture);
            }
        }
        
        internal static string sz {
            get {
                return ResourceManager.GetString("sz", resourceCulture);
            }
        }
        
        internal static string ta {
            get {
                return ResourceManager.GetString("ta", resourceCulture);
            }
        }
        
        internal static string tb {
            get {
                return ResourceManager.GetString("tb", resourceCulture);
            }
        }
        
        internal static string tc {
            get {
                return ResourceManager.GetString("tc", resourceCulture);
            }
        }
    }
}
