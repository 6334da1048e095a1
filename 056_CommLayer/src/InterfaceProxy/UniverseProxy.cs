/*
 * Passes universe listing and switching to the handler of the comm type that is current when the
 * proxy is built.
 */
using System.Collections.Generic;
using CommLayerInterface;

namespace CommLayer.InterfaceProxy
{
    public class UniverseProxy
    {
        private readonly IUniverse _universe;

        public UniverseProxy(ICommunicationManager commManager)
        {
            // The handler is resolved only once, so a later change of comm type is not followed.
            _universe = commManager.GetCommunicationHandler(commManager.CurrentCommType) as IUniverse;
        }

        public List<int> GetUniverses()
        {
            return _universe.GetUniverses();
        }

        public void ChangeUniverse(int? universe)
        {
            _universe.ChangeUniverse(universe);
        }
    }
}
