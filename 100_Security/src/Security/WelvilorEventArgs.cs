/*
 * Carries the outcome of a device password read: whether the read succeeded, whether the password
 * is enabled, and the password bytes, which may be null.
 */
using System;

namespace Security
{
    public class WelvilorEventArgs : EventArgs
    {
        public WelvilorEventArgs(bool success, bool passwordEnabled, byte[] passwordData = null)
        {
            Success = success;
            PasswordData = passwordData;
            PasswordEnabled = passwordEnabled;
        }

        public bool Success { get; private set; }

        public bool PasswordEnabled { get; private set; }

        public byte[] PasswordData { get; private set; }
    }
}
