namespace Traceability
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [DebuggerNonUserCode]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class TraceabilityStrings
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal TraceabilityStrings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("Traceability.TraceabilityStrings", typeof(TraceabilityStrings).Assembly);
                    resourceMan = temp;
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

        internal static string MessageTwo => ResourceManager.GetString("MessageTwo", resourceCulture);

        internal static string MessageThree => ResourceManager.GetString("MessageThree", resourceCulture);
    }
}
