/*
 * Provides the shared parts of wait-for-device activities: a typed handle on the activity content,
 * a Canceling flag that subclasses set, and a completion step that turns the termination and
 * cancel flags into one Done purpose. It also wraps the communication initialization proxy.
 * DevicePresent relies on InitializeCommProxy having run first, which subclasses do in
 * ResetActivity.
 */
using ActivitiesInterface;
using CommLayer;
using CommLayer.InterfaceProxy;
using NetworkLayout;
using DevLayer.Activity.Content;

namespace DevLayer.Activity;

public abstract class WaitForDeviceActivityBase : ActivitiesInterface.Activity
{
    #region Properties

    public override string Name => Strings.LocalizedMessage22;

    protected IWaitForDeviceActivityBaseContent ActivityContent { get; set; }

    protected bool Canceling { get; set; }

    #endregion

    #region Fields

    /// <summary>
    /// Replaced with a new proxy every time InitializeCommProxy is called.
    /// </summary>
    private CommInitializationProxy _comProxy;

    #endregion

    #region Constructors

    protected WaitForDeviceActivityBase(IWaitForDeviceActivityBaseContent activityContent, bool waitForUserInput,
        bool ignoreWarnings) : base(activityContent, waitForUserInput, ignoreWarnings)
    {
        ActivityContent = activityContent;
    }

    protected WaitForDeviceActivityBase(IWaitForDeviceActivityBaseContent activityContent, bool waitForUserInput) :
        base(activityContent, waitForUserInput)
    {
        ActivityContent = activityContent;
    }

    #endregion

    #region Methods

    protected override void RunActivity()
    {
        // Terminating takes priority over Canceling, so if both are set the purpose is
        // TerminatedPurpose; if neither is set, the result is success.
        if (Terminating)
        {
            InvokeDone(new TerminatedPurpose());
        }
        else if (Canceling)
        {
            InvokeDone(new CancelPurpose());
        }
        else
        {
            InvokeDone(new SuccessPurpose());
        }
    }

    protected abstract override void ResetActivity();

    protected void InitializeCommProxy()
    {
        _comProxy = new CommInitializationProxy(ActivityContent.CommunicationManager);
    }

    // Method to get the network node
    protected NetworkNode GetNetworkNode()
    {
        // Uses the root of the layout that belongs to the content's communication type.
        return ActivityContent.CommunicationManager.GetNetworkLayout(ActivityContent.CommunicationType).Root;
    }

    // Method to check if a device is present at the specified address
    protected bool DevicePresent(NetworkNode node)
    {
        // A device counts as present when initialization needs no user action; both out values are
        // discarded.
        return _comProxy.InitializationRequiresUserAction(node, out _, out _) == false;
    }

    #endregion
}
