/*
 * Checks and repairs the dual-channel current settings held in an AocDualChannelViewModelData.
 * ValidateViewModel only flags problems: it sets Invalidated status and messages on the currents
 * group, then passes the model to ValidateCurrentSum to check the summed-current range.
 * ClampChannelValues instead rewrites out-of-range values and finishes by marking the currents
 * group Validated. Both methods take the generic FeatureViewModel and throw ArgumentException for
 * null or any other model type before touching any state.
 */
using System;
using FeatureGenerics.ViewModel;
using FeatureAocDualChannel;

internal static class ChannelRules
{
	internal static void ValidateViewModel( FeatureGenerics.ViewModel.FeatureViewModel viewModel )
	{
		if( viewModel == null )
			throw new ArgumentException( FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull );
		// The as-cast gives null for any other view model type, so the next check reports a wrong
		// type as an ArgumentException instead of failing later with a NullReferenceException.
		AocDualChannelViewModelData AocVm = viewModel as AocDualChannelViewModelData;
		if( AocVm == null )
			throw new ArgumentException( string.Format( FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, "AocDualChannelViewModelData" ) );

		// Check current limits and do not allow driver to send wrong current value
		if( AocVm.NumberOfActiveChannels.Value < 1
			|| AocVm.NumberOfActiveChannels.Value > AocVm.MaxNumberOfChannels
			|| AocVm.NumberOfActiveChannels.Value > AocVm.Currents.Parameters.Count )
		{
			AocVm.Currents.StatusMessage = Strings.LocalizedText;
			AocVm.Currents.Status = ParameterStatus.Invalidated;
		}

		// This runs even when the channel count was just flagged, and the sum covers only the
		// first NumberOfActiveChannels entries.
		ValidateCurrentSum( AocVm );
		return;
	}

	internal static void ClampChannelValues( FeatureGenerics.ViewModel.FeatureViewModel viewModel )
	{
		if( viewModel == null )
			throw new ArgumentException( FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull );
		AocDualChannelViewModelData AocVm = viewModel as AocDualChannelViewModelData;
		if( AocVm == null )
			throw new ArgumentException( string.Format( FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof( AocDualChannelViewModelData ) ) );

		//Clamp number of Active channels
		if( AocVm.NumberOfActiveChannels.Value < 1
			|| AocVm.NumberOfActiveChannels.Value > AocVm.MaxNumberOfChannels
			|| AocVm.NumberOfActiveChannels.Value > AocVm.Currents.Parameters.Count )
		{
			// An out-of-range count is replaced with the maximum, not the nearest bound; for
			// example, 0 becomes MaxNumberOfChannels rather than 1.
			AocVm.NumberOfActiveChannels.Value = AocVm.MaxNumberOfChannels;
			AocVm.NumberOfActiveChannels.Status = ParameterStatus.Validated;
			AocVm.NumberOfActiveChannels.StatusMessage = string.Empty;
		}

		//range sum check
		int newSum = 0;
		for( int i = 0; i < AocVm.NumberOfActiveChannels.Value; i++ )
			newSum += AocVm.Currents.Parameters[ i ].Channel.Value;

		// Example: active values 30 and 40 with SumMaxValue 60 sum to 70, so each active channel
		// is reset to its own Min, while channels past the active count keep their values.
		if( newSum > AocVm.SumMaxValue || newSum < AocVm.SumMinValue )
		{
			for( int i = 0; i < AocVm.NumberOfActiveChannels.Value; i++ )
			{
				AocVm.Currents.Parameters[ i ].Channel.Value = AocVm.Currents.Parameters[ i ].Channel.Min;
				AocVm.Currents.Parameters[ i ].Channel.Status = ParameterStatus.Validated;
				AocVm.Currents.Parameters[ i ].Channel.StatusMessage = string.Empty;
			}
		}

		// The group is always marked Validated here, which clears any Invalidated status that
		// ValidateViewModel set earlier.
		AocVm.Currents.StatusMessage = string.Empty;
		AocVm.Currents.Status = ParameterStatus.Validated;
	}

	/// <summary>
	/// Validates AOC Dual Channel Current
	/// </summary>
	/// <param name="AocVm">Feature ViewModel</param>
	static void ValidateCurrentSum( AocDualChannelViewModelData AocVm )
	{
		// A group already reported as invalid is left alone, so it keeps its existing message.
		if( !AocVm.Currents.IsValid )
			return;

		int sum = 0;
		for( int i = 0; i < AocVm.NumberOfActiveChannels.Value; i++ )
		{
			sum += AocVm.Currents.Parameters[ i ].Channel.Value;
		}

		bool isBadNumberOfChannels = false;
		string errorMessage = string.Empty;

		if( sum > AocVm.SumMaxValue )
		{
			errorMessage = Strings.LocalizedHint;
			isBadNumberOfChannels = true;
		}

		// The two bounds are checked separately; if a sum falls outside both, the below-minimum
		// message wins because it is assigned last.
		if( sum < AocVm.SumMinValue )
		{
			errorMessage = Strings.LocalizedCaption;
			isBadNumberOfChannels = true;
		}

		if( isBadNumberOfChannels )
		{
			// Every parameter is invalidated, including inactive channels beyond
			// NumberOfActiveChannels, not only the ones that were summed.
			foreach( var current in AocVm.Currents.Parameters )
			{
				current.StatusMessage = errorMessage;
				current.Status = ParameterStatus.Invalidated;
			}

			AocVm.Currents.StatusMessage = errorMessage;
			AocVm.Currents.Status = ParameterStatus.Invalidated;
		}
	}
}
