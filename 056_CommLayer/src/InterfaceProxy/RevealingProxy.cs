/*
 * Asks the communication handler for a node's type to reveal that node. Callers can check support
 * first, because Reveal throws when the handler lacks IRevealing.
 */
using CommLayerInterface;
using NetworkLayout;

namespace CommLayer.InterfaceProxy
{
    public class RevealingProxy
    {
        private readonly ICommunicationManager _commManager;

        public RevealingProxy(ICommunicationManager commManager)
        {
            _commManager = commManager;
        }

        public bool Reveal(NetworkNode node)
        {
            // A handler without IRevealing is an argument error here, whereas SupportsRevealing
            // returns false for the same node.
            if (!(_commManager.GetCommunicationHandler(CommunicationManager.ToCommType(node.Type)) is IRevealing revealing))
            {
                throw new System.ArgumentException("Revealing is not supported.");
            }

            return revealing.Reveal(node);
        }

        public bool SupportsRevealing(NetworkNode node)
        {
            var handler = _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(node.Type));
            if (!(handler is IRevealing revealingeral))
            {
                return false;
            }
            else
            {
                return revealingeral.SupportsRevealing(node);
            }
        }
    }
}
