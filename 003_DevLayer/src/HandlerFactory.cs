/*
 * Picks how a node's store request is handled: only UHF nodes get a real writer, chosen by the
 * StoreSubmbToNvram mode, and every other node completes at once.
 */
using DeviceLayerInterface;
using NetworkLayout;

internal static class HandlerFactory
{
    internal static StoreHandlerBase CreateHandler(NetworkNode node, StoreSubmbToNvram storeSubmbToNvram) =>
        node.Type == ProtocolType.UHF ? CreateHandler(storeSubmbToNvram) : new ImmediateDoneHandler();

    /// <summary>
    /// TestMode gives NvramLockWriter, DeviceInitiallize gives NvramWriteHandler, and any other
    /// mode gives ImmediateDoneHandler.
    /// </summary>
    private static StoreHandlerBase CreateHandler(StoreSubmbToNvram storeSubmbToNvram) =>
        storeSubmbToNvram == StoreSubmbToNvram.TestMode ? new NvramLockWriter() : storeSubmbToNvram == StoreSubmbToNvram.DeviceInitiallize ? new NvramWriteHandler() : new ImmediateDoneHandler();
}
