/*
 * Base for activities that start work in Execute and later report through events.
 * FindDevicesCompleted carries the final result and Logged carries progress messages. Both raise
 * helpers return silently when nothing is subscribed.
 */
using System;
using ActivitiesInterface;
using NetworkLayout;
using Utility.EventArgs;

internal abstract class ActivityBase
{
    public event EventHandler<ResultEventArgs> FindDevicesCompleted;
    public event EventHandler<LoggableEventArgs> Logged;

    protected void RaiseFindDevicesDone(bool success)
    {
        if (FindDevicesCompleted is null)
        {
            return;
        }

        FindDevicesCompleted(this, new ResultEventArgs(success));
    }

    protected void Log(string message, LoggableEventArgs.Levels level)
    {
        if (Logged is null)
        {
            return;
        }
        // The timestamp is taken when Log is called, in local time.
        var args = new LoggableEventArgs(message, System.DateTime.Now, level);
        Logged(this, args);
    }

    public abstract void Execute();
}
