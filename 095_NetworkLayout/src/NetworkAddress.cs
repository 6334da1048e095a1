using System;

namespace NetworkLayout {
    /// <summary>
    /// Base class for network addresses.
    /// </summary>
    public abstract class NetworkAddress : IComparable {
        #region Public EventHandler
        /// <summary>
        /// Raised when the address value has changed.
        /// </summary>
        public event EventHandler AddressChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the bool which indicates whether the address is a broadcast address.
        /// </summary>
        public bool IsBroadcastAddress { get; set; } = false;
        #endregion

        #region Abstract Method
        /// <summary>
        /// CompareTo method.
        /// </summary>
        /// <param name="obj">The object to call CompareTo on.</param>
        /// <returns>A 32-bit signed integer that indicates the position of this instance in the sort order ('less that', equal to, or 'greater than' 
        /// <paramref name="obj"/>.</returns>
        public abstract int CompareTo(object obj);       
        #endregion

        #region Protected Methods
        /// <summary>
        /// Invokes the event <see cref="AddressChanged"/>.
        /// </summary>
        protected void InvokeAddressChanged() {
            // The null check keeps raising the event safe when there are no subscribers.
            if(this.AddressChanged != null) {
                // Passes a new empty EventArgs; subscribers must read the new value from the
                // sender.
                this.AddressChanged(this, new EventArgs());
            }
        }
        #endregion
    }
}
