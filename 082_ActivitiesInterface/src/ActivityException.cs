/*
 * Exception type for activity errors that carries only a message.
 */
using System;

namespace ActivitiesInterface
{
    public class ActivityException : Exception
    {
        public ActivityException(string message) : base(message)
        {
        }
    }
}
