namespace StateMachineHandler
{
	/// <summary>
	/// The rest of the part's strings. The state ids of the identify-only and schedule workflows and
	/// one parameter name are hidden behind members that hold no text here: each answers a
	/// placeholder naming itself.
	/// </summary>
	internal partial class Strings
	{
		internal static string GUI_MESSAGE_READING_LIGHT_LEVEL => ResourceManager.GetString("GUI_MESSAGE_READING_LIGHT_LEVEL", resourceCulture);

		internal static string vb => "Strings.vb";
		internal static string vcr => "Strings.vcr";
		internal static string vi => "Strings.vi";
		internal static string vij => "Strings.vij";
		internal static string vl => "Strings.vl";
		internal static string vm => "Strings.vm";
		internal static string vn => "Strings.vn";
		internal static string vnh => "Strings.vnh";
		internal static string vo => "Strings.vo";
		internal static string vp => "Strings.vp";
		internal static string vq => "Strings.vq";
		internal static string vr => "Strings.vr";
		internal static string vs => "Strings.vs";
		internal static string vt => "Strings.vt";
		internal static string vt2d2e8aac2c7400cd => "Strings.vt2d2e8aac2c7400cd";
		internal static string vw => "Strings.vw";
		internal static string vwh => "Strings.vwh";
		internal static string ux => "Strings.ux";
	}
}
