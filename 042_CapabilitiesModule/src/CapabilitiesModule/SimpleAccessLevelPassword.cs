using System;



namespace CapabilitiesModule
{
    /// <summary>
    /// Class that defines the Access Level Password object.  This class stores
    /// sets of role mask / password byte arrays for access level typically
    /// exported from a device.
    /// </summary>
    public class SimpleAccessLevelPassword : DeviceLayerInterface.AccessLevelPassword
    {
        /// <summary>
        /// Password length.
        /// </summary>
        private const int PASSWORD_LENGTH = 7;

        /// <summary>
        /// Constructor that takes a binary password of required length.
        /// </summary>
        /// <param name="password"> Password.</param>
        public SimpleAccessLevelPassword(params byte[] password)
            : base(password, PASSWORD_LENGTH, Strings.LocalizedMessage1)
        {
        }

        /// <summary>
        /// Constructor that takes a string password of required length.
        /// </summary>
		/// <param name="password">String password.</param>
        public SimpleAccessLevelPassword(string password)
            : base(password, PASSWORD_LENGTH, Strings.LocalizedMessage1)
        {
        }
    }
}
