/*
 * Does no device work and raises completion synchronously inside Commence.
 */
using NetworkLayout;

internal class ImmediateDoneHandler : StoreHandlerBase
{
    internal override void Commence(NetworkNode node)
    {
        RaiseEepromStored();
    }
}
