using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FeatureGenerics.ViewModel
{
	/// <summary>
	/// Represents a <see cref="Parameter"/> that holds many <see cref="Parameter"/>s
	/// </summary>
	/// <typeparam name="T">The type of <see cref="Parameter"/> that is contained</typeparam>
	public class ContainerParameter<T> : Parameter where T : Parameter
	{
		/// <summary>
		/// The list forwards both structural changes and child ParameterChanged events, so one
		/// subscription here covers every nested change.
		/// </summary>
		private ParameterList<T> _parameters = new ParameterList<T>();

		/// <summary>
		/// Initializes a <see cref="ContainerParameter{T}"/> with a <paramref name="name"/> and an empty Parameters collection
		/// </summary>
		/// <param name="name">The name of the container parameter</param>
		/// <param name="readableName">The renderable name of the container parameter</param>
		public ContainerParameter(string name, string readableName = "") : base(name, readableName)
		{
			_parameters.CollectionChanged += ParametersCollectionChanged;
		}

		/// <summary>
		/// Initializes a <see cref="ContainerParameter{T}"/> by performing a deep-copy on the provided <paramref name="containerParameter"/>
		/// </summary>
		/// <param name="containerParameter">The <see cref="ContainerParameter{T}"/> to clone</param>
		private ContainerParameter(ContainerParameter<T> containerParameter) : base(containerParameter.Name, containerParameter.ReadableName)
		{
			// Each child is cloned rather than shared, so edits to the copy never reach the
			// source's children or their event subscriptions.
			foreach (var parameter in containerParameter.Parameters)
			{
				_parameters.Add((T)parameter.Clone());
			}

			// Subscribed only after filling the list, so building the clone raises no Parameters
			// change events.
			_parameters.CollectionChanged += ParametersCollectionChanged;
			Unit = containerParameter.Unit;
		}

		/// <summary>
		/// Overridden StatusMessage property override. The status message is the composite of the Parameter collection's
		/// status messages.
		/// </summary>
		public override string StatusMessage => Parameters.Aggregate(String.Empty, (current, parameter) => current + parameter.StatusMessage) + _message;

		/// <summary>
		/// The list of the <see cref="Parameter"/> objects that belong to this <see cref="ContainerParameter{T}"/>
		/// </summary>
		public ParameterList<T> Parameters
		{
			get => _parameters;
			set
			{
				// SequenceEqual uses the children's own equality, so assigning a list with equal
				// contents keeps the old list instance and raises nothing.
				if (_parameters.SequenceEqual(value))
				{
					return;
				}

				// Unhook the old list first; otherwise it would keep raising changes on this
				// container after being replaced.
				_parameters.CollectionChanged -= ParametersCollectionChanged;
				_parameters = value;
				_parameters.CollectionChanged += ParametersCollectionChanged;
				InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Parameters);
			}
		}

		/// <summary>
		/// Overridden isValid property override. The container Parameter collection is valid when all of the <see cref="Parameter"/>s
		/// that it houses are valid.
		/// </summary>
		public override bool IsValid
		{
			get
			{
				// An error set by Validate wins even when every child reports valid; an empty
				// container is otherwise valid.
				if (_status == ParameterStatus.error)
				{
					return false;
				}

				var isValid = true;
				foreach (var p in Parameters)
				{
					// Uses &= instead of an early return, so every child's IsValid getter still
					// runs.
					isValid &= p.IsValid;
				}

				return isValid;
			}
		}

		/// <inheritdoc />
		public override void Copy(Parameter other)
		{
			var option = (ContainerParameter<T>)other;
			// Clear runs while still subscribed, so one Parameters change fires here; the Add
			// calls below raise none because the handler is detached.
			_parameters.Clear();
			_parameters.CollectionChanged -= ParametersCollectionChanged;
			foreach (var parameter in option.Parameters)
			{
				_parameters.Add((T)parameter.Clone());
			}

			_status = option.Status;
			// StatusMessage already includes the children's messages, so copying it into _message
			// makes this container's message repeat the copied children's text.
			_message = option.StatusMessage;
			Unit = other.Unit;
			Name = other.Name;
			ReadableName = other.ReadableName;

			_parameters.CollectionChanged += ParametersCollectionChanged;
			// One event for the whole copy instead of one per added child.
			InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Parameters);
		}

		/// <inheritdoc />
		public override object Clone()
		{
			return new ContainerParameter<T>(this);
		}

		/// <summary>
		/// Gets the string representation of the Parameters in this container
		/// </summary>
		/// <returns>The string output of all of the Parameters in this container</returns>
		public override string ToString()
		{
			var sb = new StringBuilder();
			foreach (var parameter in Parameters)
			{
				sb.Append($"{parameter.Name}:{Environment.NewLine}{parameter}");
			}

			return sb.ToString();
		}

		/// <inheritdoc />
		public override bool Equals(Parameter other)
		{
			var option = other as ContainerParameter<T>;
			if (option == null)
			{
				return false;
			}

			// Children are compared by position, so the same children in a different order are
			// unequal.
			if (_parameters.Count != option._parameters.Count)
			{
				return false;
			}

			var count = true;
			for (var i = 0; i < _parameters.Count; i++)
			{
				count &= _parameters[i].Equals(option._parameters[i]);
			}

			return count;
		}

		/// <inheritdoc />
		public override void Clip()
		{
			foreach (var parameter in Parameters)
			{
				parameter.Clip();
			}

			// Clipping is taken to resolve any earlier error, so status is reset without
			// revalidating.
			_status = ParameterStatus.normal;
			_message = string.Empty;
		}

		/// <inheritdoc />
		public override void Validate()
		{
			_status = ParameterStatus.normal;
			_message = string.Empty;

			// No children means normal status with an empty message.
			if (Parameters.Count == 0)
			{
				return;
			}

			var messages = new List<string>();
			foreach (var parameter in Parameters)
			{
				parameter.Validate();
				// A child that fails validation sets this container's status to error even if it
				// leaves no message.
				if (parameter.IsValid) continue;

				_status = ParameterStatus.error;
				if (!string.IsNullOrEmpty(parameter.StatusMessage))
				{
					messages.Add(parameter.StatusMessage);
				}
			}

			// Example: two failing children with messages "a" and "b" give "a" and "b" on separate
			// lines.
			_message = string.Join(Environment.NewLine, messages.ToArray());
		}

		/// <inheritdoc />
		public override SerializedFeatureItemData Serialize()
		{
			// A container serializes only its readable name and children; its value and unit stay
			// empty.
			var parameterItem = new SerializedFeatureItemData(ReadableName);
			foreach (var parameter in Parameters)
			{
				parameterItem.ItemValues.Add(parameter.Serialize());
			}

			return parameterItem;
		}

		/// <summary>
		/// Invokes <see cref="Parameter.ParameterChanged"/> with the <see cref="ParameterChangedEventArgs.PropertyName.Parameters"/> enum
		/// parameter
		/// </summary>
		/// <param name="sender">The sender of the event, which is the collection of <see cref="Parameter"/>s</param>
		/// <param name="eventArgs">The event arguments for the event</param>
		private void ParametersCollectionChanged(object sender, EventArgs eventArgs)
		{
			InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Parameters);
		}
	}
}
