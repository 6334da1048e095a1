/*
 * Exposes four parameter names as static properties, each looked up through LocalizedStrings.pn by
 * a numeric key on every access rather than stored.
 */
namespace FeatureControlsInterfaceSelection
{
    public static class ControlsInterfaceSelectionParameters
    {
        public static string SelectedInterface => LocalizedStrings.pn(24271);

        public static string AvailableInterfaces => LocalizedStrings.pn(24289);

        public static string OverrideInterfaces => LocalizedStrings.pn(24309);

        public static string OverrideInterfacesEnabled => LocalizedStrings.pn(24326);
    }
}
