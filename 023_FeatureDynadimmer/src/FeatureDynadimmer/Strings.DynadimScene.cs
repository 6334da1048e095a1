namespace FeatureDynadimmer {
    
    /// <summary>
    ///   The keys the dynadimmer scene reads for its time, dim level, fade time and CCT labels.
    /// </summary>
    internal partial class Strings {
        
        internal static string DynadimScene_DynadimScene_Time {
            get {
                return ResourceManager.GetString("DynadimScene_DynadimScene_Time", resourceCulture);
            }
        }
        
        internal static string DynadimScene_DynadimScene_DimLevel {
            get {
                return ResourceManager.GetString("DynadimScene_DynadimScene_DimLevel", resourceCulture);
            }
        }
        
        internal static string DynadimScene_DynadimScene_FadeTime {
            get {
                return ResourceManager.GetString("DynadimScene_DynadimScene_FadeTime", resourceCulture);
            }
        }
        
        internal static string DynadimScene_DynadimScene_CCT {
            get {
                return ResourceManager.GetString("DynadimScene_DynadimScene_CCT", resourceCulture);
            }
        }
    }
}
