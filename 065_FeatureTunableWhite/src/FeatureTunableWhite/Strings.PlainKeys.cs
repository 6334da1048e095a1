namespace FeatureTunableWhite
{
    internal partial class Strings
    {
        internal static string ConfigurationMethod_XY
        {
            get { return ResourceManager.GetString("ConfigurationMethod_XY", resourceCulture); }
        }

        internal static string ConfigurationMethod_TC
        {
            get { return ResourceManager.GetString("ConfigurationMethod_TC", resourceCulture); }
        }

        internal static string LightOutputOverTc_Constant
        {
            get { return ResourceManager.GetString("LightOutputOverTc_Constant", resourceCulture); }
        }

        internal static string LightOutputOverTc_Flexible
        {
            get { return ResourceManager.GetString("LightOutputOverTc_Flexible", resourceCulture); }
        }

        internal static string Title
        {
            get { return ResourceManager.GetString("Title", resourceCulture); }
        }
    }
}
