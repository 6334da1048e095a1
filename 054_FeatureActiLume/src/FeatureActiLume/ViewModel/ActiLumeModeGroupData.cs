using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureActiLume.ViewModelDefaults;

namespace FeatureActiLume.ViewModel
{
   /// <summary>
   /// Class representing the serialized data content of Actilume mode group data.
   /// </summary>
   public partial class ActiLumeModeGroupData : Parameter
   {
      /// <summary>
      /// Dictionary that holds all mode group data parameters
      /// </summary>
      private readonly Dictionary<string, Parameter> _groupModeValues = new Dictionary<string, Parameter>();

      #region Public methods

      /// <summary>
      /// Initializes a new instance of the <see cref="ActiLumeModeGroupData" /> class.
      /// </summary>
      /// <param name="valueName">Name of the group to be displayed in viewmodel.</param>
      /// <param name="readableValueName">Localized group name.</param>
      public ActiLumeModeGroupData(string valueName, string readableValueName = "") : base(valueName, readableValueName)
      {
         // The dictionary must be filled before SubscribeEvents, which only hooks the parameters
         // already stored in it.
         InitializeParameters();

         // The allowed range follows the keys of the default tables, so adding a key outside the
         // current range widens Min or Max; Min and Max throw on an empty table.
         OccupancyMode.Min = ActiLumeModeViewModelDefaults.OccupancyModes.Keys.Min();
         OccupancyMode.Max = ActiLumeModeViewModelDefaults.OccupancyModes.Keys.Max();

         DaylightOffset.Min = ActiLumeModeViewModelDefaults.DaylightRegulationOffsets.Keys.Min();
         DaylightOffset.Max = ActiLumeModeViewModelDefaults.DaylightRegulationOffsets.Keys.Max();

         // Subscribing after the ranges are set means setting Min and Max here raises no group
         // change event.
         SubscribeEvents();
      }

      /// <summary>
      /// Gets Mode parameter.
      /// </summary>
      public Parameter<int> OccupancyMode { get; } = new Parameter<int>(ResourceStrings.GetString(23511));

      /// <summary>
      /// Gets DaylightOffset parameter.
      /// </summary>
      public Parameter<int> DaylightOffset { get; } =
         new Parameter<int>(ResourceStrings.GetString(23489)) {Unit = FeatureGenericStrings.ViewModel_Percentage};

      /// <summary>
      /// Gets DaylightOverride parameter.
      /// </summary>
      public Parameter<bool> DaylightOverride { get; } = new Parameter<bool>(ResourceStrings.GetString(23536));

      /// <summary>
      /// Gets DaylightSwitching parameter.
      /// </summary>
      public Parameter<bool> DaylightSwitching { get; } = new Parameter<bool>(ResourceStrings.GetString(23521));

      /// <summary>
      /// Gets DaylightRegulation parameter.
      /// </summary>
      public Parameter<bool> DaylightRegulation { get; } = new Parameter<bool>(ResourceStrings.GetString(23319));

      /// <summary>
      /// Gets ActivateDaylightRegulation parameter.
      /// </summary>
      public Parameter<bool> ActivateDaylightRegulation { get; } = new Parameter<bool>(ResourceStrings.GetString(23354));

      /// <summary>
      /// Gets the indicator whether parameter is valid and can safely be casted.
      /// </summary>
      public override bool IsValid
      {
         get
         {
            // Starts true, so a group with no parameters counts as valid.
            var isValid = true;
            foreach (var parameter in _groupModeValues.Values)
            {
               // Uses &= rather than returning early, so every parameter's IsValid is read.
               isValid &= parameter.IsValid;
            }

            return isValid;
         }
      }

      /// <summary>
      /// Gets a reference to the mode group data dictionary
      /// </summary>
      internal Dictionary<string, Parameter> Parameters => _groupModeValues;

      /// <summary>
      /// Copies the values of the given input (another ActiLumeModeGroupData parameter).
      /// </summary>
      /// <param name="other">Another (ActiLumeModeGroupData) parameter to copy the values from.</param>
      public override void Copy(Parameter other)
      {
         // A direct cast, so any other Parameter type throws InvalidCastException instead of being
         // ignored.
         var groupData = (ActiLumeModeGroupData) other;
         // Events are detached during the six copies so listeners see one change notification at
         // the end instead of one per parameter.
         UnsubscribeEvents();
         OccupancyMode.Copy(groupData.OccupancyMode);
         DaylightOffset.Copy(groupData.DaylightOffset);
         DaylightOverride.Copy(groupData.DaylightOverride);
         DaylightSwitching.Copy(groupData.DaylightSwitching);
         DaylightRegulation.Copy(groupData.DaylightRegulation);
         ActivateDaylightRegulation.Copy(groupData.ActivateDaylightRegulation);
         SubscribeEvents();

         // Raised once after resubscribing, reporting the whole group as changed.
         InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Value);
      }

      /// <summary>
      /// Determines whether the specified <see cref="ActiLumeModeGroupData"/> is equal to this instance.
      /// </summary>
      /// <param name="other">The <see cref="ActiLumeModeGroupData"/> to compare with this instance.</param>
      /// <returns><c>true</c> if the specified <see cref="ActiLumeModeGroupData"/> is equal to this instance; otherwise, <c>false</c>.</returns>
      public override bool Equals(Parameter other)
      {
         var otherAsGroupData = other as ActiLumeModeGroupData;
         if (otherAsGroupData == null)
         {
            return false;
         }

         var isEqual = true;
         foreach (var keyValuePair in _groupModeValues)
         {
            // Looks up the other group by this group's keys, so both must hold the same key set; a
            // missing key throws KeyNotFoundException.
            isEqual &= keyValuePair.Value.Equals(otherAsGroupData._groupModeValues[keyValuePair.Key]);
         }

         return isEqual;
      }

      /// <summary>
      /// Returns a text listing the parameters of the mode group data with their values.
      /// </summary>
      /// <returns>One line per parameter with its name and value.</returns>
      public override string ToString()
      {
         var output = string.Empty;

         // The order here is fixed and independent of dictionary order; a new parameter has to be
         // added here by hand.
         output += $"{OccupancyMode.Name} -> {OccupancyMode.Value}{Environment.NewLine}";
         output += $"{DaylightOffset.Name} -> {DaylightOffset.Value}{Environment.NewLine}";
         output += $"{DaylightOverride.Name} -> {DaylightOverride.Value}{Environment.NewLine}";
         output += $"{DaylightSwitching.Name} -> {DaylightSwitching.Value}{Environment.NewLine}";
         output += $"{DaylightRegulation.Name} -> {DaylightRegulation.Value}{Environment.NewLine}";
         output += $"{ActivateDaylightRegulation.Name} -> {ActivateDaylightRegulation.Value}{Environment.NewLine}";

         return output;
      }

      /// <summary>
      /// Creates the copy of the model as a new instance.
      /// </summary>
      /// <returns>A cloned instance of <see cref="ActiLumeModeGroupData" />.</returns>
      public override object Clone()
      {
         // Relies on a copy constructor declared in another part of this partial class.
         return new ActiLumeModeGroupData(this);
      }

      /// <summary>
      /// Clips the values of all parameters and updates the combined status.
      /// </summary>
      public override void Clip()
      {
         foreach (var parameter in _groupModeValues.Values)
         {
            parameter.Clip();
         }

         // The combined status is recomputed only after all parameters are clipped, so it reflects
         // the final values.
         _status = ViewModelUtility.GetCombinedStatus(_groupModeValues.Values.ToList(), ref _message);
      }

      /// <summary>
      /// Validates values.
      /// </summary>
      public override void Validate()
      {
         foreach (var parameter in _groupModeValues.Values)
         {
            parameter.Validate();
         }
         // Same as Clip: every parameter is validated first, then their statuses are merged into
         // this group's status and message.
         _status = ViewModelUtility.GetCombinedStatus(_groupModeValues.Values.ToList(), ref _message);
      }

      /// <summary>
      /// Serializes the content of the parameter.
      /// </summary>
      /// <returns>Serialized data about the parameter.</returns>
      public override SerializedFeatureItemData Serialize()
      {
         // Only the readable name is given; each parameter adds its own serialized entry in
         // dictionary enumeration order.
         SerializedFeatureItemData serializedItemData = new SerializedFeatureItemData(this.ReadableName, "", "", null);
         foreach (var parameter in _groupModeValues.Values)
         {
            serializedItemData.ItemValues.Add(parameter.Serialize());
         }

         return serializedItemData;
      }

      /// <summary>
      /// Called when one of the parameter within the mode has changed the values.
      /// </summary>
      /// <param name="sender">The sender of the event.</param>
      /// <param name="eventArgs">Arguments passed from event.</param>
      private void OnParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
      {
         // Forwards the child's changed property name unchanged, so group listeners see which kind
         // of property changed.
         base.InvokeParameterChanged(eventArgs.PropertyThatChanged);
      }

      /// <summary>
      /// Subscribes to ParameterChanged event of all parameters within the group data.
      /// </summary>
      private void SubscribeEvents()
      {
         foreach (var parameter in _groupModeValues.Values)
         {
            // Calling this twice without UnsubscribeEvents attaches the handler twice and doubles
            // every forwarded event.
            parameter.ParameterChanged += OnParameterChanged;
         }
      }

      /// <summary>
      /// Unsubscribes to ParameterChanged event of all parameters within the group data.
      /// </summary>
      private void UnsubscribeEvents()
      {
         foreach (var parameter in _groupModeValues.Values)
         {
            parameter.ParameterChanged -= OnParameterChanged;
         }
      }

      #endregion

      #region Private methods

      /// <summary>
      /// Initializes the parameters.
      /// </summary>
      private void InitializeParameters()
      {
         // The keys are localized strings, so two resources resolving to the same text make Add
         // throw ArgumentException.
         _groupModeValues.Add(ResourceStrings.GetString(22710), OccupancyMode);
         _groupModeValues.Add(ResourceStrings.GetString(22545), DaylightOffset);
         _groupModeValues.Add(ResourceStrings.GetString(22725), DaylightOverride);
         _groupModeValues.Add(ResourceStrings.GetString(22743), DaylightSwitching);
         _groupModeValues.Add(ResourceStrings.GetString(22688), DaylightRegulation);
         _groupModeValues.Add(ResourceStrings.GetString(22762), ActivateDaylightRegulation);
      }

      #endregion
   }
}
