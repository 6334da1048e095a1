/*
 * Base for store handlers: subclasses start their work in Commence and report completion through
 * EepromStored, which wraps a private delegate field.
 */
using System;

internal abstract class StoreHandlerBase
{
    private EventHandler StoreDataToEepromDone;

    internal abstract void Commence(NetworkLayout.NetworkNode node);

    internal event EventHandler EepromStored
    {
        add => StoreDataToEepromDone += value;
        remove => StoreDataToEepromDone -= value;
    }

    protected void RaiseEepromStored()
    {
        // Copying to a local means an unsubscribe between the null check and the call cannot cause
        // a null dereference.
        var temp = StoreDataToEepromDone;
        temp?.Invoke(this, new EventArgs());
    }
}
