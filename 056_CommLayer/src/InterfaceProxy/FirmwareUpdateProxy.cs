/*
 * Exposes firmware update operations of the communication handler picked by comm type, but only
 * when that handler implements IFirmwareUpdate; otherwise updates do nothing and queries return
 * false. UpdateFirmware subscribes to the handler's progress and completion events before
 * starting. Progress values are re-raised from this object, and completion detaches both handlers
 * before re-raising the result with this proxy as sender.
 */
using System;
using CommLayerInterface;
using Utility.EventArgs;

namespace CommLayer.InterfaceProxy
{
  public class FirmwareUpdateProxy
  {
    private readonly IFirmwareUpdate _firmwareUpdate;

    public event EventHandler<FirmwareUpdateProgressEventArgs>
      FirmwareUpdateProgress;

    public event EventHandler<ResultEventArgs> FirmwareUpdated;

    public FirmwareUpdateProxy(ICommunicationManager commManager,
      CommType commType)
    {
      var handler = commManager.GetCommunicationHandler(commType);
      // The cast yields null when the handler lacks the interface, which is why every public
      // method checks for null first.
      _firmwareUpdate = handler as IFirmwareUpdate;
    }

    public void UpdateFirmware(string updateFile)
    {
      if (_firmwareUpdate == null)
      {
        return;
      }

      // Subscribing before the call ensures events raised during UpdateFirmware itself are still
      // forwarded.
      _firmwareUpdate.FirmwareUpdateProgress += OnFirmwareUpdateProgress;
      _firmwareUpdate.FirmwareUpdated += OnFirmwareUpdated;
      _firmwareUpdate.UpdateFirmware(updateFile);
    }

    public bool FirmwareUpdateRequired()
    {
      return _firmwareUpdate != null &&
             _firmwareUpdate.FirmwareUpdateRequired();
    }

    public bool FallbackInstalled(string fallbackDirectory)
    {
      return _firmwareUpdate != null &&
             _firmwareUpdate.FallbackInstalled(fallbackDirectory);
    }

    public bool InstallFallbackFlag(string fallbackFlagDirectory)
    {
      return _firmwareUpdate != null &&
             _firmwareUpdate.InstallFallbackFlag(fallbackFlagDirectory);
    }

    private void OnFirmwareUpdated(object sender, ResultEventArgs args)
    {
      // Detaching here stops a later UpdateFirmware call from adding duplicate handlers that would
      // forward each event twice.
      _firmwareUpdate.FirmwareUpdateProgress -= OnFirmwareUpdateProgress;
      _firmwareUpdate.FirmwareUpdated -= OnFirmwareUpdated;
      RaiseFirmwareUpdated(args.Result);
    }

    private void OnFirmwareUpdateProgress(object sender, FirmwareUpdateProgressEventArgs args)
    {
      RaiseFirmwareUpdateProgress(args.Progress);
    }

    private void RaiseFirmwareUpdated(bool result)
    {
      if (FirmwareUpdated != null)
      {
        // Only the boolean result is carried over; the other two arguments are passed as null.
        FirmwareUpdated(this, new ResultEventArgs(result, null, null));
      }
    }

    private void RaiseFirmwareUpdateProgress(int progress)
    {
      if (FirmwareUpdateProgress != null)
      {
        FirmwareUpdateProgress(this,
          new FirmwareUpdateProgressEventArgs(progress));
      }
    }
  }
}
