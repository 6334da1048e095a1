using System;
using System.Linq;
using Utility;
using CommLayer;
using CommLayerInterface;
using System.Collections.Generic;
using EventArgs = System.EventArgs;
using DeviceLayerInterface;
using NetworkLayout;

namespace CapabilitiesModule
{
    /// <summary>
    /// Implements AccessControl capability.
    /// </summary>
    public static partial class AccessControl
    {
        #region Member Variables

        private const ushort ACCESSCONTROL_MB = 0xC802;
        private const byte  LOCK_ADDR = 0x02,
            UNLOCK_BYTE = 0x55,
            PARAM_ADDR = 0x04,
            COMMAND_ADDR = 0x0C,
            CHECKSUM_ADDR = 0x0D;
        private const byte ACCESS_COMMAND = 0x01;
        private const byte AFTER_SALE_ACCESS_LEVEL_ID = 0x02,
            RESET_ACCESS_LEVEL_ID = 0xFF;

        private static ICommunicationManager _commManager;

        private static int _messageCount;

        // Key is LevelId, which for default levels
        // User and AfterSale is 1 and 2 respectivelly.
        private static Dictionary<int, AccessLevel> _levels;

        private static Dictionary<string, AccessLevel> _levelsByName;

        #endregion

        static AccessControl()
        {
            _commManager = CommunicationManager.Instance;
            _levels = new Dictionary<int, AccessLevel>();
            _levelsByName = new Dictionary<string, AccessLevel>();
        }

        #region Events

        /// <summary>
        /// Occurs when the node has accepted command supplied by SetAccessLevel function.
        /// </summary>
        public static event EventHandler<AccessLevelSetEventArgs> AccessLevelSet;

        /// <summary>
        /// Occurs when the cached access levels values were changed
        /// </summary>
        public static event EventHandler AccessLevelsChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the current access levels
        /// </summary>
        public static Dictionary<int, AccessLevel> Levels
        {
            get { return _levels; }
            set
            {
                // Stores a copy, so later changes to the caller's dictionary are not seen; null
                // yields an empty cache.
                _levels = value != null ?
                    new Dictionary<int, AccessLevel>(value) :
                    new Dictionary<int, AccessLevel>();
                OnAccessLevelsChanged();
            }
        }

        /// <summary>
        /// Gets the current access levels mapped by the level names
        /// </summary>
        public static Dictionary<string, AccessLevel> LevelsByName
        {
            get { return _levelsByName; }
            set
            {
                _levelsByName = value != null ?
                    new Dictionary<string, AccessLevel>(value) :
                    new Dictionary<string, AccessLevel>();
                OnAccessLevelsChanged();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets communication manager instance.
        /// </summary>
        /// <remarks>
        /// The SetCommunicationManagerInstance function was left only for
        /// unit tests.
        /// </remarks>
        [Obsolete("This is only used in unit tests for now, cannot be deleted until redesign.")]
        public static void SetCommunicationManagerInstance(ICommunicationManager value)
        {
            _commManager = value;
        }

        /// <summary>
        /// Adds access level to the cache
        /// </summary>
        /// <param name="accessLevel">
        /// AccessLevel instance that is used to determine level id and name keys.
        /// </param>
        public static void AddLevel(AccessLevel accessLevel)
        {
            AddDefaultKeys();

            // Existing entries win: a level whose id or name is already cached is not replaced,
            // and the two maps can end up holding different objects.
            if (!_levels.ContainsKey(accessLevel.LevelId))
            {
                _levels.Add(accessLevel.LevelId, accessLevel);
            }
            if (!_levelsByName.ContainsKey(accessLevel.Name))
            {
                _levelsByName.Add(accessLevel.Name, accessLevel);
            }

            OnAccessLevelsChanged();
        }

        /// <summary>
        /// Removes all custom access levels from the cache.
        /// </summary>
        public static void ClearAccessLevels()
        {
            // ToList snapshots the entries so removal does not invalidate the enumeration.
            // Non-custom levels survive.
            foreach (var accessLevel in _levels.ToList())
                if (accessLevel.Value.Custom)
                    _levels.Remove(accessLevel.Key);

            foreach (var accessLevel in _levelsByName.ToList())
                if (accessLevel.Value.Custom)
                    _levelsByName.Remove(accessLevel.Key);

            OnAccessLevelsChanged();
        }

        /// <summary>
        /// Enables user on the target network node.
        /// </summary>
        /// <param name="node">Target network node</param>
        public static void SetDefaultAccessLevel(NetworkNode node)
        {
            // Level id 1 is the default user level. If it is not cached, listeners are still told,
            // so callers waiting for AccessLevelSet are not left hanging; nothing is written to
            // the node.
            if (!_levels.ContainsKey(1))
                OnAccessLevelSet(new AccessLevelSetEventArgs { NetworkNode = node });
            else
                Unlock(_levels[1], node);
        }

        /// <summary>
        /// Enables custom access level on the target network node.
        /// </summary>
        /// <param name="level">Custom access level</param>
        /// <param name="node">Target network node</param>
        public static void SetCustomAccessLevel(AccessLevel level, NetworkNode node)
        {
            Unlock(level, node);
        }

        /// <summary>
        /// Sets the current access level based on the given
        /// </summary>
        /// <param name="id">Access level id</param>
        /// <param name="node">Network node</param>
        public static void SetAccessLevel(int id, NetworkNode node)
        {
            // An unknown id does nothing and raises no event, unlike the by-name overload and the
            // reset.
            if (_levels.ContainsKey(id))
                Unlock(_levels[id], node);
        }

        /// <summary>
        /// Sets the current access level based on the given
        /// </summary>
        /// <param name="name">Access level name</param>
        /// <param name="node">Network node</param>
        public static void SetAccessLevel(string name, NetworkNode node)
        {
            AccessLevel level;
            if (_levelsByName.ContainsKey(name))
            {
                level = _levelsByName[name];
                Unlock(level, node);
            }
            else
            {
                // An unknown name raises AccessLevelSet without writing anything, so listeners
                // cannot tell it from success by the event alone.
                OnAccessLevelSet(new AccessLevelSetEventArgs { NetworkNode = node });
            }
        }

        /// <summary>
        /// Resets default access for the target node.
        /// </summary>
        /// <param name="node">Network node</param>
        public static void ResetAccessLevel(NetworkNode node)
        {
            AccessLevel level;
            // The reset level is looked up under id 0xFF. If it is absent, the event is raised
            // without touching the node.
            if (_levels.ContainsKey(RESET_ACCESS_LEVEL_ID))
            {
                level = _levels[RESET_ACCESS_LEVEL_ID];
                Unlock(level, node);
            }
            else
            {
                OnAccessLevelSet(new AccessLevelSetEventArgs { NetworkNode = node });
            }
        }

        /// <summary>
        /// Builds a 256-byte parameter block where the password ends right before offset 0x20 and
        /// the level id sits at 0x20. For example, an 8-byte password fills 0x18..0x1F. A password
        /// longer than 0x20 bytes makes the start index negative and the copy throws.
        /// </summary>
        private static void Unlock(AccessLevel level, NetworkNode node)
        {
            //unlock node
            byte[] message = new byte[256],
                passwordBytes;

            // Start offset so the last password byte lands at 0x1F, directly before the level id.
            int index = 0x20 - level.Password.PasswordBytes.Length,
                passwordIndex = 0;

            message[0x20] = level.LevelId;

            passwordBytes = level.Password.PasswordBytes;
            while (passwordIndex < passwordBytes.Length)
            {
                message[index] = passwordBytes[passwordIndex];
                index += 1;
                passwordIndex++;
            }

            // Five writes follow, and each completion calls back into Unlock(CommunicationMessage)
            // and decrements this count. Keep it equal to the number of DataContainerWrite calls
            // below. It is shared static state, so overlapping Unlock calls on different nodes
            // corrupt the count.
            _messageCount = 5;

            // The checksum covers the whole parameter block plus the command byte, so it must be
            // computed after the block is fully filled.
            byte checkSum = Calculation.CalculateCheckSum(message, new byte[] { ACCESS_COMMAND });

            // Set access level
            _commManager.DataContainerWrite(node,
                ACCESSCONTROL_MB,
                LOCK_ADDR,
                new byte[] { UNLOCK_BYTE },
                Unlock,
                null);

            // Write data
            _commManager.DataContainerWrite(node,
                ACCESSCONTROL_MB,
                PARAM_ADDR,
                message,
                Unlock,
                null);

            _commManager.DataContainerWrite(node,
                ACCESSCONTROL_MB,
                COMMAND_ADDR,
                new byte[] { ACCESS_COMMAND },
                Unlock,
                null);

            _commManager.DataContainerWrite(node,
                ACCESSCONTROL_MB,
                CHECKSUM_ADDR,
                new byte[] { checkSum },
                Unlock,
                null);

            _commManager.DataContainerWrite(node,
                ACCESSCONTROL_MB,
                LOCK_ADDR,
                new byte[] { 0x00 },
                Unlock,
                null);
        }

        /// <summary>
        /// Completion callback for every write in Unlock. AccessLevelSet is raised only when the
        /// count reaches zero on a message addressed to LOCK_ADDR, so only after the final lock
        /// write. A null message still consumes a count.
        /// </summary>
        private static void Unlock(CommunicationMessage message)
        {
            _messageCount--;
            if (message != null
                && message.Addr == LOCK_ADDR
                && _messageCount == 0)
            {
                OnAccessLevelSet(new AccessLevelSetEventArgs { NetworkNode = message.Node });
            };
        }

        private static void OnAccessLevelSet(AccessLevelSetEventArgs e)
        {
            // Copies the delegate first so an unsubscribe between the null check and the call
            // cannot cause a null invocation.
            EventHandler<AccessLevelSetEventArgs> handler = AccessLevelSet;
            if (handler == null)
                return;

            // Listeners receive a fresh object as sender, not a meaningful source.
            handler(new object(), e);
        }

        private static void OnAccessLevelsChanged()
        {
            EventHandler handler = AccessLevelsChanged;
            if (handler == null)
                return;

            handler(new object(), new EventArgs());
        }

        #endregion
    }
}
