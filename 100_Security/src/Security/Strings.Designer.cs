using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Security;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
[DebuggerNonUserCode]
internal class Strings
{
	private static ResourceManager resourceMan;

	private static CultureInfo resourceCulture;

	internal Strings()
	{
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	internal static ResourceManager ResourceManagerInstance
	{
		get
		{
			if (resourceMan == null)
			{
				resourceMan = new ResourceManager(ResourceNames.mv(6985), typeof(Strings).Assembly);
			}
			return resourceMan;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	internal static CultureInfo ResourceCulture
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

	internal static string LocalizedText1 => ResourceManagerInstance.GetString(Language.Security.Strings.GetCurrentWindPressureCommand, resourceCulture);

	internal static string LocalizedText2 => ResourceManagerInstance.GetString(Language.Security.Strings.SetCurrentWindPressureCommand, resourceCulture);

	internal static string LocalizedText3 => ResourceManagerInstance.GetString(Language.Security.Strings.PressLessThanAppliedError, resourceCulture);

	internal static string LocalizedText4 => ResourceManagerInstance.GetString(Language.Security.Strings.InvalidEventError, resourceCulture);

	internal static string LocalizedText5 => ResourceManagerInstance.GetString(Language.Security.Strings.ReadingCurrentWindPressureFailedError, resourceCulture);

	internal static string LocalizedText6 => ResourceManagerInstance.GetString(Language.Security.Strings.WritingInitialWindPressureFailedError, resourceCulture);

	internal static string LocalizedText7 => ResourceManagerInstance.GetString(Language.Security.Strings.PasswordFeature, resourceCulture);

	internal static string LocalizedText8 => ResourceManagerInstance.GetString(Language.Security.Strings.Failed, resourceCulture);

	internal static string LocalizedText9 => ResourceManagerInstance.GetString(Language.Security.Strings.IncorrectPassword, resourceCulture);
}
