using System;
using DeviceLayerInterface;
using FeatureActiLume.ViewModel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using NetworkLayout;

/// <summary>
/// Utility class for ActiLume version differences.
/// </summary>
internal static class ActiLumeVersionUpdater
{
   /// <summary>
   /// Method to apply the device specific mode defaults to the view model.
   /// </summary>
   /// <param name="properties">The properties of the selected feature</param>
   /// <param name="model">The view model to be populated</param>
   /// <param name="networkNode">The selected network node</param>
   /// <exception cref="ArgumentException">
   /// If <paramref name="model" /> is <c>null</c>.
   /// </exception>
   /// <exception cref="InvalidCastException">
   /// If <paramref name="model" /> is not of type <see cref="ActiLumeModeViewModelData" />.
   /// </exception>
   internal static void ApplyToViewModel(IDeviceProperties properties, FeatureViewModel model, NetworkNode networkNode)
   {
      // A null model is reported as ArgumentException rather than ArgumentNullException, matching
      // the documented contract.
      if (model == null)
      {
         throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
      }

      // The public overload accepts any FeatureViewModel so it fits a shared signature; only the
      // mode view model type is supported.
      var activeLumeModeViewModel = model as ActiLumeModeViewModelData;
      if (activeLumeModeViewModel == null)
      {
         throw new InvalidCastException($"{nameof(model)} is not of type {nameof(ActiLumeModeViewModelData)}");
      }

      ApplyToViewModel(activeLumeModeViewModel, networkNode);
   }

   /// <summary>
   /// Method to apply the device specific mode defaults to the view model.
   /// </summary>
   /// <param name="model">The view model to be populated</param>
   /// <param name="networkNode">The selected network node</param>
   private static void ApplyToViewModel(ActiLumeModeViewModelData model, NetworkNode networkNode)
   {
      // Nodes that are not DeviceNode carry no version, so the model is left unchanged instead of
      // receiving defaults.
      if (!(networkNode is DeviceNode deviceNode))
      {
         return;
      }

      // Defaults are chosen by both node name and device version, so two devices of one name can
      // get different defaults.
      model.ApplyModeDefaults(ActiLumeModeDefaultsFactory.GetDefaults(networkNode.Name, deviceNode.Version));
   }
}
