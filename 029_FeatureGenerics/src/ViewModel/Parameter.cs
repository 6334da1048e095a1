/*
 * Abstract base for view-model parameters: subclasses supply validity, equality, copying, cloning,
 * clipping, validation and serialization, while the base holds the name, display name, unit,
 * status and message. Setting Status or StatusMessage to a new value raises ParameterChanged,
 * naming the property that changed and passing the current clip flag.
 */
using System;

namespace FeatureGenerics.ViewModel
{
    public abstract class Parameter : ICloneable, IEquatable<Parameter>
    {
        public bool IsReadOnly { get; set; }

        public abstract bool IsValid { get; }
        public abstract bool Equals(Parameter other);
        public abstract void Copy(Parameter other);
        public abstract object Clone();
        public abstract void Clip();
        public abstract void Validate();
        public abstract SerializedFeatureItemData Serialize();


        protected ParameterStatus _status = ParameterStatus.OK;
        protected string _message = string.Empty;
        /// <summary>
        /// Sent with every change event; it stays false unless a subclass sets it.
        /// </summary>
        protected bool _canClip = false;

        protected Parameter(string name, string readableName = "")
        {
            Name = name;
            // Set Readable name
            ReadableName = string.IsNullOrEmpty(readableName) ? name : readableName;
        }

        public event EventHandler<ParameterChangedEventArgs> ParameterChanged;
        public ParameterStatus Status
        {
            // Reports ERROR if the stored status is not OK or IsValid is false, so a stored OK
            // with IsValid false reads as ERROR.
            get => _status == ParameterStatus.OK && IsValid ? _status : ParameterStatus.ERROR;
            set
            {
                // Compares against the stored status, not the reported one, so assigning the same
                // value raises no event.
                if (_status != value)
                {
                    _status = value;
                    InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Status);
                }
            }
        }
        public virtual string StatusMessage
        {
            get => _message;
            set
            {
                if (_message != value)
                {
                    _message = value;
                    InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.StatusMessage);
                }
            }
        }
        public string Unit { get; set; }
        public string Name { get; set; }
        public string ReadableName { get; set; }


        protected void InvokeParameterChanged(ParameterChangedEventArgs.PropertyName propertyName)
        {
            // With no subscribers this does nothing.
            ParameterChanged?.Invoke(this, new ParameterChangedEventArgs(propertyName, _canClip));
        }
    }
}
