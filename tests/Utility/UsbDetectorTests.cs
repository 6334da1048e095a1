using global::Utility.IO;
using LibUsbDotNet.DeviceNotify;
using LibUsbDotNet.DeviceNotify.Info;
using Xunit;

namespace Tests.UtilityParts
{
    public class UsbDetectorTests
    {
        [Fact]
        public void ArrivalAndRemovalOfTheWatchedDeviceAreReported()
        {
            var inserted = 0;
            var removed = 0;
            var detector = new UsbDetector(0x0403, 0x6001);
            detector.UsbDeviceInserted += (s, e) => inserted++;
            detector.UsbDeviceRemoved += (s, e) => removed++;
            var watched = new UsbDeviceNotifyInfo(0x0403, 0x6001, "USB Serial Port", "A1");

            DeviceNotifier.RaiseDeviceNotify(EventType.DeviceArrival, watched);
            DeviceNotifier.RaiseDeviceNotify(EventType.DeviceArrival, new UsbDeviceNotifyInfo(0x0403, 0x6002, "Other", "B2"));
            DeviceNotifier.RaiseDeviceNotify(EventType.DeviceRemoveComplete, watched);
            DeviceNotifier.RaiseDeviceNotify(EventType.DeviceArrival, null);
            detector.Dispose();
            DeviceNotifier.RaiseDeviceNotify(EventType.DeviceArrival, watched);

            Assert.Equal((1, 1), (inserted, removed));
        }
    }
}
