namespace DaliCommunicationModule
{
    /// <summary>
    /// Sends one command, given by its id, to a device on the bus.
    /// </summary>
    internal abstract class CommandSender
    {
        public abstract CommunicationData CommandSend(byte shortAddress, int cmdId, byte data);
    }
}
