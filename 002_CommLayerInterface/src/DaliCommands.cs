using System;
using System.Data;

namespace CommLayerInterface
{
#region DaliCommands

    /// <summary>
    /// Command codes for the bus, kept as Int32 values, together with a separate LightControl set.
    /// Every code is zero until it is assigned.
    /// </summary>
    public class DaliCommands : Commands
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DaliCommands"/> class.
        /// </summary>
        public DaliCommands(DataTable commands)
            : base(commands)
        {
            // Both constructors create LightControl, so it is never null right after construction.
            LightControl = new LightControl();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DaliCommands"/> class.
        /// </summary>
        public DaliCommands()
        {
            // The parameterless constructor supplies an empty DataTable in place of the table that
            // the other constructor hands to the base class.
            CommandsTable = new DataTable();
            LightControl = new LightControl();
        }

        #region DaliCommandsProperties

        /// <summary>
        /// Gets or sets the get DTR value command.
        /// </summary>
        public Int32 GetDtr { get; set; }

        /// <summary>
        /// Gets or sets the get DTR1 value command.
        /// </summary>
        public Int32 GetDtr1 { get; set; }

        /// <summary>
        /// Gets or sets the get DTR2 value command.
        /// </summary>
        public Int32 GetDtr2 { get; set; }

        /// <summary>
        /// Gets or sets the set DTR value command.
        /// </summary>
        public Int32 SetDtr { get; set; }

        /// <summary>
        /// Gets or sets the set DTR1 value command.
        /// </summary>
        public Int32 SetDtr1 { get; set; }

        /// <summary>
        /// Gets or sets the set DTR2 value command.
        /// </summary>
        public Int32 SetDtr2 { get; set; }

        /// <summary>
        /// Gets or sets the DTR to max level command.
        /// </summary>
        public Int32 DtrToMaxLevel { get; set; }

        /// <summary>
        /// Gets or sets the DTR to min level command.
        /// </summary>
        public Int32 DtrToMinLevel { get; set; }

        /// <summary>
        /// Gets or sets the DTR to power on level command.
        /// </summary>
        public Int32 DtrToPowerOnLevel { get; set; }

        /// <summary>
        /// Gets or sets the DTR to fade time command.
        /// </summary>
        public Int32 DtrToFadeTime { get; set; }

        /// <summary>
        /// Gets or sets the DTR to fade rate command.
        /// </summary>
        public Int32 DtrToFadeRate { get; set; }

        /// <summary>
        /// Gets or sets the DTR to system fail level command.
        /// </summary>
        public Int32 DtrToSystemFailLevel { get; set; }

        /// <summary>
        /// Gets or sets the actual level to DTR command.
        /// </summary>
        public Int32 ActualLevelToDtr { get; set; }

        /// <summary>
        /// Gets or sets the Reset command.
        /// </summary>
        public Int32 Reset { get; set; }

        /// <summary>
        /// Gets or sets the Step up command.
        /// </summary>
        public Int32 StepUp { get; set; }

        /// <summary>
        /// Gets or sets the Step down command.
        /// </summary>
        public Int32 StepDown { get; set; }

        /// <summary>
        /// Gets or sets the Prolong time command.
        /// </summary>
        public Int32 ProlongTime { get; set; }

        /// <summary>
        /// Gets or sets the Function test interval command.
        /// </summary>
        public Int32 FunctionTestInterval { get; set; }

        /// <summary>
        /// Gets or sets the Duration test interval command.
        /// </summary>
        public Int32 DurationTestInterval { get; set; }

        /// <summary>
        /// Gets or sets the Test delay time high command.
        /// </summary>
        public Int32 TestDelayTimeHigh { get; set; }

        /// <summary>
        /// Gets or sets the Test delay time low command.
        /// </summary>
        public Int32 TestDelayTimeLow { get; set; }

        /// <summary>
        /// Gets or sets a value indicating how long we wait maximum for test execution result
        /// </summary>
        public Int32 TestExecTimeout { get; set; }

        #endregion DaliCommandsProperties
    }
#endregion DaliCommands
}
