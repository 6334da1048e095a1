/*
 * Base for the diagnostics data handlers. The constructor keeps the script version and stores the
 * view model as a DiagnosticsViewModel. ReadDone accepts subscriptions but does not keep them.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System;
using Utility;

namespace FeatureDiagnostics
{
	public abstract class DiagnosticsDataHandlerBase : FeatureDataHandlerBase, IDiagnosticsDataHandler
	{
		protected DiagnosticsDataHandlerBase(FeatureViewModel viewModel, IFeatures feature, int scriptVersion) : base(viewModel, feature)
		{
			ScriptVersion = scriptVersion;
			// The cast throws InvalidCastException if the view model passed in is not a
			// DiagnosticsViewModel.
			DiagnosticsViewModel = (DiagnosticsViewModel)viewModel;
		}

		#region IFeatureDataHandler: Handling of received feature data

		public event EventHandler<FeatureGenerics.ResultEventArgs> ReadDone
		{
			// Handlers added here are discarded, so no subscriber is ever called through ReadDone.
			add { }
			remove { }
		}

		public DiagnosticsViewModel DiagnosticsViewModel { get; private set; }

		public int ScriptVersion { get; private set; }

		#endregion
	}
}
