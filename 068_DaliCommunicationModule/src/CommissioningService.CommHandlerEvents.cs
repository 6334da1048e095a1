/*
 * Exposes the service's five events through custom add and remove accessors that keep subscribers
 * in private delegate fields. Each accessor passes its field by reference to a generic helper,
 * which builds a new delegate and publishes it with a compare-and-swap retry loop, so concurrent
 * subscribes and unsubscribes do not overwrite each other.
 */
using CommLayerInterface;
using System;
using System.Threading;

internal sealed partial class CommissioningService : ICommissioning, ICommunicationInterface, ICommHandler, IDisposable, ISniffer, ICommInitialization, IAddressing, IDaliDiscover, IDaliSettings, IGrouping, INodeProperties, IRevealing
{
    public event EventHandler<StatusEventArgs> CommFinalizationDone
    {
        add { CombineHandler(ref commFinalizationDoneHandler, value); }
        remove { RemoveHandler(ref commFinalizationDoneHandler, value); }
    }

    public event EventHandler MessageReceivedEvent
    {
        add { CombineHandler(ref messageReceivedHandler, value); }
        remove { RemoveHandler(ref messageReceivedHandler, value); }
    }

    public event EventHandler<StringEventArgs> UpdateProgress
    {
        add { CombineHandler(ref updateProgressHandler, value); }
        remove { RemoveHandler(ref updateProgressHandler, value); }
    }

    public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged
    {
        add { CombineHandler(ref connectionStatusChangedHandler, value); }
        remove { RemoveHandler(ref connectionStatusChangedHandler, value); }
    }

    public event EventHandler<LogEventArgs> LogMessageEvent
    {
        add { CombineHandler(ref logMessageHandler, value); }
        remove { RemoveHandler(ref logMessageHandler, value); }
    }

    /// <summary>
    /// Delegate.Combine returns a new delegate without changing the old one; when the field is
    /// null, the result is value itself.
    /// </summary>
    private static void CombineHandler<T>(ref T field, T value) where T : class
    {
        T current = field;
        T previous;
        do
        {
            previous = current;
            T combined = (T)(object)Delegate.Combine((Delegate)(object)previous, (Delegate)(object)value);
            // CompareExchange stores combined only if the field still holds previous; otherwise it
            // returns the newer value and the loop recombines from it.
            current = Interlocked.CompareExchange(ref field, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    private static void RemoveHandler<T>(ref T field, T value) where T : class
    {
        T current = field;
        T previous;
        do
        {
            previous = current;
            // Removes the last occurrence of value; if value is absent the list is unchanged, and
            // removing the only subscriber leaves null.
            T reduced = (T)(object)Delegate.Remove((Delegate)(object)previous, (Delegate)(object)value);
            current = Interlocked.CompareExchange(ref field, reduced, previous);
        }
        while (!ReferenceEquals(current, previous));
    }
}
