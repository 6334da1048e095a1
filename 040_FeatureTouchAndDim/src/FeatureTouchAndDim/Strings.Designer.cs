using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

namespace FeatureTouchAndDim
{
	/// <summary>
	///   A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	[DebuggerNonUserCode]
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	internal class Strings
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		/// <summary>
		///   Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManagerInstance
		{
			get
			{
				if (resourceMan == null)
				{
					ResourceManager resourceManager = new ResourceManager("FeatureTouchAndDim.Strings", typeof(Strings).Assembly);
					resourceMan = resourceManager;
				}
				return resourceMan;
			}
		}

		/// <summary>
		///   Overrides the current thread's CurrentUICulture property for all
		///   resource lookups using this strongly typed resource class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo CurrentCulture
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

		internal static string LocalizedTextPrimary
		{
			get
			{
				return ResourceManagerInstance.GetString(ResourceStrings.GetString(19039), resourceCulture);
			}
		}

		internal static string LocalizedTextSecondary
		{
			get
			{
				return ResourceManagerInstance.GetString(ResourceStrings.GetString(19066), resourceCulture);
			}
		}

		internal static string LocalizedTextTertiary
		{
			get
			{
				return ResourceManagerInstance.GetString(ResourceStrings.GetString(19355), resourceCulture);
			}
		}

		internal static string LocalizedTextQuaternary
		{
			get
			{
				return ResourceManagerInstance.GetString(ResourceStrings.GetString(19405), resourceCulture);
			}
		}

		internal static string LocalizedTextQuinary
		{
			get
			{
				return ResourceManagerInstance.GetString(ResourceStrings.GetString(19435), resourceCulture);
			}
		}

		internal static string LocalizedTextSenary
		{
			get
			{
				return ResourceManagerInstance.GetString(ResourceStrings.GetString(19221), resourceCulture);
			}
		}

		internal Strings()
		{
		}
	}
}
