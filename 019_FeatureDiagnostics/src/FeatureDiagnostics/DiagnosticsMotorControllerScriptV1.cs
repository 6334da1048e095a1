/*
 * Reads motor controller diagnostics from one archive memory bank label and turns the reply into
 * display values. ReadSpecificDiagnostics queues the read and names
 * HandleMotorControllerDiagnostics as the handler for the reply. The handler builds seven 32-bit
 * values, each from four bytes of the message taken high byte first. It appends them to the
 * inherited TimeDiagnosticsValues and SingleDiagnosticsValues lists. Times go to the time list
 * with a seconds unit, and move counts go to the single-value list.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;
using static NetworkLayout.AmbiguousProgramsHandler;
using static NetworkLayout.LSSBlock;

namespace FeatureDiagnostics
{
    public class DiagnosticsMotorControllerScriptV1 : DiagnosticsScript
    {
        private const ushort DIAGNOSTICS_MB = 50949;

        private const byte START_BYTE_ADDR = 4;

        public DiagnosticsMotorControllerScriptV1(ICommunicationManager commManager) : base(commManager) { }

        /// <summary>
        /// Reports the same archive bank, Jxxx, that ReadSpecificDiagnostics reads.
        /// </summary>
        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>() { (ushort)ArchiveMemoryBank.Jxxx };
        }

        protected override void ReadSpecificDiagnostics(NetworkNode node)
        {
            // The read is queued rather than run at once. The feature-set values and a read/write
            // status cast from the ambiguous-value enum travel with it, and the reply is handed to
            // HandleMotorControllerDiagnostics.
            QueueAction(() => ReadMemoryBank((ushort)ArchiveMemoryBank.Jxxx, (byte)ArchiveSubroutine.PXXX, (byte)ArchiveLabel.QLIQ, HandleMotorControllerDiagnostics, node), FeatureSet.DiagnosticsMotorController.Values, (ReadWriteStatus)ResolveAmbiguousValueData.DiagnosticsMotorController, node);
        }

        /// <summary>
        /// Indexes message.Data at fixed DataByte positions with no length check, so a reply
        /// shorter than the highest index throws. The method never clears either list, so each call
        /// appends another seven entries.
        /// </summary>
        protected void HandleMotorControllerDiagnostics(CommunicationMessage message)
        {
            // Four bytes are merged high to low into one uint. For example, with shifts of 24, 16
            // and 8, the bytes 00 01 02 03 give 0x00010203 = 66051.
            uint lampOnTime = (uint)message.Data[(int)DataByte.LampEnableHigh] << (int)ByteShift.Shift24Bits | (uint)message.Data[(int)DataByte.LampEnableMidHigh] << (int)ByteShift.Shift16Bits | (uint)message.Data[(int)DataByte.LampEnableMidLow] << (int)ByteShift.Shift8Bits | message.Data[(int)DataByte.LampEnableLow];
            uint tiltMotorOnTime = 0;
            uint panMotorOnTime = 0;
            uint zoomMotorOnTime = 0;
            // Move counts are declared ulong but built with uint arithmetic, so they never exceed
            // 4294967295. The later cast to long for DriverValue therefore keeps the value intact.
            ulong tiltMotorMoveCount = 0;
            ulong panMotorMoveCount = 0;
            ulong zoomMotorMoveCount = 0;

            // Entries are appended in read order: lamp time, then tilt, pan and zoom, each with
            // its count first and its on-time second.
            TimeDiagnosticsValues.Add(new TimeDiagnosticsValue() { DisplayName = DiagnosticsTextResource.LampOnTime, DisplayUnit = DiagnosticsTextResource.Unit.Seconds, DriverValue = lampOnTime });

            tiltMotorMoveCount = (uint)message.Data[(int)DataByte.TiltMoveCountHigh] << (int)ByteShift.Shift24Bits | (uint)message.Data[(int)DataByte.TiltMoveCountMidHigh] << (int)ByteShift.Shift16Bits | (uint)message.Data[(int)DataByte.TiltMoveCountMidLow] << (int)ByteShift.Shift8Bits | message.Data[(int)DataByte.TiltMoveCountLow];
            SingleDiagnosticsValues.Add(new SingleDiagnosticsValue() { DisplayName = DiagnosticsTextResource.TiltMotorMoveCount, DriverValue = (long)tiltMotorMoveCount });

            tiltMotorOnTime = (uint)message.Data[(int)DataByte.TiltOnTimeHigh] << (int)ByteShift.Shift24Bits | (uint)message.Data[(int)DataByte.TiltOnTimeMidHigh] << (int)ByteShift.Shift16Bits | (uint)message.Data[(int)DataByte.TiltOnTimeMidLow] << (int)ByteShift.Shift8Bits | message.Data[(int)DataByte.TiltOnTimeLow];
            TimeDiagnosticsValues.Add(new TimeDiagnosticsValue() { DisplayName = DiagnosticsTextResource.TiltMotorOnTime, DisplayUnit = DiagnosticsTextResource.Unit.Seconds, DriverValue = tiltMotorOnTime });

            panMotorMoveCount = (uint)message.Data[(int)DataByte.PanMoveCountHigh] << (int)ByteShift.Shift24Bits | (uint)message.Data[(int)DataByte.PanMoveCountMidHigh] << (int)ByteShift.Shift16Bits | (uint)message.Data[(int)DataByte.PanMoveCountMidLow] << (int)ByteShift.Shift8Bits | message.Data[(int)DataByte.PanMoveCountLow];
            SingleDiagnosticsValues.Add(new SingleDiagnosticsValue() { DisplayName = DiagnosticsTextResource.PanMotorMoveCount, DriverValue = (long)panMotorMoveCount });

            panMotorOnTime = (uint)message.Data[(int)DataByte.PanOnTimeHigh] << (int)ByteShift.Shift24Bits | (uint)message.Data[(int)DataByte.PanOnTimeMidHigh] << (int)ByteShift.Shift16Bits | (uint)message.Data[(int)DataByte.PanOnTimeMidLow] << (int)ByteShift.Shift8Bits | message.Data[(int)DataByte.PanOnTimeLow];
            TimeDiagnosticsValues.Add(new TimeDiagnosticsValue() { DisplayName = DiagnosticsTextResource.PanMotorOnTime, DisplayUnit = DiagnosticsTextResource.Unit.Seconds, DriverValue = panMotorOnTime });

            zoomMotorMoveCount = (uint)message.Data[(int)DataByte.ZoomMoveCountHigh] << (int)ByteShift.Shift24Bits | (uint)message.Data[(int)DataByte.ZoomMoveCountMidHigh] << (int)ByteShift.Shift16Bits | (uint)message.Data[(int)DataByte.ZoomMoveCountMidLow] << (int)ByteShift.Shift8Bits | message.Data[(int)DataByte.ZoomMoveCountLow];
            SingleDiagnosticsValues.Add(new SingleDiagnosticsValue() { DisplayName = DiagnosticsTextResource.ZoomMotorMoveCount, DriverValue = (long)zoomMotorMoveCount });

            zoomMotorOnTime = (uint)message.Data[(int)DataByte.ZoomOnTimeHigh] << (int)ByteShift.Shift24Bits | (uint)message.Data[(int)DataByte.ZoomOnTimeMidHigh] << (int)ByteShift.Shift16Bits | (uint)message.Data[(int)DataByte.ZoomOnTimeMidLow] << (int)ByteShift.Shift8Bits | message.Data[(int)DataByte.ZoomOnTimeLow];
            TimeDiagnosticsValues.Add(new TimeDiagnosticsValue() { DisplayName = DiagnosticsTextResource.ZoomMotorOnTime, DisplayUnit = DiagnosticsTextResource.Unit.Seconds, DriverValue = zoomMotorOnTime });
        }
    }
}
