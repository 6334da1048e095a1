namespace Utility
{
    using System;
    using System.IO;
    using System.Security.AccessControl;
    using System.Security.Principal;

    /// <summary>
    /// Class FilePermissions.
    /// </summary>
    public static class FilePermissions
    {
        #region Methods

        /// <summary>
        /// Grants the everyone access.
        /// </summary>
        /// <param name="fullPath">The full path.</param>
        public static void GrantEveryoneAccess(string fullPath)
        {
            // A null or empty path returns without doing anything.
            if (String.IsNullOrEmpty(fullPath)) return;

            // Returns without changes unless the path exists as a file or a directory.
            if (!File.Exists(fullPath) && !Directory.Exists(fullPath)) return;

            // Mono has no Windows access control lists; there the file keeps the mode its umask gave it.
            if (Environment.OSVersion.Platform == PlatformID.Unix) return;

            var dInfo = new DirectoryInfo(fullPath);
            var dSecurity = dInfo.GetAccessControl();

            // Grants full control to the Everyone SID, inherited by files and subfolders.
            // NoPropagateInherit limits the rule to direct children only.
            dSecurity.AddAccessRule(new FileSystemAccessRule(
                new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                FileSystemRights.FullControl,
                InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit,
                PropagationFlags.NoPropagateInherit,
                AccessControlType.Allow));
            // Nothing is written until this call, which applies the modified ACL to the path.
            dInfo.SetAccessControl(dSecurity);
        }
        #endregion
    }
}
