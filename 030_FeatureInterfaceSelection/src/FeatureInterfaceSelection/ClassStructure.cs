namespace FeatureInterfaceSelection
{
    /// <summary>
    /// Names the plug-in and its validator refer to: the script id it serves and the view model
    /// class named in validation errors.
    /// </summary>
    internal static class ClassStructure
    {
        internal const string scriptIdInterfaceSelFeaturePlugin = "InterfaceSelectionScript";
        internal const string classNameInterfaceSelViewModeData = nameof(InterfaceSelectionViewModelData);
    }
}
