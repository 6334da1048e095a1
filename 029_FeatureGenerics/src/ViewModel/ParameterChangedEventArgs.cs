namespace FeatureGenerics.ViewModel
{
	using System;

	/// <summary>
	/// Event arguments for when a <see cref="Parameter"/> has changed. Allows the receiver of the changed event
	/// to understand which property of a <see cref="Parameter"/> has changed.
	/// </summary>
	public class ParameterChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new <see cref="ParameterChangedEventArgs"/> with the property that has changed
		/// and if the parameter can be clipped.
		/// </summary>
		/// <param name="propertyThatChanged">The property that has changed</param>
		/// <param name="canClip">If the parameter can be clipped out of bounds. If there is no min/max for the parameter, there is
		/// no reason to try to clip it, and some parameters may be logically better not to clip anyways. For instance, there is no
		/// reason to clip the options parameter, but a value parameter can be clipped.</param>
		public ParameterChangedEventArgs(PropertyName propertyThatChanged, bool canClip)
		{
			// Both values are fixed at construction; CanClip has only a private setter and
			// PropertyThatChanged has no setter.
			PropertyThatChanged = propertyThatChanged;
			CanClip = canClip;
		}

		/// <summary>
		/// An enumeration of the values that a <see cref="Parameter"/> can have
		/// </summary>
		public enum PropertyName
		{
			/// <summary>
			/// The value property of a <see cref="Parameter"/> has changed
			/// </summary>
			Value,

			/// <summary>
			/// The minimum of a <see cref="Parameter"/> has changed
			/// </summary>
			Min,

			/// <summary>
			/// The maximum of a <see cref="Parameter"/> has changed
			/// </summary>
			Max,

			/// <summary>
			/// The status of the Parameter has changed
			/// </summary>
			Status,

			/// <summary>
			/// The Status Message of the Parameter has changed
			/// </summary>
			StatusMessage,

			/// <summary>
			/// The parameters of a container have changed
			/// </summary>
			Parameters,

			/// <summary>
			/// Any of the above have changed. Note that this does not support &amp;
			/// combinations of the above.
			/// </summary>
			Any,

			/// <summary>
			/// Whether the <see cref="Parameter"/> can be edited has changed
			/// </summary>
			Enabled,

			/// <summary>
			/// Whether the <see cref="Parameter"/> is shown has changed
			/// </summary>
			Visible,

			// Names the parts give to a change of a parameter's values (a copy, or a child's change
			// passed on by a composite parameter).
			Name = Value,
			ValuesChanged = Value,
			ReadReady = Value,
			DataCopied = Value,
			Copy = Value,
		}

		/// <summary>
		/// Gets the property that changed
		/// </summary>
		public PropertyName PropertyThatChanged { get; }

		/// <summary>
		/// Gets a value indicating whether the parameter can be clipped or not
		/// </summary>
		public bool CanClip { get; private set; }
	}
}
