using System.Collections.Generic;
using ActivitiesInterface;
using CommLayer;
using DeviceLayerInterface;

namespace Scheduler.Activity
{
    /// <summary>
    /// What <see cref="LoadScheduleFileActivity"/> reads from and writes to the workflow storage.
    /// </summary>
    public interface ILoadScheduleFileActivityContent : IActivityContent
    {
        /// <summary>
        /// The schedule file of the workflow; null or empty when the workflow has none.
        /// </summary>
        string SchedulerFileLocation { get; }

        IDictionary<ScheduleFileTypes, Schedule> Schedules { get; set; }
    }

    /// <summary>
    /// What <see cref="CheckSchedulerActivity"/> reads from the workflow storage.
    /// </summary>
    public interface ICheckScheduleFileActivityContent : IActivityContent
    {
        IDictionary<ScheduleFileTypes, Schedule> Schedules { get; }
    }

    /// <summary>
    /// What <see cref="ExecuteScheduleActivity"/> reads from the workflow storage.
    /// </summary>
    public interface IExecuteScheduleActivityContent : IActivityContent
    {
        IDictionary<ScheduleFileTypes, Schedule> Schedules { get; }

        ICommunicationManager CommunicationManager { get; }

        IDeviceLayer DevLayer { get; }

        /// <summary>
        /// Whether each executed command's result is logged.
        /// </summary>
        bool ScheduleOutputEnabled { get; }
    }
}
