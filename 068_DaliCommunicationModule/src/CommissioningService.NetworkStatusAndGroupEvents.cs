/*
 * Sends one status query to a network node through the communication layer, maps the outcome to a
 * Result, and reports it through the NetworkStatusCheckDone event, whose handlers are kept in
 * networkStatusCheckDone; the three grouping events only route subscriptions into delegate fields.
 */
using System;
using Utility.EventArgs;
using Utility;
using NetworkLayout;
using CommLayerInterface;
using System.Linq;
using System.Windows.Forms;
using IOLab.Generic;
using IOLab.DaliBuster2.Driver;
using DaliCommunicationModule;

internal sealed partial class CommissioningService : ICommissioning, ICommunicationInterface, ICommHandler, IDisposable, ISniffer, ICommInitialization, IAddressing, IDaliDiscover, IDaliSettings, IGrouping, INodeProperties, IRevealing
{
    public event EventHandler<NetworkStatusEventArgs> NetworkStatusCheckDone
    {
        add { networkStatusCheckDone += value; }
        remove { networkStatusCheckDone -= value; }
    }

    /// <summary>
    /// Reads the result returned by CommandSend and raises the event before this method returns;
    /// the node's address must be a DaliAddress, or the cast throws InvalidCastException.
    /// </summary>
    public void CheckNetworkStatus(NetworkNode node)
    {
        var res = _comm.CommandSend(((DaliAddress)node.Address).Address, NumericConstants.td(18), (byte)NumericConstants.td(2));
        switch (res.Result)
        {
            case DaliCommunicationModule.CommunicationResult.Collision:
                RaiseNetworkStatusEvent(Result.Collision);
                break;
            case DaliCommunicationModule.CommunicationResult.NoDataAvail:
                RaiseNetworkStatusEvent(Result.NoDataAvail);
                break;
            case CommunicationResult.Success:
                RaiseNetworkStatusEvent(Result.success);
                break;
            // Any outcome other than collision, no data or success is reported as Fail.
            default:
                RaiseNetworkStatusEvent(Result.Fail);
                break;
        }
    }

    private void RaiseNetworkStatusEvent(Result result)
    {
        // With no subscribers, the result is dropped and nothing is raised.
        if (networkStatusCheckDone != null)
            networkStatusCheckDone(this, new NetworkStatusEventArgs(result));
    }

    /// <summary>
    /// Handlers are stored in groupingCompleted and run whenever that field is invoked.
    /// </summary>
    public event EventHandler<ResultEventArgs> GroupsQueried
    {
        add { groupingCompleted += value; }
        remove { groupingCompleted -= value; }
    }

    /// <summary>
    /// Handlers are stored in commandCompleted.
    /// </summary>
    public event EventHandler<ResultEventArgs> DeviceAddedToGroup
    {
        add { commandCompleted += value; }
        remove { commandCompleted -= value; }
    }

    /// <summary>
    /// Handlers are stored in addressingCompleted.
    /// </summary>
    public event EventHandler<ResultEventArgs> DeviceRemovedFromGroup
    {
        add { addressingCompleted += value; }
        remove { addressingCompleted -= value; }
    }
}
