/*
 * Supplies localized UI strings for the tunable-white feature through one ResourceManager bound to
 * this assembly and created on first use. Each LocalizedTextNN property does a fresh lookup on
 * every read. It passes a key from ResourceMessages.qr together with the optional ResourceCulture
 * override. Other classes read these as display names; DutyCyclesParameter, for example, uses
 * LocalizedText09, LocalizedText15 and LocalizedText10 for its two children and for itself.
 */
namespace FeatureTunableWhite
{
    using System.Globalization;
    using System.Resources;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal partial class Strings
    {
        /// <summary>
        /// Set on the first read of ResourceManager and reused by every later lookup.
        /// </summary>
        private static ResourceManager resourceMan;

        /// <summary>
        /// Null until assigned; while null, GetString resolves against the current thread's
        /// CurrentUICulture.
        /// </summary>
        private static CultureInfo resourceCulture;

        /// <summary>
        /// The constructor is internal and empty; every member is static, so no instance is needed
        /// to read a string.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                // Creation takes no lock: two threads arriving together may each build a manager,
                // and the last assignment is the one kept.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name from ResourceMessages.qr has to match a resource embedded in
                    // this assembly; otherwise later GetString calls throw
                    // MissingManifestResourceException.
                    var stringManager = new ResourceManager(ResourceMessages.qr(39072), typeof(Strings).Assembly);
                    resourceMan = stringManager;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static CultureInfo ResourceCulture
        {
            get
            {
                return resourceCulture;
            }
            // The field is static, so setting it affects every later lookup on all threads;
            // assigning null again goes back to the thread's UI culture.
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Every property below follows this pattern. Nothing is cached, so a culture change takes
        /// effect on the next read, and GetString returns null when the key is missing from the
        /// resolved resource set and its fallbacks.
        /// </summary>
        internal static string LocalizedText01
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(38980), resourceCulture);
            }
        }

        internal static string LocalizedText02
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39023), resourceCulture);
            }
        }

        internal static string LocalizedText03
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39031), resourceCulture);
            }
        }

        internal static string LocalizedText04
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(38915), resourceCulture);
            }
        }

        internal static string LocalizedText05
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(38939), resourceCulture);
            }
        }

        internal static string LocalizedText06
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(38954), resourceCulture);
            }
        }

        internal static string LocalizedText07
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(38974), resourceCulture);
            }
        }

        internal static string LocalizedText08
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(38964), resourceCulture);
            }
        }

        /// <summary>
        /// Used by DutyCyclesParameter as the display name of its DutyCycle child.
        /// </summary>
        internal static string LocalizedText09
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(38962), resourceCulture);
            }
        }

        /// <summary>
        /// Used as the composite's name by the three-argument DutyCyclesParameter constructor; the
        /// copy constructor reuses the source's Name instead.
        /// </summary>
        internal static string LocalizedText10
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39364), resourceCulture);
            }
        }

        internal static string LocalizedText11
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39385), resourceCulture);
            }
        }

        internal static string LocalizedText12
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39310), resourceCulture);
            }
        }

        internal static string LocalizedText13
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39323), resourceCulture);
            }
        }

        internal static string LocalizedText14
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39354), resourceCulture);
            }
        }

        /// <summary>
        /// Used by DutyCyclesParameter as the display name of its Mirek child.
        /// </summary>
        internal static string LocalizedText15
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39236), resourceCulture);
            }
        }

        internal static string LocalizedText16
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39234), resourceCulture);
            }
        }

        internal static string LocalizedText17
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39268), resourceCulture);
            }
        }

        internal static string LocalizedText18
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39294), resourceCulture);
            }
        }

        /// <summary>
        /// Each property's key comes only from its own ResourceMessages.qr argument, and those
        /// arguments do not follow the property numbering, so the number in a property name does
        /// not determine which resource it reads.
        /// </summary>
        internal static string LocalizedText19
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39182), resourceCulture);
            }
        }

        internal static string LocalizedText20
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39168), resourceCulture);
            }
        }

        internal static string LocalizedText21
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39195), resourceCulture);
            }
        }

        internal static string LocalizedText22
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39205), resourceCulture);
            }
        }

        internal static string LocalizedText23
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39223), resourceCulture);
            }
        }

        internal static string LocalizedText24
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39620), resourceCulture);
            }
        }

        internal static string LocalizedText25
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39642), resourceCulture);
            }
        }

        internal static string LocalizedText26
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39660), resourceCulture);
            }
        }

        internal static string LocalizedText27
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39552), resourceCulture);
            }
        }

        internal static string LocalizedText28
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39576), resourceCulture);
            }
        }

        internal static string LocalizedText29
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39595), resourceCulture);
            }
        }

        internal static string LocalizedText30
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39615), resourceCulture);
            }
        }

        internal static string LocalizedText31
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39492), resourceCulture);
            }
        }

        /// <summary>
        /// Like the others, it reads resourceCulture at call time, so two reads can return
        /// different text if ResourceCulture changes between them.
        /// </summary>
        internal static string LocalizedText32
        {
            get
            {
                return ResourceManager.GetString(ResourceMessages.qr(39490), resourceCulture);
            }
        }
    }
}
