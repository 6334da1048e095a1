/*
 * Immutable event data for one executed command: its type, name, id, data bytes and result. All
 * values are fixed in the constructor, and the data array is stored as the same reference it was
 * given.
 */
namespace Scheduler
{
    using System;
    using CommLayerInterface;

    public class ScheduleItemExecutedEventArgs : EventArgs
    {
        public ScheduleItemExecutedEventArgs(string cmdType, string cmdName, int cmdId, byte[] data, Result result)
        {
            CmdType = cmdType;
            CmdName = cmdName;
            CmdId = cmdId;
            Data = data;
            Result = result;
        }

        public string CmdType { get; }

        public string CmdName { get; }

        public int CmdId { get; }

        public byte[] Data { get; }

        public Result Result { get; }
    }
}
