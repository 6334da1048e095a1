namespace FeatureEol
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0"), CompilerGenerated]
    internal class Strings
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Strings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("FeatureEol.Strings", typeof(Strings).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string EOLValueTitle
        {
            get
            {
                return ResourceManager.GetString("EOLValueTitle", resourceCulture);
            }
        }

        internal static string EOL_Message_Validation_Step_Size_Required
        {
            get
            {
                return ResourceManager.GetString("EOL_Message_Validation_Step_Size_Required", resourceCulture);
            }
        }

        internal static string ValueFormatExceptionString
        {
            get
            {
                return ResourceManager.GetString("ValueFormatExceptionString", resourceCulture);
            }
        }
    }
}
