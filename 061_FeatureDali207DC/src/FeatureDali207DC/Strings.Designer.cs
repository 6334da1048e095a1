using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace FeatureDali207DC
{
  [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
  [DebuggerNonUserCode]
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
        if (object.ReferenceEquals((object) Strings.resourceMan, (object) null))
          Strings.resourceMan = new ResourceManager("FeatureDali207DC.Properties.Resources", typeof (Strings).Assembly);
        return Strings.resourceMan;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo ResourceCulture
    {
      get
      {
        return Strings.resourceCulture;
      }
      set
      {
        Strings.resourceCulture = value;
      }
    }

    internal static string PrimaryMessage
    {
      get
      {
        return Strings.ResourceManager.GetString("RS_Engineering", Strings.resourceCulture);
      }
    }

    internal static string SecondaryMessage
    {
      get
      {
        return Strings.ResourceManager.GetString("RS_Info_Remark", Strings.resourceCulture);
      }
    }
  }
}
