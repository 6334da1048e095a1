/*
 * Constructing a CipherHelper calls AssemblyLoading.EnableDynamicLoadingForDlls with the executing
 * assembly, the "BouncyCastle.Crypto" library name and a settings name, before any of the static
 * fields are used.
 */
using System.Collections.Generic;
using Utility;

internal class CipherHelper
{
    #region Variables
    private static readonly int _keySize;
    private static readonly int _macBitSize;
    private static readonly int _nonceBitSize;
    private static string[] _key;
    #endregion

    internal CipherHelper()
    {
        AssemblyLoading.EnableDynamicLoadingForDlls(System.Reflection.Assembly.GetExecutingAssembly(),
                                                    new List<string> { "BouncyCastle.Crypto" },
                                                    "Lantetro.Lighting.Labs.Gui.TestSettings");
    }
}
