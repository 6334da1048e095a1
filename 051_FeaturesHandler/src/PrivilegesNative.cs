using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

// ReSharper disable InconsistentNaming

internal class PrivilegesNative : IPrivilegeSet
{
    // The licence checks and the debug licence calls go to the managed stand-in of this library
    // (stubs/PrivilegesWin32); the licence-detail calls stay native.
    private const string DLL = @"PrivilegesWin32.dll";

    #region Activation & deactivation

    /// <summary>
    /// The string arguments to the Create*License calls are marshalled as ANSI by default.
    /// </summary>
    [DllImport(DLL, EntryPoint = "CreateCliLicense", CallingConvention = CallingConvention.Cdecl)]
    public static extern void CreateCliLicense(string guid);

    [DllImport(DLL, EntryPoint = "CreateWorkflowLicense", CallingConvention = CallingConvention.Cdecl)]
    public static extern void CreateWorkflowLicense();

    [DllImport(DLL, EntryPoint = "CreateEngineeringLicense", CallingConvention = CallingConvention.Cdecl)]
    public static extern void CreateEngineeringLicense(string guid);

    [DllImport(DLL, EntryPoint = "CreateDevelopmentLicense", CallingConvention = CallingConvention.Cdecl)]
    public static extern void CreateDevelopmentLicense(string guid);

    public static void DisposeLicense() => PrivilegesWin32.PrivilegesHandler.DisposeLicense();

    public static void DebugAddOperationOnFeatureWin32(PrivilegeKind operation, Feature2 feature) => PrivilegesWin32.PrivilegesHandler.DebugAddOperationOnFeatureWin32((int)operation, (int)feature);

    [DllImport(DLL, EntryPoint = "DebugAddOperationOnPluginWin32", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DebugAddOperationOnPluginWin32(PluginOperation operation, Plugin plugin);

    public static void DebugActivateWin32() => PrivilegesWin32.PrivilegesHandler.DebugActivateWin32();

    [DllImport(DLL, EntryPoint = "HookToPrivilegesChangedEventWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern void HookToPrivilegesChangedEvent(PrivilegesChangedCallback func);

    [DllImport(DLL, EntryPoint = "UnHookToPrivilegesChangedEventWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern void UnHookToPrivilegesChangedEvent(PrivilegesChangedCallback func);

    private readonly PrivilegesChangedCallback _eventHandler;

    #endregion

    ~PrivilegesNative()
    {
    }

    internal PrivilegesNative()
    {
        // The delegate is stored in a field so the same instance can be passed to both hook and
        // unhook, and so it stays alive while native code holds the function pointer. A delegate
        // that has been collected would crash when the callback fires.
        _eventHandler = OnPrivilegesChanged;
    }

    public event EventHandler<PrivilegesChangedEventArgs> PrivilegesChangedEvent;

    /// <summary>
    /// Each read calls into native code, so the value can change between reads.
    /// </summary>
    public bool IsActivated => GetIsActivated();

    /// <summary>
    /// Reads and writes go straight to native state, and nothing is cached on the managed side.
    /// </summary>
    public bool IsDeactivatedByUser
    {
        get => GetIsDeactivatedByUser();

        set => SetIsDeactivatedByUser(value);
    }

    /// <summary>
    /// I1 marshals the return as a one-byte bool. Without it the default 4-byte BOOL would read
    /// garbage in the upper bytes.
    /// </summary>
    [DllImport(DLL, EntryPoint = "GetIsActivatedWin32", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool GetIsActivated();

    [DllImport(DLL, EntryPoint = "GetIsDeactivatedByUserWin32", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool GetIsDeactivatedByUser();

    [DllImport(DLL, EntryPoint = "SetIsDeactivatedByUserWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern void SetIsDeactivatedByUser(bool value);

    public void SkipFeatures(List<Feature2> featuresToSkip)
    {
    }

    [DllImport(DLL, EntryPoint = "SetDisplayableLicenseDetailsFeaturesToSkipWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern void SetDisplayableLicenseDetailsFeaturesToSkip(Feature2[] features, Int32 numberOfFeaturesToSkip);

    /// <summary>
    /// A null list throws NullReferenceException here. An empty list passes a zero-length array
    /// with a count of 0.
    /// </summary>
    public void SetDisplayableLicenseDetailsPluginsToSkip(List<Plugin> pluginsToSkip)
    {
        var pluginsAsArray = pluginsToSkip.ToArray();
        SetDisplayableLicenseDetailsPluginsToSkip(pluginsAsArray, pluginsToSkip.Count);
    }

    [DllImport(DLL, EntryPoint = "SetDisplayableLicenseDetailsPluginsToSkipWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern void SetDisplayableLicenseDetailsPluginsToSkip(Plugin[] plugins, Int32 numberOfPluginsToSkip);

    [DllImport(DLL, EntryPoint = "ForceUpdateWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern void ForceUpdate();

    /// <summary>
    /// The license update is triggered natively. Any privilege change is expected to come back
    /// through the PrivilegesChanged callback.
    /// </summary>
    public void ForceUpdateLicense() => ForceUpdate();

    /// <summary>
    /// This return has no MarshalAs, so it is read as a 4-byte BOOL, unlike the I1 queries.
    /// </summary>
    [DllImport(DLL, EntryPoint = "DeActivateWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool DeactivateWin32();

    public bool Deactivate()
    {
        return DeactivateWin32();
    }

    /// <summary>
    /// The address string uses the default ANSI marshalling because no CharSet is given.
    /// </summary>
    [DllImport(DLL, EntryPoint = "UpdateProxySettings32", CallingConvention = CallingConvention.Cdecl)]
    private static extern ProxyUpdateResult EnableProxySettings(string address);

    public ProxyUpdateResult UpdateProxy(string address) => EnableProxySettings(address);

    /// <summary>
    /// The forceCheck argument marshals as a 4-byte BOOL by default.
    /// </summary>
    [DllImport(DLL, EntryPoint = "GetIsLicenseGenuineWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern GenuineCheckResult GetIsLicenseGenuine(bool forceCheck);

    public GenuineCheckResult GetLicenseGenuine(bool forceCheck) => GetIsLicenseGenuine(forceCheck);

    private static bool OperationAllowedOnFeature(Feature2 feature, PrivilegeKind operation) => PrivilegesWin32.PrivilegesHandler.OperationAllowedOnFeatureWin32((int)feature, (int)operation);

    [DllImport(DLL, EntryPoint = "OperationAllowedOnPluginWin32", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool OperationAllowedOnPlugin(Plugin plugin, PluginOperation operation);

    private static bool ShowAllowedOnFeature(Feature2 feature) => PrivilegesWin32.PrivilegesHandler.ShowAllowedOnFeatureWin32((int)feature);

    [DllImport(DLL, EntryPoint = "ShowAllowedOnPluginWin32", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool ShowAllowedOnPlugin(Plugin plugin);

    /// <summary>
    /// The delegate must be Cdecl to match the native callback type. The bool argument uses default
    /// marshalling, which is a 4-byte BOOL, unlike the I1 returns above.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void PrivilegesChangedCallback(bool result);

    #region Dll extern functions

    public bool IsFeatureOperationAllowed(Feature2 feature, PrivilegeKind operation)
    {
        return OperationAllowedOnFeature(feature, operation);
    }

    public bool IsPluginOperationAllowed(Plugin plugin, PluginOperation operation)
    {
        return OperationAllowedOnPlugin(plugin, operation);
    }

    public bool IsFeatureShown(Feature2 feature)
    {
        return ShowAllowedOnFeature(feature);
    }

    public bool IsPluginShown(Plugin plugin)
    {
        return ShowAllowedOnPlugin(plugin);
    }

    [DllImport(DLL, EntryPoint = "GetProfileVisibilityWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr GetProfileVisibility(out int arrayLength);

    [DllImport(DLL, EntryPoint = "GetDisplayablePrivilegesWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr GetDisplayablePrivilegesPointer();

    [DllImport(DLL, EntryPoint = "GetDisplayablePluginPrivilegesWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr GetDisplayablePluginPrivilegesPointer();

    [DllImport(DLL, EntryPoint = "GetDisplayableLicenseDetailsWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr GetDisplayableLicenseDetailsPointer();

    [DllImport(DLL, EntryPoint = "GetDisplayableBackdoorCodeWin32", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr GetDisplayableBackdoorCodePointer();

    [DllImport(DLL, EntryPoint = "GetDisplayablePluginBackdoorCodeWin32", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr GetDisplayablePluginBackdoorCodePointer();

    [DllImport(DLL, EntryPoint = "GetOrderNumberWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr GetOrderNumberPointer();

    [DllImport(DLL, EntryPoint = "FreeDisplayableDetailsWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern void FreeDisplayableDetails(IntPtr properties);

    [DllImport(DLL, EntryPoint = "FreeCharPointerWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern void FreeCharPointer(IntPtr backdoorCode);

    [DllImport(DLL, EntryPoint = "FreeIntArrayPointerWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern void FreeIntArrayPointer(IntPtr profileVisibilityPtr);

    #endregion

    /// <summary>
    /// A zero pointer or zero length returns an empty array and frees nothing. Otherwise exactly
    /// arrayLength ints are copied, and then the native array is released.
    /// </summary>
    public int[] GetProfileVisibility()
    {
        var profileVisibilityPtr = GetProfileVisibility(out int arrayLength);
        if (profileVisibilityPtr == IntPtr.Zero || arrayLength == 0)
        {
            return new int[0];
        }

        var profileVisibility = new int[arrayLength];
        Marshal.Copy(profileVisibilityPtr, profileVisibility, 0, arrayLength);
        FreeIntArrayPointer(profileVisibilityPtr);

        return profileVisibility;
    }

    public Dictionary<string, string> GetDisplayablePrivileges()
    {
        var pointer = GetDisplayablePrivilegesPointer();
        return MapDictionaryPointer(pointer);
    }

    public Dictionary<string, string> GetDisplayablePluginPrivileges()
    {
        var pointer = GetDisplayablePluginPrivilegesPointer();
        return MapDictionaryPointer(pointer);
    }

    public Dictionary<string, string> GetDisplayableLicenseDetails()
    {
        var pointer = GetDisplayableLicenseDetailsPointer();
        return MapDictionaryPointer(pointer);
    }

    public string GetDisplayableBackdoorCode()
    {
        var pointer = GetDisplayableBackdoorCodePointer();

        // The string is copied before FreeCharPointer releases the native buffer, so this order
        // must stay. PtrToStringAnsi returns null for a zero pointer, which is the only way to
        // reach the throw below.
        string backdoorCode = Marshal.PtrToStringAnsi(pointer);
        FreeCharPointer(pointer);

        // The check runs after the free, so a zero pointer is still handed to FreeCharPointer.
        if (backdoorCode == null)
        {
            throw new ContextMarshalException(@"PrivilegesHandler_Win32::GetDisplayableBackdoorCode->ExtendedNotification");
        }

        return backdoorCode;
    }

    public string GetDisplayablePluginBackdoorCode()
    {
        var pointer = GetDisplayablePluginBackdoorCodePointer();

        // This follows the same copy-then-free order as GetDisplayableBackdoorCode. The exception
        // text names the non-plugin method.
        string backdoorCode = Marshal.PtrToStringAnsi(pointer);
        FreeCharPointer(pointer);

        if (backdoorCode == null)
        {
            throw new ContextMarshalException(@"PrivilegesHandler_Win32::GetDisplayableBackdoorCode->ExtendedNotification");
        }

        return backdoorCode;
    }

    public string GetOrderNumber()
    {
        var pointer = GetOrderNumberPointer();

        // The order number is copied to managed memory before its native buffer is freed.
        string orderNumber = Marshal.PtrToStringAnsi(pointer);
        FreeCharPointer(pointer);

        if (orderNumber == null)
        {
            throw new ContextMarshalException(@"PrivilegesHandler_Win32::GetOrderNumber->ExtendedNotification");
        }

        return orderNumber;
    }

    /// <summary>
    /// Converts a native block of a DetailsHeader plus NumberOfDetails contiguous LicenseDetail
    /// structs into a dictionary, and releases the block on success and on every throw. Duplicate
    /// names from native code make Add throw ArgumentException, and in that case the block is not
    /// freed.
    /// </summary>
    private Dictionary<string, string> MapDictionaryPointer(IntPtr pointer)
    {
        var dicionary = new Dictionary<string, string>();

        // The header is read before any null check on the pointer, so a zero pointer fails here
        // and FreeDisplayableDetails is never reached.
        var header = Marshal.PtrToStructure(pointer, typeof(DetailsHeader));

        if (header == null)
        {
            FreeDisplayableDetails(pointer);
            throw new ContextMarshalException(@"PrivilegesHandler_Win32::MapDictionaryPointer->ExtendedNotification");
        }

        DetailsHeader businessProperties = (DetailsHeader)header;
        
        var numberOfDetails = businessProperties.NumberOfDetails;
        var detailsPointer = businessProperties.Details;

        var count = 0;
        while (count < numberOfDetails)
        {
            // Copies the content at memory location pointer to a new instance of Details
            var details = Marshal.PtrToStructure(detailsPointer, typeof(LicenseDetail));

            if (details == null)
            {
                FreeDisplayableDetails(pointer);
                throw new ContextMarshalException(@"PrivilegesHandler_Win32::MapDictionaryPointer->ExtendedNotification");
            }

            LicenseDetail castDetails = (LicenseDetail)details;
            dicionary.Add(castDetails.Name, castDetails.Details);

            // Update the pointer to the next element (because all details are in a single memory chunk)
            detailsPointer = IntPtr.Add(detailsPointer, Marshal.SizeOf(typeof(LicenseDetail)));
            count++;
        }

        // The free happens only after every string has been copied into managed memory, because
        // the Name and Details pointers point into the block being released.
        FreeDisplayableDetails(pointer);

        return dicionary;
    }

    /// <summary>
    /// This runs on whatever thread the native library raises the callback on. The handler is
    /// copied to a local first so that an unsubscribe between the null check and the call cannot
    /// cause a NullReferenceException.
    /// </summary>
    private void OnPrivilegesChanged(bool result)
    {
        EventHandler<PrivilegesChangedEventArgs> func = PrivilegesChangedEvent;
        func?.Invoke(this, new PrivilegesChangedEventArgs(result));
    }
}
