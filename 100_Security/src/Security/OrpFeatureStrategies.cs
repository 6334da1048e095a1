/*
 * Strategies that turn a password request into an access-level change on a network node, or into a
 * feature read compared against a password. The two Orp strategies and
 * WelvilorVerificationStrategy build a DeviceLayerInterface.AccessLevel, subscribe to
 * AccessControl.AccessLevelSet and call SetCustomAccessLevel; the handler then unsubscribes itself
 * and reports SET through the base-class event. WelvilorFeatureStrategy instead starts a
 * PasswordFeatureReader and decides the status when its PasswordReceived event arrives. In the
 * Service profile each strategy sets the caller's password aside: the access-level ones switch to
 * level 4 with a fixed password, and the feature one reports SET at once.
 */
using System.Collections.Generic;
using System.Linq;
using CapabilitiesModule;
using CommLayer;
using DeviceLayerInterface;
using FeaturesHandler;
using NetworkLayout;
using SecurityInterface;
using Utility;

namespace Security
{
    /// <summary>
    /// Sets an OEM access level on a node; a null password is reported as UNKNOWN and nothing is
    /// sent to the device.
    /// </summary>
    internal class OrpManufacturerStrategy : OrpStrategy
    {
        private const byte OEM_ACCESS_LEVEL_ID = 150;
        // The Service level of the capabilities module (042's AccessLevel2.Bit4, after User 1 and AfterSale 2).
        private const byte SERVICE_ACCESS_LEVEL_ID = 4;
        private static readonly byte[] _readManufacturerPassword = new byte[] { 0, 0, 0, 0 };

        /// <summary>
        /// Only the Service profile is exempt, because SetPassword supplies its own level and
        /// password in that case.
        /// </summary>
        public override bool UserNeedToPresentPassword(ApplicationProfile profile)
        {
            return profile != ApplicationProfile.Service;
        }

        public override void SetPassword(byte accessLevelId, byte[] password, ApplicationProfile profile, NetworkNode node)
        {
            // The Service profile overrides both arguments, so the caller's level and password are
            // ignored and the null check below cannot trip.
            if (profile == ApplicationProfile.Service)
            {
                accessLevelId = SERVICE_ACCESS_LEVEL_ID;
                password = _readManufacturerPassword;
            }

            if (password == null)
            {
                InvokePasswordSet(OemProtectionStatus.UNKNOWN, Strings.LocalizedText5);
            }
            else
            {
                var extPassword = new ExtendedAccessLevelPassword(password);

                // Subscribing before SetCustomAccessLevel means a completion raised during that
                // call is still caught; the handler removes itself, so each request yields one SET
                // report.
                AccessControl.AccessLevelSet += ExtendedAccessLevelSet;

                var accessLevel = new DeviceLayerInterface.AccessLevel(accessLevelId, DeviceLayerInterface.AccessLevel.AccessLevelName.OEM, extPassword, true);

                AccessControl.SetCustomAccessLevel(accessLevel, node);
            }
        }

        /// <summary>
        /// Takes a prebuilt level as is, with no Service substitution; the id and name come
        /// entirely from the caller.
        /// </summary>
        public override void SetPassword(DeviceLayerInterface.AccessLevel accessLevel, NetworkNode node)
        {
            if (accessLevel.Password == null)
            {
                InvokePasswordSet(OemProtectionStatus.UNKNOWN, Strings.LocalizedText5);
                return;
            }
            AccessControl.AccessLevelSet += ExtendedAccessLevelSet;

            AccessControl.SetCustomAccessLevel(accessLevel, node);
        }

        /// <summary>
        /// Reports SET without reading the event arguments, so any completion of the request counts
        /// as success.
        /// </summary>
        private void ExtendedAccessLevelSet(object sender, AccessLevelSetEventArgs e)
        {
            AccessControl.AccessLevelSet -= ExtendedAccessLevelSet;

            InvokePasswordSet(OemProtectionStatus.SET, string.Empty);
        }
    }

    /// <summary>
    /// Same flow as OrpManufacturerStrategy, but a null password is reported as NOT_EXIST with a
    /// different message.
    /// </summary>
    internal class OrpOemStrategy : OrpStrategy
    {
        private const byte OEM_ACCESS_LEVEL_ID = 10;
        // The Service level of the capabilities module (042's AccessLevel2.Bit4, after User 1 and AfterSale 2).
        private const byte SERVICE_ACCESS_LEVEL_ID = 4;
        private static readonly byte[] _readManufacturerPassword = new byte[] { 0, 0, 0, 0 };

        public override bool UserNeedToPresentPassword(ApplicationProfile profile)
        {
            return profile != ApplicationProfile.Service;
        }

        public override void SetPassword(byte accessLevelId, byte[] password, ApplicationProfile profile, NetworkNode node)
        {
            if (profile == ApplicationProfile.Service)
            {
                accessLevelId = SERVICE_ACCESS_LEVEL_ID;
                password = _readManufacturerPassword;
            }

            if (password == null)
            {
                InvokePasswordSet(OemProtectionStatus.NOT_EXIST, Strings.LocalizedText6);
            }
            else
            {
                var extPassword = new ExtendedAccessLevelPassword(password);

                AccessControl.AccessLevelSet += ExtendedAccessLevelSet;

                var accessLevel = new DeviceLayerInterface.AccessLevel(accessLevelId, DeviceLayerInterface.AccessLevel.AccessLevelName.OEM, extPassword, true);

                AccessControl.SetCustomAccessLevel(accessLevel, node);
            }
        }

        public override void SetPassword(DeviceLayerInterface.AccessLevel accessLevel, NetworkNode node)
        {
            if (accessLevel.Password == null)
            {
                InvokePasswordSet(OemProtectionStatus.NOT_EXIST, Strings.LocalizedText6);
                return;
            }
            AccessControl.AccessLevelSet += ExtendedAccessLevelSet;

            AccessControl.SetCustomAccessLevel(accessLevel, node);
        }

        private void ExtendedAccessLevelSet(object sender, AccessLevelSetEventArgs e)
        {
            AccessControl.AccessLevelSet -= ExtendedAccessLevelSet;

            InvokePasswordSet(OemProtectionStatus.SET, string.Empty);
        }
    }

    /// <summary>
    /// Verifies a password by setting a custom access level, and on EndCommunication sets the 0xFF
    /// level with _notLoggedInPassword.
    /// </summary>
    internal class WelvilorVerificationStrategy : WelvilorStrategy
    {
        private const byte ZENTEVIK_ACCESS_LEVEL_ID = 0x0A;
        private const byte OEM_ACCESS_LEVEL_ID = 0x0C;
        private const byte NOT_LOGGED_IN_ACCESS_LEVEL_ID = 0xFF;
        // The Service level of the capabilities module (042's AccessLevel2.Bit4, after User 1 and AfterSale 2).
        private const byte SERVICE_ACCESS_LEVEL_ID = 4;

        private static readonly byte[] _readManufacturerPassword = new byte[] { 0, 0, 0, 0 };
        private static readonly byte[] _notLoggedInPassword = new byte[] { 0, 0, 0, 0 };

        public override void VerifyPassword(byte[] password, ApplicationProfile profile, ICommunicationManager commManager, bool setPassword, NetworkNode node)
        {
            var accessLevelId = ZENTEVIK_ACCESS_LEVEL_ID;

            if (profile == ApplicationProfile.Service)
            {
                accessLevelId = SERVICE_ACCESS_LEVEL_ID;
                password = _readManufacturerPassword;
            }

            // A null password is not rejected: it is replaced by _notLoggedInPassword while the
            // level id stays ZENTEVIK_ACCESS_LEVEL_ID unless the Service branch changed it.
            if (password == null)
            {
                password = _notLoggedInPassword;
            }

            var extPassword = new ExtendedAccessLevelPassword(password);

            AccessControl.AccessLevelSet += ExtendedAccessLevelSet;

            var accessLevel = new DeviceLayerInterface.AccessLevel(accessLevelId, DeviceLayerInterface.AccessLevel.AccessLevelName.Kunden, extPassword, true);

            AccessControl.SetCustomAccessLevel(accessLevel, node);
        }

        /// <summary>
        /// Null or empty text becomes a null byte array, which the byte overload then replaces;
        /// other text goes through DeConvert first.
        /// </summary>
        public override void VerifyPassword(string password, ApplicationProfile profile, ICommunicationManager commManager, bool setPassword, NetworkNode node)
        {
            byte[] passwordByte = null;

            if (!string.IsNullOrEmpty(password))
            {
                passwordByte = ConversionWrapper.ConversionDllWrapper.DeConvert(password);
            }

            VerifyPassword(passwordByte, profile, commManager, setPassword, node);
        }

        /// <summary>
        /// Reuses the same self-removing handler, so ending the session also raises
        /// PasswordVerified with SET; the node comes from the device layer's selected device, not a
        /// parameter.
        /// </summary>
        public override void EndCommunication(ICommunicationManager commManager, IDeviceLayer devLayer)
        {
            var passwordObj = new ExtendedAccessLevelPassword(_notLoggedInPassword);

            AccessControl.AccessLevelSet += ExtendedAccessLevelSet;

            var accessLevel = new DeviceLayerInterface.AccessLevel(NOT_LOGGED_IN_ACCESS_LEVEL_ID, DeviceLayerInterface.AccessLevel.AccessLevelName.None, passwordObj, true);

            AccessControl.SetCustomAccessLevel(accessLevel, devLayer.SelectedDevice.Node);
        }

        private void ExtendedAccessLevelSet(object sender, AccessLevelSetEventArgs e)
        {
            AccessControl.AccessLevelSet -= ExtendedAccessLevelSet;

            InvokePasswordVerified(OemProtectionStatus.SET, string.Empty);
        }
    }

    /// <summary>
    /// Checks a password against the one the device reports through a feature read, deciding the
    /// status when the reader's event arrives.
    /// </summary>
    internal class WelvilorFeatureStrategy : WelvilorStrategy
    {
        private readonly List<IFeatureInfo> _featureInfos;
        private int _featureVersion;
        /// <summary>
        /// Written only when VerifyPassword runs with setPassword true; otherwise it keeps the
        /// value from an earlier call, or stays null if none was stored.
        /// </summary>
        private byte[] _passwordToCheck;
        /// <summary>
        /// Replaced on each verification; the handler unsubscribes through this field, so it refers
        /// to the latest reader.
        /// </summary>
        private PasswordFeatureReader _facade;

        public WelvilorFeatureStrategy(int featureVersion, List<IFeatureInfo> featureInfos)
        {
            _featureVersion = featureVersion;
            _featureInfos = featureInfos;
        }

        protected int FeatureVersion
        {
            get { return _featureVersion; }
            private set { _featureVersion = value; }
        }

        public override void VerifyPassword(byte[] password, ApplicationProfile profile, ICommunicationManager commManager, bool setPassword, NetworkNode node)
        {
            // Null becomes four zero bytes, but that value only matters when setPassword stores
            // it.
            if (password == null)
            {
                password = new byte[] { 0, 0, 0, 0 };
            }

            // Service skips the device entirely and reports success without touching
            // _passwordToCheck.
            if (profile == ApplicationProfile.Service)
            {
                InvokePasswordVerified(OemProtectionStatus.SET, string.Empty);
                return;
            }

            if (setPassword)
            {
                _passwordToCheck = password;
            }

            _facade = new PasswordFeatureReader(commManager);
            _facade.PasswordReceived += ReceivedGetPasswordEnabled;
            // The result arrives through PasswordReceived, which is hooked up before the read
            // starts so it cannot be missed.
            _facade.ApplyFeatures(node, _featureInfos, _featureVersion);
        }

        public override void VerifyPassword(string password, ApplicationProfile profile, ICommunicationManager commManager, bool setPassword, NetworkNode node)
        {
            byte[] passwordByte = null;

            if (!string.IsNullOrEmpty(password))
            {
                passwordByte = ConversionWrapper.ConversionDllWrapper.DeConvert(password);
            }

            VerifyPassword(passwordByte, profile, commManager, setPassword, node);
        }

        public override void EndCommunication(ICommunicationManager commManager, IDeviceLayer devLayer)
        {
        }

        /// <summary>
        /// Checks run in order and the first match wins. Example: success, PasswordData {1,2,3,4},
        /// stored {1,2,3,4}, PasswordEnabled false: the third check passes and the fourth yields
        /// NOT_SET. With PasswordData null and PasswordEnabled true, no branch matches and SET is
        /// reported.
        /// </summary>
        private void ReceivedGetPasswordEnabled(object sender, WelvilorEventArgs welvilorEventArgs)
        {
            const OemProtectionStatus ERROR_CODE = OemProtectionStatus.UNKNOWN;
            const OemProtectionStatus SUCCESS_CODE = OemProtectionStatus.SET;
            const OemProtectionStatus PASSWORD_DO_NOT_MATCH_CODE = OemProtectionStatus.NOT_EXIST;
            const OemProtectionStatus PASSWORD_NOT_SET_CODE = OemProtectionStatus.NOT_SET;

            _facade.PasswordReceived -= ReceivedGetPasswordEnabled;

            var status = SUCCESS_CODE;
            var message = string.Empty;

            if (!welvilorEventArgs.Success)
            {
                status = ERROR_CODE;
                message = Strings.LocalizedText6;
            }
            else if (welvilorEventArgs.PasswordData != null && _passwordToCheck == null)
            {
                status = PASSWORD_DO_NOT_MATCH_CODE;
                message = Strings.LocalizedText7;
            }
            else if (welvilorEventArgs.PasswordData != null && !welvilorEventArgs.PasswordData.SequenceEqual(_passwordToCheck))
            {
                status = PASSWORD_DO_NOT_MATCH_CODE;
                message = Strings.LocalizedText9;
            }
            else if (!welvilorEventArgs.PasswordEnabled && _passwordToCheck != null)
            {
                status = PASSWORD_NOT_SET_CODE;
                message = Strings.LocalizedText5;
            }

            InvokePasswordVerified(status, message);
        }
    }
}
