using NetworkLayout;

namespace CommLayer.InterfaceProxy
{
    /// <summary>
    /// Sends control requests to the communication interface itself, such as switching the bus
    /// power supply it feeds.
    /// </summary>
    public class CommunicationInterfaceProxy
    {
        /// <summary>
        /// Control command of the interface that switches its bus power supply; the first data byte
        /// is on (non-zero) or off.
        /// </summary>
        private const byte POWER_SUPPLY_COMMAND = 0;

        private readonly ICommunicationManager _commManager;

        public CommunicationInterfaceProxy(ICommunicationManager commManager)
        {
            _commManager = commManager;
        }

        /// <summary>
        /// Switches on the bus power supply of the interface the node is reached through.
        /// </summary>
        public void EnablePowerSupply(NetworkNode node)
        {
            _commManager.GetCurrentCommunicationLayer?.SendControlCommand(POWER_SUPPLY_COMMAND, new byte[] { 1 });
        }
    }
}
