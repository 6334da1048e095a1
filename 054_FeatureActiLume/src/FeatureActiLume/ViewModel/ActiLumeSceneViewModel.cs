namespace FeatureActiLume.ViewModel
{
   /// <summary>
   /// Class provides functionality for ActiLume Scene. For more information, see see <see cref="ActiLumeSceneViewModelData" />.
   /// </summary>
   public sealed class ActiLumeSceneViewModel : ActiLumeSceneViewModelData
   {
      #region Public methods

      /// <summary>
      /// Initializes a new instance of the <see cref="ActiLumeSceneViewModel" /> class.
      /// </summary>
      /// <param name="featureId">Unique identification of the feature this object represent.</param>
      /// <param name="readableName">Readable name of the feature.</param>
      /// <param name="fullFunctionality">Value indicating whether full functionality is used or only basic operations.</param>
      /// <param name="featureVersion">The Feature Version.</param>
      /// <param name="featureIdExtension">The extension to featureId used in GroupDevice.</param>
      /// <param name="scene">The identification of the Scene.</param>
      public ActiLumeSceneViewModel(string featureId, string readableName, int scene, bool fullFunctionality,  int featureVersion = 1, int? featureIdExtension = null)
         : base(featureId, readableName, scene, fullFunctionality, featureVersion, featureIdExtension)
      {
         // Subscribing happens after the base constructor finishes, so setup done in the base
         // raises no handled events.
         SubscribeEvents();
      }

      /// <inheritdoc />
      public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
      {
         // The resubscribe around the change notification keeps the handler attached exactly once
         // before the base copy runs.
         UnsubscribeEvents();
         // Listeners are notified with false before the base copy, so they see the change
         // announced ahead of the copied values.
         InvokeViewModelChanged(false);
         SubscribeEvents();
        
         base.Copy(model);
      }

      #endregion
   }
}
