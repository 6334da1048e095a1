using System.Linq;
using FeatureWelvilor;

namespace Security.Activity
{
	public partial class HandleWelvilorActivity
	{
		/// <summary>
		/// True when the WELVILOR feature read from the device (version 1 and later) has any
		/// feature selected, that is, protection is active.
		/// </summary>
		private bool WelvilorSelectionDone()
		{
			return ((WelvilorViewModelData)_welvilorFeatureInfo.ViewModel).Features.Any(f => f.Selected);
		}
	}
}
