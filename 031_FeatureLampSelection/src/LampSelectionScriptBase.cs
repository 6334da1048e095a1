/*
 * Declares the hooks that every lamp selection script must implement. These cover nodes entering,
 * exiting, activating and deactivating, lamps being added, changed or selected, and recording a
 * selection for a node. The communication manager is passed straight to FeatureScript.
 */
using CommLayer;
using FeatureGenerics.Scripts;
using NetworkLayout;

/// <summary>
/// Base class for the scripts used by the lamp selection feature.
/// </summary>
internal abstract class LampSelectionScriptBase : FeatureScript
{
    internal abstract void HandleNodeEntered(NetworkNode node);

    internal abstract void HandleNodeExited(NetworkNode node);

    internal abstract void HandleLampSelected(int selectedLampId, int selectedLampVersion, NetworkNode node);

    protected abstract void HandleLampAdded(int lampNumber, string lampType, int lampVersion);

    protected abstract void HandleLampChanged(int selectedLampId, int selectedLampVersion);

    protected abstract void OnNodeActivated(NetworkNode node);

    protected abstract void OnNodeDeactivated(NetworkNode node);

    protected abstract void UpdateLampSelectionInformationInDatabase(int lampId, int lampVersion, NetworkNode node);

    /// <summary>
    /// The constructor is internal, so only types in this assembly can derive from this class.
    /// </summary>
    internal LampSelectionScriptBase(ICommunicationManager commManager) : base(commManager)
    {
    }
}
