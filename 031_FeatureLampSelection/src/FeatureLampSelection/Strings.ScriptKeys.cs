namespace FeatureLampSelection {
    
    
    /// <summary>
    ///   The keys the lamp selection script reads: its table columns, the lamp type names and the
    ///   text for an unknown lamp type.
    /// </summary>
    internal partial class Strings {
        
        internal static string LampQty {
            get {
                return Resources.GetString("LampQty", resourceCulture);
            }
        }
        
        internal static string LampType {
            get {
                return Resources.GetString("LampType", resourceCulture);
            }
        }
        
        internal static string LampVersion {
            get {
                return Resources.GetString("LampVersion", resourceCulture);
            }
        }
        
        internal static string MappingUndefined {
            get {
                return Resources.GetString("MappingUndefined", resourceCulture);
            }
        }
        
        internal static string LampType_0 {
            get {
                return Resources.GetString("LampType_0", resourceCulture);
            }
        }
        
        internal static string LampType_1 {
            get {
                return Resources.GetString("LampType_1", resourceCulture);
            }
        }
        
        internal static string LampType_2 {
            get {
                return Resources.GetString("LampType_2", resourceCulture);
            }
        }
        
        internal static string LampType_3 {
            get {
                return Resources.GetString("LampType_3", resourceCulture);
            }
        }
        
        internal static string LampType_4 {
            get {
                return Resources.GetString("LampType_4", resourceCulture);
            }
        }
        
        internal static string LampType_5 {
            get {
                return Resources.GetString("LampType_5", resourceCulture);
            }
        }
        
        internal static string LampType_6 {
            get {
                return Resources.GetString("LampType_6", resourceCulture);
            }
        }
        
        internal static string LampType_7 {
            get {
                return Resources.GetString("LampType_7", resourceCulture);
            }
        }
        
        internal static string LampType_8 {
            get {
                return Resources.GetString("LampType_8", resourceCulture);
            }
        }
        
        internal static string LampType_9 {
            get {
                return Resources.GetString("LampType_9", resourceCulture);
            }
        }
        
        internal static string LampType_10 {
            get {
                return Resources.GetString("LampType_10", resourceCulture);
            }
        }
        
        internal static string LampType_11 {
            get {
                return Resources.GetString("LampType_11", resourceCulture);
            }
        }
        
        internal static string LampType_12 {
            get {
                return Resources.GetString("LampType_12", resourceCulture);
            }
        }
        
        internal static string LampType_13 {
            get {
                return Resources.GetString("LampType_13", resourceCulture);
            }
        }
        
        internal static string LampType_14 {
            get {
                return Resources.GetString("LampType_14", resourceCulture);
            }
        }
        
        internal static string LampType_15 {
            get {
                return Resources.GetString("LampType_15", resourceCulture);
            }
        }
        
        internal static string LampType_16 {
            get {
                return Resources.GetString("LampType_16", resourceCulture);
            }
        }
        
        internal static string LampType_17 {
            get {
                return Resources.GetString("LampType_17", resourceCulture);
            }
        }
        
        internal static string LampType_18 {
            get {
                return Resources.GetString("LampType_18", resourceCulture);
            }
        }
        
        internal static string LampType_19 {
            get {
                return Resources.GetString("LampType_19", resourceCulture);
            }
        }
        
        internal static string LampType_20 {
            get {
                return Resources.GetString("LampType_20", resourceCulture);
            }
        }
        
        internal static string LampType_21 {
            get {
                return Resources.GetString("LampType_21", resourceCulture);
            }
        }
        
        internal static string LampType_22 {
            get {
                return Resources.GetString("LampType_22", resourceCulture);
            }
        }
        
        internal static string LampType_23 {
            get {
                return Resources.GetString("LampType_23", resourceCulture);
            }
        }
        
        internal static string LampType_24 {
            get {
                return Resources.GetString("LampType_24", resourceCulture);
            }
        }
        
        internal static string LampType_25 {
            get {
                return Resources.GetString("LampType_25", resourceCulture);
            }
        }
        
        internal static string LampType_26 {
            get {
                return Resources.GetString("LampType_26", resourceCulture);
            }
        }
        
        internal static string LampType_27 {
            get {
                return Resources.GetString("LampType_27", resourceCulture);
            }
        }
        
        internal static string LampType_28 {
            get {
                return Resources.GetString("LampType_28", resourceCulture);
            }
        }
        
        internal static string LampType_29 {
            get {
                return Resources.GetString("LampType_29", resourceCulture);
            }
        }
        
        internal static string LampType_30 {
            get {
                return Resources.GetString("LampType_30", resourceCulture);
            }
        }
        
        internal static string LampType_31 {
            get {
                return Resources.GetString("LampType_31", resourceCulture);
            }
        }
        
        internal static string LampType_32 {
            get {
                return Resources.GetString("LampType_32", resourceCulture);
            }
        }
        
        internal static string LampType_33 {
            get {
                return Resources.GetString("LampType_33", resourceCulture);
            }
        }
        
        internal static string LampType_34 {
            get {
                return Resources.GetString("LampType_34", resourceCulture);
            }
        }
        
        internal static string LampType_35 {
            get {
                return Resources.GetString("LampType_35", resourceCulture);
            }
        }
        
        internal static string LampType_36 {
            get {
                return Resources.GetString("LampType_36", resourceCulture);
            }
        }
        
        internal static string LampType_37 {
            get {
                return Resources.GetString("LampType_37", resourceCulture);
            }
        }
        
        internal static string LampType_38 {
            get {
                return Resources.GetString("LampType_38", resourceCulture);
            }
        }
        
        internal static string LampType_39 {
            get {
                return Resources.GetString("LampType_39", resourceCulture);
            }
        }
        
        internal static string LampType_40 {
            get {
                return Resources.GetString("LampType_40", resourceCulture);
            }
        }
        
        internal static string LampType_41 {
            get {
                return Resources.GetString("LampType_41", resourceCulture);
            }
        }
        
        internal static string LampType_42 {
            get {
                return Resources.GetString("LampType_42", resourceCulture);
            }
        }
        
        internal static string LampType_43 {
            get {
                return Resources.GetString("LampType_43", resourceCulture);
            }
        }
    }
}
